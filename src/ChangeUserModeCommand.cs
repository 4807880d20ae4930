/*
 * Switches the user mode and loads the menu that fits the new mode and active sub-app. Subscribers
 * are then notified through a static event.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ChangeUserModeCommand : AbstractCommand
{
    //----------------------------------------
    // Events/Delegates
    //----------------------------------------
    #region EventsDelegates

    public static event Action userModeChanged;

    #endregion EventsDelegates

    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private UserModeParameter mUserModeParam;
    /// <summary>
    /// Records the mode that was active before this command changed it.
    /// </summary>
    private EUserModes mOldUserMode;

    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties

    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public ChangeUserModeCommand(AbstractParameter aParam) : base(aParam)
    {
        mUserModeParam = aParam as UserModeParameter;
    }


    public override void Execute()
    {
        base.Execute();

        mOldUserMode = GlobalSettings.currentUserMode;
        // The branches below read GlobalSettings.currentUserMode after this call, not the
        // requested value.
        UserModeHandler.Instance.ChangeMode((EUserModes)mUserModeParam.ViewMode);

        // Selection is enabled whichever mode is chosen.
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        
        //load main menu for edit mode
        if (GlobalSettings.currentUserMode == EUserModes.Edit || GlobalSettings.currentUserMode == EUserModes.EditJobsite)
        {
            // Rigging Designer keeps its current menu; other sub-apps load the jobsite menu.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
            {
                GlobalSettings.MenuData.JobsiteMenu.LoadMenu();
            }

            // Any crane load location targets from a previous search are cleared on entering edit
            // mode.
            var searchPOI = GameObject.FindObjectOfType<SetCraneLoadLocation3DLP>();
            if (searchPOI != null)
                searchPOI.ClearTargets();

            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        }
        else if (GlobalSettings.currentUserMode == EUserModes.SearchSetup)
        {
            // Search setup opens the jobsite info menu in Sketchpad and the first search setup
            // page elsewhere.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad)
                GlobalSettings.MenuData.JobsiteInfo.LoadMenu();
            else
                GlobalSettings.MenuData.SearchSetupPg1.LoadMenu();
        }

        // Raised after the menus are loaded, so listeners see the new mode and menu.
        userModeChanged?.Invoke();
    }

    #endregion PublicMethods

}
