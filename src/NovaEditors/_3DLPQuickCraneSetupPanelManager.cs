/*
 * Edits load weight, load height and lift radius for a quick crane setup, held in a
 * QuickCraneSetupParameter and kept in step with a server. On enable it collects every TextField
 * beneath the panel, subscribes to the post-complete, settings-changed and top/bottom bar update
 * events, and sends editor changes to SendUpdatesAtEndOfFrame before requesting current values.
 * UpdateMenu loads an incoming parameter into the editors and then hides the visuals of every text
 * field. Two buttons send the current values and then post the menu to the server. Each passes a
 * different menu's LoadMenu along: search setup page 1 or crane configuration.
 */
using Battlehub.RTEditor;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPQuickCraneSetupPanelManager : NetworkedPanelManager
    {
        private NovaSamples.UIControls.TextField[] textFields;
        private QuickCraneSetupParameter panelParameter;
        private QuickCraneSetupParameter PanelParameter
        {
            // The ?? assigns a new parameter on first access, so GetUpdatedParameter always has an
            // object to write into.
            get { return (panelParameter ?? (panelParameter = new QuickCraneSetupParameter())); }
            set { panelParameter = value; }
        }

        [Header("Editors")]
        [SerializeField] private NumberEditor LoadWeight;
        [SerializeField] private NumberEditor LoadHeight;
        [SerializeField] private NumberEditor LiftRadius;

        [Header("Menu Buttons")]
        [SerializeField] private NovaSamples.UIControls.Button SearchNow;
        [SerializeField] private NovaSamples.UIControls.Button ChooseCrane;

        private void OnEnable()
        {
            // Passing true includes inactive children, so fields under hidden sections are found
            // too. The array is rebuilt on every enable, so fields added while the panel was
            // disabled are picked up.
            textFields = GetComponentsInChildren<NovaSamples.UIControls.TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            QuickCraneSetupCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            SearchNow.Clicked += SearchNowListener;
            ChooseCrane.Clicked += ChooseCraneListener;

            // This third route into RequestServerUpdate is removed again in OnDisable.
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }
        private void OnDisable()
        {
            QuickCraneSetupCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            SearchNow.RemoveAllClickListeners();
            ChooseCrane.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public override void SetupInputFieldListeners()
        {
            LoadWeight.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            LiftRadius.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            LoadWeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            LiftRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException if a parameter of another type arrives.
            PanelParameter = (QuickCraneSetupParameter)_abstractParameter;

            LoadWeight.SetValue(PanelParameter.loadWeight, false);
            LoadHeight.SetValue(PanelParameter.loadHeight, false);
            LiftRadius.SetValue(PanelParameter.liftRadius, false);

            // Relies on OnEnable having filled textFields; if UpdateMenu runs before the first
            // OnEnable, the array is still null and the foreach throws.
            HideFieldVisuals();
        }

        public override string GetURI() { return URILibrary.QuickCraneSetup(); }
        public override string GetCommandName() { return "QuickCraneSetupCommand"; }



        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the cached object itself, so the parameter last received in UpdateMenu
            // is changed in place.
            PanelParameter.loadWeight = LoadWeight.GetValue();
            PanelParameter.loadHeight = LoadHeight.GetValue();
            PanelParameter.liftRadius = LiftRadius.GetValue();

            return PanelParameter;
        }

        private void HideFieldVisuals()
        {

            foreach (NovaSamples.UIControls.TextField textField in textFields)
            {
                textField.HideAllVisuals();
            }

        }

        //Listeners
        public void SearchNowListener()
        {
            // SendServerUpdates runs first, then the URI and a freshly read parameter go to
            // PostMenuToServer. The search setup page 1 LoadMenu method group is passed as the
            // third argument.
            SendServerUpdates();
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(),
                GetUpdatedParameter(),
                GlobalSettings.MenuData.SearchSetupPg1.LoadMenu);
        }

        public void ChooseCraneListener()
        {
            // Same sequence as SearchNowListener, differing only in passing the crane
            // configuration menu's LoadMenu.
            SendServerUpdates();
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(),
                GetUpdatedParameter(),
                GlobalSettings.MenuData.CraneConfiguration.LoadMenu);
        }



    }
}
