/*
 * A Publish dropdown whose print, share and export entries open their MenuPanelSelect panels and
 * whose share-sketchplan entry opens a popup; each entry then closes the dropdown. Which entries
 * are visible depends on the active sub-app. That choice is reapplied whenever
 * DoNotDestroyData.SubAppSet or LiftPlanManager.LiftPlanLoaded is raised.
 */
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class PublishMenu : TopMenu
    {
        [SerializeField]
        private Button printButton;

        [SerializeField]
        private MenuPanelSelect printMenu;

        [SerializeField]
        private Button shareButton;

        [SerializeField]
        private MenuPanelSelect shareMenu;

        [SerializeField]
        private Button exportButton;

        [SerializeField]
        private MenuPanelSelect exportMenu;

        [SerializeField]
        private Button shareSketchplanButton;

        private void OnEnable()
        {
            // TopMenu.OnEnable is not virtual and is hidden by this method, so it has to be called
            // explicitly to hook up the menu button.
            base.OnEnable();
            printButton.Clicked += Print;
            shareButton.Clicked += Share;
            exportButton.Clicked += Export;
            shareSketchplanButton.Clicked += ShareSketchplan;
            DoNotDestroyData.SubAppSet += SubAppSet;
            LiftPlanManager.LiftPlanLoaded += SubAppSet;
        }

        private void OnDisable()
        {
            base.OnDisable();
            printButton.RemoveAllClickListeners();
            shareButton.RemoveAllClickListeners();
            exportButton.RemoveAllClickListeners();
            shareSketchplanButton.RemoveAllClickListeners();
            DoNotDestroyData.SubAppSet -= SubAppSet;
            LiftPlanManager.LiftPlanLoaded -= SubAppSet;
        }

        private void Export()
        {
            // If the panel reference is unset, ?. skips it and the dropdown still closes.
            exportMenu?.LoadMenu();
            CloseMenu();
        }

        private void Share()
        {
            shareMenu?.LoadMenu();
            CloseMenu();
        }

        private void Print()
        {
            printMenu?.LoadMenu();
            CloseMenu();
        }

        private void ShareSketchplan()
        {
            ShareSketchplanPopUp.Create();
            CloseMenu();
        }

        /// <summary>
        /// Only None shows print, share and export. Sketchpad shows only share sketchplan.
        /// JobsiteDesigner, _RiggingDesigner and _GalraTix hide all four. Any value without a case
        /// leaves the buttons as they were.
        /// </summary>
        public void SubAppSet(SubApps subApp)
        {
            switch (subApp)
            {
                case SubApps.None:
                    printButton.gameObject.SetActive(true);
                    shareButton.gameObject.SetActive(true);
                    exportButton.gameObject.SetActive(true);
                    shareSketchplanButton.gameObject.SetActive(false);
                    break;
                case SubApps.Sketchpad:
                    printButton.gameObject.SetActive(false);
                    shareButton.gameObject.SetActive(false);
                    exportButton.gameObject.SetActive(false);
                    shareSketchplanButton.gameObject.SetActive(true);
                    break;
                case SubApps.JobsiteDesigner:
                    printButton.gameObject.SetActive(false);
                    shareButton.gameObject.SetActive(false);
                    exportButton.gameObject.SetActive(false);
                    shareSketchplanButton.gameObject.SetActive(false);
                    break;
                case SubApps._RiggingDesigner:
                    printButton.gameObject.SetActive(false);
                    shareButton.gameObject.SetActive(false);
                    exportButton.gameObject.SetActive(false);
                    shareSketchplanButton.gameObject.SetActive(false);
                    break;
                case SubApps._GalraTix:
                    printButton.gameObject.SetActive(false);
                    shareButton.gameObject.SetActive(false);
                    exportButton.gameObject.SetActive(false);
                    shareSketchplanButton.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
