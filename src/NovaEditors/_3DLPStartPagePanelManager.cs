/*
 * A start-page panel whose six buttons each open another menu through GlobalSettings.MenuData. It
 * exchanges nothing with the server: its network overrides return null or do nothing, and it never
 * calls the base request or send methods. Button listeners are added in OnEnable and cleared in
 * OnDisable.
 */
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPStartPagePanelManager : NetworkedPanelManager
    {
        //Menu Buttons
        [Header("Menu Buttons")] 
        [SerializeField] private Button QLSButton;
        [SerializeField] private Button QCSButton;
        [SerializeField] private Button ALSButton;
        [SerializeField] private Button ChooseCraneButton;
        [SerializeField] private Button ImportLiftPlanButton;
        [SerializeField] private Button ImportSketchPlanButton;
        private void OnEnable()
        {
            QLSButton.Clicked += QLSButtonListener;
            QCSButton.Clicked += QCSButtonListener;
            ALSButton.Clicked += ALSButtonListener;
            ChooseCraneButton.Clicked += ChooseCraneButtonListener;
            ImportLiftPlanButton.Clicked += ImportLiftPlanButtonListener;
            ImportSketchPlanButton.Clicked += ImportSketchPlanButtonListener;
        }

        private void OnDisable()
        {
            // RemoveAllClickListeners clears every handler on these buttons, including any that
            // other components added.
            QLSButton.RemoveAllClickListeners();
            QCSButton.RemoveAllClickListeners();
            ALSButton.RemoveAllClickListeners();
            ChooseCraneButton.RemoveAllClickListeners();
            ImportLiftPlanButton.RemoveAllClickListeners();
            ImportSketchPlanButton.RemoveAllClickListeners();
        }

        #region Button Listeners

        public void QLSButtonListener()
        {
            // Each listener only calls LoadMenu on its target menu; the ALS button targets
            // LoadPage.
            GlobalSettings.MenuData.QLSPg1.LoadMenu();
        }
        
        public void QCSButtonListener()
        {
            GlobalSettings.MenuData.QuickCraneSetup.LoadMenu();
        }

        public void ALSButtonListener()
        {
            GlobalSettings.MenuData.LoadPage.LoadMenu();
        }

        public void ChooseCraneButtonListener()
        {
            GlobalSettings.MenuData.SearchSpecificCranes.LoadMenu();
        }
        
        public void ImportLiftPlanButtonListener()
        {
            GlobalSettings.MenuData.ImportLiftPlan.LoadMenu();
        }
        
        public void ImportSketchPlanButtonListener()
        {
            GlobalSettings.MenuData.ImportSketch.LoadMenu();
        }
        #endregion

        /// <summary>
        /// Left empty because this panel subscribes to no settings event and has no parameter to
        /// show.
        /// </summary>
        public override void UpdateMenu(global::AbstractParameter _abstractParameter)
        {
        }

        public override string GetURI()
        {
            // This override, the command name and the parameter all return null; nothing in this
            // panel requests or sends, so its own code never uses them.
            return null;
        }

        public override string GetCommandName()
        {
            return null;
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return null;
        }
    }
}
