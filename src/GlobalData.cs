using UnityEngine;

/// <summary>
/// Values shared by every scene: the layout size the UI is authored in, the run's first-play and
/// joystick flags, the radar range and the text-font rows of the profile's small labels.
/// </summary>
public class GlobalData
{
    public static bool g_bFirst = false;
    public static bool g_bJoysticMode = false;

    public static float g_fBaseWidth = 1280.0f;
    public static float g_fBaseHeight = 720.0f;

    public static float g_fRadarNpcDIstance = 300.0f;

    public const int g_iFontSize11 = 11;
    public const int g_iFontSize12 = 12;
    public const int g_iFontSize13 = 13;

    public static void Log(string szLog)
    {
        Debug.Log(szLog);
    }

    public static void Error(string szLog)
    {
        Debug.LogError(szLog);
    }
}
