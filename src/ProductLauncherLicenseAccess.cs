/*
 * Turns the launcher's product buttons on or off from the account's license flags and shows a
 * warning image for each product without a license. ValidateLicenses applies the plain license
 * state; OnDeveloperToolSet, run from DoNotDestroyData's static developerToolSet event, unlocks
 * every product while developer tools are on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Windows;

public class ProductLauncherLicenseAccess : MonoBehaviour
{
    public Button riggingDesignerButton;
    public Image riggingLicenseWarningImg;

    public Button _3dlpButton;
    public Image _3dlpLicenseWarningImg;

    public Button sketchpadButton;
    public Image sketchpadLicenseWarningImg;

    public Button _JobsiteDesignerButton;
    public Image _JobsiteDesignerLicenseWarningImg;

    void Start()
    {
        DoNotDestroyData.developerToolSet += OnDeveloperToolSet;
    }

    /// <summary>
    /// Removes the handler added in Start so the static event doesn't keep calling a destroyed
    /// launcher.
    /// </summary>
    private void OnDestroy()
    {
        DoNotDestroyData.developerToolSet -= OnDeveloperToolSet;
    }


    public void ValidateLicenses()
    {
       var accInfo = IXTELIXSingleton<DoNotDestroyData>.Instance.Account;

        // Some buttons switch the Button component's enabled state, and others set interactable.
        // Each warning image is the inverse of its license flag.
        _3dlpButton.enabled = accInfo.has3dlpAppLicense;
        _3dlpLicenseWarningImg.enabled = !accInfo.has3dlpAppLicense;

        riggingDesignerButton.interactable = accInfo.hasRiggingDesignerAppLicense;
        riggingLicenseWarningImg.enabled = !accInfo.hasRiggingDesignerAppLicense;

        sketchpadButton.interactable = accInfo.hasSketchpadAppLicense;
        sketchpadLicenseWarningImg.enabled = !accInfo.hasSketchpadAppLicense;

        _JobsiteDesignerButton.enabled = accInfo.hasJobsiteDesignerAppLicense;
        _JobsiteDesignerLicenseWarningImg.enabled = !accInfo.hasJobsiteDesignerAppLicense;

    }

    /// <summary>
    /// Update licenses based on the dev tools setting
    /// </summary>
	void OnDeveloperToolSet(bool developerTools)
	{
		var accInfo = IXTELIXSingleton<DoNotDestroyData>.Instance.Account;


		if (accInfo != null)
		{
            // developerTools ? developerTools : flag equals developerTools || flag, so a warning
            // shows only when tools are off and the license is missing. Example: tools on and no
            // license give an enabled button and no warning.
            _3dlpButton.enabled = developerTools ? developerTools : accInfo.has3dlpAppLicense;
			_3dlpLicenseWarningImg.enabled = !developerTools && !accInfo.has3dlpAppLicense;

			riggingDesignerButton.interactable = developerTools ? developerTools : accInfo.hasRiggingDesignerAppLicense;
			riggingLicenseWarningImg.enabled = !developerTools && !accInfo.hasRiggingDesignerAppLicense;

			sketchpadButton.interactable = developerTools ? developerTools : accInfo.hasSketchpadAppLicense;
			sketchpadLicenseWarningImg.enabled = !developerTools && !accInfo.hasSketchpadAppLicense;

			_JobsiteDesignerButton.enabled = developerTools ? developerTools : accInfo.hasLicense;
			_JobsiteDesignerLicenseWarningImg.enabled = !developerTools && !accInfo.hasLicense;
		}
	}
}
