// Engine stand-in (Unity 4's UnityEngine): time, screen, input (fed by the player), the
// application and its level loads, logging and the render and quality settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Always Android in this stub, unlike Unity, which reports the platform the player is running
    /// on.
    /// </summary>
    public static class Time
    {
        static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static bool s_InFixed;
        internal static float s_TimeSinceLevelLoad;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;
        /// <summary>Scaled seconds of the frame; fixedDeltaTime inside FixedUpdate.</summary>
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
        /// <summary>
        /// Returns the raw scaled frame delta, unlike Unity, which returns a smoothed average of
        /// recent frame deltas.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return s_TimeSinceLevelLoad; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = dt * timeScale;
            time += s_DeltaTime;
            s_TimeSinceLevelLoad += s_DeltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// A fixed 320 in this stub, unlike Unity, which reports the device's actual screen
        /// density.
        /// </summary>
        public static float dpi { get { return 320f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
        public float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
    }

    /// <summary>State for the current frame; the player sets it before each frame and EndFrame
    /// clears what lasts one frame only.</summary>
    public static class Input
    {
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static readonly HashSet<string> s_Held = new HashSet<string>(), s_Down = new HashSet<string>(), s_Up = new HashSet<string>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);
        public static bool multiTouchEnabled = true;
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key.ToString()); }
        public static bool GetButton(string name) { return s_Held.Contains(name); }
        public static bool GetButtonDown(string name) { return s_Down.Contains(name); }
        public static bool GetButtonUp(string name) { return s_Up.Contains(name); }
        public static float GetAxis(string name) { float v; return s_Axes.TryGetValue(name, out v) ? v : 0f; }
        /// <summary>
        /// The mouse button queries always return false in this stub, unlike Unity, which reports
        /// the button's real state, so pointer input here comes only through touches.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_Touches.Clear();
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Unknown = 42 }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal int m_FramesLeft;
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Reads 0.5 until the load is done, unlike Unity, which reports the load's actual
        /// progress.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0.5f; } }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public static class Application
    {
        internal static string s_LoadedLevelName = "";
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static string persistentDataPath { get; internal set; } = "save";
        public static int targetFrameRate = -1;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return s_LoadedLevelName; } }

        /// <summary>The scene changes at the end of the frame, as in Unity.</summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name, null); }
        /// <summary>Loads over half a second of frames, then changes the scene.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { m_FramesLeft = 30 };
            Engine.LoadLevel(name, op);
            return op;
        }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        /// <summary>
        /// The draw methods have empty bodies in this stub, unlike Unity, which draws the lines in
        /// the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogDensity = 0.01f;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox;
    }

    public static class QualitySettings
    {
        static int s_Level;
        public static void SetQualityLevel(int index) { s_Level = index; }
        public static int GetQualityLevel() { return s_Level; }
    }
}
