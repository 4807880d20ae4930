/*
 * Edits two distances on a quick lift setup page, the minimum setup distance and the load
 * distance, held in a QuickLiftSetupPg5Parameter and kept in step with a server. On enable it
 * subscribes to the post-complete and settings-changed events and sends each editor change to
 * SendUpdatesAtEndOfFrame. It then asks the server for current values and binds the Next and Back
 * buttons to the neighbouring panels' LoadMenu. UpdateMenu copies an incoming parameter into the
 * editors, and GetUpdatedParameter writes the editors back into that same cached object. OnDisable
 * undoes every subscription.
 */
using Battlehub.RTEditor;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPQLSPg5PanelManager : NetworkedPanelManager
    {
        private QuickLiftSetupPg5Parameter panelParameter;
        /// <summary>
        /// Becomes true on the first UpdateMenu and is never reset, including in OnDisable, so the
        /// manual send after loading happens once per component instance.
        /// </summary>
        private bool loadIsSet = false;


        private QuickLiftSetupPg5Parameter PanelParameter
        {
            // Creates the parameter lazily, so GetUpdatedParameter has an object to fill even if
            // no server update has arrived yet.
            get { return (panelParameter == null ? panelParameter = new QuickLiftSetupPg5Parameter() : panelParameter); }
            set { panelParameter = value; }
        }

        [Header("Menu Sub Sections")]
        [SerializeField] private Transform MinSetupDistLoadDistSection;
        [SerializeField] private Transform SetupDistLoadDistImageSection;
        [SerializeField] private Transform BackNextContainer;



        [Header("Min Setup Dist Load Dist")]
        [SerializeField] private NumberEditor MinSetupDistance;
        [SerializeField] private NumberEditor LoadDistance;

        [Header("Nav Buttons")]
        [SerializeField] private NovaSamples.UIControls.Button NextButton;
        [SerializeField] private NovaSamples.UIControls.Button BackButton;


        private void OnEnable()
        {
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            QuickLiftSetupPg5Command.OnSettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            // NextPanel and PreviousPanel come from the base class; OnDisable clears these
            // bindings with RemoveAllClickListeners rather than a matching -=.
            NextButton.Clicked += NextPanel.LoadMenu;
            BackButton.Clicked += PreviousPanel.LoadMenu;
        }

        private void OnDisable()
        {
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            QuickLiftSetupPg5Command.OnSettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();


            NextButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
        }

        public void OnDestroy()
        {
        }

        public override void SetupInputFieldListeners()
        {
            MinSetupDistance.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadDistance.ValueChanged += SendUpdatesAtEndOfFrame;

        }

        public void RemoveInputFieldListeners()
        {
            MinSetupDistance.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadDistance.ValueChanged -= SendUpdatesAtEndOfFrame;

        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException if an AbstractParameter of any other type is
            // passed in.
            PanelParameter = (QuickLiftSetupPg5Parameter)_abstractParameter;

            MinSetupDistance.SetValue(PanelParameter.setupDistance, false);
            LoadDistance.SetValue(PanelParameter.loadDistance, false);

            // By default validate doesn't happen on initial load, but the 
            // UI needs to be updated, so we do it manually.

            if (!loadIsSet)
            {
                loadIsSet = true;
                SendUpdatesAtEndOfFrame();
            }

        }

        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg5();
        }

        public override string GetCommandName()
        {
            return "QuickLiftSetupPg5";
        }

        public override AbstractParameter GetUpdatedParameter()
        {

            // Mutates the object UpdateMenu stored, so the instance received from the command is
            // changed in place rather than copied.
            PanelParameter.setupDistance = MinSetupDistance.GetValue();
            PanelParameter.loadDistance = LoadDistance.GetValue();

            return PanelParameter;
        }

    }
}
