/*
 * Sets lug label zoom and text-size limits, then runs MeasurementDisplay's Start.
 */
using UnityEngine;
public class LugMeasurementDisplay : MeasurementDisplay
{
    public void Start()
    {
        MinCameraZoom = 7;
        MaxCameraZoom = 24;
        MinTextSize = 1;
        MaxTextSize = 7.2f;
        base.Start();
    }
}
