/*
 * Edits crane and load placement settings for the first search-setup page and keeps them in step
 * with the server. On enable it subscribes to the command and post-complete events and asks the
 * server for the current state. The reply comes back through UpdateMenu, which fills the seven
 * number editors and shows a minimum lift radius. Any edit to those editors schedules an
 * end-of-frame send, whose payload GetUpdatedParameter builds and whose endpoint and command
 * GetURI and GetCommandName name. OnDisable removes the event subscriptions that OnEnable added.
 */
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPSearchSetupPg1PanelManager : NetworkedPanelManager
    {
        // parameter object from which all values in this menu will obtain
        private SearchSetupPg1PanelParameter panelParameter;
        private SearchSetupPg1PanelParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new SearchSetupPg1PanelParameter();
                }

                return panelParameter;
            }
        }

        TextField[] textFields;

        // sections on the menu
        [Header("Menu Sub Sections")]
        [SerializeField] Transform SampleButtons;
        [SerializeField] Transform CraneLocationSection;
        [SerializeField] Transform LoadLocationSection;

        // crane location
        [Header("Crane Location")]
        [SerializeField] NumberEditor MinSetupDistance;
        [SerializeField] NumberEditor MaxSetupDistance;
        [SerializeField] NumberEditor CenterPinZ;
        [SerializeField] NumberEditor CraneHeight;

        // load location
        [Header("Load Location")]
        [SerializeField] NumberEditor X;
        [SerializeField] NumberEditor Y;
        [SerializeField] NumberEditor Z;

        // buttons on the menu
        [Header("Menu Buttons")]
        [SerializeField] Button SetCraneButton;
        [SerializeField] Button SetCraneRangeButton;
        [SerializeField] Button SetLoadButton;
        [SerializeField] Button BackButton;
        [SerializeField] Button NextButton;

        [Header("Messages")]
        [SerializeField] TextBlock LiftRadiusMessage;


        // the OnEnable, OnDisable, and UpdateMenu are part of the abstract class-Assign the delegates and then manage the panel
        private void OnEnable()
        {
            // Passing true also collects text fields on inactive children.
            textFields = GetComponentsInChildren<TextField>(true);

            // After any post to the server completes, the panel fetches the state again, so values
            // the server adjusted are shown.
            CommLineOut.PostToServerComplete += RequestServerUpdate;

            SearchSetupPg1PanelCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            // The SettingsChanged subscription above is already in place when this request goes
            // out, so the reply can reach UpdateMenu.
            RequestServerUpdate();

            SetCraneButton.Clicked += SetCraneButtonListener;
            SetCraneRangeButton.Clicked += SetCraneRangeButtonListener;
            SetLoadButton.Clicked += SetLoadButtonListener;
            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }
        private void OnDisable()
        {
            SearchSetupPg1PanelCommand.SettingsChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            // RemoveAllClickListeners clears every handler on these buttons, including the
            // PreviousPanel and NextPanel LoadMenu delegates added in OnEnable.
            SetCraneButton.RemoveAllClickListeners();
            SetCraneRangeButton.RemoveAllClickListeners();
            SetLoadButton.RemoveAllClickListeners();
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
            // Each editor's ValueChanged event triggers the base class's end-of-frame send, which
            // then calls GetUpdatedParameter.
            MinSetupDistance.ValueChanged += SendUpdatesAtEndOfFrame;
            MaxSetupDistance.ValueChanged += SendUpdatesAtEndOfFrame;
            CenterPinZ.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            X.ValueChanged += SendUpdatesAtEndOfFrame;
            Y.ValueChanged += SendUpdatesAtEndOfFrame;
            Z.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // this panel registers for discrete events when any text within a field is changed, such that any change
        // can immediately be pushed to the server
        public void RemoveInputFieldListeners()
        {
            MinSetupDistance.ValueChanged -= SendUpdatesAtEndOfFrame;
            MaxSetupDistance.ValueChanged -= SendUpdatesAtEndOfFrame;
            CenterPinZ.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            X.ValueChanged -= SendUpdatesAtEndOfFrame;
            Y.ValueChanged -= SendUpdatesAtEndOfFrame;
            Z.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        // updating the panel with the data from the GT line out
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            SearchSetupPg1PanelParameter currentParameters = (SearchSetupPg1PanelParameter)_abstractParameter;

            // The server's setup distances are negated for display, and GetUpdatedParameter
            // negates them back. For example, a server value of -30 shows as 30 and is sent back
            // as -30.
            MinSetupDistance.SetValue(-currentParameters.minSetupDistance);
            MaxSetupDistance.SetValue(-currentParameters.maxSetupDistance);
            CenterPinZ.SetValue(currentParameters.centerPinZ);
            CraneHeight.SetValue(currentParameters.craneHeight);
            X.SetValue(currentParameters.loadLocationX);
            Y.SetValue(currentParameters.loadLocationY);
            Z.SetValue(currentParameters.loadLocationZ);

            // display the minimum lift radius
            float liftRadius = Mathf.Sqrt(Mathf.Pow(currentParameters.loadLocationX - currentParameters.minSetupDistance, 2) +
                Mathf.Pow(currentParameters.loadLocationZ - currentParameters.centerPinZ, 2));
            // The radius above is the distance in the X-Z plane from the load to the point
            // (minSetupDistance, centerPinZ), using the raw server values. For example, loadX 10,
            // minSetup -20, loadZ 5 and centerPinZ -35 give dx 30 and dz 40, so the radius is 50.
            string unitName = ExtensionMethods.IsMetric ? "m" : "'";
            // The raw radius is treated as feet and is scaled to meters only when metric units are
            // active.
            liftRadius = ExtensionMethods.IsMetric ? liftRadius *= ExtensionMethods.METERS_PER_FOOT : liftRadius;
            LiftRadiusMessage.Text = $"Minimum Lift Radius {ExtensionMethods.Trim(liftRadius)}{unitName}";
        }

        // part of the abstract class-used in CommLineOut

        public override string GetURI()
        {
            return URILibrary.SearchSetupPg1();
        }

        public override string GetCommandName()
        {
            return "SearchSetupPg1";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Builds a fresh parameter from the editors on every call instead of reusing the
            // cached one. The minus signs undo the display negation done in UpdateMenu.
            return new SearchSetupPg1PanelParameter
            {
                minSetupDistance = -MinSetupDistance.GetValue(),
                maxSetupDistance = -MaxSetupDistance.GetValue(),
                centerPinZ = CenterPinZ.GetValue(),
                craneHeight = CraneHeight.GetValue(),
                loadLocationX = X.GetValue(),
                loadLocationY = Y.GetValue(),
                loadLocationZ = Z.GetValue(),
            };
        }

        /// <summary>
        /// All three placement buttons hand off to the first SetCraneLoadLocation3DLP found in the
        /// scene, and each starts a different placement mode on it.
        /// </summary>
        public void SetCraneButtonListener()
        {
            FindFirstObjectByType<SetCraneLoadLocation3DLP>().StartCranePlacement();
        }
        
        public void SetCraneRangeButtonListener()
        {
            FindFirstObjectByType<SetCraneLoadLocation3DLP>().StartCraneRangePlacement();
        }

        public void SetLoadButtonListener()
        {
            FindFirstObjectByType<SetCraneLoadLocation3DLP>().StartLoadPlacement();
        }
    }
}
