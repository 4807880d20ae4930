/*
 * Draws a ruler-style map measurement: a main line, two side lines and a label that faces the way
 * the camera faces, styled from PlayerPrefsUtil keys rather than app settings. Label size never
 * follows the camera; it comes from the fixed distance of 10 plus a stored text-size offset.
 * Dimension mode 0 or 1 picks the shader and font for all three lines, the background and the
 * text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Reloadify_UnityGameClient.Base;

public class MapMeasurementDisplay : MeasurementDisplay
{
    public LineRenderer measurementSideLine1;
    public LineRenderer measurementSideLine2;

    public bool isRiggingDimension;

    public override void UpdateView()
    {
        // Only the camera is null-checked; the label takes the camera's rotation so its text stays
        // parallel to the view plane.
        if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera)
        {
            bg.transform.LookAt(bg.transform.position + IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.rotation * Vector3.forward,
                 IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.rotation * Vector3.up);
        }
    }

    /// <summary>
    /// The local position is always StoredTextPosition plus AdjustedTextPosition, e.g. (0,1,0) plus
    /// (0.5,0,0) places the label at (0.5,1,0).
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
        // Colour and width each go to all three lines through LineRendererUtil.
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
            // Only the main line's shader is compared; a match skips the swap for side lines,
            // background and font too.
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
        // Applies without the shader check, so shader and font are always looked up again.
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
        float _customCameraDist = 10f;
        bg.sizeDelta = measurementText.GetPreferredValues(measurementText.text);
        float fontSizeCustomCam = MathUtil.ScaledValue(_customCameraDist, MinCameraZoom, MaxCameraZoom, MinTextSize, MaxTextSize);
        // The offset is read from the "RulerTextSize" preference, 0 when unset; unlike the other
        // displays, the result is not divided by TextSizeScale.
        float offsetSize = PlayerPrefsUtil.GetFloat("RulerTextSize", 0f);
        // Floor at MinTextSize: a scaled size of 0.5 with an offset of -1 gives -0.5, which is
        // raised to MinTextSize.
        fontSizeCustomCam = fontSizeCustomCam + offsetSize < MinTextSize ? MinTextSize : fontSizeCustomCam + offsetSize;

        bg.transform.localScale = new Vector3(fontSizeCustomCam, fontSizeCustomCam, fontSizeCustomCam);

        // val is MathUtil.ScaledValue of the font size, taken from the text-size range onto 0.2
        // and 1, and sets the local Y only when useDefaultTextSizeOffset is set.
        float valCustomCam = MathUtil.ScaledValue(fontSizeCustomCam, MinTextSize, MaxTextSize, 0.2f, 1f);
        if (useDefaultTextSizeOffset)
            bg.transform.localPosition = bg.transform.localPosition.Y(valCustomCam);
    }

    public override void UpdateTextData()
    {
        if (null != IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera)
        {
            if (bg.gameObject.activeSelf)
            {
                SetBGImageEnabled();
                TextZoomScale();
                // Text colour comes from the "RulerTextColor" preference, black when unset.
                Color color = PlayerPrefsUtil.GetColor("RulerTextColor", Color.black);
                SetTextColor(color);
            }
        }
    }

    public override void UpdateLine()
    {
        // Width falls back to 0 and colour to black when the preferences are unset; the width is
        // not divided by LineWidthScale.
        float width = PlayerPrefsUtil.GetFloat("RulerLineWidth", 0f);
        Color color = PlayerPrefsUtil.GetColor("RulerLineColor", Color.black);

        SetLineWidth(width);
        SetLineColor(color);
    }
}
