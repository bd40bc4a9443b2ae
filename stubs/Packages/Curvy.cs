// Stand-in for the Curvy spline package: a spline whose control points are its child
// CurvySplineSegments, taken as a polyline, with positions computed from the points.
using System.Collections.Generic;
using UnityEngine;

public enum CurvyClamping { Clamp, Loop }

public class CurvySplineSegment : MonoBehaviour
{
}

public class CurvySpline : MonoBehaviour
{
    public bool IsInitialized { get { return Points().Count > 1; } }
    public CurvySplineSegment LastVisibleControlPoint
    {
        get { CurvySplineSegment[] points = GetComponentsInChildren<CurvySplineSegment>(true); return points[points.Length - 1]; }
    }

    List<Vector3> Points()
    {
        List<Vector3> points = new List<Vector3>();
        foreach (CurvySplineSegment s in GetComponentsInChildren<CurvySplineSegment>(true)) points.Add(s.transform.position);
        return points;
    }

    public float Length { get { return LengthOf(Points()); } }

    static float LengthOf(List<Vector3> p)
    {
        float length = 0;
        for (int i = 1; i < p.Count; i++) length += Vector3.Distance(p[i - 1], p[i]);
        return length;
    }

    /// <summary>
    /// Here TF is the plain fraction of the polyline's total length, so TFToDistance and
    /// DistanceToTF are linear. In Curvy the spline is shaped by its interpolation mode unless that
    /// mode is linear, and TF generally does not track distance linearly.
    /// </summary>
    public float TFToDistance(float tf) { return Mathf.Clamp01(tf) * Length; }
    public float DistanceToTF(float distance) { float l = Length; return l > 0 ? Mathf.Clamp01(distance / l) : 0; }

    public Vector3 Interpolate(float tf)
    {
        List<Vector3> p = Points();
        float at = Mathf.Clamp01(tf) * LengthOf(p);
        for (int i = 1; i < p.Count; i++)
        {
            float segment = Vector3.Distance(p[i - 1], p[i]);
            if (at <= segment || i == p.Count - 1) return Vector3.Lerp(p[i - 1], p[i], segment > 0 ? at / segment : 1);
            at -= segment;
        }
        return p.Count > 0 ? p[0] : transform.position;
    }

    public Quaternion GetOrientationFast(float tf)
    {
        float step = 0.01f;
        float a = Mathf.Clamp(tf, 0, 1 - step);
        return Quaternion.LookRotation(Interpolate(a + step) - Interpolate(a));
    }

    // Moves tf by a fraction of the spline and returns the position there.
    public Vector3 MoveFast(ref float tf, ref int direction, float fDistance, CurvyClamping clamping)
    {
        tf += fDistance * direction;
        if (clamping == CurvyClamping.Loop) tf -= (float)System.Math.Floor(tf);
        else tf = Mathf.Clamp01(tf);
        return Interpolate(tf);
    }

    public Vector3 MoveBy(ref float tf, ref int direction, float distance, CurvyClamping clamping)
    {
        float l = Length;
        return MoveFast(ref tf, ref direction, l > 0 ? distance / l : 0, clamping);
    }

    public Vector3 MoveByLengthFast(ref float tf, ref int direction, float distance, CurvyClamping clamping)
    {
        return MoveBy(ref tf, ref direction, distance, clamping);
    }
}
