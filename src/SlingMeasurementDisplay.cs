/*
 * Shows a sling's angle as a MeasurementDisplay label. It marks itself as angle text before base
 * start-up. Each frame it redraws its leader line from lrStartPosition, or from the background
 * when that is zero, to its own position. Text scaling uses a fixed zoom of 10 instead of the
 * camera, and text colour, line colour and line width come from the rigging app settings.
 */
using UnityEngine;

public class SlingMeasurementDisplay : MeasurementDisplay
{
    /// <summary>
    /// Vector3.zero means no start has been set, so UpdateLRPoints falls back to the background
    /// position.
    /// </summary>
    public Vector3 lrStartPosition = Vector3.zero;

    public override void Start()
    {
        // Set before base.Start so the flag is already true while the base start-up runs.
        isAngleText = true;

        base.Start();

        UpdateText();
    }

    public void UpdateLRPoints()
    {
        if (lrStartPosition == Vector3.zero)
        {
            measurementLine.SetPosition(0, bg.position);
        }
        else
        {
            measurementLine.SetPosition(0, lrStartPosition);
        }
        measurementLine.SetPosition(1, transform.position);
    }

    public override void Update()
    {
        base.Update();

        UpdateLRPoints();

    }

    public override void TextZoomScale()
    {
        
        // A fixed zoom makes the label size independent of the camera distance.
        float currentZoom = 10f;

        // Set scale
        bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);
        float myScale = MathUtil.ScaledValue(currentZoom, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
        // Adds the rigging text-size offset and floors the result at MinTextSize. For example, 0.5
        // plus -0.3 gives 0.2, and with a MinTextSize of 0.3 this becomes 0.3.
        myScale = myScale + CurrentAppSettings.appRiggingTextSize < MinTextSize ? MinTextSize : myScale + CurrentAppSettings.appRiggingTextSize;
        myScale /= Battlehub.RTEditor._3DLPSettingsPanelManager.TextSizeScale;
        
        bg.transform.localScale = new Vector3(myScale, myScale, myScale);

        //slightly changed zoomed text size
        float heightOffset = MathUtil.ScaledValue(myScale, MinTextSize, MaxTextSize, .2f, 1f);

        if (useDefaultTextSizeOffset)
        {
            // Position the canvas correctly
            bg.transform.localPosition = bg.transform.localPosition.Y(heightOffset);
        }
    }

    public override void UpdateTextData()
    {
        // Skips all styling when there is no scene camera or the background is inactive.
        if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera && bg.gameObject.activeSelf)
        {
            SetBGImageEnabled();

            TextZoomScale();
            SetTextColor(ColorUtil.ColorFromHex(CurrentAppSettings.appRiggingTextColor));
        }
    }

    public override void UpdateLine()
    {
        // The app's line width is divided by the settings panel's scale factor before it is
        // applied.
        SetLineWidth(CurrentAppSettings.appRiggingLineWidth / Battlehub.RTEditor._3DLPSettingsPanelManager.LineWidthScale);
        SetLineColor(ColorUtil.ColorFromHex(CurrentAppSettings.appRiggingLineColor));
    }

}
