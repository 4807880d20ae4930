/*
 * Sizes, places and colours a clearance measurement's label and line from the clearance values in
 * CurrentAppSettings. UpdateTextData runs once the scene camera exists and the label is active: it
 * enables the background, rescales the label through TextZoomScale, then sets the text colour.
 * UpdateLine sets the line's width and colour on its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Reloadify_UnityGameClient.Base;
using Battlehub.RTEditor;

public class ClearanceMeasurementDisplay : MeasurementDisplay
{
    public override void TextZoomScale()
    {
        float fontSize = 0f;

        // With zoom off, a fixed distance of 10 replaces the camera distance, so the label keeps
        // one size at any range.
        if (CurrentSettings.DimensionZoomWithCamera)
        {
            float dist = Vector3.Distance(bg.transform.position, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.position);

            // Clamps the distance into the zoom range: with a range of 5 to 100, a distance of 250
            // becomes 100 and 2 becomes 5.
            if (dist > MaxCameraZoom)
            {
                dist = MaxCameraZoom;
            }
            else if (dist < MinCameraZoom)
            {
                dist = MinCameraZoom;
            }

            bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);

            fontSize = MathUtil.ScaledValue(dist, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
            // The offset is added, then floored at MinTextSize before the division, so a
            // TextSizeScale of 2 can still halve a floored 0.2 to 0.1.
            fontSize = fontSize + CurrentAppSettings.appClearanceTextSize < MinTextSize ? MinTextSize : fontSize + CurrentAppSettings.appClearanceTextSize;
            fontSize /= _3DLPSettingsPanelManager.TextSizeScale;

            bg.transform.localScale = new Vector3(fontSize, fontSize, fontSize);
        }
        else
        {
            float _customCameraDist = 10f;
            bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);

            fontSize = MathUtil.ScaledValue(_customCameraDist, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
            fontSize = fontSize + CurrentAppSettings.appClearanceTextSize < MinTextSize ? MinTextSize : fontSize + CurrentAppSettings.appClearanceTextSize;
            fontSize /= _3DLPSettingsPanelManager.TextSizeScale;

            bg.transform.localScale = new Vector3(fontSize, fontSize, fontSize);
        }

        float val = MathUtil.ScaledValue(fontSize, MinTextSize, MaxTextSize, 0.2f, 1f);

        if (useDefaultTextSizeOffset)
            bg.transform.localPosition = bg.transform.localPosition.Y(val);
    }

    public override void UpdateTextData()
    {
        if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera)
        {
            if (bg.gameObject.activeSelf)
            {
                SetBGImageEnabled();
                TextZoomScale();
                SetTextColor(ColorUtil.ColorFromHex(CurrentAppSettings.appClearanceTextColor));
            }
        }
    }

    public override void UpdateLine()
    {
        // Width is the clearance setting divided by LineWidthScale; colour is parsed from a hex
        // string.
        SetLineWidth(CurrentAppSettings.appClearanceLineWidth / _3DLPSettingsPanelManager.LineWidthScale);
        SetLineColor(ColorUtil.ColorFromHex(CurrentAppSettings.appClearanceLineColor));
    }
}
