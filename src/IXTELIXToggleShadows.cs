/*
 * Singleton behind the shadows button. Awake looks up the light object named Sun_LightObject and
 * this object's Image. OnButtonDown requests the opposite of GlobalSettings.showShadows and copies
 * mShadowsOn into that global. Only when the global now differs from the stored settings does it
 * update them and send a SettingEdited call with the new value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IXTELIXToggleShadows : IXTELIXSingleton<IXTELIXToggleShadows>
{
    public Sprite shadowsOn;
    public Sprite shadowsOff;
    Image buttonImage;

    private Light mDirectional;
    private bool mShadowsOn;

    void Awake()
    {
        // GameObject.Find returns null when no active object has this name, and GetComponent on
        // that null then throws.
        mDirectional = GameObject.Find("Sun_LightObject").GetComponent<Light>();
        buttonImage = GetComponent<Image>();
    }

    private void OnButtonDown()
    {
        ShadowsOn(!GlobalSettings.showShadows);
        GlobalSettings.showShadows = mShadowsOn;

        if (SettingsManager.Instance.CurrentSettings.Shadows != GlobalSettings.showShadows)
        {
            SettingsManager.Instance.CurrentSettings.Shadows = GlobalSettings.showShadows;
            WebCallsUtil.ExternalCall("SettingEdited", WebCallsUtil.CreateParam("Shadows", SettingsManager.Instance.CurrentSettings.Shadows.ToString()));
        }
    }

    public void ShadowsOn(bool shadowValue)
    {
    }
}
