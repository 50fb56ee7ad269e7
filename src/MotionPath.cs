using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Catmull-Rom curve through the control points (local to this transform, z ignored), sampled
/// into a length table so that a position can be asked for by its share (0..1) of the length.
/// A control point with z == 0 is a stage point; stageindex maps a stage to its control point.
/// The truck follows the same curve.
/// </summary>
public class MotionPath : MonoBehaviour
{
    private const int STEPS = 16;

    public Vector3[] controlPoints;
    public int[] stageindex;

    private List<Vector3> m_Samples = new List<Vector3>();
    private List<float> m_Lengths = new List<float>();

    public void Rebuild()
    {
        m_Samples.Clear();
        m_Lengths.Clear();
        int last = controlPoints.Length - 1;
        for (int i = 0; i < last; i++)
        {
            Vector3 p0 = Flat(Mathf.Max(i - 1, 0));
            Vector3 p1 = Flat(i);
            Vector3 p2 = Flat(i + 1);
            Vector3 p3 = Flat(Mathf.Min(i + 2, last));
            for (int s = 0; s < STEPS; s++)
            {
                float t = (float)s / STEPS;
                AddSample(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t)));
            }
        }
        AddSample(Flat(last));
    }

    /// <summary>Share of the path's length from its start to the control point.</summary>
    public float GetNormalizedUV(int controlPointIndex)
    {
        float total = m_Lengths[m_Lengths.Count - 1];
        return total > 0f ? m_Lengths[controlPointIndex * STEPS] / total : 0f;
    }

    /// <summary>World position at share u (clamped to 0..1) of the path's length.</summary>
    public Vector3 PointOnNormalizedPath(float u)
    {
        int i = Segment(u, out float f);
        Vector3 local = Vector3.Lerp(m_Samples[i], m_Samples[i + 1], f);
        return transform.position + transform.rotation * Vector3.Scale(local, transform.lossyScale);
    }

    public void Rebuild_Truck()
    {
        Rebuild();
    }

    public float GetNormalizedUVTruck(int controlPointIndex)
    {
        return GetNormalizedUV(controlPointIndex);
    }

    public Vector3 PointOnNormalizedPathTruck(float u)
    {
        return PointOnNormalizedPath(u);
    }

    private Vector3 Flat(int i)
    {
        return new Vector3(controlPoints[i].x, controlPoints[i].y, 0f);
    }

    private void AddSample(Vector3 p)
    {
        m_Lengths.Add(m_Samples.Count == 0 ? 0f : m_Lengths[m_Lengths.Count - 1] + Vector3.Distance(m_Samples[m_Samples.Count - 1], p));
        m_Samples.Add(p);
    }

    /// <summary>Sample segment holding share u of the length, and the fraction f along it.</summary>
    private int Segment(float u, out float f)
    {
        float target = Mathf.Clamp01(u) * m_Lengths[m_Lengths.Count - 1];
        int i = 0;
        while (i < m_Samples.Count - 2 && m_Lengths[i + 1] < target)
        {
            i++;
        }
        float len = m_Lengths[i + 1] - m_Lengths[i];
        f = len > 0f ? (target - m_Lengths[i]) / len : 0f;
        return i;
    }
}
