/*
 * Edits the tilt-up lift settings of a load: whether the lift is performed, which edge of the load
 * stays fixed, its location, angle and rotation, and whether it rotates with the boom. On enable
 * it subscribes to server and settings events, wires all eight editors to schedule an end-of-frame
 * send, and requests the current TiltUpLiftMenuParameter. UpdateMenu copies that parameter into
 * the editors, and GetUpdatedParameter copies the editors back for sending. OnDisable undoes each
 * subscription that OnEnable makes.
 */
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPTiltUpPanelManager : NetworkedPanelManager
    {
        private TextField[] textFields;
        
        private TiltUpLiftMenuParameter panelParameter;
        private TiltUpLiftMenuParameter PanelParameter
        {
            get
            {
                // Created lazily, so GetUpdatedParameter has an object to fill before the first
                // parameter is received.
                if(panelParameter == null) { panelParameter = new TiltUpLiftMenuParameter(); }
                return panelParameter;
            }
            set => panelParameter = value;
        }
        
        //Menu Sub Sections
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform TiltUpLiftSection;
        [SerializeField] private Transform ExamplesSection;
        
        
        [Header("Tilt Up Lift")]
        [SerializeField] private BoolEditor PerformTiltUpLift;
        [SerializeField] private DropDownEditor FixedEdgeOfLoad;
        [SerializeField] private NumberEditor LoadLocationX;
        [SerializeField] private NumberEditor LoadLocationY;
        [SerializeField] private NumberEditor LoadLocationZ;
        [SerializeField] private NumberEditor LoadAngle;
        [SerializeField] private NumberEditor LoadRotation;
        [SerializeField] private BoolEditor RotatesWithBoom;

        /// <summary>
        /// Order matters: fixedEdgeOfLoad is stored as an index into this array, so 0 is Center, 3
        /// is Front and 8 is TopBack.
        /// </summary>
        private string[] FixedEdgeLoadOptions = new string[]
        {
            "Center",
            "Top",
            "TopFront",
            "Front",
            "BottomFront",
            "Bottom",
            "BottomBack",
            "Back",
            "TopBack"
        };
        
        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            // Attached before the request below is sent, so a settings change raised in response
            // reaches UpdateMenu.
            TiltUpLiftMenuCommand.SettingsChanged += UpdateMenu;
            
            SetupInputFieldListeners();
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        private void OnDisable()
        {
            TiltUpLiftMenuCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public void OnDestroy()
        {
            
        }

        public override void SetupInputFieldListeners()
        {
            // A change in any of the eight editors triggers the same end-of-frame send.
            PerformTiltUpLift.ValueChanged += SendUpdatesAtEndOfFrame;
            FixedEdgeOfLoad.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadLocationX.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadLocationY.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadLocationZ.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadRotation.ValueChanged += SendUpdatesAtEndOfFrame;
            RotatesWithBoom.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            PerformTiltUpLift.ValueChanged -= SendUpdatesAtEndOfFrame;
            FixedEdgeOfLoad.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadLocationX.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadLocationY.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadLocationZ.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadRotation.ValueChanged -= SendUpdatesAtEndOfFrame;
            RotatesWithBoom.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter parameters)
        {
            // The cast throws for any other parameter type.
            PanelParameter = (TiltUpLiftMenuParameter)parameters;
            
            PerformTiltUpLift.SetValue(PanelParameter.performATiltUpLift);
            // Options are set before the value, because the value is an index into them.
            FixedEdgeOfLoad.SetOptions(FixedEdgeLoadOptions);
            FixedEdgeOfLoad.SetValue(PanelParameter.fixedEdgeOfLoad);
            LoadLocationX.SetValue(PanelParameter.loadLocationX, false);
            LoadLocationY.SetValue(PanelParameter.loadLocationY, false);
            LoadLocationZ.SetValue(PanelParameter.loadLocationZ, false);
            LoadAngle.SetValue(PanelParameter.loadAngle, false);
            LoadRotation.SetValue(PanelParameter.loadRotation, false);
            // The editor named RotatesWithBoom holds the parameter's rotatesWithLoad field, here
            // and in GetUpdatedParameter.
            RotatesWithBoom.SetValue(PanelParameter.rotatesWithLoad);
        }

        public override string GetURI()
        {
            return URILibrary.TiltUpLift();
        }

        public override string GetCommandName()
        {
            return "TiltUpLiftMenuCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.performATiltUpLift = PerformTiltUpLift.GetValue();
            // Item1 is the option index, written back in FixedEdgeLoadOptions order.
            PanelParameter.fixedEdgeOfLoad = FixedEdgeOfLoad.GetValue().Item1;
            PanelParameter.loadLocationX = LoadLocationX.GetValue();
            PanelParameter.loadLocationY = LoadLocationY.GetValue();
            PanelParameter.loadLocationZ = LoadLocationZ.GetValue();
            PanelParameter.loadAngle = LoadAngle.GetValue();
            PanelParameter.loadRotation = LoadRotation.GetValue();
            PanelParameter.rotatesWithLoad = RotatesWithBoom.GetValue();
            
            return PanelParameter;
        }
    }
}
