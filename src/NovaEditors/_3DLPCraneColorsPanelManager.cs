/*
 * Drives a crane colours panel of ten colour editors. While the panel is enabled, a change in any
 * editor goes to SendUpdatesAtEndOfFrame. A finished post, a settings change or a bar update makes
 * the panel request or redraw. OnEnable attaches these handlers and OnDisable detaches them. The
 * Back and Next buttons load the neighbouring panels. The panel keeps no parameter, so a settings
 * update only resets the visuals of its text fields.
 */
using UnityEngine;
using NovaSamples.UIControls;

namespace NovaEditors
{
	public class _3DLPCraneColorsPanelManager : Battlehub.RTEditor.NetworkedPanelManager
	{
		#region Variables
		/// <summary>
		/// OnEnable fills this with inactive children included, so HideFieldVisuals resets every
		/// text field under the panel, shown or not.
		/// </summary>
		TextField[] textFields;
		#region Attributes

		[Header("Menu Sub Sections")]
		#region Sample Attributes
		[Header("Sample")]
		[SerializeField] ColorEditor Crane;
		[SerializeField] ColorEditor CraneTrimColor;
		[SerializeField] ColorEditor Upperworks;
		[SerializeField] ColorEditor UpperworksTrim;
		[SerializeField] ColorEditor Counterweight;
		[SerializeField] ColorEditor Carrier;
		[SerializeField] ColorEditor Outriggers;
		[SerializeField] ColorEditor BoomSections;
		[SerializeField] ColorEditor Lattice;
        [SerializeField] ColorEditor DefaultColor;

        #endregion
        #endregion
        #region Menu Buttons
        [Header("Menu Buttons")]
		[SerializeField] Button BackButton;
		[SerializeField] Button NextButton;
		#endregion

		#endregion

		#region Unity Functions --------------------------------
		private void OnEnable()
		{
			textFields = GetComponentsInChildren<TextField>(true);

			// Each completed post through CommLineOut starts a fresh request for this panel.
			CommLineOut.PostToServerComplete += RequestServerUpdate;
			CraneColorsCommand.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();

			// This runs after the SettingsChanged handler above is attached, so a reply delivered
			// through that event reaches UpdateMenu.
			RequestServerUpdate();

			BackButton.Clicked += PreviousPanel.LoadMenu;
			NextButton.Clicked += NextPanel.LoadMenu;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
		}

		private void OnDisable()
		{
            CraneColorsCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;

			// This clears every click handler on each button, not only the LoadMenu handlers added
			// in OnEnable.
			BackButton.RemoveAllClickListeners();
			NextButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
		}

        #endregion
        #region InputField Functions
        /// <summary>
        /// C# events keep duplicates, so each call adds one more handler per editor.
        /// RemoveInputFieldListeners must name the same editors, or OnDisable leaves handlers
        /// behind.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            Crane.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneTrimColor.ValueChanged += SendUpdatesAtEndOfFrame;
            Upperworks.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperworksTrim.ValueChanged += SendUpdatesAtEndOfFrame;
            Counterweight.ValueChanged += SendUpdatesAtEndOfFrame;
            Carrier.ValueChanged += SendUpdatesAtEndOfFrame;
            Outriggers.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomSections.ValueChanged += SendUpdatesAtEndOfFrame;
            Lattice.ValueChanged += SendUpdatesAtEndOfFrame;
            DefaultColor.ValueChanged += SendUpdatesAtEndOfFrame;

        }
        public void RemoveInputFieldListeners()
        {
            Crane.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneTrimColor.ValueChanged -= SendUpdatesAtEndOfFrame;
            Upperworks.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperworksTrim.ValueChanged -= SendUpdatesAtEndOfFrame;
            Counterweight.ValueChanged -= SendUpdatesAtEndOfFrame;
            Carrier.ValueChanged -= SendUpdatesAtEndOfFrame;
            Outriggers.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomSections.ValueChanged -= SendUpdatesAtEndOfFrame;
            Lattice.ValueChanged -= SendUpdatesAtEndOfFrame;
            DefaultColor.ValueChanged -= SendUpdatesAtEndOfFrame;


        }

        private void HideFieldVisuals()
		{
			foreach (TextField textField in textFields)
			{
				textField.HideAllVisuals();
			}
		}

		#endregion
		#region Parameter Functions
		/// <summary>
		/// The crane colours message names only the crane, so there is no value to show; the
		/// fields' visuals are reset as the other panels do after an update.
		/// </summary>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			HideFieldVisuals();
		}

		/// <summary>
		/// The crane colours have no server address, so the panel requests and posts nothing.
		/// </summary>
		public override string GetURI()
		{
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
		#endregion
    }

}
