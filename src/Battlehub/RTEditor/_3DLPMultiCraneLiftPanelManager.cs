/*
 * Drives a networked editor panel for a lift shared by up to three cranes. For each crane it holds
 * a crane list selection, an X/Y/Z pick point and a pick-point preset; the second and third cranes
 * also get a lift mode, and the first gets a rotate-with-boom flag. Init binds each UI editor to a
 * property of this class, hooks end-of-edit handlers and asks the server for state. UpdateMenu
 * copies a received MultiCraneLiftParameter into those properties and shows or hides fields.
 * GetUpdatedParameter writes the properties back into that same parameter object, which is the
 * state both directions share.
 */
using Battlehub.RTEditor;
using UnityEngine;
using static BHPropertyUtil;
using static Battlehub.Utils.Strong;

namespace Battlehub.RTEditor
{
    public class _3DLPMultiCraneLiftPanelManager : NetworkedPanelManager
	{
		/// <summary>
		/// Values cross the wire as ints (cast in UpdateMenu and GetUpdatedParameter), so member
		/// order fixes the numbers: TandemBoom is 0 and TrailTravel is 3. Reordering or inserting
		/// members changes what the server receives.
		/// </summary>
		public enum LiftMode
		{
			TandemBoom,
			TandemTravel,
			TrailBoom,
			TrailTravel,
		}

		/// <summary>
		/// Also exchanged as an int with the server. The first member, SetTo, is 0 and BottomLeft
		/// is 10, so keep the order in step with the server's numbering.
		/// </summary>
		public enum SetTo
		{
			SetTo,
			TopCenter,
			TopFront,
			TopBack,
			TopRight,
			TopLeft,
			BottomCenter,
			BottomFront,
			BottomBack,
			BottomRight,
			BottomLeft,
		}


		/// <summary>
		/// Hidden by ToggleVisibility while the first crane list has index 0 selected, together
		/// with all of crane 0's own fields.
		/// </summary>
		[Header("Sections")]
		[SerializeField]
		private GameObject secondaryCraneSection;

		/// <summary>
		/// Shown or hidden only from the server's warningXZVisible flag, never from local edits.
		/// </summary>
		[SerializeField]
		private GameObject warningPanelXZ;

		/// <summary>
		/// Driven only by the server's warningZCylVisible flag.
		/// </summary>
		[SerializeField]
		private GameObject warningPanelZCyl;

		/// <summary>
		/// Holds the last parameter received in UpdateMenu. GetUpdatedParameter mutates and returns
		/// this same object, so fields the panel never edits (such as the list texts and warning
		/// flags) go back out unchanged.
		/// </summary>
		private MultiCraneLiftParameter panelParameter;
		/// <summary>
		/// Creates an empty parameter on first read, so reads never see null even before any server
		/// update. A value assigned through the setter replaces the cached object outright.
		/// </summary>
		private MultiCraneLiftParameter PanelParameter
        {
            get
            {
				if(panelParameter == null)
                {
					panelParameter = new MultiCraneLiftParameter();
				}
				return panelParameter;
            }
            set
            {
				panelParameter = value;	
            }
        }

		/// <summary>
		/// Each m_ editor below is a serialized UI widget. The plain field next to it is the value
		/// that CreateProperties binds to that widget through the matching public property.
		/// </summary>
		[Header("Crane 0")]

		[SerializeField]
		private DropDownEditor m_Crane0List;
		/// <summary>
		/// Selected index into the crane 0 drop-down. UpdateMenu does not assign this property; it
		/// pushes the index into the editor instead.
		/// </summary>
		private int crane0List;

		public int Crane0List
		{
			get { return crane0List; }
			set { crane0List = value; }
		}

		[SerializeField]
		private FeetMetersFloatEditor m_Crane0PointX;
		private float crane0PointX;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane0PointY;
		private float crane0PointY;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane0PointZ;
		private float crane0PointZ;

		[SerializeField]
		private EnumEditor m_SetPickPoint0;
		private SetTo setPickPoint0;

		[SerializeField]
		private BoolEditor m_LoadRotatesWithBoom;
		private bool loadRotatesWithBoom;

		public bool LoadRotatesWithBoom
		{
			get { return loadRotatesWithBoom; }
			set { loadRotatesWithBoom = value; }
		}

		public SetTo SetPickPoint0
		{
			get { return setPickPoint0; }
			set { setPickPoint0 = value; }
		}

		public float Crane0PointZ
		{
			get { return crane0PointZ; }
			set { crane0PointZ = value; }
		}

		public float Crane0PointY
		{
			get { return crane0PointY; }
			set { crane0PointY = value; }
		}

		public float Crane0PointX
		{
			get { return crane0PointX; }
			set { crane0PointX = value; }
		}


		[Header("Crane 1")]

		[SerializeField]
		private DropDownEditor m_Crane1List;
		private int crane1List;

		public int Crane1List
		{
			get { return crane1List; }
			set { crane1List = value; }
		}

		[SerializeField]
		private EnumEditor m_LiftMode1;
		private LiftMode liftMode1;

		public LiftMode LiftMode1
		{
			get { return liftMode1; }
			set { liftMode1 = value; }
		}

		[SerializeField]
		private FeetMetersFloatEditor m_Crane1PointX;
		private float crane1PointX;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane1PointY;
		private float crane1PointY;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane1PointZ;
		private float crane1PointZ;

		[SerializeField]
		private EnumEditor m_SetPickPoint1;
		private SetTo setPickPoint1;

		public float Crane1PointX
		{
			get { return crane1PointX; }
			set { crane1PointX = value; }
		}

		public float Crane1PointY
		{
			get { return crane1PointY; }
			set { crane1PointY = value; }
		}

		public float Crane1PointZ
		{
			get { return crane1PointZ; }
			set { crane1PointZ = value; }
		}

		public SetTo SetPickPoint1
		{
			get { return setPickPoint1; }
			set { setPickPoint1 = value; }
		}

		[Header("Crane 2")]

		[SerializeField]
		private DropDownEditor m_Crane2List;
		private int crane2List;

		public int Crane2List
		{
			get { return crane2List; }
			set { crane2List = value; }
		}

		[SerializeField]
		private EnumEditor m_LiftMode2;

		private LiftMode liftMode2;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane2PointX;
		private float crane2PointX;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane2PointY;
		private float crane2PointY;

		[SerializeField]
		private FeetMetersFloatEditor m_Crane2PointZ;
		private float crane2PointZ;

		[SerializeField]
		private EnumEditor m_SetPickPoint2;
		private SetTo setPickPoint2;

		public SetTo SetPickPoint2
		{
			get { return setPickPoint2; }
			set { setPickPoint2 = value; }
		}

		public float Crane2PointZ
		{
			get { return crane2PointZ; }
			set { crane2PointZ = value; }
		}

		public float Crane2PointY
		{
			get { return crane2PointY; }
			set { crane2PointY = value; }
		}

		public float Crane2PointX
		{
			get { return crane2PointX; }
			set { crane2PointX = value; }
		}

		public LiftMode LiftMode2
		{
			get { return liftMode2; }
			set { liftMode2 = value; }
		}

		/// <summary>
		/// Binds each editor to a property by an expression-selected PropertyInfo and a
		/// localization key with a fallback label. Drop-down and enum editors get an empty fallback
		/// label. The keys must match the localization table exactly as spelled here.
		/// </summary>
		public override void CreateProperties()
		{
			base.CreateProperties();
			CreateProperty(m_Crane0List, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane0List), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane0List", "");
			CreateProperty(m_Crane0PointX, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane0PointX), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane0PointX", "Pick Point X:");
			CreateProperty(m_Crane0PointY, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane0PointY), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane0PointY", "Pick Point Y:");
			CreateProperty(m_Crane0PointZ, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane0PointZ), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane0PointZ", "Pick Point Z:");
			CreateProperty(m_SetPickPoint0, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.SetPickPoint0), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_SetPickPoint0", "");
			CreateProperty(m_LoadRotatesWithBoom, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.LoadRotatesWithBoom), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_LoadRotatesWithBoom", "Load rotates with Boom");


			CreateProperty(m_Crane1List, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane1List), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane1List", "");
			CreateProperty(m_LiftMode1, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.LiftMode1), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_LiftMOdel1", "");
			CreateProperty(m_Crane1PointX, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane1PointX), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane1PointX", "Pick Point X:");
			CreateProperty(m_Crane1PointY, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane1PointY), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane1PointY", "Pick Point Y:");
			CreateProperty(m_Crane1PointZ, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane1PointZ), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane1PointZ", "Pick Point Z:");
			CreateProperty(m_SetPickPoint1, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.SetPickPoint1), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_SetPickPoint1", "");


			CreateProperty(m_Crane2List, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane2List), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane2List", "");
			CreateProperty(m_LiftMode2, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.LiftMode2), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_LiftMOdel2", "");
			CreateProperty(m_Crane2PointX, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane2PointX), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane2PointX", "Pick Point X:");
			CreateProperty(m_Crane2PointY, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane2PointY), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane2PointY", "Pick Point Y:");
			CreateProperty(m_Crane2PointZ, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.Crane2PointZ), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_Crane2PointZ", "Pick Point Z:");
			CreateProperty(m_SetPickPoint2, this, PropertyInfo((_3DLPMultiCraneLiftPanelManager x) => x.SetPickPoint2), m_localization, "ID_RTEditor_3DLPMultiCraneLiftPanelManager_SetPickPoint2", "");
		}

		/// <summary>
		/// Runs the setup in a fixed order: account check, base init, menu highlight, property
		/// binding, listeners, clear, then the server request. The request goes last, so the reply
		/// arrives at a panel that is already built and reset.
		/// </summary>
		public override void Init()
		{
			// Accounts that are not corporate get the feature panel in place of this menu. The
			// early return skips base.Init, property binding, listeners and the server request, so
			// the crane editors stay unbound.
			if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
			{
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.OverrideActiveMenu(Resources.Load("3DLP/3DLPCorporateFeaturePanel") as GameObject, false);
				return;
			}

			base.Init();

			IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("Multi-CraneLift");
			CreateProperties();
			SetupInputFieldListeners();
			ClearPanel();

			RequestServerUpdate();
		}

		public override void OnDestroy()
		{
		}

		public override void ClearPanel()
		{				
			base.ClearPanel();
		}

		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
		{
			base.UpdatePanel(_objectDataDisplay);
		}

		public override void UpdateActiveEditors()
		{
			base.UpdateActiveEditors();
		}

		public override void UpdateEditorValues(bool bTransformOnly = false)
		{
			base.UpdateEditorValues(bTransformOnly);
		}

		/// <summary>
		/// The cast throws InvalidCastException if the caller passes any other AbstractParameter
		/// subtype. On success, the server's object becomes the cached PanelParameter.
		/// </summary>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			PanelParameter = (MultiCraneLiftParameter)_abstractParameter;

			// Options are refreshed before the selected index is applied, so the index refers to
			// the new list. Reversing these two calls could select against stale options.
			m_Crane0List.UpdateOptions(PanelParameter.crane0List.listText);
			m_Crane0List.LinkedSetInputField(PanelParameter.crane0List.selectedIndex);
			Crane0PointX = PanelParameter.pickPoint0.x;
			Crane0PointY = PanelParameter.pickPoint0.y;
			Crane0PointZ = PanelParameter.pickPoint0.z;
			// Casts the int straight to the enum. A number outside 0 to 10 still casts, but it
			// yields an unnamed SetTo value.
			SetPickPoint0 = (SetTo)PanelParameter.setPickPoint0;
			LoadRotatesWithBoom = PanelParameter.rotateWithBoom;

			m_Crane1List.UpdateOptions(PanelParameter.crane1List.listText);
			m_Crane1List.LinkedSetInputField(PanelParameter.crane1List.selectedIndex);
			LiftMode1 = (LiftMode)PanelParameter.liftMode1;
			Crane1PointX = PanelParameter.pickPoint1.x;
			Crane1PointY = PanelParameter.pickPoint1.y;
			Crane1PointZ = PanelParameter.pickPoint1.z;
			SetPickPoint1 = (SetTo)PanelParameter.setPickPoint1;

			m_Crane2List.UpdateOptions(PanelParameter.crane2List.listText);
			m_Crane2List.LinkedSetInputField(PanelParameter.crane2List.selectedIndex);
			LiftMode2 = (LiftMode)PanelParameter.liftMode2;
			Crane2PointX = PanelParameter.pickPoint2.x;
			Crane2PointY = PanelParameter.pickPoint2.y;
			Crane2PointZ = PanelParameter.pickPoint2.z;
			SetPickPoint2 = (SetTo)PanelParameter.setPickPoint2;

			// Runs after every value is copied, so visibility follows the indices just received
			// rather than local edits.
			ToggleVisibility();

		}

		/// <summary>
		/// Index 0 in a crane list hides that crane's fields. For example, with crane0List at 0,
		/// crane1List at 2 and crane2List at 0, all crane 0 fields and the secondary section are
		/// hidden. The crane 1 fields are set active but sit inside that hidden section only if the
		/// scene nests them there, and the crane 2 fields are hidden.
		/// </summary>
		private void ToggleVisibility()
		{
			m_Crane0PointX.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			m_Crane0PointY.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			m_Crane0PointZ.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			m_SetPickPoint0.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);

			m_LoadRotatesWithBoom.gameObject.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			// The secondary section depends on the first crane's index, not on crane 1 or crane 2.
			secondaryCraneSection.SetActive(PanelParameter.crane0List.selectedIndex != 0);
			m_LiftMode1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			m_Crane1PointX.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			m_Crane1PointY.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			m_Crane1PointZ.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);
			m_SetPickPoint1.gameObject.SetActive(PanelParameter.crane1List.selectedIndex != 0);

			m_LiftMode2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			m_Crane2PointX.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			m_Crane2PointY.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			m_Crane2PointZ.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);
			m_SetPickPoint2.gameObject.SetActive(PanelParameter.crane2List.selectedIndex != 0);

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
		/// Reverses UpdateMenu: it copies each property into the cached parameter, converting the
		/// enums back to ints. The crane list indices come from the CraneNList properties, so they
		/// must be current before this runs. The method changes PanelParameter as a side effect,
		/// even when the caller only wants a snapshot.
		/// </summary>
		public override AbstractParameter GetUpdatedParameter()
		{
			PanelParameter.crane0List.selectedIndex = Crane0List;
			PanelParameter.pickPoint0.x = Crane0PointX;
			PanelParameter.pickPoint0.y = Crane0PointY;
			PanelParameter.pickPoint0.z = Crane0PointZ;
			// Stored as the enum's underlying int. For example, BottomCenter is sent as 6.
			PanelParameter.setPickPoint0 = (int)SetPickPoint0;
			PanelParameter.rotateWithBoom = LoadRotatesWithBoom;
	
			PanelParameter.crane1List.selectedIndex = Crane1List;
			PanelParameter.liftMode1 = (int)LiftMode1;
			PanelParameter.pickPoint1.x = Crane1PointX;
			PanelParameter.pickPoint1.y = Crane1PointY;
			PanelParameter.pickPoint1.z = Crane1PointZ;
			PanelParameter.setPickPoint1 = (int)SetPickPoint1;

			PanelParameter.crane2List.selectedIndex = Crane2List;
			PanelParameter.liftMode2 = (int)LiftMode2;
			PanelParameter.pickPoint2.x = Crane2PointX;
			PanelParameter.pickPoint2.y = Crane2PointY;
			PanelParameter.pickPoint2.z = Crane2PointZ;
			PanelParameter.setPickPoint2 = (int)SetPickPoint2;
			
			return PanelParameter;
		}

		/// <summary>
		/// Posts the current panel values to the XZ swap endpoint and passes RequestServerUpdate as
		/// the callback. The panel then re-fetches its state from the server instead of applying
		/// the swap locally.
		/// </summary>
		public void SwapXZ() 
		{
			IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.MultiCraneLiftSwapXZ(), GetUpdatedParameter(), RequestServerUpdate);
		}

		/// <summary>
		/// Same flow as SwapXZ, but it posts to the Z-cylinder swap endpoint.
		/// </summary>
		public void SwapZCylinder()
		{
			IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.MultiCraneLiftSwapZCylinder(), GetUpdatedParameter(), RequestServerUpdate);
		}

		/// <summary>
		/// Wires each editor's end-of-edit event to its own handler. The helper is chosen by widget
		/// kind: an enum field for drop-downs and enums, an input field for numbers, and a toggle
		/// for the bool. A new editor needs its own line here, or its edits never trigger an
		/// update.
		/// </summary>
		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();
			OnEndEditListenerToEnumField(m_Crane0List.transform, Crane0ListChanged);
			OnEndEditListenerToIF(m_Crane0PointX.transform, Crane0PointXChanged); 
			OnEndEditListenerToIF(m_Crane0PointY.transform, Crane0PointYChanged);
			OnEndEditListenerToIF(m_Crane0PointZ.transform, Crane0PointZChanged);
			OnEndEditListenerToEnumField(m_SetPickPoint0.transform, SetPickPoint0Changed);
			OnEndEditListenerToToggle(m_LoadRotatesWithBoom.transform, LoadRotatesWithBoomChanged);

			OnEndEditListenerToEnumField(m_Crane1List.transform, Crane1ListChanged);
			OnEndEditListenerToEnumField(m_LiftMode1.transform, LiftMode1Changed);
			OnEndEditListenerToIF(m_Crane1PointX.transform, Crane1PointXChanged);
			OnEndEditListenerToIF(m_Crane1PointY.transform, Crane1PointYChanged);
			OnEndEditListenerToIF(m_Crane1PointZ.transform, Crane1PointZChanged);
			OnEndEditListenerToEnumField(m_SetPickPoint1.transform, SetPickPoint1Changed);

			OnEndEditListenerToEnumField(m_Crane2List.transform, Crane2ListChanged);
			OnEndEditListenerToEnumField(m_LiftMode2.transform, LiftMode2Changed);
			OnEndEditListenerToIF(m_Crane2PointX.transform, Crane2PointXChanged);
			OnEndEditListenerToIF(m_Crane2PointY.transform, Crane2PointYChanged);	
			OnEndEditListenerToIF(m_Crane2PointZ.transform, Crane2PointZChanged);
			OnEndEditListenerToEnumField(m_SetPickPoint2.transform, SetPickPoint2Changed);
		}

		/// <summary>
		/// All eighteen handlers have the same body. Any end-of-edit on any field leads to
		/// SendUpdatesAtEndOfFrame, and separate methods exist only so each listener has its own
		/// target.
		/// </summary>
		void SetPickPoint2Changed() { SendUpdatesAtEndOfFrame(); }
		void Crane2PointZChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane2PointYChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane2PointXChanged() { SendUpdatesAtEndOfFrame(); }
		void LiftMode2Changed() { SendUpdatesAtEndOfFrame(); }
		void Crane2ListChanged() { SendUpdatesAtEndOfFrame(); }

		void SetPickPoint1Changed() { SendUpdatesAtEndOfFrame(); }
		void Crane1PointZChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane1PointYChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane1PointXChanged() { SendUpdatesAtEndOfFrame(); }
		void LiftMode1Changed() { SendUpdatesAtEndOfFrame(); }
		void Crane1ListChanged() { SendUpdatesAtEndOfFrame(); }

		void LoadRotatesWithBoomChanged() { SendUpdatesAtEndOfFrame(); }
		void SetPickPoint0Changed() { SendUpdatesAtEndOfFrame(); }
		void Crane0PointZChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane0PointYChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane0PointXChanged() { SendUpdatesAtEndOfFrame(); }
		void Crane0ListChanged() { SendUpdatesAtEndOfFrame(); }


		public void LaunchViewMultiCraneTutorial()
		{
			Application.OpenURL("");
		}

	
	}
}
