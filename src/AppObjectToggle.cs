using Battlehub.UIControls.MenuControl;
using System.Collections.Generic;
using UnityEngine;

//place this script above and UI/GameObject you want to have disappear in certain subapps
public class AppObjectToggle : MonoBehaviour
{
    /// <summary>
    /// The object is shown only in the sub-apps listed here. An empty list hides it in every
    /// sub-app unless doNotHideThisObject is set.
    /// </summary>
    [SerializeField] private List<SubApps> showOnlyInSubApp = new List<SubApps>();
    [SerializeField] private bool doNotHideThisObject = false;
    [SerializeField] private bool liftPlanRequired = true;

    
    #region unity_base

    private void Awake() //had to change to Awake cuz the parent has it set to awake and it was causing conflict
    {
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded += LiftPlanLoaded;

        OnSubAppChanged(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
    }

    private void OnDestroy()
    {
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded -= LiftPlanLoaded;
    }

    #endregion


    #region visibility_toggle

    void LiftPlanLoaded(SubApps subApp)
    {
        OnSubAppChanged(subApp);
    }

    void OnSubAppChanged(SubApps apps)
    {
        if (this == null || doNotHideThisObject) return;

        // Without a lift plan, the object is hidden in every sub-app except None, where the list
        // alone decides.
        if (liftPlanRequired && !LiftPlanManager.LiftPlanCurrentlyLoaded && apps != SubApps.None)
        {
            gameObject.SetActive(false);
            return;
        }

        if (showOnlyInSubApp.Contains(apps))
        {
            gameObject.SetActive(true);
            return;
        }

        gameObject.SetActive(false);
    }


    //Battlehub Override
    public void IsVisibleInSubApp(MenuItemValidationArgs args)
    {
        // The menu item is enabled and visible only while the active sub-app is in the list.
        args.IsValid = showOnlyInSubApp.Contains(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
        args.IsVisible = args.IsValid;
    }
    #endregion
}
