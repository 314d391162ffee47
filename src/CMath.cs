using UnityEngine;

/// <summary>
/// Colour and angle helpers.
/// </summary>
public class CMath
{
    /// <summary>
    /// Alpha first, each channel 0..255.
    /// </summary>
    public static Color GetColor(int iA, int iR, int iG, int iB)
    {
        return new Color(iR / 255.0f, iG / 255.0f, iB / 255.0f, iA / 255.0f);
    }

    /// <summary>
    /// Turn from vFrom to vTo about the up axis, seen from above, in degrees 0..360: under 180 is to
    /// the right, 180 or more to the left.
    /// </summary>
    public static float ContAngle(Vector3 vFrom, Vector3 vTo)
    {
        float fCross = vFrom.z * vTo.x - vFrom.x * vTo.z;
        float fDot = vFrom.x * vTo.x + vFrom.z * vTo.z;
        float fAngle = Mathf.Atan2(fCross, fDot) * CDefine.RadianDegree;

        if (fAngle < 0)
            fAngle += 360.0f;

        return fAngle;
    }

    /// <summary>
    /// Euler angles of the rotation in degrees.
    /// </summary>
    public static Vector3 FromQ2(Quaternion q)
    {
        return q.eulerAngles;
    }
}
