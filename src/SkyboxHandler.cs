using UnityEngine;

/// <summary>
/// Shows the sky of the jobsite on the sky dome renderer: one material per Skyboxes value, or an
/// image from a URL. The chosen sky is kept in DoNotDestroyData so another scene can show the
/// same one. The order of Skyboxes is the order of the sky numbers stored in the settings.
/// </summary>
public class SkyboxHandler : IXTELIXSingleton<SkyboxHandler>
{
    public enum Skyboxes
    {
        NONE,
        BLUE,
        SUNSET,
        MORNING,
        CLOUDY,
        HILLS,
        GREENHILLS,
        MOUNTAINS,
        MOUNTAINS2,
        GREENMOUNTAINS,
        DESERTMOUNTAINS,
        OVERCAST,
        AFTERNOON,
        LATEAFTERNOON
    }

    [SerializeField]
    private Renderer skyRenderer;
    [SerializeField]
    private Material[] skyboxMaterials;

    private int mCurrentSky = -1;
    private string mCustomSkyURL;

    /// <summary>
    /// Shows sky number aSkyID; aForce applies it again even when it is already shown.
    /// </summary>
    public void SetSkyBox(int aSkyID, bool aForce)
    {
        if (aSkyID == mCurrentSky && !aForce)
        {
            return;
        }
        mCurrentSky = aSkyID;
        mCustomSkyURL = null;
        IXTELIXSingleton<DoNotDestroyData>.Instance.skyboxID = aSkyID;

        if (skyRenderer != null && skyboxMaterials != null && aSkyID >= 0 && aSkyID < skyboxMaterials.Length)
        {
            skyRenderer.sharedMaterial = skyboxMaterials[aSkyID];
        }
    }

    /// <summary>
    /// Sets the sky from a command: the image at URL when one is given, else sky number Sky.
    /// </summary>
    internal void LoadSkybox(SkyboxParameter aParam)
    {
        if (aParam == null)
        {
            return;
        }
        SetSkyBox(aParam.Sky, false);
        if (!string.IsNullOrEmpty(aParam.URL) && aParam.URL != mCustomSkyURL && skyRenderer != null)
        {
            mCustomSkyURL = aParam.URL;
            AssetLoader.Instance.ApplyImageToTexture(aParam.URL, skyRenderer.gameObject, null);
        }
    }

    /// <summary>
    /// Hides the sky (print mode draws on white) or shows it again.
    /// </summary>
    public void ToggleSkyBox(bool aOn)
    {
        if (skyRenderer != null)
        {
            skyRenderer.enabled = aOn;
        }
    }
}
