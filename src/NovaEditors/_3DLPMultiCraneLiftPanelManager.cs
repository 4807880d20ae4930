/*
 * Edits a multi-crane lift through one primary crane and two secondary cranes. Each crane has a
 * crane choice, pick point X/Y/Z and a "Set To" preset, and each secondary crane also has a lift
 * mode. The server's state arrives as a MultiCraneLiftParameter through
 * MultiCraneLiftCommand.SettingsChanged, and UpdateMenu fills the widgets from it and shows or
 * hides fields by crane selection. A widget change calls the base class's SendUpdatesAtEndOfFrame,
 * and GetUpdatedParameter copies the widget values back into the same cached parameter. The rotate
 * and convert buttons post that parameter to their own endpoints and pass RequestServerUpdate as
 * the completion callback, so the panel reloads from the server's answer.
 */
using UnityEngine;
using System.Collections.Generic;
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using Nova;
using static Nova.Layout;
using TMPro;
using AlmostEngine;

namespace NovaEditors
{
	public class _3DLPMultiCraneLiftPanelManager : NetworkedPanelManager
	{
		[Header("Menu Sub Sections")]
		[SerializeField] private Transform PrimaryCraneSection;
		[SerializeField] private Transform SecondaryCraneSection;
		[SerializeField] private Transform HelpSection;
		[SerializeField] private GameObject warningPanelXZ;
		[SerializeField] private GameObject warningPanelZCyl;
		[Header("Primary Crane")]
		[SerializeField] private DropDownEditor CraneList0;
		[SerializeField] private NumberEditor PickPointX0;
		[SerializeField] private NumberEditor PickPointY0;
		[SerializeField] private NumberEditor PickPointZ0;
		[SerializeField] private DropDownEditor SetTo0;
		[SerializeField] private BoolEditor LoadRotatesWithBoom;
		[Header("Secondary Crane")]
		[SerializeField] private DropDownEditor CraneList1;
		[SerializeField] private DropDownEditor LiftMode1;
		[SerializeField] private NumberEditor PickPointX1;
		[SerializeField] private NumberEditor PickPointY1;
		[SerializeField] private NumberEditor PickPointZ1;
		[SerializeField] private DropDownEditor SetTo1;
		[SerializeField] private DropDownEditor CraneList2;
		[SerializeField] private DropDownEditor LiftMode2;
		[SerializeField] private NumberEditor PickPointX2;
		[SerializeField] private NumberEditor PickPointY2;
		[SerializeField] private NumberEditor PickPointZ2;
		[SerializeField] private DropDownEditor SetTo2;

		[Header("Menu Buttons")]
		[SerializeField] private Button ViewMultiCraneTutorialButton;
		[SerializeField] private Button RotateLoadButton;
		[SerializeField] private Button ConvertLoadButton;

		/// <summary>
		/// Filled in OnEnable with every TextField under this panel, inactive ones included, so
		/// HideFieldVisuals also reaches fields hidden by ToggleVisibility.
		/// </summary>
		private TextField[] textFields;

		/// <summary>
		/// Created on first access so GetUpdatedParameter has an object to write into even before
		/// the first server update; UpdateMenu replaces it with the object it receives.
		/// </summary>
		private MultiCraneLiftParameter PanelParameter
		{
			get => panelParameter ?? (panelParameter = new MultiCraneLiftParameter());
			set => panelParameter = value;
		}
		private MultiCraneLiftParameter panelParameter;
		/// <summary>
		/// The position in this list is the value stored in liftMode1 and liftMode2, so reordering
		/// it changes what saved indices mean; index 0 is "Tandem Boom".
		/// </summary>
		public List<string> LiftMode = new()
		{
			"Tandem Boom",
			"Tandem Travel",
			"Trail Boom",
			"Trail Travel"
		};
		/// <summary>
		/// setPickPoint0/1/2 hold an index into this list, and index 0 is the "Set To" prompt
		/// rather than a position; for example, 4 selects "Top Right".
		/// </summary>
		public List<string> SetTo = new()
		{
			"Set To",
			"Top Center",
			"Top Front",
			"Top Back",
			"Top Right",
			"Top Left",
			"Bottom Center",
			"Bottom Front",
			"Bottom Back",
			"Bottom Right",
			"Bottom Left"
		};
		/// <summary>
		/// The event handlers are attached before RequestServerUpdate, so a reply that raises
		/// SettingsChanged is handled by UpdateMenu.
		/// </summary>
		private void OnEnable()
		{
			textFields = GetComponentsInChildren<TextField>(true);

			CommLineOut.PostToServerComplete += RequestServerUpdate;
			MultiCraneLiftCommand.SettingsChanged += UpdateMenu;
			SetupInputFieldListeners();
			RequestServerUpdate();

			ViewMultiCraneTutorialButton.Clicked += ViewMultiCraneTutorialButtonListener;
			RotateLoadButton.Clicked += RotateLoadButtonListener;
			ConvertLoadButton.Clicked += ConvertLoadButtonListener;
			TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
		}

		/// <summary>
		/// RemoveAllClickListeners clears every handler on these buttons, including any attached
		/// outside this class, not just the ones added in OnEnable.
		/// </summary>
		private void OnDisable()
		{
			MultiCraneLiftCommand.SettingsChanged -= UpdateMenu;
			RemoveInputFieldListeners();
			CommLineOut.PostToServerComplete -= RequestServerUpdate;

			ViewMultiCraneTutorialButton.RemoveAllClickListeners();
			RotateLoadButton.RemoveAllClickListeners();
			ConvertLoadButton.RemoveAllClickListeners();
			TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
		}
		/// <summary>
		/// Every crane widget reports a change through the same end-of-frame send, so several edits
		/// in one frame lead to one send path rather than one per widget.
		/// </summary>
		public override void SetupInputFieldListeners()
		{
			CraneList0.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointX0.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointY0.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointZ0.ValueChanged += SendUpdatesAtEndOfFrame;
			SetTo0.ValueChanged += SendUpdatesAtEndOfFrame;
			LoadRotatesWithBoom.ValueChanged += SendUpdatesAtEndOfFrame;
			CraneList0.ValueChanged += SendUpdatesAtEndOfFrame;
			LiftMode1.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointX1.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointY1.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointZ1.ValueChanged += SendUpdatesAtEndOfFrame;
			SetTo1.ValueChanged += SendUpdatesAtEndOfFrame;
			CraneList0.ValueChanged += SendUpdatesAtEndOfFrame;
			CraneList1.ValueChanged += SendUpdatesAtEndOfFrame;
			CraneList2.ValueChanged += SendUpdatesAtEndOfFrame;
			LiftMode2.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointX2.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointY2.ValueChanged += SendUpdatesAtEndOfFrame;
			PickPointZ2.ValueChanged += SendUpdatesAtEndOfFrame;
			SetTo2.ValueChanged += SendUpdatesAtEndOfFrame;


		}
		/// <summary>
		/// Must detach the same handlers that SetupInputFieldListeners attaches, or a disabled
		/// panel would still react to widget changes.
		/// </summary>
		public void RemoveInputFieldListeners()
		{
			CraneList0.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointX0.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointY0.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointZ0.ValueChanged -= SendUpdatesAtEndOfFrame;
			SetTo0.ValueChanged -= SendUpdatesAtEndOfFrame;
			LoadRotatesWithBoom.ValueChanged -= SendUpdatesAtEndOfFrame;
			CraneList0.ValueChanged -= SendUpdatesAtEndOfFrame;
			LiftMode1.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointX1.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointY1.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointZ1.ValueChanged -= SendUpdatesAtEndOfFrame;
			SetTo1.ValueChanged -= SendUpdatesAtEndOfFrame;
			CraneList0.ValueChanged -= SendUpdatesAtEndOfFrame;
			CraneList1.ValueChanged -= SendUpdatesAtEndOfFrame;
			CraneList2.ValueChanged -= SendUpdatesAtEndOfFrame;
			LiftMode2.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointX2.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointY2.ValueChanged -= SendUpdatesAtEndOfFrame;
			PickPointZ2.ValueChanged -= SendUpdatesAtEndOfFrame;
			SetTo2.ValueChanged -= SendUpdatesAtEndOfFrame;
		}

		/// <summary>
		/// In each dropdown the options are set before the value, so the selected index refers to
		/// the new list.
		/// </summary>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			PanelParameter = (MultiCraneLiftParameter)_abstractParameter;
			CraneList0.SetOptions(PanelParameter.crane0List.listText);
			CraneList0.SetValue(PanelParameter.crane0List.selectedIndex);
			PickPointX0.SetValue(PanelParameter.pickPoint0.x, false);
			PickPointY0.SetValue(PanelParameter.pickPoint0.y, false);
			PickPointZ0.SetValue(PanelParameter.pickPoint0.z, false);
			SetTo0.SetOptions(SetTo);
			SetTo0.SetValue(PanelParameter.setPickPoint0);
			LoadRotatesWithBoom.SetValue(PanelParameter.rotateWithBoom);
			CraneList1.SetOptions(PanelParameter.crane1List.listText);
			CraneList1.SetValue(PanelParameter.crane1List.selectedIndex);
			LiftMode1.SetOptions(LiftMode);
			LiftMode1.SetValue(PanelParameter.liftMode1);
			PickPointX1.SetValue(PanelParameter.pickPoint1.x, false);
			PickPointY1.SetValue(PanelParameter.pickPoint1.y, false);
			PickPointZ1.SetValue(PanelParameter.pickPoint1.z, false);
			SetTo1.SetOptions(SetTo);
			SetTo1.SetValue(PanelParameter.setPickPoint1);
			CraneList2.SetOptions(PanelParameter.crane2List.listText);
			CraneList2.SetValue(PanelParameter.crane2List.selectedIndex);
			LiftMode2.SetOptions(LiftMode);
			LiftMode2.SetValue(PanelParameter.liftMode2);
			PickPointX2.SetValue(PanelParameter.pickPoint2.x, false);
			PickPointY2.SetValue(PanelParameter.pickPoint2.y, false);
			PickPointZ2.SetValue(PanelParameter.pickPoint2.z, false);
			SetTo2.SetOptions(SetTo);
			SetTo2.SetValue(PanelParameter.setPickPoint2);

			// Visibility runs after all values are set because it reads the selection indices of
			// the new parameter.
			ToggleVisibility();
			HideFieldVisuals();
		}

		/// <summary>
		/// A crane selection of index 0 means no crane is chosen, so that crane's other fields are
		/// hidden. For the primary crane, index 0 also hides the whole secondary section, whatever
		/// crane1 or crane2 hold.
		/// </summary>
		private void ToggleVisibility()
		{
			PickPointX0.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			PickPointY0.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			PickPointZ0.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			SetTo0.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			LoadRotatesWithBoom.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			SecondaryCraneSection.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);

			LiftMode1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			PickPointX1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			PickPointY1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			PickPointZ1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			SetTo1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);

			LiftMode2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			PickPointX2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			PickPointY2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			PickPointZ2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			SetTo2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);

			// The two warning panels follow flags set on the server side rather than anything
			// computed here.
			warningPanelXZ.SetActive(PanelParameter.warningXZVisible);
			warningPanelZCyl.SetActive(PanelParameter.warningZCylVisible);
		}
		public override string GetURI()
		{
			return URILibrary.MultiCraneLift();
		}
		public override string GetCommandName()
		{
			return "MultiCraneLiftCommand";
		}
		/// <summary>
		/// Writes into the cached parameter in place and returns that same object, so values this
		/// panel never edits, such as the crane option texts and warning flags, are sent back
		/// unchanged. Hidden fields are read too and keep their last values.
		/// </summary>
		public override AbstractParameter GetUpdatedParameter()
		{
			PanelParameter.crane0List.selectedIndex = CraneList0.GetValue().Item1;
			PanelParameter.pickPoint0.x = PickPointX0.GetValue();
			PanelParameter.pickPoint0.y = PickPointY0.GetValue();
			PanelParameter.pickPoint0.z = PickPointZ0.GetValue();
			PanelParameter.setPickPoint0 = SetTo0.GetValue().Item1;
			PanelParameter.rotateWithBoom = LoadRotatesWithBoom.GetValue();
			PanelParameter.crane1List.selectedIndex = CraneList1.GetValue().Item1;
			PanelParameter.liftMode1 = LiftMode1.GetValue().Item1;

			PanelParameter.pickPoint1.x = PickPointX1.GetValue();
			PanelParameter.pickPoint1.y = PickPointY1.GetValue();
			PanelParameter.pickPoint1.z = PickPointZ1.GetValue();
			PanelParameter.setPickPoint1 = SetTo1.GetValue().Item1;
			PanelParameter.crane2List.selectedIndex = CraneList2.GetValue().Item1;
			PanelParameter.liftMode2 = LiftMode2.GetValue().Item1;
			PanelParameter.pickPoint2.x = PickPointX2.GetValue();
			PanelParameter.pickPoint2.y = PickPointY2.GetValue();
			PanelParameter.pickPoint2.z = PickPointZ2.GetValue();
			PanelParameter.setPickPoint2 = SetTo2.GetValue().Item1;
			return PanelParameter;
		}
		/// <summary>
		/// Runs after every server update so that no text field keeps an edit or selection visual
		/// from before the refresh.
		/// </summary>
		private void HideFieldVisuals()
		{
			foreach (var field in textFields)
				field.HideAllVisuals();
		}

		public void ViewMultiCraneTutorialButtonListener()
		{

		}
		/// <summary>
		/// Sends the current widget values to the XZ swap endpoint. RequestServerUpdate is the
		/// completion callback, so the menu reloads with whatever the server changed.
		/// </summary>
		public void RotateLoadButtonListener()
		{
			IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.MultiCraneLiftSwapXZ(), GetUpdatedParameter(), RequestServerUpdate);
		}
		/// <summary>
		/// Works the same way as RotateLoadButtonListener, against the Z cylinder swap endpoint.
		/// </summary>
		public void ConvertLoadButtonListener()
		{
			IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.MultiCraneLiftSwapZCylinder(), GetUpdatedParameter(), RequestServerUpdate);
		}
	}
}
