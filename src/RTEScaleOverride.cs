/*
 * Once the runtime editor exists, raises the UI scale to 3 on screens wider or taller than 2500
 * pixels, but only if the stored scale is still about 1.
 */
using UnityEngine;
using Battlehub.RTCommon;
using Battlehub.RTEditor;

public class RTEScaleOverride : EditorExtension
{
    [SerializeField] private float Scale = 1.5f;

    protected override void OnEditorExist()
    {
        ISettingsComponent settings = IOC.Resolve<ISettingsComponent>();

        // A scale already changed away from 1, within 0.001, is left alone.
        if (Utilities.NearlyEqual(settings.UIScale, 1.0f, 0.001f))
        {
            if (Screen.currentResolution.height > 2500 || Screen.currentResolution.width > 2500)
            {
                settings.UIScale = 3;
            }
        }
    }
}
