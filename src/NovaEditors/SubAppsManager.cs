using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Switches menus, camera mode, grid and view settings when the active sub-app changes, either
    /// by user choice or by loading a lift plan.
    /// </summary>
    public class SubAppsManager : MonoBehaviour
    {
        /// <summary>
        /// Used so default settings and the perspective camera are restored only when leaving the
        /// sketch pad, not on every switch.
        /// </summary>
        private SubApps previousSubApp;
        private ViewManager viewManager;
        private int sketchpadGridThickness { get; set; } = 20;

        private void OnEnable()
        {
            viewManager = FindObjectOfType<ViewManager>();
            DoNotDestroyData.SubAppSet += SubAppSet;
            LiftPlanManager.LiftPlanLoaded += LiftPlanLoaded;
        }

        private void OnDisable()
        {
            DoNotDestroyData.SubAppSet -= SubAppSet;
            LiftPlanManager.LiftPlanLoaded -= LiftPlanLoaded;
        }

        /// <summary>
        /// Runs when a lift plan is loaded; unlike SubAppSet it does not restore defaults, and it
        /// loads the matching menu unconditionally.
        /// </summary>
        public void LiftPlanLoaded(SubApps subApp)
        {
            switch (subApp)
            {
                case SubApps.None:
                    Load3DLPMenu();
                    GlobalSettings.MenuData.StartPage.LoadMenu();
                    break;
                case SubApps.Sketchpad:
                    if (previousSubApp != SubApps.Sketchpad)
                    {
                        SketchpadSettings();
                    }
                    SetSketchpadSceneView();
                    GlobalSettings.MenuData.JobsiteInfo.LoadMenu();
                    break;
                case SubApps.JobsiteDesigner:
                    GlobalSettings.MenuData.JobsiteMenu.LoadMenu();
                    break;
                case SubApps._RiggingDesigner:
                case SubApps._RiggingDesigner2:
                    GlobalSettings.MenuData.Rigging.LoadMenu();
                    break;
            }
            previousSubApp = subApp;
        }

        /// <summary>
        /// Sub-apps with no case here, such as _RiggingDesigner, change nothing except
        /// previousSubApp.
        /// </summary>
        public void SubAppSet(SubApps subApp)
        {
            switch (subApp)
            {
                case SubApps.None:
                    DefaultSettings();
                    SetDefaultSceneView();
                    Load3DLPMenu();
                    break;
                case SubApps.Sketchpad:
                    SketchpadSettings();
                    SetSketchpadSceneView();
                    LoadSketchpadMenu();
                    break;
                case SubApps.JobsiteDesigner:
                    DefaultSettings();
                    SetDefaultSceneView();
                    LoadJobsiteDesignerMenu();
                    break;
                case SubApps._RiggingDesigner2:
                    DefaultSettings();
                    SetDefaultSceneView();
                    LoadRiggingDesignerMenu();
                    break;
            }
            // Must be set after the switch, because DefaultSettings and SetDefaultSceneView read
            // the old value.
            previousSubApp = subApp;
        }

        private void Load3DLPMenu()
        {
            if (_3DLPMenusLibrary.ActiveMenu == GlobalSettings.MenuData.JobsiteInfo)
            {
                GlobalSettings.MenuData.StartPage.LoadMenu();
            }
        }

        /// <summary>
        /// Keeps the user on any of these menus when entering the sketch pad; any other menu is
        /// replaced by JobsiteInfo.
        /// </summary>
        private void LoadSketchpadMenu()
        {
            if (
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.JobsiteInfo &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.LoadPage &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.JobsiteMenu &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.CraneConfiguration &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.LiftSimulation &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.MeasurementTool)
            {
                GlobalSettings.MenuData.JobsiteInfo.LoadMenu();
            }
        }

        private void LoadJobsiteDesignerMenu()
        {
            GlobalSettings.MenuData.JobsiteMenu.LoadMenu();
        }

        /// <summary>
        /// Stays on a rigging-related menu if one is open, otherwise opens the main Rigging menu.
        /// </summary>
        private void LoadRiggingDesignerMenu()
        {
            if (
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.Rigging &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.RiggingHardware &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.CustomRigging &&
                _3DLPMenusLibrary.ActiveMenu != GlobalSettings.MenuData.ImportRigging)
            {
                GlobalSettings.MenuData.Rigging.LoadMenu();
            }
        }

        /// <summary>
        /// Only the sketch pad switches to orthographic with a hidden gizmo, so only leaving it
        /// needs to undo that.
        /// </summary>
        private void SetDefaultSceneView()
        {
            if (previousSubApp != SubApps.Sketchpad)
            {
                return;
            }
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = false;
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.HideSceneGizmo(false);
        }

        private void SetSketchpadSceneView()
        {
            viewManager.SetTopDown2DView();
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = true;
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.HideSceneGizmo(true);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.orthographicSize = 37f;
            // Sets the camera height after a one-second delay, presumably after the top-down view
            // change has positioned the camera; setting it at once could be overwritten.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localPosition =
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localPosition.Y(7000f);
            }, 1f);
        }

        /// <summary>
        /// Saves the current ground, shadow, clearance and grid values to PlayerPrefs before
        /// overriding them, so DefaultSettings can restore them. Calling this twice in a row
        /// without leaving the sketch pad would save the sketch pad values as the originals.
        /// </summary>
        public void SketchpadSettings()
        {
            PlayerPrefsUtil.SetFloat("LPGround", SettingsManager.Instance.CurrentSettings.Ground);
            PlayerPrefsUtil.SetBool("LPShadows", SettingsManager.Instance.CurrentSettings.Shadows);
            PlayerPrefsUtil.SetBool("LPCheckClearances", SettingsManager.Instance.CurrentSettings.CheckClearances);
            PlayerPrefsUtil.SetBool("LPCheckCraneToCraneClearances", SettingsManager.Instance.CurrentSettings.CheckCraneToCraneClearances);
            WebCallsUtil.EditSettings("Ground", 0);
            WebCallsUtil.EditSettings("Shadows", false);
            WebCallsUtil.EditSettings("CheckClearances", false);
            WebCallsUtil.EditSettings("CheckCraneToCraneClearances", false);
            WebCallsUtil.EditSettings("CheckCraneToCraneClearances", false);

            PlayerPrefsUtil.SetFloat("gridThickness", IXTELIXSingleton<IXTELIXGrid>.Instance.GridThickness);
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(sketchpadGridThickness);
        }

        /// <summary>
        /// Restores values saved by SketchpadSettings; the fallbacks (grid 20, ground 0, features
        /// off) apply if nothing was saved.
        /// </summary>
        private void DefaultSettings()
        {
            if (previousSubApp != SubApps.Sketchpad)
            {
                return;
            }

            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(PlayerPrefsUtil.GetFloat("gridThickness", 20f));
            float ground = PlayerPrefsUtil.GetFloat("LPGround", 0);
            bool shadows = PlayerPrefsUtil.GetBool("LPShadows", false);
            bool checkClearances = PlayerPrefsUtil.GetBool("LPCheckClearances", false);
            bool checkCraneToCraneClearances = PlayerPrefsUtil.GetBool("LPCheckCraneToCraneClearances", false);
            WebCallsUtil.EditSettings("Ground", ground);
            WebCallsUtil.EditSettings("Shadows", shadows);
            WebCallsUtil.EditSettings("CheckClearances", checkClearances);
            WebCallsUtil.EditSettings("CheckCraneToCraneClearances", checkCraneToCraneClearances);
        }
    }
}
