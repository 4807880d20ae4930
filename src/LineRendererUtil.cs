using UnityEngine;

/// <summary>
/// Sets up line renderers: their ends, colour, width, shader; the short side lines that close a
/// measurement line; circles; and cables.
/// </summary>
public class LineRendererUtil
{
    private const int CIRCLE_SEGMENTS = 64;
    private const string SIDE_LINE_NAME = "SideLine";

    public void SetLineRendererPositions(LineRenderer aLine, Vector3 aStart, Vector3 aEnd)
    {
        aLine.positionCount = 2;
        aLine.SetPosition(0, aStart);
        aLine.SetPosition(1, aEnd);
    }

    public void SetColor(LineRenderer aLine, Color aColor)
    {
        aLine.startColor = aColor;
        aLine.endColor = aColor;
    }

    public void SetWidth(LineRenderer aLine, float aWidth)
    {
        aLine.startWidth = aWidth;
        aLine.endWidth = aWidth;
    }

    public void SetShader(LineRenderer aLine, Shader aShader)
    {
        aLine.material.shader = aShader;
    }

    public void SetEnabled(LineRenderer aLine, bool aEnabled)
    {
        aLine.enabled = aEnabled;
    }

    /// <summary>
    /// Two short lines across the ends of aLine (a tenth of its length each side, upright to
    /// it), as children of its object; made once and moved on later calls.
    /// </summary>
    public void CreateSideLines(LineRenderer aLine)
    {
        if (aLine.positionCount < 2)
        {
            return;
        }
        Vector3 t_Start = aLine.GetPosition(0);
        Vector3 t_End = aLine.GetPosition(aLine.positionCount - 1);
        Vector3 t_Along = t_End - t_Start;
        Vector3 t_Across = Vector3.Cross(t_Along, Vector3.up);
        if (t_Across == Vector3.zero)
        {
            t_Across = Vector3.Cross(t_Along, Vector3.right);
        }
        t_Across = t_Across.normalized * t_Along.magnitude * 0.1f;

        for (int i = 0; i < 2; i++)
        {
            Vector3 t_Point = i == 0 ? t_Start : t_End;
            Transform t_Side = aLine.transform.Find(SIDE_LINE_NAME + (i + 1));
            LineRenderer t_SideLine;
            if (t_Side == null)
            {
                GameObject t_Object = new GameObject(SIDE_LINE_NAME + (i + 1));
                t_Object.transform.SetParent(aLine.transform, false);
                t_SideLine = t_Object.AddComponent<LineRenderer>();
                t_SideLine.useWorldSpace = aLine.useWorldSpace;
                t_SideLine.sharedMaterial = aLine.sharedMaterial;
                t_SideLine.startColor = aLine.startColor;
                t_SideLine.endColor = aLine.endColor;
                t_SideLine.startWidth = aLine.startWidth;
                t_SideLine.endWidth = aLine.endWidth;
            }
            else
            {
                t_SideLine = t_Side.GetComponent<LineRenderer>();
            }
            SetLineRendererPositions(t_SideLine, t_Point - t_Across, t_Point + t_Across);
        }
    }

    /// <summary>
    /// A level circle of radius aRadius around aCenter, drawn by a line renderer under aParent.
    /// aCircle is the circle drawn before, which is reused (a new one is made when it is null).
    /// </summary>
    public GameObject CreateCircle(GameObject aCircle, Transform aParent, Vector3 aCenter, float aRadius)
    {
        if (aCircle == null)
        {
            aCircle = new GameObject("Circle");
            aCircle.AddComponent<LineRenderer>();
        }
        aCircle.transform.SetParent(aParent, true);
        LineRenderer t_Line = aCircle.GetComponent<LineRenderer>();
        t_Line.useWorldSpace = true;
        t_Line.positionCount = CIRCLE_SEGMENTS + 1;
        for (int i = 0; i <= CIRCLE_SEGMENTS; i++)
        {
            float t_Angle = 2f * Mathf.PI * i / CIRCLE_SEGMENTS;
            t_Line.SetPosition(i, aCenter + new Vector3(Mathf.Cos(t_Angle) * aRadius, 0, Mathf.Sin(t_Angle) * aRadius));
        }
        return aCircle;
    }

    /// <summary>
    /// An object under aParent with a black line renderer for a cable, 5 cm thick, whose ends
    /// the caller sets.
    /// </summary>
    public static GameObject CreateCable(Transform aParent)
    {
        GameObject t_Cable = new GameObject("Cable");
        t_Cable.transform.SetParent(aParent, false);
        LineRenderer t_Line = t_Cable.AddComponent<LineRenderer>();
        t_Line.useWorldSpace = true;
        t_Line.positionCount = 2;
        t_Line.startWidth = 0.05f;
        t_Line.endWidth = 0.05f;
        t_Line.startColor = Color.black;
        t_Line.endColor = Color.black;
        return t_Cable;
    }
}
