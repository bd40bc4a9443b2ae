using UnityEngine;

/// <summary>
/// On a spline's last control point: the splines a car may take next.
/// </summary>
public class TrafficPointInfo : MonoBehaviour
{
    public CurvySpline[] nextPaths;

    public CurvySpline GetNextPath()
    {
        return nextPaths[Random.Range(0, nextPaths.Length)];
    }
}
