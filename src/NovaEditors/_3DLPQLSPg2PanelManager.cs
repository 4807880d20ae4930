/*
 * Runs the rigging page of a quick lift setup menu: the user picks one of four sling layouts, the
 * matching dimension editors are shown, and their values are kept in step with a server copy of
 * QuickLiftSetupPg2Parameter. On enable the panel subscribes UpdateMenu to
 * QuickLiftSetupPg2Command.OnSettingsChanged and RequestServerUpdate to
 * CommLineOut.PostToServerComplete, then asks for the current settings. UpdateMenu copies the
 * received parameter into the editors for its rigging type. Edits in any number editor raise
 * ValueChanged, which calls SendUpdatesAtEndOfFrame, and GetUpdatedParameter copies the editors
 * for the current rigging type back into the cached parameter. The layout buttons go through
 * SetRiggingType, which posts the new type separately and reshows the sections at once.
 */
using Battlehub.RTEditor;
using UnityEngine;
using TalraRix.RigHelpers;
using NovaSamples.UIControls;

namespace NovaEditors
{
    /// <seealso cref="NetworkedPanelManager" />
    public class _3DLPQLSPg2PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Backing store for PanelParameter. UpdateMenu replaces it wholesale, and
        /// GetUpdatedParameter and SetRiggingType change it in place.
        /// </summary>
        private QuickLiftSetupPg2Parameter panelParamerter;
        /// <summary>
        /// Never returns null. The getter builds a default parameter on first use, so
        /// SetRiggingType or GetUpdatedParameter can run before any server reply. Assigning null,
        /// as UpdateMenu does when it is handed null, just makes the next read build a fresh one.
        /// </summary>
        private QuickLiftSetupPg2Parameter PanelParameter
        {
            get
            {
                if (panelParamerter == null)
                    panelParamerter = new QuickLiftSetupPg2Parameter();
                return panelParamerter;
            }
            set { panelParamerter = value; }
        }

        /// <summary>
        /// Of these, the OneSling, TwoSlings, ThreeSlings, FourSlings and EnterOneDim sections are
        /// shown and hidden by ToggleSections.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField]
        private Transform SelectRiggingSection;
        [SerializeField]
        private Transform CreateLoadButtons;
        [SerializeField]
        private Transform OneSlingSection;
        [SerializeField]
        private Transform TwoSlingsSection;
        [SerializeField]
        private Transform ThreeSlingsSection;
        [SerializeField]
        private Transform FourSlingsSection;
        [SerializeField]
        private Transform EnterOneDimSection;
        [SerializeField]
        private Transform BackNextContainer;
        
        [Header("One Sling")]
        [SerializeField]
        private NumberEditor LegLength;
        
        [Header("Two Slings")]
		[SerializeField] private NumberEditor DistBetweenPickPoints;
        
        [Header("Three Slings")]
		[SerializeField] private NumberEditor DistFromLoadCenterPickPoints;
        
        /// <summary>
        /// Four slings need both pick point spacings: X is stored in pickPointX and Z in
        /// pickPointZ.
        /// </summary>
        [Header("Four Slings")]
		[SerializeField] private NumberEditor XDistBetweenPickPoints;
		[SerializeField] private NumberEditor ZDistBetweenPickPoints;
        
        /// <summary>
        /// Leg length, height and sling angle are shared by the two, three and four sling layouts,
        /// while one sling uses LegLength instead.
        /// </summary>
        [Header("Enter One Dim")]
		[SerializeField] private NumberEditor LegLength2;
		[SerializeField] private NumberEditor LegHeight2;
		[SerializeField] private NumberEditor SlingAngle2;

		/// <summary>
		/// Each layout button calls SetRiggingType with its code: 0 for one sling, 1 for two, 5 for
		/// three and 2 for four.
		/// </summary>
		[Header("Menu Buttons")]
		[SerializeField]
		private Button OneSling;
		[SerializeField]
		private Button TwoSlings;
		[SerializeField]
		private Button ThreeSlings;
		[SerializeField]
		private Button FourSlings;

		[Header("Nav Buttons")]
		[SerializeField]
		private Button NextButton;
		[SerializeField]
		private Button BackButton;

        private TextField[] textFields; 

		private void OnEnable()
		{
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            QuickLiftSetupPg2Command.OnSettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            // Called after UpdateMenu is subscribed, so the first settings reply already has a
            // handler.
            RequestServerUpdate();
            OneSling.Clicked += OneSlingListener;
			TwoSlings.Clicked += TwoSlingsListener;
			ThreeSlings.Clicked += ThreeSlingsListener;
			FourSlings.Clicked += FourSlingsListener;
			// Shown on every enable while at least one object with the description Hook exists. It
			// only offers Close and does not stop the rest of OnEnable.
			if (Utilities.FindAllObjectsByDescription("Hook").Count > 0)
				DialogPopUp.CreateNew("Warning: Your current rigging design will be cleared if you proceed.", "")
					.AddClose("Close");
			// Added again on each enable. OnDisable clears all click listeners, so repeated enable
			// and disable cycles do not stack handlers.
			NextButton.Clicked += NextPanel.LoadMenu;
			BackButton.Clicked += PreviousPanel.LoadMenu;
		}

		private void OnDisable()
		{
            // Mirrors every subscription made in OnEnable. The buttons are cleared with
            // RemoveAllClickListeners, which also drops the navigation handlers.
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            QuickLiftSetupPg2Command.OnSettingsChanged -= UpdateMenu;
            OneSling.RemoveAllClickListeners();
			TwoSlings.RemoveAllClickListeners();
			ThreeSlings.RemoveAllClickListeners();
			FourSlings.RemoveAllClickListeners();
			NextButton.RemoveAllClickListeners();
			BackButton.RemoveAllClickListeners();
		}
		public void OnDestroy () { }

        // attach listeners for all button elements 
        // wait until end of frame to make the post; this will prevent multiple from going at once if our input field is also changing others as we change this one
        public override void SetupInputFieldListeners()
        {
            
			LegLength.ValueChanged += SendUpdatesAtEndOfFrame;

			DistBetweenPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;

			DistFromLoadCenterPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;

			XDistBetweenPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;
            ZDistBetweenPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;

			LegLength2.ValueChanged += SendUpdatesAtEndOfFrame;
            LegHeight2.ValueChanged += SendUpdatesAtEndOfFrame;
            SlingAngle2.ValueChanged += SendUpdatesAtEndOfFrame;
        }
        
        // remove listeners on disable
        public void RemoveInputFieldListeners()
        {
            // Must stay the exact counterpart of SetupInputFieldListeners, or an editor keeps a
            // handler after the panel is disabled.
            LegLength.ValueChanged -= SendUpdatesAtEndOfFrame;
			DistBetweenPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
			DistFromLoadCenterPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
			XDistBetweenPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
            ZDistBetweenPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
            LegLength2.ValueChanged -= SendUpdatesAtEndOfFrame;
            LegHeight2.ValueChanged -= SendUpdatesAtEndOfFrame;
            SlingAngle2.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

		/// <summary>
		///     Update the canvas elements with the updated parameter values from the server
		/// </summary>
		/// <param name="_abstractParameter"></param>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			// A direct cast: a parameter of another type throws InvalidCastException, while null
			// passes through and the getter then supplies a fresh default.
			PanelParameter = (QuickLiftSetupPg2Parameter)_abstractParameter;
            // Only the editors for the received rigging type are filled. For example, type 5
            // writes pickPointX into DistFromLoadCenterPickPoints plus the three shared dimension
            // fields, type 0 touches LegLength alone, and any other value fills nothing.
            switch(PanelParameter.riggingType)
			{
				case 0:
					LegLength.SetValue(PanelParameter.leg1Length.value, false);
					break;
				case 1:
					DistBetweenPickPoints.SetValue(PanelParameter.pickPointZ.value, false);
					LegLength2.SetValue(PanelParameter.leg1Length.value, false);
					LegHeight2.SetValue(PanelParameter.leg1Height.value, false);
					// leg1Angle holds a string, which is trimmed of surrounding whitespace before
					// display.
					SlingAngle2.SetValue(PanelParameter.leg1Angle.value.Trim(), false);
					break;
				case 5:
					DistFromLoadCenterPickPoints.SetValue(PanelParameter.pickPointX.value, false);
					LegLength2.SetValue(PanelParameter.leg1Length.value, false);
					LegHeight2.SetValue(PanelParameter.leg1Height.value, false);
					SlingAngle2.SetValue(PanelParameter.leg1Angle.value.Trim(), false);
					break;
				case 2:
					XDistBetweenPickPoints.SetValue(PanelParameter.pickPointX.value, false);
					ZDistBetweenPickPoints.SetValue(PanelParameter.pickPointZ.value, false);
					LegLength2.SetValue(PanelParameter.leg1Length.value, false);
					LegHeight2.SetValue(PanelParameter.leg1Height.value, false);
					SlingAngle2.SetValue(PanelParameter.leg1Angle.value.Trim(), false);
					break;
			}
			// Runs for every type after the values are set, so an unknown type still hides every
			// section.
			ToggleSections(PanelParameter.riggingType);
			// Next is enabled for any non-negative type, and a negative value such as -1 leaves it
			// disabled.
			NextButton.Interactable = PanelParameter.riggingType >= 0;
		}
        
        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg2();
        }
        
        public override string GetCommandName()
        {
            return "QuickLiftSetupPg2Command";
        }

        /// <summary>
        /// Mirrors the UpdateMenu mapping in reverse. Fields of layouts other than the current one
        /// keep their last server values, and an unmatched type returns the cached parameter
        /// unchanged.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            switch(PanelParameter.riggingType)
			{
				case 0:
					PanelParameter.leg1Length.value = LegLength.GetValue();
					break;
				case 1:
					PanelParameter.pickPointZ.value = DistBetweenPickPoints.GetValue();
					PanelParameter.leg1Length.value = LegLength2.GetValue();
					PanelParameter.leg1Height.value = LegHeight2.GetValue();
					PanelParameter.leg1Angle.value = SlingAngle2.GetValue();
					break;
				case 5:
					PanelParameter.pickPointX.value = DistFromLoadCenterPickPoints.GetValue();
					PanelParameter.leg1Length.value = LegLength2.GetValue();
					PanelParameter.leg1Height.value = LegHeight2.GetValue();
					PanelParameter.leg1Angle.value = SlingAngle2.GetValue();
					break;
				case 2:
					PanelParameter.pickPointX.value = XDistBetweenPickPoints.GetValue();
					PanelParameter.pickPointZ.value = ZDistBetweenPickPoints.GetValue();
					PanelParameter.leg1Length.value = LegLength2.GetValue();
					PanelParameter.leg1Height.value = LegHeight2.GetValue();
					PanelParameter.leg1Angle.value = SlingAngle2.GetValue();
					break;
			}
			return PanelParameter;
        }

		/// <summary>
		///     Enable and disable sections of the menu based on the current rigging type
		/// </summary>
		/// <param name="riggingType">The user selected rigging type</param>
		private void ToggleSections(int riggingType)
		{
			// For a known type exactly one sling section is visible. EnterOneDimSection
			// accompanies types 1, 5 and 2 but not 0, and the default case hides all five.
			switch(riggingType)
			{
				case 0:
					EnterOneDimSection.gameObject.SetActive(false);
					OneSlingSection.gameObject.SetActive(true);
					TwoSlingsSection.gameObject.SetActive(false);
					ThreeSlingsSection.gameObject.SetActive(false);
					FourSlingsSection.gameObject.SetActive(false);
					break;
				case 1:
					EnterOneDimSection.gameObject.SetActive(true);
					OneSlingSection.gameObject.SetActive(false);
					TwoSlingsSection.gameObject.SetActive(true);
					ThreeSlingsSection.gameObject.SetActive(false);
					FourSlingsSection.gameObject.SetActive(false);
					break;
				case 5:
					EnterOneDimSection.gameObject.SetActive(true);
					OneSlingSection.gameObject.SetActive(false);
					TwoSlingsSection.gameObject.SetActive(false);
					ThreeSlingsSection.gameObject.SetActive(true);
					FourSlingsSection.gameObject.SetActive(false);
					break;
				case 2:
					EnterOneDimSection.gameObject.SetActive(true);
					OneSlingSection.gameObject.SetActive(false);
					TwoSlingsSection.gameObject.SetActive(false);
					ThreeSlingsSection.gameObject.SetActive(false);
					FourSlingsSection.gameObject.SetActive(true);
					break;
				default:
					EnterOneDimSection.gameObject.SetActive(false);
					OneSlingSection.gameObject.SetActive(false);
					TwoSlingsSection.gameObject.SetActive(false);
					ThreeSlingsSection.gameObject.SetActive(false);
					FourSlingsSection.gameObject.SetActive(false);
					break;
			}
		}

		/// <summary>
		///     Set the rigging type and toggle the menu
		/// </summary>
		/// <param name="riggingType">Rigging type selected by the user</param>
		public void SetRiggingType(int riggingType)
		{
			// The new type is posted in its own SetRiggingTypeParameter, not in the page
			// parameter.
			SetRiggingTypeParameter parameter = new SetRiggingTypeParameter(riggingType);
			// Stored locally first, so a GetUpdatedParameter call made before the server replies
			// reads the editors of the new layout.
			PanelParameter.riggingType = riggingType;
			// RequestServerUpdate is passed as the completion callback, so the panel reloads from
			// the server after the post.
			CommLineOut.Instance.PostMenuToServer(URILibrary.SetRiggingType(), parameter, RequestServerUpdate);
			// Sections switch immediately instead of waiting for UpdateMenu.
			ToggleSections(riggingType);
			NextButton.Interactable = PanelParameter.riggingType >= 0;
		}

        /// <summary>
		///     Set rigging type to 0 to toggle menu accordingly
		/// </summary>
		public void OneSlingListener()
		{
			SetRiggingType(0);
		}

		/// <summary>
		///     Set rigging type to 1 to toggle menu accordingly
		/// </summary>
		public void TwoSlingsListener()
		{
			SetRiggingType(1);
		}

		/// <summary>
		///     Set rigging type to 5 to toggle menu accordingly
		/// </summary>
		public void ThreeSlingsListener()
		{
			SetRiggingType(5);
		}

		/// <summary>
		///     Set rigging type to 2 to toggle menu accordingly
		/// </summary>
		public void FourSlingsListener()
		{
			SetRiggingType(2);
		}
    }
}
