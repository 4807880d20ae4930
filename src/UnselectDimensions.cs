using UnityEngine;

public class UnselectDimensions : MonoBehaviour
{
    void OnSelected()
    {
        // && binds tighter than ||, so EditJobsite mode takes the first branch in every sub-app,
        // including the rigging designer.
        if(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner && GlobalSettings.currentUserMode == EUserModes.Edit || GlobalSettings.currentUserMode == EUserModes.EditJobsite) 
            WebCallsUtil.SelectObject("0");
        else
            IXTELIXSingleton<A1ABHEventController>.Instance.ClearDisplayPanel();

        // In GalraTix this also runs after the branch above, so SelectObject("0") can run twice.
        if(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix)
            WebCallsUtil.SelectObject("0");
    }
}
