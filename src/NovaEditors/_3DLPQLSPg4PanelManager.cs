/*
 * Edits the obstructions page of the quick lift setup. Three toggles choose rear, left and right
 * obstructions, and each obstruction has length, width, height and distance editors, all mirrored
 * against a server copy of QuickLiftSetupPg4Parameter. OnEnable subscribes UpdateMenu to
 * QuickLiftSetupPg4Command.OnSettingsChanged and RequestServerUpdate to
 * CommLineOut.PostToServerComplete, then requests the current values. UpdateMenu sets the toggles,
 * shows a section for each enabled flag and fills every number editor. Number edits call
 * SendUpdatesAtEndOfFrame, while toggle edits call SetObstructionTypes, which copies the three
 * flags into the cached parameter and posts it to the SetObstructionTypes URI after the frame
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using Battlehub.RTEditor;
using TalraRix.Utility;
using UnityEngine;
using NovaSamples.UIControls;

namespace NovaEditors
{
    /// <seealso cref="NetworkedPanelManager" />
    public class _3DLPQLSPg4PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Cached page parameter. UpdateMenu replaces it, and GetUpdatedParameter and
        /// SetObstructionTypes write to it in place.
        /// </summary>
        private QuickLiftSetupPg4Parameter panelParameter;

        /// <summary>
        /// Never returns null: the getter creates a default parameter when none is cached, so
        /// toggle changes made before the first server reply still have somewhere to go.
        /// </summary>
        private QuickLiftSetupPg4Parameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                    panelParameter = new QuickLiftSetupPg4Parameter();
                return panelParameter;
            }
            set { panelParameter = value; }
        }

        /// <summary>
        /// The rear, left and right sections are shown or hidden only by UpdateMenu, according to
        /// the matching flag.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField]
        private Transform SelectOtherObstructionsSection;
        [SerializeField]
        private Transform RearObstructionSection;
        [SerializeField]
        private Transform LeftObstructionSection;
        [SerializeField]
        private Transform RightObstructionSection;
        [SerializeField]
        private Transform BackNextContainer;
        
        /// <summary>
        /// These toggles are the source of rearObstruction, leftObstruction and rightObstruction.
        /// Changing one posts through SetObstructionTypes rather than SendUpdatesAtEndOfFrame.
        /// </summary>
        [Header("Select Other Obstructions")]
        [SerializeField]
        private BoolEditor RearObstruction;
        [SerializeField]
        private BoolEditor LeftObstruction;
        [SerializeField]
        private BoolEditor RightObstruction;
        
        [Header("Rear Obstruction")]     
        [SerializeField]
        private NumberEditor Length;
        [SerializeField]
        private NumberEditor Width;
        [SerializeField]
        private NumberEditor Height;
        [SerializeField]
        private NumberEditor DistFromFrontObstruction;
        
        [Header("Left Obstruction")]
        [SerializeField]
        private NumberEditor Length2;
        [SerializeField]
        private NumberEditor Width2;
        [SerializeField]
        private NumberEditor Height2;
        [SerializeField]
        private NumberEditor DistFromCenterPinLeft;
        [Header("Right Obstruction")]
		[SerializeField]
		private NumberEditor Length3;
		[SerializeField]
		private NumberEditor Width3;
		[SerializeField]
		private NumberEditor Height3;
		[SerializeField]
		private NumberEditor DistFromCenterPinRight;
		
		[Header("Nav Buttons")]
		[SerializeField]
		private Button NextButton;
		[SerializeField]
		private Button BackButton;

		private void OnEnable()
		{
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            QuickLiftSetupPg4Command.OnSettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            // Requested after UpdateMenu is subscribed, so the reply has a handler.
            RequestServerUpdate();
            // Added again on each enable. OnDisable clears every click listener on both buttons,
            // so handlers do not pile up.
            NextButton.Clicked += NextPanel.LoadMenu;
			BackButton.Clicked += PreviousPanel.LoadMenu;
		}

		private void OnDisable()
		{
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            QuickLiftSetupPg4Command.OnSettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
			NextButton.RemoveAllClickListeners();
			BackButton.RemoveAllClickListeners();
		}
		public void OnDestroy () { }

        // attach listeners for all button elements 
        // wait until end of frame to make the post; this will prevent multiple from going at once if our input field is also changing others as we change this one
        public override void SetupInputFieldListeners()
        {

			// The toggles use a separate handler so that the obstruction flags are posted to their
			// own URI.
			RearObstruction.ValueChanged += SetObstructionTypes;
			LeftObstruction.ValueChanged += SetObstructionTypes;
			RightObstruction.ValueChanged += SetObstructionTypes;
			Length.ValueChanged += SendUpdatesAtEndOfFrame;
			Width.ValueChanged += SendUpdatesAtEndOfFrame;
			Height.ValueChanged += SendUpdatesAtEndOfFrame;
			DistFromFrontObstruction.ValueChanged += SendUpdatesAtEndOfFrame;

			Length2.ValueChanged += SendUpdatesAtEndOfFrame;
			Width2.ValueChanged += SendUpdatesAtEndOfFrame;
			Height2.ValueChanged += SendUpdatesAtEndOfFrame;
			DistFromCenterPinLeft.ValueChanged += SendUpdatesAtEndOfFrame;

			Length3.ValueChanged += SendUpdatesAtEndOfFrame;
			Width3.ValueChanged += SendUpdatesAtEndOfFrame;
			Height3.ValueChanged += SendUpdatesAtEndOfFrame;
			DistFromCenterPinRight.ValueChanged += SendUpdatesAtEndOfFrame;
        }
        
        // remove listeners on disable
        public void RemoveInputFieldListeners()
        {
            // Must remain the exact counterpart of SetupInputFieldListeners, toggles included.
            RearObstruction.ValueChanged -= SetObstructionTypes;
			LeftObstruction.ValueChanged -= SetObstructionTypes;
			RightObstruction.ValueChanged -= SetObstructionTypes;
			Length.ValueChanged -= SendUpdatesAtEndOfFrame;
			Width.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height.ValueChanged -= SendUpdatesAtEndOfFrame;
			DistFromFrontObstruction.ValueChanged -= SendUpdatesAtEndOfFrame;

			Length2.ValueChanged -= SendUpdatesAtEndOfFrame;
			Width2.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height2.ValueChanged -= SendUpdatesAtEndOfFrame;
			DistFromCenterPinLeft.ValueChanged -= SendUpdatesAtEndOfFrame;

			Length3.ValueChanged -= SendUpdatesAtEndOfFrame;
			Width3.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height3.ValueChanged -= SendUpdatesAtEndOfFrame;
			DistFromCenterPinRight.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
		///     Update the panel with values from the parameter received from the server
		/// </summary>
		/// <param name="_abstractParameter">Parameter received from the server with updated values</param>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			// A direct cast, so a parameter of another type throws, while null makes the getter
			// supply a fresh default.
			PanelParameter = (QuickLiftSetupPg4Parameter)_abstractParameter;
			
			RearObstruction.SetValue(PanelParameter.rearObstruction);
			LeftObstruction.SetValue(PanelParameter.leftObstruction);
			RightObstruction.SetValue(PanelParameter.rightObstruction);

			// Visibility follows the flags in the received parameter, not the toggle the user just
			// changed. A toggled section appears or hides only once UpdateMenu runs again.
			RearObstructionSection.gameObject.SetActive(PanelParameter.rearObstruction);
			LeftObstructionSection.gameObject.SetActive(PanelParameter.leftObstruction);
			RightObstructionSection.gameObject.SetActive(PanelParameter.rightObstruction);
			
			// All twelve number editors are filled whether or not their section is visible, so
			// hidden obstructions keep their server values.
			Length.SetValue(PanelParameter.rearLength, false);
			Width.SetValue(PanelParameter.rearWidth, false);
			Height.SetValue(PanelParameter.rearHeight, false);
			DistFromFrontObstruction.SetValue(PanelParameter.rearDistance, false);
			
			Length2.SetValue(PanelParameter.leftLength, false);
			Width2.SetValue(PanelParameter.leftWidth, false);
			Height2.SetValue(PanelParameter.leftHeight, false);
			DistFromCenterPinLeft.SetValue(PanelParameter.leftDistance, false);
			
			Length3.SetValue(PanelParameter.rightLength, false);
			Width3.SetValue(PanelParameter.rightWidth, false);
			Height3.SetValue(PanelParameter.rightHeight, false);
			DistFromCenterPinRight.SetValue(PanelParameter.rightDistance, false);
		}
		
		/// <summary>
		///     Returns the URI of this panel's settings on the server
		/// </summary>
		/// <returns>The URI of the panel settings</returns>
		public override string GetURI()
		{
			return URILibrary.QuickLiftSetupPg4();
		}
		
		/// <summary>
		///     Returns the name of the command that handles this panel
		/// </summary>
		/// <returns>Name of the command</returns>
		public override string GetCommandName()
		{
			return "QuickLiftSetupPg4Command";
		}
		
		/// <summary>
		///     Update the panel parameter with component values
		/// </summary>
		/// <returns>The updated AbstractParameter</returns>
		public override AbstractParameter GetUpdatedParameter()
		{
			
			// Every field is copied back, including those in hidden sections, together with the
			// three flags.
			PanelParameter.rearObstruction = RearObstruction.GetValue();
			PanelParameter.leftObstruction = LeftObstruction.GetValue();
			PanelParameter.rightObstruction = RightObstruction.GetValue();
			
			PanelParameter.rearLength = Length.GetValue();
			PanelParameter.rearWidth = Width.GetValue();
			PanelParameter.rearHeight = Height.GetValue();
			PanelParameter.rearDistance = DistFromFrontObstruction.GetValue();
			
			PanelParameter.leftLength = Length2.GetValue();
			PanelParameter.leftWidth = Width2.GetValue();
			PanelParameter.leftHeight = Height2.GetValue();
			PanelParameter.leftDistance = DistFromCenterPinLeft.GetValue();
			
			PanelParameter.rightLength = Length3.GetValue();
			PanelParameter.rightWidth = Width3.GetValue();
			PanelParameter.rightHeight = Height3.GetValue();
			PanelParameter.rightDistance = DistFromCenterPinRight.GetValue();
			return PanelParameter;
		}

		/// <summary>
		///     Store the selected obstruction types and post them to the server at the end of the frame
		/// </summary>
		public void SetObstructionTypes()
		{
			// The flags are copied at call time, but the post reads PanelParameter at the end of
			// the frame, so later changes made in the same frame are included.
			PanelParameter.leftObstruction = LeftObstruction.GetValue();
			PanelParameter.rightObstruction = RightObstruction.GetValue();
			PanelParameter.rearObstruction = RearObstruction.GetValue();
			// Each call starts its own coroutine, so changing two toggles in one frame results in
			// two posts.
			StartCoroutine(SetObstructionAtEndOfFrame());
		}
		
		private IEnumerator SetObstructionAtEndOfFrame()
		{
			// Resumes after the current frame has finished rendering.
			yield return new WaitForEndOfFrame();
			// Sends the whole page parameter, not just the flags, with no completion callback.
			CommLineOut.Instance.PostMenuToServer(URILibrary.SetObstructionTypes(), PanelParameter, null);
		}
    }
}
