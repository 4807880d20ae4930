/*
 * Menu validation handlers and one action for moving between sub-apps. Purchase items are visible
 * only while the matching license is missing. Open items need the license and a sub-app that is
 * not already open. The return item needs a 3DLP license and an active sub-app. ReturnTo3DLPView
 * resets the active sub-app and hands off to a scene manager.
 */
using Battlehub.UIControls.MenuControl;
using Sketchpad;
using UnityEngine;
using UnityEngine.SceneManagement;
using JobsiteDesigner;
using RiggingDesigner;

public class SubAppButtonVisibility : MonoBehaviour
{

    #region --- SKETCHPAD ---

    public void CanPurchaseSPLicense(MenuItemValidationArgs args)
    {
        args.IsVisible = !IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
    }

    public void CanOpenSketchpad(MenuItemValidationArgs args)
    {
        args.IsVisible = !SceneManager.GetSceneByName(Scenes._Sketchpad.ToString()).isLoaded &&
                         IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;

        // IsValid depends only on the license, not on whether the Sketchpad scene is loaded.
        args.IsValid = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
    }

    #endregion

    #region --- JOBSITE DESIGNER ---

    public void CanPurchaseJDLicense(MenuItemValidationArgs args)
    {
        args.IsVisible = !IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;
    }
    public void CanOpenJobsiteDesigner(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.JobsiteDesigner &&
                         IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;

        args.IsValid = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;
        // Applied after the license check, so on mobile the item stays hidden even when licensed,
        // while IsValid is left as it is.
        args.IsVisible = args.IsVisible && !GlobalSettings.IsMobile;
    }
    #endregion
    
    #region --- 3DLP SHARED ---

    public void CanReturnTo3DLP(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.has3dlpAppLicense && 
                         IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.None;
    }

    public void ReturnTo3DLPView()
    {
        // The reset happens before the search, so the active sub-app is cleared even when no
        // manager is found. The checks run Sketchpad, then Jobsite Designer, then Rigging
        // Designer, and only the first manager found is called.
        IXTELIXSingleton<DoNotDestroyData>.Instance.SetActiveSubApp(SubApps.None);

        if (FindObjectOfType<SketchpadSceneManager>() != null)
        {
            FindObjectOfType<SketchpadSceneManager>().ReturnTo3DLPView();
            return;
        }

        if (FindObjectOfType<JDSceneManager>() != null)
        {
            FindObjectOfType<JDSceneManager>().ReturnTo3DLPView();
            return;
        }

        if (FindObjectOfType<RDSceneManager>() != null)
        {
            FindObjectOfType<RDSceneManager>().ReturnTo3DLPView();
        }
    }

    #endregion
}
