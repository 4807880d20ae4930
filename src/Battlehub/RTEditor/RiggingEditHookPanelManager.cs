/*
 * Edits a hook object in a rigging scene through a property panel. CreateProperties binds each
 * editor widget to a property of this class, UpdateEditorValues fills those properties from the
 * hook's HookLogic, its transform and a child RollBlockLogic, and end-edit listeners push edited
 * values back through the Set methods. Awake must resolve localization before Init, which builds
 * the bindings, wires the listeners, clears the panel and then loads either the first selected
 * hook or a pre-assigned object. Assigning ObjectDataDisplay caches SelectedObj and HookLogic, and
 * every Set method relies on them.
 */
using Battlehub.UIControls.Dialogs;
using Rigging;
using UnityEngine;

namespace Battlehub.RTEditor
{
	public class RiggingEditHookPanelManager : PanelManager
	{
		public TMPro.TextMeshProUGUI preAssignedLabel;
		/// <summary>
		/// When true, the panel stays on the object given to PreAssignedInit instead of following
		/// the editor selection, and SetAllEditorsActive leaves visibility untouched.
		/// </summary>
		public bool UsePreAssignedObject { get; set; } = false;
		private ObjectDataDisplay objectDataDisplay;
		public ObjectDataDisplay ObjectDataDisplay
		{
			get { return objectDataDisplay; }
			// Caches the GameObject and its HookLogic together. HookLogic becomes null if the
			// object has no such component, and a null value throws here because its gameObject is
			// read at once.
			set
			{
				objectDataDisplay = value;
				SelectedObj = objectDataDisplay.gameObject;
				HookLogic = SelectedObj.GetComponent<HookLogic>();
			}
		}
		private GameObject SelectedObj { get; set; }
		private HookLogic HookLogic { get; set; }

		[SerializeField]
		private GameObject TitleHeader;

		[HeaderAttribute("Description")]
		[SerializeField]
		private GameObject DescriptionContainer;
		[SerializeField]
		private StringEditor m_DisplayName;
		private string displayName = "";
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}
		[SerializeField]
		private FloatEditor m_capacity;
		private float capacity;
		public float Capacity
		{
			get { return capacity; }
			set { capacity = value; }
		}
		[SerializeField]
		private IntEditor m_craneID;
		private int craneid;
		public int CraneID
		{
			// Reads from the edited hook's HookLogic, falling back to the local copy when no hook
			// is loaded.
			get
			{
				return HookLogic != null ? HookLogic.CraneID : craneid;
			}
			set
			{
				craneid = value;
				// Writes straight to the edited hook. The craneid field is only a local copy.
				HookLogic.CraneID = value;
			}
		}

		[HeaderAttribute("Position")]
		[SerializeField]
		private GameObject PositionContainer;
		[SerializeField]
		private BoolEditor m_MoveRiggingWithHook;
		private bool moveRiggingWithHook = false;
		public bool MoveRiggingWithHook
		{
			get
			{
				return moveRiggingWithHook;
			}
			set
			{
				// Besides updating the hook, the setter saves the flag to PlayerPrefs under
				// "MoveRiggingWithHook". That happens on every refresh too, because
				// UpdateEditorValues reads the hook's value back through this setter. HookLogic
				// must be set.
				moveRiggingWithHook = value;
				HookLogic.MoveRiggingWithHook = moveRiggingWithHook;
				PlayerPrefsUtil.SetBool("MoveRiggingWithHook", moveRiggingWithHook);
			}
		}
		[SerializeField]
		private FloatEditor m_ObjectCenterX;
		private float objectCenterX;
		public float ObjectCenterX
		{
			get { return objectCenterX; }
			// Rounds to at most two decimals by formatting with "0.##" and parsing back: 3.14159
			// becomes 3.14 and 2.5 stays 2.5. Formatting and parsing both use the current culture,
			// so they agree on the decimal separator. The other rounded setters below work the
			// same way.
			set { objectCenterX = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_Bottom;
		private float bottom;
		public float Bottom
		{
			get { return bottom; }
			set { bottom = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_ObjectCenterZ;
		private float objectCenterZ;
		public float ObjectCenterZ
		{
			get { return objectCenterZ; }
			set { objectCenterZ = float.Parse(value.ToString("0.##")); }
		}

		[HeaderAttribute("Dimensions")]
		[SerializeField]
		private GameObject DimensionsContainer;
		[SerializeField]
		private FloatEditor m_ObjectLength;
		private float objectLength;
		public float ObjectLength
		{
			get { return objectLength; }
			set { objectLength = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_ObjectWidth;
		private float objectWidth;
		public float ObjectWidth
		{
			get { return objectWidth; }
			set { objectWidth = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_ObjectHeight;
		private float objectHeight;
		public float ObjectHeight
		{
			get { return objectHeight; }
			set { objectHeight = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_Rotation;
		private float rotation;
		public float Rotation
		{
			get { return rotation; }
			// Kept unrounded. UpdateEditorValues never reads it back from the transform, so it
			// holds the last value entered or bound.
			set { rotation = value; }
		}
		[SerializeField]
		private BoolEditor m_ShowX;
		private bool showX;
		public bool ShowX
		{
			get { return showX; }
			set 
			{ 
				// Each Show toggle redraws the dimension overlay at once through SetDimensions, so
				// ObjectDataDisplay must already be assigned when a toggle changes.
				showX = value; 
				SetDimensions();
			}
		}
		[SerializeField]
		private BoolEditor m_ShowY;
		private bool showY;
		public bool ShowY
		{
			get { return showY; }
			set 
			{ 
				showY = value; 
				SetDimensions();
			}
		}
		[SerializeField]
		private BoolEditor m_ShowZ;
		private bool showZ;
		public bool ShowZ
		{
			get { return showZ; }
			set 
			{ 
				showZ = value; 
				SetDimensions();
			}
		}

		[HeaderAttribute("Hoise Line")]
		[SerializeField]
		private GameObject HoistLineContainer;
		[SerializeField]
		private IntEditor m_partsOfLine;
		private int partsOfLine;
		public int PartsOfLine
		{
			get { return partsOfLine; }
			// No clamping here; the 1 to 24 range is applied only on end-edit in SetPartsOfLine.
			set { partsOfLine = value; }
		}
		[SerializeField]
		private FloatEditor m_hoistLineWeight;
		private float hoistLineWeight;
		public float HoistLineWeight
		{
			get { return hoistLineWeight; }
			set { hoistLineWeight = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_blockWeight;
		private float blockWeight;
		public float BlockWeight
		{
			get { return blockWeight; }
			set { blockWeight = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_ballWeight;
		private float ballWeight;
		public float BallWeight
		{
			get { return ballWeight; }
			set { ballWeight = float.Parse(value.ToString("0.##")); }
		}
		[SerializeField]
		private FloatEditor m_linePull;
		private float linePull;
		public float LinePull
		{
			get { return linePull; }
			// Bound for display only: SetupInputFieldListeners registers no listener for it and
			// UpdateEditorValues never assigns it.
			set { linePull = value; }
		}

		public override void CreateProperties()
		{
			// Each call pairs an editor with the matching property and a localization key with
			// default label text. m_localization has to be resolved already, which Awake
			// guarantees.
			base.CreateProperties();
			BHPropertyUtil.CreateProperty(
				m_DisplayName, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.DisplayName), m_localization,
				"ID_RTEditor_RiggingEditHook_HookName", "Name:");
			BHPropertyUtil.CreateProperty(
				m_capacity, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.Capacity), m_localization,
				"ID_RTEditor_RiggingEditHook_Capacity", "Capacity:");
			BHPropertyUtil.CreateProperty(
				m_craneID, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.CraneID), m_localization,
				"ID_RTEditor_RiggingEditHook_CraneID", "Crane ID:");
			BHPropertyUtil.CreateProperty(
				m_MoveRiggingWithHook, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.MoveRiggingWithHook), m_localization,
				"ID_RTEditor_RiggingEditHook_MoveRiggingWithHook", "Move Rigging With Hook:");
			BHPropertyUtil.CreateProperty(
				m_ObjectCenterX, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ObjectCenterX), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectCenterX", "CenterX:");
			BHPropertyUtil.CreateProperty(
				m_Bottom, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.Bottom), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectBottom", "Bottom:");
			BHPropertyUtil.CreateProperty(
				m_ObjectCenterZ, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ObjectCenterZ), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectCenterZ", "CenterZ:");
			BHPropertyUtil.CreateProperty(
				m_ObjectLength, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ObjectLength), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectLength", "Size:");
			BHPropertyUtil.CreateProperty(
				m_ObjectWidth, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ObjectWidth), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectWidth", "Width:");
			BHPropertyUtil.CreateProperty(
				m_ObjectHeight, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ObjectHeight), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectHeight", "Height:");
			BHPropertyUtil.CreateProperty(
				m_Rotation, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.Rotation), m_localization,
				"ID_RTEditor_RiggingEditHook_ObjectRotation", "Rotation:");
			BHPropertyUtil.CreateProperty(
				m_ShowX, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ShowX), m_localization,
				"ID_RTEditor_RiggingEditSling_ShowX", "Show X:");
			BHPropertyUtil.CreateProperty(
				m_ShowY, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ShowY), m_localization,
				"ID_RTEditor_RiggingEditSling_ShowY", "Show Y:");
			BHPropertyUtil.CreateProperty(
				m_ShowZ, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.ShowZ), m_localization,
				"ID_RTEditor_RiggingEditSling_ShowZ", "Show Z:");
			BHPropertyUtil.CreateProperty(
				m_partsOfLine, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.PartsOfLine), m_localization,
				"ID_RTEditor_RiggingEditHook_PartsOfLine", "Parts Of Line:");
			BHPropertyUtil.CreateProperty(
				m_hoistLineWeight, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.HoistLineWeight), m_localization,
				"ID_RTEditor_RiggingEditHook_HoistLineWeight", "Hoist Line Weight:");
			BHPropertyUtil.CreateProperty(
				m_blockWeight, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.BlockWeight), m_localization,
				"ID_RTEditor_RiggingEditHook_BlockWeight", "Block Weight:");
			BHPropertyUtil.CreateProperty(
				m_ballWeight, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.BallWeight), m_localization,
				"ID_RTEditor_RiggingEditHook_BallWeight", "Ball Weight:");
			BHPropertyUtil.CreateProperty(
				m_linePull, this, Utils.Strong.PropertyInfo((RiggingEditHookPanelManager x) => x.LinePull), m_localization,
				"ID_RTEditor_RiggingEditHook_LinePull", "Line Pull:");
		}

		private void Awake()
		{
			m_localization = RTCommon.IOC.Resolve<ILocalization>();
		}

		public void PreAssignedInit(RiggingLayer layer)
		{
			UsePreAssignedObject = true;
			// Only the first object of the layer is used. The flag is set before assigning
			// ObjectDataDisplay and calling Init because Init and UpdatePanel check it to decide
			// which object to load. The label is filled from HookLogic, which the assignment just
			// cached.
			ObjectDataDisplay = layer.LayerObjects[0].GetComponent<ObjectDataDisplay>();
			preAssignedLabel.text = HookLogic.MyDisplayName;
			Init();
		}

		public override void Init()
		{
			base.Init();
			// The order matters: bindings and listeners come first, then ClearPanel hides the
			// editors, and UpdatePanel shows them again only if a hook is found.
			CreateProperties();
			SetupInputFieldListeners();
			ClearPanel();
			if (UsePreAssignedObject == false)
			{
				// Takes the first selected object that has a HookLogic. If there is none, the
				// panel stays cleared with only the title header showing.
				GameObject selectedObject = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Find(x => x.GetComponent<HookLogic>() != null);
				if (selectedObject != null)
				{
					UpdatePanel(selectedObject.GetComponent<ObjectDataDisplay>());
				}
			} else
			{
				UpdatePanel(ObjectDataDisplay);
			}
			m_parentDialog = GetComponentInParent<Dialog>();
			// When hosted in a Dialog, the OK button is hidden and Cancel is relabelled as a
			// localized Close.
			if (m_parentDialog != null)
			{
				m_parentDialog.IsOkVisible = false;
				m_parentDialog.IsCancelVisible = true;
				m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
			}
		}

		public override void ClearPanel()
		{
			// The title header is switched back on after everything else is hidden, so an empty
			// panel still shows it.
			base.ClearPanel();
			SetAllEditorsActive(false);
			TitleHeader.SetActive(true);
		}

		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
		{
			// In pre-assigned mode the argument is replaced with the stored object, so selection
			// changes cannot redirect the panel.
			if (UsePreAssignedObject == true)
				_objectDataDisplay = ObjectDataDisplay;
			
			// Objects without HookLogic are ignored and the panel keeps its previous state.
			if (_objectDataDisplay.GetComponent<HookLogic>() == null)
				return;

			base.UpdatePanel(_objectDataDisplay);
			ObjectDataDisplay = _objectDataDisplay;
			UpdateActiveEditors();
			UpdateEditorValues(false);
		}

		public override void UpdateActiveEditors()
		{
			base.UpdateActiveEditors();
			// Editors are shown only when a hook is loaded; otherwise they stay as ClearPanel left
			// them.
			if (HookLogic == null)
			{
				return;
			}
			SetAllEditorsActive(true);
		}

		private void SetAllEditorsActive(bool bActive)
		{
			if (UsePreAssignedObject == true)
				return;

			TitleHeader.SetActive(bActive);
			DescriptionContainer.SetActive(bActive);
			m_partsOfLine.gameObject.SetActive(bActive);
			m_MoveRiggingWithHook.gameObject.SetActive(bActive);
			PositionContainer.SetActive(bActive);
			DimensionsContainer.SetActive(bActive);
			HoistLineContainer.SetActive(bActive);
			m_ObjectCenterX.gameObject.SetActive(bActive);
			m_Bottom.gameObject.SetActive(bActive);
			m_ObjectCenterZ.gameObject.SetActive(bActive);
			m_ObjectLength.gameObject.SetActive(bActive);
			// Width and height editors stay hidden whatever bActive is, so size is edited only
			// through ObjectLength, which SetObjectLength applies on all three axes.
			m_ObjectWidth.gameObject.SetActive(false);
			m_ObjectHeight.gameObject.SetActive(false);
			m_hoistLineWeight.gameObject.SetActive(bActive);
			m_blockWeight.gameObject.SetActive(bActive);
			m_ballWeight.gameObject.SetActive(bActive);
			m_linePull.gameObject.SetActive(bActive);
			// CenterX and CenterZ are shown but passed to EnableField with false, while Bottom
			// gets no such call.
			BHPropertyUtil.EnableField(m_ObjectCenterX.transform, false);
			BHPropertyUtil.EnableField(m_ObjectCenterZ.transform, false);
		}

		public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
		{
			// Ignores its argument and always does a full refresh, which in pre-assigned mode also
			// refreshes the mini panels.
			UpdateEditorValues(true);
		}

		public override void UpdateEditorValues(bool bTransformOnly = false)
		{
			base.UpdateEditorValues(bTransformOnly);
			if (ObjectDataDisplay == null || HookLogic == null)
			{
				return;
			}

			// The rigging details panel is asked to update its mini panels only in pre-assigned
			// mode and only on full refreshes.
			if (UsePreAssignedObject == true && !bTransformOnly && IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager().UpdateActiveMiniPanels(this.gameObject);

			DisplayName = HookLogic.MyDisplayName;

			// ConvertMetrics(true) turns world position and scale into display units before they
			// go into the rounding setters.
			UnityEngine.Vector3 position = ObjectDataDisplay.transform.position.ConvertMetrics(true);
			UnityEngine.Vector3 scale = ObjectDataDisplay.transform.localScale.ConvertMetrics(true);
			MoveRiggingWithHook = HookLogic.MoveRiggingWithHook;
			ObjectCenterX = position.x;
			Bottom = position.y;
			// Z is negated for display, and SetObjectPosition negates it back: a world z of -5
			// shows as CenterZ 5. Scale maps x to Length, y to Height and z to Width.
			ObjectCenterZ = -position.z;
			ObjectLength = scale.x;
			ObjectHeight = scale.y;
			ObjectWidth = scale.z;

			// Only with a roll block in the hierarchy is PartsOfLine refreshed. Its isRollBlock
			// flag then decides whether the block-weight or the ball-weight editor is shown, never
			// both.
			RollBlockLogic rollBlockLogic = SelectedObj.transform.GetComponentInChildren<RollBlockLogic>();
			if (rollBlockLogic != null)
			{
				PartsOfLine = rollBlockLogic.PartsOfLine;
				m_blockWeight.gameObject.SetActive(rollBlockLogic.isRollBlock);
				m_ballWeight.gameObject.SetActive(!rollBlockLogic.isRollBlock);
			}

			Capacity = HookLogic.Capacity;
			HoistLineWeight = HookLogic.HoistLineWeight.ConvertWeight(true);
			BlockWeight = HookLogic.Weight.ConvertWeight(true);
			// Block and ball weight both come from the same HookLogic.Weight, so they always show
			// the same value.
			BallWeight = HookLogic.Weight.ConvertWeight(true);

            // Unity's GetComponentInChildren checks the object itself first, so when SelectedObj
            // carries a HookLogic this finds that same component.
            var localProperties = SelectedObj.transform.GetComponentInChildren<HookLogic>();
			if (null != localProperties)
				DisplayName = localProperties.MyDisplayName;
		}

		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();
			m_partsOfLine.transform.OnEndEditListenerToIF(SetPartsOfLine);

			m_DisplayName.transform.OnEndEditListenerToIF(SetDisplayName);
			m_capacity.transform.OnEndEditListenerToIF(SetCapacity);
			// All three position fields call SetObjectPosition, which rebuilds the whole vector
			// from all three properties, so editing one field also reapplies the other two.
			m_ObjectCenterX.transform.OnEndEditListenerToIF(SetObjectPosition, true);
			m_Bottom.transform.OnEndEditListenerToIF(SetObjectPosition, true);
			m_ObjectCenterZ.transform.OnEndEditListenerToIF(SetObjectPosition, true);
			m_ObjectLength.transform.OnEndEditListenerToIF(SetObjectLength, true);
			m_ObjectWidth.transform.OnEndEditListenerToIF(SetObjectWidth, true);
			m_ObjectHeight.transform.OnEndEditListenerToIF(SetObjectHeight, true);
			m_Rotation.transform.OnEndEditListenerToIF(SetRotation, true);

			m_hoistLineWeight.transform.OnEndEditListenerToIF(SetHoistLineWeight);
			m_blockWeight.transform.OnEndEditListenerToIF(SetBlockWeight);
			m_ballWeight.transform.OnEndEditListenerToIF(SetBallWeight);
		}

		#region Set Values

		private Vector3 ConvertIfMetric(Vector3 dimension)
		{
			// Vector overload: when the unit setting is not metric, the vector goes through
			// ToMeters; otherwise it is returned unchanged.
			if (SettingsManager.Instance.CurrentSettings.Units != (int)Units.METRIC)
				return dimension.ToMeters();
			else
				return dimension;
		}

		private float ConvertIfMetric(float dimension)
		{
			// Float overload: in metric mode the value goes through ToFeet by way of a Vector3's x
			// component; otherwise it is returned as is.
			if (SettingsManager.Instance.CurrentSettings.Units == (int)Units.METRIC)
				return new UnityEngine.Vector3(dimension, 0, 0).ToFeet().x;
			else
				return dimension;
		}

		private void SetDisplayName()
		{
			// Writes the name to the hook, then refreshes the hook options in the rigging dialog.
			HookLogic.MyDisplayName = DisplayName;
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();
			RiggingObjectsDropdownMenu riggingObjectsDropdownMenu = FindObjectOfType<RiggingObjectsDropdownMenu>();
			
			if (riggingObjectsDropdownMenu != null)
			{
				// The dropdown refresh and reselection go through FunctionDelayer with zero delay
				// rather than direct calls. Both are skipped if no RiggingObjectsDropdownMenu
				// exists.
				IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => riggingObjectsDropdownMenu.RefreshOptions(true), 0f);
				IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => riggingObjectsDropdownMenu.UpdateSelection(HookLogic), 0f);
			}
		}

		private void SetCapacity()
		{
			HookLogic.Capacity = Capacity;
		}

		private void SetPartsOfLine()
		{
			RollBlockLogic rollBlockLogic = SelectedObj.transform.GetComponentInChildren<RollBlockLogic>();

			// Clamps to 1 through 24: 30 becomes 24 and 0 becomes 1. The clamp runs before the
			// null check, so the property is corrected even when there is no roll block.
			if (PartsOfLine > 24)
				PartsOfLine = 24;
			else if (PartsOfLine < 1)
				PartsOfLine = 1;

			if (rollBlockLogic == null)
				return;

			// Changing the count can change isRollBlock, so the weight editors' visibility is
			// recomputed afterwards.
			rollBlockLogic.ChangePartsOfLineCount(PartsOfLine);
			m_blockWeight.gameObject.SetActive(rollBlockLogic.isRollBlock);
			m_ballWeight.gameObject.SetActive(!rollBlockLogic.isRollBlock);
		}

		public void SetObjectPosition()
		{
			// With MoveRiggingWithHook set, the move happens between SetupMoveRiggingWithHook and
			// ReturnRiggingToParents, and SetRotation uses the same pairing.
			if (MoveRiggingWithHook == true)
			{
				HookLogic.SetupMoveRiggingWithHook();
				// Entering CenterZ 5 gives a world z of -5 before unit conversion, matching the
				// negation in UpdateEditorValues.
				SelectedObj.transform.position = ConvertIfMetric(new Vector3(ObjectCenterX, Bottom, -ObjectCenterZ));
				HookLogic.ReturnRiggingToParents();
			}
			else
			{
				SelectedObj.transform.position = ConvertIfMetric(new Vector3(ObjectCenterX, Bottom, -ObjectCenterZ));
			}

			// Reads the transform back so the fields show the converted, rounded result of the
			// move.
			UpdateEditorValues(false);
		}

		public void SetObjectLength()
		{
			// One length is applied to every axis: Length 2 gives a scale of (2, 2, 2) before
			// conversion.
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectLength, ObjectLength));
		}

		public void SetObjectWidth()
		{
			// Axis order is Length, Height, Width for x, y, z, matching how UpdateEditorValues
			// splits the scale.
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectHeight, ObjectWidth));
		}

		public void SetObjectHeight()
		{
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectHeight, ObjectWidth));
		}

		public void SetRotation()
		{
			if(MoveRiggingWithHook == true)
			{
				HookLogic.SetupMoveRiggingWithHook();
				// Only yaw is set; local X and Z rotation are reset to zero.
				SelectedObj.transform.localEulerAngles = new Vector3(0, Rotation, 0);
				HookLogic.ReturnRiggingToParents();
			}
			else
			{
				SelectedObj.transform.localEulerAngles = new Vector3(0, Rotation, 0);
			}
		}

		private void SetDimensions()
		{
			// ShowX drives width visibility, ShowY height/depth and ShowZ length. The overlay is
			// then redrawn for the scale handle and its container state updated.
			ObjectDataDisplay.DimensionsContainer.isWidthVisible = ShowX;
			ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible = ShowY;
			ObjectDataDisplay.DimensionsContainer.isLengthVisible = ShowZ;
			ObjectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
			ObjectDataDisplay.DimensionsContainer.UpdateContainerState(ObjectDataDisplay.gameObject);
		}

		public void SetHoistLineWeight()
		{
			HookLogic.HoistLineWeight = HoistLineWeight.ConvertIfLbs();
		}

		public void SetBlockWeight()
		{
			// Block and ball share HookLogic.Weight, so editing one also writes the other property
			// to keep both editors in step.
			HookLogic.Weight = BlockWeight.ConvertIfLbs();
			BallWeight = BlockWeight.ConvertIfLbs();
		}

		public void SetBallWeight()
		{
			HookLogic.Weight = BallWeight.ConvertIfLbs();
			BlockWeight = BallWeight.ConvertIfLbs();
		}
		#endregion

		private void Delete()
		{
			// Destroys the hook object itself, then reloads the active menu of the rigging dialog.
			SelectedObj.DestroyObject();
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
		}

	}
}
