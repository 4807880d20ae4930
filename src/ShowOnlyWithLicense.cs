/*
 * Deactivates this GameObject when it is enabled unless the account holds the license for the
 * configured sub app. None and any unlisted value count as unlicensed. The check runs only in
 * OnEnable, and a deactivated object stays hidden until something re-enables it.
 */
using UnityEngine;

public class ShowOnlyWithLicense : MonoBehaviour
{
    [SerializeField]
    private SubApps license = SubApps.None;

    private void OnEnable()
    {
        gameObject.SetActive(HasLicense());
    }

    private bool HasLicense()
    {
        switch(license)
        {
            case SubApps.JobsiteDesigner:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;
            case SubApps.Sketchpad:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
            case SubApps._RiggingDesigner:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasRiggingDesignerAppLicense;
            case SubApps._GalraTix:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense;
            default: 
                return false;
        }
    }
}
