/*
 * Draws a custom dimension as a main line, two side lines and a label that faces the way the
 * camera faces. It takes its styling from the dimension settings or, when isRiggingDimension is
 * set, from the rigging settings. The label's local position is the sum of a stored base and an
 * adjustment, and each of the two is set separately. Outside the rigging designer sub-app, and
 * never while quitting or changing scenes, disabling removes the measurement from
 * MeasuringToolDimensionsManager and raises the static CustomDimensionRemoved event. OnDestroy
 * raises it only if OnDisable has not. SetDimensionMode swaps shaders and fonts only when the
 * mode's shader is not already on the main line; InitDimensionMode always applies them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Reloadify_UnityGameClient.Base;
using Battlehub.RTEditor;

public class CustomDimensionMeasurementDisplay : MeasurementDisplay
{
    /// <summary>
    /// Each colour, width and shader setter below passes these side lines to LineRendererUtil along
    /// with measurementLine.
    /// </summary>
    public LineRenderer measurementSideLine1;
    public LineRenderer measurementSideLine2;
    /// <summary>
    /// Selects rigging settings and a fixed label size instead of dimension settings and
    /// camera-based size in TextZoomScale, UpdateTextData and UpdateLine.
    /// </summary>
    public bool isRiggingDimension;

    /// <summary>
    /// Static events, so one subscription hears removals from every instance.
    /// </summary>
    public static event System.Action CustomDimensionAdded;
    public static event System.Action CustomDimensionRemoved;

    /// <summary>
    /// Set when OnDisable has raised CustomDimensionRemoved. OnDestroy, which Unity calls after
    /// OnDisable on an active object, then does not raise it a second time; OnEnable clears it
    /// again.
    /// </summary>
    private bool removedEventRaised;

    private void OnEnable()
    {
        removedEventRaised = false;
    }

    private void OnDisable()
    {
        // During quitting or a scene change the measurement stays in the manager and no event
        // fires.
        if (Utilities.appIsQuitting || Utilities.changingScenes)
            return;

        // In the rigging designer sub-app, disabling neither deletes the measurement nor raises
        // the event.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.DeleteMeasurement(this);
            removedEventRaised = true;
            CustomDimensionRemoved?.Invoke();
        }
    }

    protected override void OnDestroy()
    {
        // Returns before base.OnDestroy, so base cleanup runs only outside quitting and scene
        // changes.
        if (Utilities.appIsQuitting || Utilities.changingScenes)
            return;

        base.OnDestroy();

        // An object disabled and later destroyed while inactive gets one event, from OnDisable,
        // because the flag is still set here.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner && !removedEventRaised)
            CustomDimensionRemoved?.Invoke();
    }

    public override void UpdateView()
    {
        // LookAt a point one unit along the camera's forward, with the camera's up, gives the
        // label the camera's orientation rather than aiming it at the camera, so text stays
        // parallel to the view plane.
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance != null && IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null)
        {
            bg.transform.LookAt(bg.transform.position + IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.rotation * Vector3.forward,
                 IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.rotation * Vector3.up);
        }
    }

    /// <summary>
    /// The length to a tenth in the user's units, then the attached text ("50 ft@A1"), as the
    /// measuring tool writes it; a change of units writes it again.
    /// </summary>
    public override void UpdateText()
    {
        measurementText.text = Measurement.ConvertMetrics(true).ToString("0.#") + Utilities.GetMetricLabel() + angleAttachedText;
    }

    /// <summary>
    /// Setting one part keeps the other: stored (0,1,0) with adjusted (0.5,0,0) places the label at
    /// local (0.5,1,0).
    /// </summary>
    public override void SetAdjustedTextPosition(Vector3 pos)
    {
        AdjustedTextPosition = pos;
        bg.transform.localPosition = StoredTextPosition + AdjustedTextPosition;
    }

    public override void SetTextPosition(Vector3 pos)
    {
        StoredTextPosition = pos;
        bg.transform.localPosition = StoredTextPosition + AdjustedTextPosition;
    }

    public override void SetLineColor(Color color)
    {
        new LineRendererUtil().SetColor(measurementLine, color);
        new LineRendererUtil().SetColor(measurementSideLine1, color);
        new LineRendererUtil().SetColor(measurementSideLine2, color);
    }

    public override void SetLineWidth(float width)
    {
        new LineRendererUtil().SetWidth(measurementLine, width);
        new LineRendererUtil().SetWidth(measurementSideLine1, width);
        new LineRendererUtil().SetWidth(measurementSideLine2, width);
    }

    public override void SetDimensionMode()
    {
        // Mode 0 uses the shader without depth writes and the transparent font; mode 1 uses the
        // unlit transparent shader and the opaque font; any other value changes nothing.
        if (CurrentSettings.DimensionMode == 0)
        {
            // Only the main line's shader name is compared; a match skips the whole swap,
            // including side lines, background and font, and avoids repeated Shader.Find and
            // Resources.Load calls.
            if (measurementLine.material.shader.name != "Transparent/Diffuse ZWrite Off")
            {
                Shader newShader = Shader.Find("Transparent/Diffuse ZWrite Off");

                TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;

                new LineRendererUtil().SetShader(measurementLine, newShader);
                new LineRendererUtil().SetShader(measurementSideLine1, newShader);
                new LineRendererUtil().SetShader(measurementSideLine2, newShader);

                bg.GetComponent<Image>().material.shader = newShader;

                measurementText.font = newFont;
            }
        }
        else if (CurrentSettings.DimensionMode == 1)
        {
            if (measurementLine.material.shader.name != "Transparent/UnlitTransparentColor")
            {
                Shader newShader = Shader.Find("Transparent/UnlitTransparentColor");

                TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;

                new LineRendererUtil().SetShader(measurementLine, newShader);
                new LineRendererUtil().SetShader(measurementSideLine1, newShader);
                new LineRendererUtil().SetShader(measurementSideLine2, newShader);

                bg.GetComponent<Image>().material.shader = newShader;

                measurementText.font = newFont;
            }
        }
    }

    public override void InitDimensionMode()
    {   
        // Same choice as SetDimensionMode but without the shader check, so shader and font are
        // always looked up and applied.
        if (CurrentSettings.DimensionMode == 0)
        {
            Shader newShader = Shader.Find("Transparent/Diffuse ZWrite Off");

            TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;

            new LineRendererUtil().SetShader(measurementLine, newShader);
            new LineRendererUtil().SetShader(measurementSideLine1, newShader);
            new LineRendererUtil().SetShader(measurementSideLine2, newShader);

            bg.GetComponent<Image>().material.shader = newShader;

            measurementText.font = newFont;
        }
        else if (CurrentSettings.DimensionMode == 1)
        {
            Shader newShader = Shader.Find("Transparent/UnlitTransparentColor");

            TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;

            new LineRendererUtil().SetShader(measurementLine, newShader);
            new LineRendererUtil().SetShader(measurementSideLine1, newShader);
            new LineRendererUtil().SetShader(measurementSideLine2, newShader);

            bg.GetComponent<Image>().material.shader = newShader;

            measurementText.font = newFont;
        }
    }

    public override void TextZoomScale()
    {
        // Non-rigging labels use dimension settings and may follow the camera; rigging labels
        // always use the fixed distance of 10 and the rigging text size.
        if (!isRiggingDimension)
        {
            float fontSize = 0f;

            if (CurrentSettings.DimensionZoomWithCamera)
            {
                float dist = Vector3.Distance(bg.transform.position, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.position);

                // Clamps the camera distance into the zoom range, e.g. a range of 5 to 100 turns
                // 250 into 100.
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
                // With a scaled size of 0.5, an offset of -1 and a MinTextSize of 0.2, the sum
                // -0.5 is raised to 0.2, then divided by TextSizeScale.
                fontSize = fontSize + CurrentAppSettings.appDimensionTextSize < MinTextSize ? MinTextSize : fontSize + CurrentAppSettings.appDimensionTextSize;
                fontSize /= _3DLPSettingsPanelManager.TextSizeScale;

                bg.transform.localScale = new Vector3(fontSize, fontSize, fontSize);
            }
            else
            {
                float _customCameraDist = 10f;
                bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);

                fontSize = MathUtil.ScaledValue(_customCameraDist, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
                fontSize = fontSize + CurrentAppSettings.appDimensionTextSize < MinTextSize ? MinTextSize : fontSize + CurrentAppSettings.appDimensionTextSize;
                fontSize /= _3DLPSettingsPanelManager.TextSizeScale;

                bg.transform.localScale = new Vector3(fontSize, fontSize, fontSize);
            }

            // val comes from MathUtil.ScaledValue of the font size, taken from the text-size range
            // onto 0.2 and 1, and is used as the upward lift below.
            float val = MathUtil.ScaledValue(fontSize, MinTextSize, MaxTextSize, 0.2f, 1f);

            // Midpoint of the main line's first two points, e.g. (0,0,0) and (4,0,2) give (2,0,1);
            // the line needs at least two points.
            Vector3 middle = Vector3.Lerp(measurementLine.GetPosition(0), measurementLine.GetPosition(1), 0.5f);

            if (useDefaultTextSizeOffset)
            {
                // Sets the world position directly, replacing whatever SetTextPosition and
                // SetAdjustedTextPosition placed, then applies val through YAdd.
                bg.transform.position = middle;
                bg.transform.position = bg.transform.position.YAdd(val);
            }
        }
        else
        {
            float _customCameraDist = 10f;
            bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);

            float fontSizeCustomCam = MathUtil.ScaledValue(_customCameraDist, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
            // Unlike the dimension path, no camera distance is read, and the floor uses
            // appRiggingTextSize.
            fontSizeCustomCam = fontSizeCustomCam + CurrentAppSettings.appRiggingTextSize < MinTextSize ? MinTextSize : fontSizeCustomCam + CurrentAppSettings.appRiggingTextSize;
            fontSizeCustomCam /= _3DLPSettingsPanelManager.TextSizeScale;

            bg.transform.localScale = new Vector3(fontSizeCustomCam, fontSizeCustomCam, fontSizeCustomCam);

            float valCustomCam = MathUtil.ScaledValue(fontSizeCustomCam, MinTextSize, MaxTextSize, 0.2f, 1f);

            // Rigging labels are not recentred on the line; val is applied to their local position
            // through the Y extension.
            if (useDefaultTextSizeOffset)
                bg.transform.localPosition = bg.transform.localPosition.Y(valCustomCam);
        }
    }

    public override void UpdateTextData()
    {
        // Non-rigging dimensions defer to the base class; rigging ones repeat the guarded camera
        // and visibility check and use the rigging text colour.
        if (!isRiggingDimension)
        {
            base.UpdateTextData();
        }
        else
        {
            if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera)
            {
                if (bg.gameObject.activeSelf)
                {
                    SetBGImageEnabled();
                    TextZoomScale();
                    SetTextColor(ColorUtil.ColorFromHex(CurrentAppSettings.appRiggingTextColor));
                }
            }
        }
    }

    public override void UpdateLine()
    {
        if (!isRiggingDimension)
        {
            base.UpdateLine();
        }
        else
        {
            // Rigging width is divided by LineWidthScale, and the colour is parsed from a hex
            // string.
            SetLineWidth(CurrentAppSettings.appRiggingLineWidth / _3DLPSettingsPanelManager.LineWidthScale);
            SetLineColor(ColorUtil.ColorFromHex(CurrentAppSettings.appRiggingLineColor));
        }
    }
}
