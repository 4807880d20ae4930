using UnityEngine;

/// <summary>
/// A curved line drawn through four control points as a cubic Bezier curve. CreateCurvePoints
/// lays the points on an arc around the low end of a sling, from the sling's direction down to
/// the level, to mark the sling's angle.
/// </summary>
public class BezierCurve : MonoBehaviour
{
    private const int SEGMENTS = 20;
    private const float ARC_RADIUS = 1f;

    public Transform[] controlPoints;
    public LineRenderer lineRenderer;

    private void Awake()
    {
        if (lineRenderer == null)
        {
            lineRenderer = GetComponent<LineRenderer>();
            if (lineRenderer == null)
            {
                lineRenderer = gameObject.AddComponent<LineRenderer>();
            }
        }
        if (controlPoints == null || controlPoints.Length < 4)
        {
            controlPoints = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject t_Point = new GameObject("ControlPoint" + i);
                t_Point.transform.SetParent(transform, false);
                controlPoints[i] = t_Point.transform;
            }
        }
    }

    /// <summary>
    /// Lays the control points on the arc around aLowPoint, from the direction of aHighPoint down
    /// to the level (the level direction along x when aAngledOnXAxis is false, along z when it
    /// is true, if the sling is upright), and draws the curve.
    /// </summary>
    public void CreateCurvePoints(Vector3 aHighPoint, Vector3 aLowPoint, bool aAngledOnXAxis)
    {
        Vector3 t_AlongSling = aHighPoint - aLowPoint;
        float t_Radius = Mathf.Min(ARC_RADIUS, t_AlongSling.magnitude * 0.5f);
        t_AlongSling = t_AlongSling.normalized;
        Vector3 t_Level = new Vector3(t_AlongSling.x, 0, t_AlongSling.z);
        if (t_Level.sqrMagnitude < 0.000001f)
        {
            t_Level = aAngledOnXAxis ? Vector3.forward : Vector3.right;
        }
        t_Level = t_Level.normalized;

        Vector3 t_Start = aLowPoint + t_AlongSling * t_Radius;
        Vector3 t_End = aLowPoint + t_Level * t_Radius;
        // The inner points lie a third and two thirds along the chord, pushed out onto the arc.
        Vector3 t_Inner1 = aLowPoint + (Vector3.Lerp(t_Start, t_End, 1f / 3f) - aLowPoint).normalized * t_Radius;
        Vector3 t_Inner2 = aLowPoint + (Vector3.Lerp(t_Start, t_End, 2f / 3f) - aLowPoint).normalized * t_Radius;

        controlPoints[0].position = t_Start;
        controlPoints[1].position = t_Inner1;
        controlPoints[2].position = t_Inner2;
        controlPoints[3].position = t_End;

        lineRenderer.useWorldSpace = true;
        lineRenderer.positionCount = SEGMENTS + 1;
        for (int i = 0; i <= SEGMENTS; i++)
        {
            lineRenderer.SetPosition(i, PointAt((float)i / SEGMENTS));
        }
    }

    private Vector3 PointAt(float aT)
    {
        float t_U = 1f - aT;
        return t_U * t_U * t_U * controlPoints[0].position
            + 3f * t_U * t_U * aT * controlPoints[1].position
            + 3f * t_U * aT * aT * controlPoints[2].position
            + aT * aT * aT * controlPoints[3].position;
    }
}
