/*
 * Drives the lift simulation panel through its networked base class. On each enable, every
 * serialized editor's change event is subscribed to the inherited SendUpdatesAtEndOfFrame, and a
 * server update is requested. Init runs the base setup, then builds the properties and clears the
 * panel through inherited calls. The address comes from the current lift plan ID, and the command
 * is sent under a fixed name.
 */
using UnityEngine;
using Battlehub.RTEditor;

namespace NovaEditors
{
    public class Nova_3DLPLiftSimulationPanelManager : NetworkedPanelManager
    {
		/// <summary>
		/// These Header attributes only group the fields in Unity's inspector, where the section
		/// transforms are assigned.
		/// </summary>
		[Header("TowerSection")]

		[SerializeField]
		private Transform TowerSection;

		[Header("JibSection")]

		[SerializeField]
		private Transform JibSection;

		[Header("VPCSection")]

		[SerializeField]
		private Transform VPCSection;

		[Header("BoomSection")]

		[SerializeField]
		private Transform BoomSection;

		[Header("LoadSection")]

		[SerializeField]
		private Transform LoadSection;

		[Header("ClearancesSection")]

		[SerializeField]
		private Transform ClearancesSection;

		[SerializeField]
		private DropDownEditor TowerHeight;

		[SerializeField]
		private DropDownEditor JibLength;

		[SerializeField]
		private BoolEditor LockVPC;

		[SerializeField]
		private BoolEditor UseIntermediateBoomLengths;

		[SerializeField]
		private DropDownEditor BoomLengthDropdown;

		[SerializeField]
		private BoolEditor OverrideBoomAngle;

		[SerializeField]
		private DropDownEditor BoomAngleDropdown;

		[SerializeField]
		private BoolEditor ShowCraneSetup;

		[SerializeField]
		private BoolEditor LoadRotatesWithBoom;

		[SerializeField]
		private BoolEditor TiltUpLift;

		[SerializeField]
		private BoolEditor ShowLoadChartRadius;

		public override void Init()
        {
            base.Init();

            CreateProperties();
            ClearPanel();
        }

        private void OnEnable()
        {
            SetupInputFieldListeners();
            RequestServerUpdate();
        }

        private void OnDisable()
        {
        }

        public void OnDestroy()
        {
        }

        public override void SetupInputFieldListeners()
        {
            // Every editor shares one handler, so a change to any field leads to the same
            // end-of-frame update.
            TowerHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            JibLength.ValueChanged += SendUpdatesAtEndOfFrame;
            LockVPC.ValueChanged += SendUpdatesAtEndOfFrame;
            UseIntermediateBoomLengths.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomLengthDropdown.ValueChanged += SendUpdatesAtEndOfFrame;
            OverrideBoomAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomAngleDropdown.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowCraneSetup.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadRotatesWithBoom.ValueChanged += SendUpdatesAtEndOfFrame;
            TiltUpLift.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowLoadChartRadius.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter mSettings)
        {
        }

        public override string GetURI()
        {
            // The URI is built from URILibrary.CurrentLiftPlanID at call time, so it follows
            // whichever lift plan is current.
            return URILibrary.LiftSimulation(URILibrary.CurrentLiftPlanID);
        }

        public override string GetCommandName()
        {
            return "LiftSimulationMenuCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Returns null, and UpdateMenu ignores its argument, so this panel neither reads nor
            // writes a parameter object.
            return null;
        }
    }
}
