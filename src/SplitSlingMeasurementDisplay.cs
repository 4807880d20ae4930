using UnityEngine;

/// <summary>
/// Length label of one part of a sling that is being split, with a line along that part drawn in
/// its own colour and width.
/// </summary>
public class SplitSlingMeasurementDisplay : MeasurementDisplay
{
    public Color SplitLineColor { get; set; } = Color.blue;
    public float SplitLineSize { get; set; } = 0.1f;

    /// <summary>
    /// Draws the part's line through the given points.
    /// </summary>
    public void SetLinePosition(Vector3[] points)
    {
        if (measurementLine == null)
        {
            return;
        }

        LineRendererUtil lru = new LineRendererUtil();
        lru.SetColor(measurementLine, SplitLineColor);
        lru.SetWidth(measurementLine, SplitLineSize);
        measurementLine.positionCount = points.Length;
        measurementLine.SetPositions(points);
    }
}
