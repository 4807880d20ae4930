using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Second setup page: clearances for carrier, boom, load and rigging, and hook, synced with the
    /// server.
    /// </summary>
    public class _3DLPSearchSetupPg2PanelManager : NetworkedPanelManager
    {
        TextField[] textFields;

        // parameter object from which all values in this menu will obtain
        private SearchSetupPg2PanelParameter panelParameter;
        private SearchSetupPg2PanelParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new SearchSetupPg2PanelParameter();
                }

                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        // sections on the menu
        [Header("Menu Sub Sections")]
        [SerializeField] Transform ClearancesSection;

        // clearances
        [Header("Clearances")]
        [SerializeField] NumberEditor Carrier;
        [SerializeField] NumberEditor Boom;
        [SerializeField] NumberEditor LoadAndRigging;
        [SerializeField] NumberEditor Hook;


        // buttons on the menu
        [Header("Menu Buttons")]
        [SerializeField] Button BackButton;
        [SerializeField] Button NextButton;


        // the OnEnable, OnDisable, and UpdateMenu are part of the abstract class-Assign the delegates and then manage the panel
        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);

            CommLineOut.PostToServerComplete += RequestServerUpdate;

            // The event here is SettingChanged, singular, unlike the other panels'
            // SettingsChanged.
            SearchSetupPg2PanelCommand.SettingChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;


            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }
        private void OnDisable()
        {
            SearchSetupPg2PanelCommand.SettingChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public void OnDestroy()
        {
        }


        // this panel registers for discrete events when any text within a field is changed, such that any change
        // can immediately be pushed to the server
        public override void SetupInputFieldListeners()
        {
            Carrier.ValueChanged += SendUpdatesAtEndOfFrame;
            Boom.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadAndRigging.ValueChanged += SendUpdatesAtEndOfFrame;
            Hook.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // this panel registers for discrete events when any text within a field is changed, such that any change
        // can immediately be pushed to the server
        public void RemoveInputFieldListeners()
        {
            Carrier.ValueChanged -= SendUpdatesAtEndOfFrame;
            Boom.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadAndRigging.ValueChanged -= SendUpdatesAtEndOfFrame;
            Hook.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        // updating the panel with the data from the GT line out
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // Keeps the server object so GetUpdatedParameter writes into it and any fields this
            // panel does not edit are sent back unchanged.
            PanelParameter = (SearchSetupPg2PanelParameter)_abstractParameter;

            Carrier.SetValue(panelParameter.carrier);
            Boom.SetValue(panelParameter.boom);
            LoadAndRigging.SetValue(panelParameter.loadAndRigging);
            Hook.SetValue(panelParameter.hook);

            // Runs after the values are set so the field outlines stay hidden.
            HideFieldVisuals();
        }

        // part of the abstract class-used in CommLineOut

        public override string GetURI()
        {
            return URILibrary.SearchSetupPg2();
        }

        public override string GetCommandName()
        {
            return "SearchSetupPg2";
        }
        /// <summary>
        /// Copies the four editors into the cached object and returns that same instance rather
        /// than a copy.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.carrier = Carrier.GetValue();
            PanelParameter.boom = Boom.GetValue();
            PanelParameter.loadAndRigging = LoadAndRigging.GetValue();
            PanelParameter.hook = Hook.GetValue();

            return PanelParameter;
        }

        // works on find-and-replace basis to set the field visuals to false at all times

        private void HideFieldVisuals()
        {
            foreach (TextField textField in textFields)
                textField.HideAllVisuals();
        }
    }
}
