/*
 * Shows grid coordinate labels whose size comes from CurrentSettings.FontSize and whose shader and
 * font follow the grid's see-through flag. Start sets MinTextSize to 0, applies the shader once,
 * then sizes, offsets and colours the label. Update rechecks the shader every frame, and the base
 * text and line updates are replaced by empty overrides.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Reloadify_UnityGameClient.Base;

public class GridMeasurementDisplay : MeasurementDisplay
{
    /// <summary>
    /// Grid found by type on first use and kept; only its IsGridSeeThrough flag is read.
    /// </summary>
    IXTELIXGrid a1agrid;

    /// <summary>
    /// Top labels are pushed in the positive direction, others in the negative.
    /// </summary>
    public bool isTopText { get; set; } = true;
    public override void Start()
    {
        // With a floor of 0, the font size is only kept from going negative.
        MinTextSize = 0f;

        UpdateView();

        InitDimensionMode();

        UpdateTextData();

    }

    public override void Update()
    {
        // YOU NEED THIS TO CHANGE THE MEASUREMENT MODE PROPERLY
        SetDimensionMode();
    }

    public override void UpdateView()
    {
    }

    public float GetGridScaledOffset()
    {
        // Both terms flip sign for bottom text: text width 2 and FontSize 1.5 give 2 × 1.5 × 0.5 +
        // 1.5/15 = 1.6 for top text and -1.6 for bottom text.
        float sizeChanger = CurrentSettings.FontSize < MinTextSize ? MinTextSize : CurrentSettings.FontSize;
        sizeChanger = isTopText ? sizeChanger : -sizeChanger;

        float maxOffset = isTopText ? CurrentSettings.FontSize / 15f : -CurrentSettings.FontSize / 15f;

        return measurementText.GetPreferredValues(measurementText.text).x * sizeChanger * 0.5f + maxOffset;
    }

    public override void TextZoomScale()
    {
        bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);

        // Scale is FontSize floored at MinTextSize. Then labels containing "X" move along z and
        // others along x by GetGridScaledOffset, which is added to the current position on every
        // call.
        float minTextSize = CurrentSettings.FontSize < MinTextSize ? MinTextSize : CurrentSettings.FontSize;
        bg.transform.localScale = new Vector3(minTextSize, minTextSize, minTextSize);

        //keep this
        if (measurementText.text.Contains("X"))
            bg.transform.position = new Vector3(bg.transform.position.x, bg.transform.position.y, bg.transform.position.z + GetGridScaledOffset());
        else
            bg.transform.position = new Vector3(bg.transform.position.x + GetGridScaledOffset(), bg.transform.position.y, bg.transform.position.z);
    }

    public override void UpdateTextData()
    {
        // The background is not enabled here; labels containing a minus sign are coloured red, all
        // others black.
        if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera)
        {
            if (bg.gameObject.activeSelf)
            {
                TextZoomScale();
                SetTextColorBasedOnLabel(measurementText.text);
            }
        }
    }

    public void SetTextColorBasedOnLabel(string label)
    {
        if (label.Contains("-"))
        {
            SetTextColor(Color.red);
        }
        else
        {
            SetTextColor(Color.black);
        }
    }
    /// <summary>
    /// Empty overrides keep the base text and line updates from running for grid labels.
    /// </summary>
    public override void UpdateText()
    {

    }

    public override void UpdateLine()
    {
        
    }

    public override void SetDimensionMode()
    {
        // The grid is looked up once and cached. If no IXTELIXGrid exists, the next line throws.
        if (a1agrid == null)
            a1agrid = FindObjectOfType<IXTELIXGrid>();

        // See-through grids get the shader without depth writes and the transparent font; opaque
        // grids get Unlit/Texture and the opaque font, applied to the main line and background
        // only.
        if (a1agrid.IsGridSeeThrough)
        {
            // A matching shader name skips the swap, so the call from Update each frame costs one
            // comparison when nothing changed.
            if (measurementLine.material.shader.name != "Transparent/Diffuse ZWrite Off")
            {
                Shader newShader = Shader.Find("Transparent/Diffuse ZWrite Off");

                TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;

                new LineRendererUtil().SetShader(measurementLine, newShader);

                bg.GetComponent<Image>().material.shader = newShader;

                measurementText.font = newFont;
            }
        }
        else
        {
            if (measurementLine.material.shader.name != "Unlit/Texture")
            {
                Shader newShader = Shader.Find("Unlit/Texture");

                TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;

                new LineRendererUtil().SetShader(measurementLine, newShader);

                bg.GetComponent<Image>().material.shader = newShader;

                measurementText.font = newFont;
            }
        }
    }

    public override void InitDimensionMode()
    {
        // Same choice as SetDimensionMode without the shader check, so shader and font are always
        // reapplied.
        if (a1agrid == null)
            a1agrid = FindObjectOfType<IXTELIXGrid>();

        if (a1agrid.IsGridSeeThrough)
        {
            Shader newShader = Shader.Find("Transparent/Diffuse ZWrite Off");

            TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Transparent") as TMP_FontAsset;

            new LineRendererUtil().SetShader(measurementLine, newShader);

            bg.GetComponent<Image>().material.shader = newShader;

            measurementText.font = newFont;
        }
        else
        {
            Shader newShader = Shader.Find("Unlit/Texture");

            TMP_FontAsset newFont = Resources.Load("Fonts & Materials/LiberationSans SDF Opaque") as TMP_FontAsset;

            new LineRendererUtil().SetShader(measurementLine, newShader);

            bg.GetComponent<Image>().material.shader = newShader;

            measurementText.font = newFont;
        }
    }
}
