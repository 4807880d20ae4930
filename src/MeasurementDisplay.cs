/*
 * Shows a measured length or angle as a text label on a background rect, next to a LineRenderer,
 * and styles both from the current settings. Start turns the label toward the camera, applies the
 * dimension mode's shader and font, and subscribes to unit changes; OnDestroy unsubscribes. Each
 * Update turns the label toward the camera again, rescales and recolours it if its background is
 * active, reapplies the line width and colour, and swaps shaders when the dimension mode changes.
 * Setting Measurement reformats the text at once.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Battlehub.RTEditor;
using TMPro;
using UnityEngine.UI;

public class MeasurementDisplay : MonoBehaviour
{
    /// <summary>
    /// Both read through SettingsManager.Instance on every access, so each frame uses whatever
    /// settings are current.
    /// </summary>
    public Settings CurrentSettings => SettingsManager.Instance.CurrentSettings;
    public AppSettingsParameter CurrentAppSettings => SettingsManager.Instance.CurrentAppSettings;
    public RectTransform bg;
    public TextMeshProUGUI measurementText;
    public LineRenderer measurementLine;
    public bool isAngleText;
    public bool offsetBelow;
    /// <summary>
    /// These four values bound TextZoomScale: the camera distance is clamped to the zoom range,
    /// then passed to MathUtil.ScaledValue together with the text size range.
    /// </summary>
    public float MinCameraZoom { get; set; } = 10;
    public float MaxCameraZoom { get; set; } = 50;
    public float MinTextSize { get; set; } = 2.5f;
    public float MaxTextSize { get; set; } = 18;
    /// <summary>
    /// The background's local position is always StoredTextPosition + AdjustedTextPosition, so
    /// either part can change without losing the other; stored (0,1,0) plus adjusted (0.5,0,0) puts
    /// it at (0.5,1,0).
    /// </summary>
    public Vector3 StoredTextPosition { get; set; } = Vector3.zero;
    public Vector3 AdjustedTextPosition { get; set; } = Vector3.zero;
    /// <summary>
    /// Appended only to length text; angle text ignores it.
    /// </summary>
    public string angleAttachedText = "";
    /// <summary>
    /// When true, UpdateLine applies OverrideLineWidth and OverrideLineColor every frame in place
    /// of the app settings.
    /// </summary>
    public bool OverrideLine { get; set; } = false;
    public Color OverrideLineColor { get; set; }
    public float OverrideLineWidth { get; set; }
    public float defaultBGY = float.MaxValue;
    /// <summary>
    /// When true, TextZoomScale rewrites the background's local position through Y(scale) every
    /// time it runs.
    /// </summary>
    public bool useDefaultTextSizeOffset = true;

    private float measurement;
    public float Measurement
    {
        get
        {
            return measurement;
        }
        set
        {
            // There is no equality check, so assigning the same value still reformats the text.
            measurement = value;
            UpdateText();
        }
    }

    /// <summary>
    /// The OnUnitsChanged subscription happens only here, so an override that skips base.Start
    /// never reacts to unit changes.
    /// </summary>
    public virtual void Start()
    {
        UpdateView();
        InitDimensionMode();
        SettingsManager.OnUnitsChanged += OnUnitsChanged;
    }

    /// <summary>
    /// The event is reached through the SettingsManager type, so without this removal it would keep
    /// calling into a destroyed component.
    /// </summary>
    protected virtual void OnDestroy()
    {
        SettingsManager.OnUnitsChanged -= OnUnitsChanged;
    }

    private void OnUnitsChanged(Units units)
    {
        UpdateText();
    }

    public virtual void Update()
    {
        // While the GalraTix sub-app is active, no per-frame work runs, so the label keeps its
        // last facing, size, colours and shaders.
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._GalraTix)
            return;

        // Order per frame: facing, text size and colour, line style, then shader mode.
        UpdateView();

        UpdateTextData();

        UpdateLine();

        SetDimensionMode();
    }

    public virtual void UpdateView()
    {
        if (IXTELIXSceneManager.Instance != null && IXTELIXSceneManager.Instance.SceneCamera != null)
        {
            // The label's forward is set parallel to the camera's forward rather than pointed at
            // the camera, so every label keeps the same orientation wherever it sits on screen.
            transform.LookAt(transform.position + IXTELIXSceneManager.Instance.SceneCamera.transform.rotation * Vector3.forward, IXTELIXSceneManager.Instance.SceneCamera.transform.rotation * Vector3.up);
        }
    }

    public virtual void UpdateTextData()
    {
        // TextZoomScale dereferences SceneCamera, so the checks must come first; hidden labels
        // skip the work.
        if (IXTELIXSceneManager.Instance != null && IXTELIXSceneManager.Instance.SceneCamera != null)
        {
            if (bg.gameObject.activeSelf)
            {
                SetBGImageEnabled();
                TextZoomScale();
                SetTextColor(CurrentAppSettings.appDimensionTextColor.ColorFromHex());
            }
        }
    }

    public virtual void TextZoomScale()
    {
        float textSize = 0;

        // Example: a distance of 70 is clamped to 50 and 5 is raised to 10. After the app size
        // offset is added, the result is floored at MinTextSize and then divided by TextSizeScale,
        // so the final scale can drop below MinTextSize: 2.5 + (-1) = 1.5 becomes 2.5, and
        // dividing by 2 gives 1.25.
        if (CurrentSettings.DimensionZoomWithCamera)
        {
            float zoom = Vector3.Distance(bg.transform.position, IXTELIXSceneManager.Instance.SceneCamera.transform.position);
            if (zoom > MaxCameraZoom)
                zoom = MaxCameraZoom;
            else if (zoom < MinCameraZoom)
                zoom = MinCameraZoom;

            bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);
            textSize = MathUtil.ScaledValue(zoom, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
            textSize = textSize + CurrentAppSettings.appDimensionTextSize < MinTextSize ? MinTextSize : textSize + CurrentAppSettings.appDimensionTextSize;
            textSize = textSize / _3DLPSettingsPanelManager.TextSizeScale;
            bg.transform.localScale = new Vector3(textSize, textSize, textSize);
        }
        else
        {
            // With default limits, a fixed zoom of 10 equals MinCameraZoom, so the label is sized
            // as if the camera sat at its closest clamped distance.
            float zoom = 10;
            bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);
            textSize = MathUtil.ScaledValue(zoom, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
            textSize = textSize + CurrentAppSettings.appDimensionTextSize < MinTextSize ? MinTextSize : textSize + CurrentAppSettings.appDimensionTextSize;
            textSize = textSize / _3DLPSettingsPanelManager.TextSizeScale;
            bg.transform.localScale = new Vector3(textSize, textSize, textSize);
        }

        // Uses textSize after the division by TextSizeScale.
        float scale = MathUtil.ScaledValue(textSize, MinTextSize, MaxTextSize, 0.2f, 1);

        if (useDefaultTextSizeOffset)
            bg.transform.localPosition = bg.transform.localPosition.Y(scale);
    }

    public virtual void UpdateLine()
    {
        // SetLineWidth and SetLineColor compare against the line's start values, so calling them
        // every frame only changes the line when a value differs.
        if (OverrideLine)
        {
            SetLineWidth(OverrideLineWidth);
            SetLineColor(OverrideLineColor);
        }
        else
        {
            SetLineWidth(CurrentAppSettings.appDimensionLineWidth / _3DLPSettingsPanelManager.LineWidthScale);
            SetLineColor(CurrentAppSettings.appDimensionLineColor.ColorFromHex());
        }
    }

    public virtual void UpdateText()
    {
        // Angles are rounded to whole degrees with no unit conversion, so 45.6 shows as "46°".
        if(isAngleText)
        measurementText.text = Measurement.ToString("f0") + "°";
        else
        measurementText.text = GetMeasurementText(Measurement) + angleAttachedText;
    }

    protected string GetMeasurementText(float _value)
    {
        var settings = SettingsManager.Instance.CurrentSettings;
        // Both imperial units go through the same conversion. The flag passed on is true only for
        // IMPERIAL_FEET_INCHES.
        if (settings.Units != (int)Units.METRIC)
        {
            return _value.ConvertMetrics(true).ConvertToFeetAndInches(settings.Units == (int)Units.IMPERIAL_FEET_INCHES);
        }
        else
        {
            return _value.ShowMetricText();
        }
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    public virtual void SetAdjustedTextPosition(Vector3 pos)
    {
        AdjustedTextPosition = pos;
        bg.localPosition = StoredTextPosition + AdjustedTextPosition;
    }

    public virtual void SetTextPosition(Vector3 pos)
    {
        StoredTextPosition = pos;
        bg.localPosition = StoredTextPosition + AdjustedTextPosition;
    }

    /// <summary>
    /// Called every frame from UpdateTextData, so the comparison avoids reassigning an unchanged
    /// colour.
    /// </summary>
    public void SetTextColor(Color color)
    {
        if (measurementText.color != color)
            measurementText.color = color;
    }

    public void SetTextEnabled(bool enable)
    {
        if (bg.gameObject.activeSelf != enable)
            bg.gameObject.SetActive(enable);
    }

    /// <summary>
    /// This overload toggles the current state instead of setting it.
    /// </summary>
    public void SetTextEnabled()
    {
        bg.gameObject.SetActive(!bg.gameObject.activeSelf);
    }

    public void SetBGImageEnabled()
    {
        // UpdateTextData calls this every frame while the background is active, so a value set
        // through SetBGImageEnabled(bool) lasts only until the next Update.
        bg.gameObject.GetComponent<Image>().enabled = CurrentSettings.DimensionBackground;
    }

    public void SetBGImageEnabled(bool state)
    {
        bg.gameObject.GetComponent<Image>().enabled = state;
    }

    public void SetBGColor(Color color)
    {
        bg.gameObject.GetComponent<Image>().color = color;
    }

    public virtual void CreateSideLines()
    {
        new LineRendererUtil().CreateSideLines(measurementLine);
    }

    public virtual void SetLineColor(Color color)
    {
        // Only startColor is compared, so a line whose start colour already matches is left as it
        // is.
        if (color != measurementLine.startColor)
            new LineRendererUtil().SetColor(measurementLine, color);
    }

    public virtual void SetLineWidth(float width)
    {
        if (width != measurementLine.startWidth)
            new LineRendererUtil().SetWidth(measurementLine, width);
    }

    public void SetLinePosition(Vector3[] pos)
    {
        // Only pos[0] and pos[1] are used; extra points are ignored and an array with fewer than
        // two throws.
        new LineRendererUtil().SetLineRendererPositions(measurementLine, pos[0], pos[1]);
    }

    public void SetLinePosition(LineRenderer line, Vector3[] pos)
    {
        new LineRendererUtil().SetLineRendererPositions(line, pos[0], pos[1]);
    }

    public virtual void SetLineEnabled(bool enable)
    {
        new LineRendererUtil().SetEnabled(measurementLine, enable);
    }

    public virtual void SetAllEnabled(bool enable)
    {
        SetTextEnabled(enable);
        SetLineEnabled(enable);
    }

    public virtual void SetDimensionMode()
    {
        // The line's current shader name tells whether a switch is needed, so the background and
        // font are only changed together with the line; modes other than these two change nothing.
        if (CurrentSettings.DimensionMode == (int)CRPP_LiftPlanSettings.DimensionModeType.AlwaysOnTop && measurementLine.material.shader.name != "Transparent/Diffuse ZWrite Off")
        {
            Shader shader = Shader.Find("Transparent/Diffuse ZWrite Off");
            var font = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;
            new LineRendererUtil().SetShader(measurementLine, shader);
            bg.GetComponent<Image>().material.shader = shader;
            measurementText.font = font;
        }
        else if (CurrentSettings.DimensionMode == (int)CRPP_LiftPlanSettings.DimensionModeType.Obscured && measurementLine.material.shader.name != "Transparent/UnlitTransparentColor")
        {
            Shader shader = Shader.Find("Transparent/UnlitTransparentColor");
            var font = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;
            new LineRendererUtil().SetShader(measurementLine, shader);
            bg.GetComponent<Image>().material.shader = shader;
            measurementText.font = font;
        }
    }

    /// <summary>
    /// Unlike SetDimensionMode, this applies the shader and font without checking the current
    /// shader, so Start always sets them.
    /// </summary>
    public virtual void InitDimensionMode()
    {
        if (CurrentSettings.DimensionMode == (int)CRPP_LiftPlanSettings.DimensionModeType.AlwaysOnTop)
        {
            Shader shader = Shader.Find("Transparent/Diffuse ZWrite Off");
            var font = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;
            new LineRendererUtil().SetShader(measurementLine, shader);
            bg.GetComponent<Image>().material.shader = shader;
            measurementText.font = font;
        }
        else if (CurrentSettings.DimensionMode == (int)CRPP_LiftPlanSettings.DimensionModeType.Obscured)
        {
            Shader shader = Shader.Find("Transparent/UnlitTransparentColor");
            var font = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;
            new LineRendererUtil().SetShader(measurementLine, shader);
            bg.GetComponent<Image>().material.shader = shader;
            measurementText.font = font;
        }
    }

    public virtual float GetScaledOffsetX()
    {
        // Uses the FontSize setting, floored at MinTextSize, not the zoom-derived scale; a
        // preferred width of 4 with FontSize 2 gives 4 * 2.5 * 0.5 = 5.
        float textSize = CurrentSettings.FontSize < MinTextSize ? MinTextSize : CurrentSettings.FontSize;
        float padding = 0;

        Vector2 size = measurementText.GetPreferredValues(measurementText.text);
        return size.x * textSize * 0.5f + padding;
    }

    public virtual float GetScaledOffsetZ()
    {
        float textSize = CurrentSettings.FontSize < MinTextSize ? MinTextSize : CurrentSettings.FontSize;
        // The padding uses the unfloored FontSize; a preferred height of 1 with FontSize 3 gives 1
        // * 3 * 0.5 + 0.2 = 1.7.
        float padding = CurrentSettings.FontSize / 15;

        Vector2 size = measurementText.GetPreferredValues(measurementText.text);
        return size.y * textSize * 0.5f + padding;
    }
}
