/*
 * Menu validation handlers that choose which publish actions appear. Sharing a sketch plan is
 * shown only while the active sub-app is Sketchpad, and print, share and export are shown in every
 * other case, so the two groups never appear together; OpenSharePlanPopup opens the share popup.
 */
using Battlehub.UIControls.MenuControl;
using UnityEngine;

public class PublishMenuVisibility : MonoBehaviour
{
    public void CanShareSketchPlan(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad;
    }
    
    public void CanPrint(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.Sketchpad;
    }
    
    public void CanShare(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.Sketchpad;
    }

    public void CanExport(MenuItemValidationArgs args)
    {
        args.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.Sketchpad;
    }

    public void OpenSharePlanPopup()
    {
        ShareSketchplanPopUp.CreateNew();
    }
}
