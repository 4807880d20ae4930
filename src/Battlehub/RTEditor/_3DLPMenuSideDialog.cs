/*
 * Side menu dialog that keeps a blocker over the menu and scene until a lift plan is loaded, and
 * picks a default menu per sub-app. Init shows WindowManager3DLP's MenuAndSceneBlocker only while
 * no plan is loaded. Enabling subscribes to lift-plan-loaded and sub-app-set events. Both load the
 * sub-app's default menu and hide the blocker; the sub-app event does so only once a plan is
 * loaded. Menu overrides are forwarded to the scene manager's LPMenuDialog and then announced
 * through static events.
 */
using System;

namespace Battlehub.RTEditor
{
    public class _3DLPMenuSideDialog : MenuDialogBase
    {
        /// <summary>
        /// The events are static, so listeners hear overrides from any instance of this dialog.
        /// </summary>
        public static event Action<UnityEngine.GameObject> FullScreenMenuOpened;

        public static event Action<UnityEngine.GameObject> MenuOpened;

        public override void Init()
        {
            base.Init();

            UnityEngine.Object.FindObjectOfType<WindowManager3DLP>().MenuAndSceneBlocker.SetActive(!LiftPlanManager.LiftPlanCurrentlyLoaded);
        }
        protected override void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means a disabled dialog reacts to
            // neither event.
            DoNotDestroyData.SubAppSet += OnSubAppChanged;
            LiftPlanManager.LiftPlanLoaded += LiftPlanLoaded;
        }

        protected override void OnDisable()
        {
            DoNotDestroyData.SubAppSet -= OnSubAppChanged;
            LiftPlanManager.LiftPlanLoaded -= LiftPlanLoaded;
        }

        public void SetDefaultMenu()
        {
        }

        public void OverrideActiveMenu(UnityEngine.GameObject customPrefab)
        {
            IXTELIXSceneManager.Instance.LPMenuDialog.OverrideActiveMenu(customPrefab);
            // Raised after the override, so listeners see the new menu already active.
            MenuOpened?.Invoke(customPrefab);
        }

        public void OverrideActiveMenuExtendedScreen(UnityEngine.GameObject customPrefab)
        {
            IXTELIXSceneManager.Instance.LPMenuDialog.OverrideActiveMenuExtendedScreen(customPrefab);
            FullScreenMenuOpened?.Invoke(customPrefab);           
        }

        public void FindAndShowMenuSelected(string menu)
        {
            aButtonGroup.FindAndShowSelected(menu);
        }
       
        void LiftPlanLoaded(string liftPlanName, SubApps subApp)
        {
            DefaultMenuForEachSubApp(subApp);
            UnityEngine.Object.FindObjectOfType<WindowManager3DLP>().MenuAndSceneBlocker.SetActive(false);
        }

        void OnSubAppChanged(SubApps subApp)
        {
            // Sub-app changes before any plan loads are ignored, which leaves the blocker up.
            if(LiftPlanManager.LiftPlanCurrentlyLoaded)
            {
                DefaultMenuForEachSubApp(subApp);
                UnityEngine.Object.FindObjectOfType<WindowManager3DLP>().MenuAndSceneBlocker.SetActive(false);
            }         
        }

        void DefaultMenuForEachSubApp(SubApps subApp)
        {
            // Sketchpad opens jobsite info, while JobsiteDesigner and None open the start page.
            // Any other sub-app keeps the current menu, and if MenusLibrary is null nothing loads.
            switch (subApp)
            {
                case SubApps.Sketchpad:
                    GlobalSettings.MenusLibrary?.LoadJobsiteInfo();
                    break;
                case SubApps.JobsiteDesigner:
                    GlobalSettings.MenusLibrary?.LoadStartPage();
                    break;
                case SubApps.None:
                    GlobalSettings.MenusLibrary?.LoadStartPage();
                    break;
                default:  break;
            }
        }
    }
}
