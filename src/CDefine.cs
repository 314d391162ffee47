using UnityEngine;

/// <summary>
/// Angle unit factors: multiply degrees by DegreeRadian for radians, radians by RadianDegree for
/// degrees.
/// </summary>
public class CDefine
{
    public const float DegreeRadian = Mathf.PI / 180.0f;
    public const float RadianDegree = 180.0f / Mathf.PI;
}
