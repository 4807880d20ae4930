/*
 * Drives an editor panel for a single snatch block. It reads the block's transform and its
 * SnatchBlockLogic into rounded display properties, then writes edits from the bound UI editors
 * back to the object, to its mirrored copies and, in pre-assigned mode, to the other objects of
 * its rigging layer. Init binds editors to properties, attaches end-edit listeners and clears the
 * panel. It then loads either the first selected object that has a SnatchBlockLogic or the object
 * handed to PreAssignedInit. Assigning ObjectDataDisplay is the one place where SelectedObj and
 * SnatchBlockLogic are derived, and most other methods read them. Values are shown in display
 * units through ConvertMetrics and ConvertWeight, and converted back with ConvertIfFeet and
 * ConvertIfLbs when written.
 */
namespace Battlehub.RTEditor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class RiggingEditSnatchBlockPanelManager : PanelManager
    {
		[SerializeField]
		private GameObject TitleHeader;

		// DESCRIPTION
		[Header("Description")]
		[SerializeField]
		private GameObject DescriptionContainer;

		/// <summary>
		/// Receives the block's display name in PreAssignedInit, so it has to be assigned before
		/// that call.
		/// </summary>
		[HideInInspector]
		public TMPro.TextMeshProUGUI preAssignedLabel;
		private string displayName = "";

		[SerializeField]
		private StringEditor m_DisplayName;
		/// <summary>
		/// Filled from SnatchBlockLogic.MyDisplayName in UpdateEditorValues; SetDisplayName copies
		/// this field back to the block after the name editor ends its edit.
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
			set
			{
				displayName = value;
			}
		}

		// UPPER POINT
		[Header("Upper Point")]
		[SerializeField]
		private GameObject PositionContainer;

		/// <summary>
		/// The upper point is the block position, either absolute or relative to
		/// SnatchBlockLogic.RelativeToObj; SetupUpperPoint fills these three values and
		/// SetRelativePosition turns them back into a world position.
		/// </summary>
		[SerializeField]
		private FloatEditor m_upperPointEditorX;
		private float m_upperPointX = 0f;
		public float UpperPointX
		{
			get
			{
				return m_upperPointX;
			}
			set
			{
				m_upperPointX = ExtensionMethods.Trim(value);
			}
		}

		[SerializeField]
		private FloatEditor m_upperPointEditorY;
		private float m_upperPointY = 0f;
		public float UpperPointY
		{
			get
			{
				return m_upperPointY;
			}
			set
			{
				m_upperPointY = ExtensionMethods.Trim(value);
			}
		}

		[SerializeField]
		private FloatEditor m_upperPointEditorZ;
		private float m_upperPointZ = 0f;
		public float UpperPointZ
		{
			get
			{
				return m_upperPointZ;
			}
			set
			{
				m_upperPointZ = ExtensionMethods.Trim(value);
			}
		}

		// DIMENSIONS
		[Header("Dimensions")]
		[SerializeField]
		private GameObject DimensionsContainer;

		[SerializeField]
		private FloatEditor m_ObjectLength;
		private float objectLength;
		public float ObjectLength
		{
			get { return objectLength; }
			// Rounds to at most two decimals by formatting and reparsing, so 1.23456 formats as
			// "1.23" and is stored as 1.23, while 2.5 stays 2.5. Formatting and parsing both use
			// the current culture, so the decimal separator matches. The other float properties
			// below round the same way.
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
		private FloatEditor m_ObjectDepth;
		/// <summary>
		/// Depth is read from the same scale y as ObjectHeight, so both show one value; only
		/// SetObjectDepth writes Depth into the scale.
		/// </summary>
		private float objectDepth;
		public float ObjectDepth
		{
			get { return objectDepth; }
			set { objectDepth = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_ObjectSize;
		private float objectSize;
		public float ObjectSize
		{
			get { return objectSize; }
			set { objectSize = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_ObjectDiameter;
		private float objectDiameter;
		public float ObjectDiameter
		{
			get { return objectDiameter; }
			set { objectDiameter = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_ObjectRotation;
		private float objectRotation;
		public float ObjectRotation
		{
			get { return objectRotation; }
			set { objectRotation = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_ObjectAngle;
		private float objectAngle;
		public float ObjectAngle
		{
			get { return objectAngle; }
			set { objectAngle = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_ObjectTilt;
		private float objectTilt;
		public float ObjectTilt
		{
			get { return objectTilt; }
			set { objectTilt = float.Parse(value.ToString("0.##")); }
		}

		/// <summary>
		/// Capacity is copied to and from SnatchBlockLogic.Capacity with no unit conversion, unlike
		/// Weight.
		/// </summary>
		[SerializeField]
		private FloatEditor m_Capacity;
		private float capacity;
		public float Capacity
		{
			get { return capacity; }
			set { capacity = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private FloatEditor m_Weight;
		private float weight;
		public float Weight
		{
			get { return weight; }
			set { weight = float.Parse(value.ToString("0.##")); }
		}

		[SerializeField]
		private BoolEditor m_ShowX;
		private bool showX;
		public bool ShowX
		{
			get { return showX; }
			set
			{
				showX = value;
				// Each Show setter pushes all three flags to the display's dimensions container at
				// once, so ObjectDataDisplay must already be assigned.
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

		// CUSTOMIZATIONS
		[Header("Customizations")]
		[SerializeField]
		private GameObject CustomizationsContainer;

		[SerializeField]
		private ColorEditor m_ObjectColor;
		private Color objectColor;
		public Color ObjectColor
		{
			get { return objectColor; }
			set
			{
				objectColor = value;
				// Setting the color immediately writes it to SnatchBlockLogic and recolors the
				// block, so even the refresh in UpdateEditorValues writes the current color back.
				SetObjectColor();
			}
		}

		[SerializeField]
		private BoolEditor m_ObjectTransparent;
		private bool objectTransparent;
		public bool ObjectTransparent
		{
			get { return objectTransparent; }
			set { objectTransparent = value; }
		}

		/// <summary>
		/// Mirror flags are true while the matching mirror object exists; UpdateEditorValues
		/// derives them, and the On*Changed handlers act on the toggle's new value.
		/// </summary>
		[SerializeField]
		private BoolEditor m_mirrorXEditor;
		private bool m_mirrorX = false;
		public bool MirrorX
		{
			get { return m_mirrorX; }
			set { m_mirrorX = value; }
		}

		[SerializeField]
		private BoolEditor m_mirrorZEditor;
		private bool m_mirrorZ = false;
		public bool MirrorZ
		{
			get { return m_mirrorZ; }
			set { m_mirrorZ = value; }
		}

		[SerializeField]
		private BoolEditor m_mirrorXZEditor;
		private bool m_mirrorXZ = false;
		public bool MirrorXZ
		{
			get { return m_mirrorXZ; }
			set { m_mirrorXZ = value; }
		}

		/// <summary>
		/// Optional; when assigned, UpdateBreakIntoLayersButton enables it only while the block's
		/// rigging layer holds more than one object.
		/// </summary>
		public Button breakIntoLayersButton;

		private bool restoreLayerInfo;
		private Rigging.RiggingLayer restoreInfo;
		/// <summary>
		/// Template built by UpdateSize and read by OnSizeUpdate and AssignNewSnatch; OnSizeUpdate
		/// destroys it once every target has been rebuilt.
		/// </summary>
		private GameObject newSnatchGO;

		/// <summary>
		/// When true the panel edits the fixed object given to PreAssignedInit, ignores the
		/// selection, leaves editor visibility alone, and on full refreshes also updates the
		/// rigging details mini panels.
		/// </summary>
		public bool UsePreAssignedObject { get; set; } = false;
		public ObjectDataDisplay ObjectDataDisplay
		{
			get { return objectDataDisplay; }
			set
			{
				objectDataDisplay = value;
				// A null display clears both SelectedObj and SnatchBlockLogic; an object without
				// SnatchBlockLogic leaves SnatchBlockLogic null.
				SelectedObj = ((objectDataDisplay != null) ? objectDataDisplay.gameObject : null);
				SnatchBlockLogic = ((SelectedObj != null) ? SelectedObj.GetComponent<SnatchBlockLogic>() : null);
			}
		}
		private ObjectDataDisplay objectDataDisplay;

		private GameObject SelectedObj { get; set; }
		private SnatchBlockLogic SnatchBlockLogic { get; set; }

		/********************
		 * PROPERTY METHODS *
		 ********************/
		#region PropertyMethods
		public override void CreateProperties()
		{
			base.CreateProperties();

			// Binds each editor to the property picked by the lambda, under the given name,
			// localization key and fallback label.
			BHPropertyUtil.CreateProperty(m_DisplayName, this, this.GetStrongPropertyInfo(x => x.DisplayName, "name"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_DisplayName", "Name:");

			BHPropertyUtil.CreateProperty(m_upperPointEditorX, this, this.GetStrongPropertyInfo(x => x.UpperPointX, "upperPointX"), m_localization, "ID_RTEditor_RiggingEditSling_UpperPointX", "Upper Point X:");
			BHPropertyUtil.CreateProperty(m_upperPointEditorY, this, this.GetStrongPropertyInfo(x => x.UpperPointY, "upperPointY"), m_localization, "ID_RTEditor_RiggingEditSling_UpperPointY", "Upper Point Y:");
			BHPropertyUtil.CreateProperty(m_upperPointEditorZ, this, this.GetStrongPropertyInfo(x => x.UpperPointZ, "upperPointZ"), m_localization, "ID_RTEditor_RiggingEditSling_UpperPointZ", "Upper Point Z:");

			BHPropertyUtil.CreateProperty(m_ObjectLength, this, this.GetStrongPropertyInfo(x => x.ObjectLength, "objectLength"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectLength", "Length:");
			BHPropertyUtil.CreateProperty(m_ObjectWidth, this, this.GetStrongPropertyInfo(x => x.ObjectWidth, "objectWidth"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectWidth", "Width:");
			BHPropertyUtil.CreateProperty(m_ObjectHeight, this, this.GetStrongPropertyInfo(x => x.ObjectHeight, "objectHeight"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectHeight", "Height:");
			BHPropertyUtil.CreateProperty(m_ObjectDepth, this, this.GetStrongPropertyInfo(x => x.ObjectDepth, "objectDepth"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectDepth", "Depth:");
			BHPropertyUtil.CreateProperty(m_ObjectSize, this, this.GetStrongPropertyInfo(x => x.ObjectSize, "objectSize"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectSize", "Size:");
			BHPropertyUtil.CreateProperty(m_ObjectDiameter, this, this.GetStrongPropertyInfo(x => x.ObjectDiameter, "objectDiameter"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectDiameter", "Diameter:");

			BHPropertyUtil.CreateProperty(m_ObjectRotation, this, this.GetStrongPropertyInfo(x => x.ObjectRotation, "objectRotation"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectRotation", "Rotation:");
			BHPropertyUtil.CreateProperty(m_ObjectAngle, this, this.GetStrongPropertyInfo(x => x.ObjectAngle, "objectAngle"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectAngle", "Angle:");
			BHPropertyUtil.CreateProperty(m_ObjectTilt, this, this.GetStrongPropertyInfo(x => x.ObjectTilt, "objectTilt"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectTilt", "Tilt:");

			BHPropertyUtil.CreateProperty(m_Capacity, this, this.GetStrongPropertyInfo(x => x.Capacity, "capacity"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_Capacity", "Capacity:");
			BHPropertyUtil.CreateProperty(m_Weight, this, this.GetStrongPropertyInfo(x => x.Weight, "weight"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_Weight", "Weight:");

			BHPropertyUtil.CreateProperty(m_ShowX, this, this.GetStrongPropertyInfo(x => x.ShowX, "showX"), m_localization, "ID_RTEditor_RiggingEditSling_ShowX", "X:");
			BHPropertyUtil.CreateProperty(m_ShowY, this, this.GetStrongPropertyInfo(x => x.ShowY, "showY"), m_localization, "ID_RTEditor_RiggingEditSling_ShowY", "Y:");
			BHPropertyUtil.CreateProperty(m_ShowZ, this, this.GetStrongPropertyInfo(x => x.ShowZ, "showZ"), m_localization, "ID_RTEditor_RiggingEditSling_ShowZ", "Z:");

			BHPropertyUtil.CreateProperty(m_ObjectColor, this, this.GetStrongPropertyInfo(x => x.ObjectColor, "color"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectColor", "Color:");
			BHPropertyUtil.CreateProperty(m_ObjectTransparent, this, this.GetStrongPropertyInfo(x => x.ObjectTransparent, "transparent"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_ObjectTransparent", "Transparent:");

			BHPropertyUtil.CreateProperty(m_mirrorXEditor, this, this.GetStrongPropertyInfo(x => x.MirrorX, "mirrorX"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_MirrorX", "X:");
			BHPropertyUtil.CreateProperty(m_mirrorZEditor, this, this.GetStrongPropertyInfo(x => x.MirrorZ, "mirrorZ"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_MirrorZ", "Z:");
			BHPropertyUtil.CreateProperty(m_mirrorXZEditor, this, this.GetStrongPropertyInfo(x => x.MirrorXZ, "mirrorXZ"), m_localization, "ID_RTEditor_RiggingEditSnatchBlock_MirrorXZ", "XZ:");
		}
		#endregion

		/// <summary>
		/// Edits the first object of the given layer. The layer must be non-empty and that object
		/// must carry ObjectDataDisplay and SnatchBlockLogic, or reading MyDisplayName fails. The
		/// flag is set before Init so that Init loads this object instead of the current selection.
		/// </summary>
		public void PreAssignedInit(Rigging.RiggingLayer layer)
		{
			UsePreAssignedObject = true;

			ObjectDataDisplay = layer.LayerObjects[0].GetComponent<ObjectDataDisplay>();

			preAssignedLabel.text = SnatchBlockLogic.MyDisplayName;

			Init();
		}

		/*************
		 * INIT/SET/UPDATE *
		 *************/
		#region InitSetUpdate
		public override void Init()
		{
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();

			if (!UsePreAssignedObject)
			{
				// Picks the first selected object that has a SnatchBlockLogic; if there is none,
				// the panel stays cleared with only the title showing.
				GameObject selectedObject = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Find(x => x.GetComponent<SnatchBlockLogic>() != null);
				if (selectedObject != null)
				{
					UpdatePanel(selectedObject.GetComponent<ObjectDataDisplay>());
				}
			}
			else
				UpdatePanel(ObjectDataDisplay);
        }

		/// <summary>
		/// Clear the GOPanel. Hide unneeded editors.
		/// </summary>
		public override void ClearPanel()
		{
			// In pre-assigned mode SetAllEditorsActive returns at once, so only the title header
			// is switched on here.
			base.ClearPanel();
			SetAllEditorsActive(false);

			TitleHeader.SetActive(true);
		}

		/// <summary>
		/// Update the values for the active editors in the panel.
		/// </summary>
		/// <param name="_objectDataDisplay"> The display object that holds the info.</param>
		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
		{
			// In pre-assigned mode the argument is ignored and the fixed object is reloaded.
			if (UsePreAssignedObject)
				_objectDataDisplay = ObjectDataDisplay;

			// Objects that are not snatch blocks are rejected before the base panel or any state
			// is touched.
			if (_objectDataDisplay.GetComponent<SnatchBlockLogic>() == null)
				return;

			base.UpdatePanel(_objectDataDisplay);

			// Assigning here refreshes SelectedObj and SnatchBlockLogic, which UpdateActiveEditors
			// and UpdateEditorValues read.
			ObjectDataDisplay = _objectDataDisplay;

			UpdateActiveEditors();
			UpdateEditorValues();
		}

		/// <summary>
		/// Update which editors are visible.
		/// </summary>
		public override void UpdateActiveEditors()
        {
			base.UpdateActiveEditors();

			if (UsePreAssignedObject)
				return;

			if (SnatchBlockLogic == null)
				return;

			// Hides everything, then re-shows the sections and a subset of editors. Length, Width,
			// Height, Depth and Transparent stay hidden, and neither step touches the Show and
			// Mirror editors.
			SetAllEditorsActive(false);

			TitleHeader.SetActive(true);
			DescriptionContainer.SetActive(true);

			PositionContainer.SetActive(true);

			DimensionsContainer.SetActive(true);

			CustomizationsContainer.SetActive(true);

			Vector3 rotationEulers = ObjectDataDisplay.transform.localEulerAngles;
			PositionContainer.SetActive(true);

			DimensionsContainer.SetActive(true);

			CustomizationsContainer.SetActive(true);

			m_upperPointEditorX.gameObject.SetActive(true);
			m_upperPointEditorY.gameObject.SetActive(true);
			m_upperPointEditorZ.gameObject.SetActive(true);

			m_ObjectSize.gameObject.SetActive(true);
			m_ObjectDiameter.gameObject.SetActive(true);

			m_ObjectRotation.gameObject.SetActive(true);
			m_ObjectAngle.gameObject.SetActive(true);
			m_ObjectTilt.gameObject.SetActive(true);

			m_Capacity.gameObject.SetActive(true);
			m_Weight.gameObject.SetActive(true);

			m_ObjectColor.gameObject.SetActive(true);

			UpdateBreakIntoLayersButton();
		}

		/// <summary>
		/// Set the all editors to be active or not active.
		/// </summary>
		private void SetAllEditorsActive(bool bActive)
		{
			// Pre-assigned panels keep their editor visibility as it is.
			if (UsePreAssignedObject)
				return;

			TitleHeader.SetActive(bActive);
			DescriptionContainer.SetActive(bActive);

			PositionContainer.SetActive(bActive);

			DimensionsContainer.SetActive(bActive);
			
			CustomizationsContainer.SetActive(bActive);

			m_upperPointEditorX.gameObject.SetActive(bActive);
			m_upperPointEditorY.gameObject.SetActive(bActive);
			m_upperPointEditorZ.gameObject.SetActive(bActive);

			m_ObjectLength.gameObject.SetActive(bActive);
			m_ObjectWidth.gameObject.SetActive(bActive);
			m_ObjectHeight.gameObject.SetActive(bActive);
			m_ObjectDepth.gameObject.SetActive(bActive);

			m_ObjectSize.gameObject.SetActive(bActive);
			m_ObjectDiameter.gameObject.SetActive(bActive);

			m_ObjectRotation.gameObject.SetActive(bActive);
			m_ObjectAngle.gameObject.SetActive(bActive);
			m_ObjectTilt.gameObject.SetActive(bActive);

			m_Capacity.gameObject.SetActive(bActive);
			m_Weight.gameObject.SetActive(bActive);

			m_ObjectColor.gameObject.SetActive(bActive);
			m_ObjectTransparent.gameObject.SetActive(bActive);
		}

		public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
		{
			// Ignores its argument and always refreshes transform-only, so ending an edit never
			// triggers the mini-panel update or rereads the color.
			UpdateEditorValues(true);
		}

		/// <summary>
		/// Update what is being displayed in the panel.
		/// </summary>
		public override void UpdateEditorValues(bool bTransformOnly = false)
		{
			base.UpdateEditorValues(bTransformOnly);

			// Without a loaded display nothing is read, so the fields keep their last values.
			if (ObjectDataDisplay == null)
				return;

			//Update the mini panel
			if (UsePreAssignedObject && !bTransformOnly)
			{
				// The mini-panel refresh runs only for pre-assigned panels on full refreshes, and
				// only if the rigging details panel manager exists.
				if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
					IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager().UpdateActiveMiniPanels(this.gameObject);
			}

			DisplayName = SnatchBlockLogic.MyDisplayName;
			BHPropertyUtil.UpdateLabels();

			// Mirror toggles reflect whether each mirror object currently exists.
			MirrorX = SnatchBlockLogic.MMirrorXObject != null;
			MirrorZ = SnatchBlockLogic.MMirrorZObject != null;
			MirrorXZ = SnatchBlockLogic.MMirrorXZObject != null;

			Vector3 objectPosition = ObjectDataDisplay.transform.position.ConvertMetrics(true);

			// Scale is shown in display units: x as Length, y as both Height and Depth, z as
			// Width. For a scale of (2, 1, 3) the panel shows Length 2, Height 1, Depth 1 and
			// Width 3 before unit conversion.
			Vector3 objectScale = ObjectDataDisplay.transform.localScale.ConvertMetrics(true);
			Vector3 rotationEulers = ObjectDataDisplay.transform.localEulerAngles;

			ObjectLength = objectScale.x;
			ObjectHeight = objectScale.y;
			ObjectWidth = objectScale.z;
			ObjectDepth = objectScale.y;
			SetupUpperPoint();

			ObjectSize = SnatchBlockLogic.Size.ConvertMetrics(true);
			ObjectDiameter = SnatchBlockLogic.Diameter.ConvertMetrics(true);

			// Euler x, y and z become Tilt, Rotation and Angle; the rotation setters rebuild the
			// euler vector in the same order.
			ObjectTilt = SelectedObj.transform.localEulerAngles.x;
			ObjectRotation = SelectedObj.transform.localEulerAngles.y;
			ObjectAngle = SelectedObj.transform.localEulerAngles.z;

			Capacity = SnatchBlockLogic.Capacity;
			// Weight is converted for display here and converted back with ConvertIfLbs in
			// SetWeight.
			Weight = SnatchBlockLogic.Weight.ConvertWeight(true);

			if (!bTransformOnly)
			{
				if (!UsePreAssignedObject)
				{
					// Color is reread only on full refreshes of non-pre-assigned panels, and the
					// ObjectColor setter writes it straight back to the block. Transparency is
					// true for any alpha below 1, such as 0.5.
					ObjectColor = SnatchBlockLogic.CurrentColor;
					ObjectTransparent = ObjectColor.a < 1;
				}
			}
		}

		/// <summary>
		/// Without RelativeToObj the upper point is the world position. With it, x and y are
		/// offsets from the anchor, y is lowered by 0.21, and z is measured the other way, anchor
		/// minus block. A block at (5, 3, 2) with its anchor at (4, 1, 6) gives (1, 1.79, 4) before
		/// conversion, and SetRelativePosition reverses this exactly.
		/// </summary>
		private void SetupUpperPoint()
		{
			Vector3 upperPoint = SelectedObj.transform.position;
			GameObject relativeTowardsObj = SnatchBlockLogic.RelativeToObj;

			if (relativeTowardsObj != null)
			{
				float adjustment = 0;

				if (relativeTowardsObj != null)
				{
					adjustment += -0.21f;
				}

				upperPoint.x -= relativeTowardsObj.transform.position.x;
				upperPoint.y -= relativeTowardsObj.transform.position.y;
				upperPoint.y += adjustment;
				upperPoint.z = relativeTowardsObj.transform.position.z - upperPoint.z;
			}

			upperPoint = upperPoint.ConvertMetrics(true);
			UpperPointX = upperPoint.x;
			UpperPointY = upperPoint.y;
			UpperPointZ = upperPoint.z;

		}

		/// <summary>
		/// Setup all input field listeners, tied to specific methods.
		/// </summary>
		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();

			// Each editor's end of edit calls the matching Set method, which reads the panel
			// property and writes it to the scene object.
			BHPropertyUtil.OnEndEditListenerToIF(m_DisplayName.transform, SetDisplayName, false);

			BHPropertyUtil.OnEndEditListenerToIF(m_upperPointEditorX.transform, SetRelativePosition, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_upperPointEditorY.transform, SetRelativePosition, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_upperPointEditorZ.transform, SetRelativePosition, true);

			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectLength.transform, SetObjectLength, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectWidth.transform, SetObjectWidth, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectHeight.transform, SetObjectHeight, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDepth.transform, SetObjectDepth, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectSize.transform, SetObjectSize, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDiameter.transform, SetObjectDiameter, true);

			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectRotation.transform, SetObjectRotation, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectAngle.transform, SetObjectAngle, true);
			BHPropertyUtil.OnEndEditListenerToIF(m_ObjectTilt.transform, SetObjectTilt, true);

			BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, SetCapacity, false);
			BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, SetWeight, false);

			// Mirror toggles go to handlers that create or destroy mirror copies.
			BHPropertyUtil.OnEndEditListenerToToggle(m_mirrorXEditor.transform, OnMirrorXChanged, false);
			BHPropertyUtil.OnEndEditListenerToToggle(m_mirrorZEditor.transform, OnMirrorZChanged, false);
			BHPropertyUtil.OnEndEditListenerToToggle(m_mirrorXZEditor.transform, OnMirrorXZChanged, false);


			//Colors and Stuff
			BHPropertyUtil.OnEndEditListenerToToggle(m_ObjectTransparent.transform, SetObjectTransparent, false);
		}
		#endregion

		/*************
		 * TRANSFORM *
		 *************/
		#region Transform
		private Vector3 ConvertIfMetric(Vector3 dimension)
		{
			// Converts with ToMeters whenever the units setting is anything other than METRIC, and
			// passes metric values through unchanged.
			if (SettingsManager.Instance.CurrentSettings.Units != (int)Units.METRIC)
				return dimension.ToMeters();
			else
				return dimension;
		}

		private void SetMirroredPosition()
		{
			SnatchBlockLogic.SetMirroredPosition();
		}

		private void SetRelativePosition()
		{
			float adjustment = 0;
			// With no anchor the values are a world position, matching SetupUpperPoint.
			if (SnatchBlockLogic.RelativeToObj == null)
			{
				SelectedObj.transform.position = new Vector3(UpperPointX, UpperPointY, UpperPointZ).ConvertIfFeet();
				SetMirroredPosition();
				return;
			}
			if (SnatchBlockLogic.RelativeToObj.GetComponent<HookLogic>() != null)
			{
				adjustment += 0.21f;
			}

			// Inverse of SetupUpperPoint: converts to scene units, adds x and y to the anchor with
			// an extra 0.21 on y, and subtracts z from the anchor's z.
			Vector3 newUpperPoint = new Vector3(UpperPointX, UpperPointY, UpperPointZ).ConvertIfFeet();
			SelectedObj.transform.position = new Vector3(
					(SnatchBlockLogic.RelativeToObj.transform.position.x + newUpperPoint.x),
					(SnatchBlockLogic.RelativeToObj.transform.position.y + newUpperPoint.y + 0.21f),
					(SnatchBlockLogic.RelativeToObj.transform.position.z + -newUpperPoint.z)
				);
			// Runs after the position write in both branches, so mirror copies are updated after
			// the block moves.
			SetMirroredPosition();
		}

		private void SetMirroredSize()
		{
			SnatchBlockLogic.SetMirroredSize();
		}

		/// <summary>
		/// Set the SnatchBlockLogic size
		/// </summary>
		public void SetObjectLength()
		{
			// All three size setters write the full scale from Length, Height and Width, so
			// editing one value also reapplies the other two. Length 2, Height 1 and Width 3 give
			// a localScale of (2, 1, 3) before conversion.
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectHeight, ObjectWidth));
			SetMirroredSize();
		}
		public void SetObjectWidth()
		{
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectHeight, ObjectWidth));
			SetMirroredSize();
		}
		public void SetObjectHeight()
		{
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectHeight, ObjectWidth));
			SetMirroredSize();
		}
		public void SetObjectDepth()
		{
			// Depth takes the place of Height as the y scale here.
			SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectDepth, ObjectWidth));
			SetMirroredSize();
		}

		public void SetObjectSize()
		{
			// Size and diameter both rebuild the whole block geometry through UpdateSize.
			UpdateSize();
		}
		public void SetObjectDiameter()
		{
			UpdateSize();
		}

		private void SetMirroredRotation()
		{
			SnatchBlockLogic.SetMirroredRotation();
		}

		public void SetObjectRotation()
		{
			// Each rotation setter writes all three angles, with Tilt, Rotation and Angle on x, y
			// and z.
			SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
			SetMirroredRotation();
		}
		public void SetObjectAngle()
		{
			SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
			SetMirroredRotation();
		}
		public void SetObjectTilt()
		{
			SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
			SetMirroredRotation();
		}

		public void SetCapacity()
		{
			SnatchBlockLogic.Capacity = Capacity;
		}

		public void SetWeight()
		{
			SnatchBlockLogic.Weight = Weight.ConvertIfLbs();
		}

		/// <summary>
		/// ShowX sets width visibility, ShowY height and depth, and ShowZ length on the display's
		/// dimensions container, which is then redrawn with scale handles.
		/// </summary>
		private void SetDimensions()
		{
			ObjectDataDisplay.DimensionsContainer.isWidthVisible = ShowX;
			ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible = ShowY;
			ObjectDataDisplay.DimensionsContainer.isLengthVisible = ShowZ;

			ObjectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
			ObjectDataDisplay.DimensionsContainer.UpdateContainerState(ObjectDataDisplay.gameObject);
		}
		#endregion

		/****************
		 * APPEARANCE *
		 ****************/
		#region Color
		public void SetObjectColor()
		{
			// Stores the color on the block before SetSelectedColors applies it.
			SnatchBlockLogic.CurrentColor = ObjectColor;

			SnatchBlockLogic.SetSelectedColors();
		}

		public void SetObjectTransparent()
		{

		}
		#endregion

		/***********
		 * SPECIAL *
		 ***********/
		#region Special

		public void UpdateSize()
		{
			// A non-positive size or diameter returns before any template object is created.
			if (ObjectSize <= 0 || ObjectDiameter <= 0)
				return;

			// Builds a fresh template from the KingSnatchBlock resource and has
			// CrppObj_SnatchBlock resize it from values converted out of display units.
			// OnSizeUpdate is passed as the completion callback and applies the template to the
			// targets.
			newSnatchGO = Instantiate(Resources.Load("KingSnatchBlock") as GameObject);
			CrppObj_SnatchBlock logic = newSnatchGO.AddComponent<CrppObj_SnatchBlock>();
			logic.Exists = true;
			logic.UpdateSize(ObjectSize.ConvertIfMetric(), ObjectDiameter.ConvertIfMetric(), OnSizeUpdate);
		}

		private void OnSizeUpdate()
		{
			// Moves the template's children from the Crane layer to NotUsed.
			Utilities.ChangeChildrenLayers(newSnatchGO.transform, "Crane", "NotUsed");

			// The selected block and each existing mirror receive the new geometry.
			AssignNewSnatch(SelectedObj);
			if (SnatchBlockLogic.MMirrorXObject)   AssignNewSnatch(SnatchBlockLogic.MMirrorXObject);
			if (SnatchBlockLogic.MMirrorZObject)   AssignNewSnatch(SnatchBlockLogic.MMirrorZObject);
			if (SnatchBlockLogic.MMirrorXZObject)  AssignNewSnatch(SnatchBlockLogic.MMirrorXZObject);

			SelectedObj.GetComponent<SnatchBlockLogic>().Size = ObjectSize.ConvertIfFeet();
			SelectedObj.GetComponent<SnatchBlockLogic>().Diameter = ObjectDiameter.ConvertIfFeet();

			if (UsePreAssignedObject)
			{
				// Pre-assigned panels also resize every other object in the same rigging layer,
				// skipping the selected one already handled.
				Rigging.RiggingLayer layer = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; i++) 
				{
					if (layer.LayerObjects[i] != SelectedObj)
					{
						SnatchBlockLogic snatchScript = layer.LayerObjects[i].GetComponent<SnatchBlockLogic>();

						AssignNewSnatch(layer.LayerObjects[i].gameObject);
						snatchScript.Size = ObjectSize.ConvertIfFeet();
						snatchScript.Diameter = ObjectDiameter.ConvertIfFeet();
					}
				}
			}

			// The template is destroyed only after all targets are rebuilt, and then the panel
			// rereads the new values.
			Utilities.DestroyObject(newSnatchGO);
			UpdateEditorValues();
		}

		/// <summary>
		/// Needs newSnatchGO to exist. A temporary clone of the template is matched to obj with
		/// CopyObjectTransform, handed to CloneChildren together with obj, then destroyed. After
		/// that the snap points are rebuilt and size and diameter are stored in scene units.
		/// </summary>
		private void AssignNewSnatch(GameObject obj)
		{
			GameObject cloneObj = Instantiate(newSnatchGO);
			Utilities.CopyObjectTransform(cloneObj, obj);
			Utilities.CloneChildren(obj, cloneObj);
			Utilities.DestroyObject(cloneObj);
			obj.GetComponent<SnatchBlockLogic>().UpdateSnapPoints();

			obj.GetComponent<SnatchBlockLogic>().Size = ObjectSize.ConvertIfFeet();
			obj.GetComponent<SnatchBlockLogic>().Diameter = ObjectDiameter.ConvertIfFeet();
		}

		private void SetDisplayName()
		{
			// After renaming, the hook options and the rigging objects dropdown are refreshed.
			SnatchBlockLogic.MyDisplayName = displayName;
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();

			UpdateRiggingObjectsDropdownMenu();
		}

		private void Delete()
		{
			Utilities.DestroyObject(SelectedObj);
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
		}

		private void BreakIntoLayers()
		{
			SnatchBlockLogic.UnselectAllMyMirrors();
			SnatchBlockLogic.BreakIntoLayers();
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
		}

		private void UpdateBreakIntoLayersButton()
		{
			if (breakIntoLayersButton != null)
			{
				// A layer count of 1 disables the button; a count of 2 or more enables it.
				breakIntoLayersButton.interactable = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(SnatchBlockLogic).LayerObjects.Count > 1;
			}
		}

		private void AutoTilt()
		{
			for (int i = 0; i < SnatchBlockLogic.snapPoints.Count; i++)
			{
				if (SnatchBlockLogic.snapPoints[i].name == "ShackleSnatchblockSnapTarget"
					&& SnatchBlockLogic.snapPoints[i].transform.childCount > 0)
				{
					SlingLogic connectedObject = SnatchBlockLogic.snapPoints[i].transform.GetChild(0).GetComponent<RiggingSnapTarget>().attachedSlingLogic;
					if (connectedObject != null)
					{
						SelectedObj.transform.LookAt(connectedObject.transform, Vector3.up);
						SelectedObj.transform.localEulerAngles = new Vector3(0f, SelectedObj.transform.localEulerAngles.y - 270, 0f);
						ObjectRotation = SelectedObj.transform.localEulerAngles.y;
						ObjectAngle = 90f - MathUtil.GetTrueAngle(connectedObject.MyAngle());
						SelectedObj.transform.localEulerAngles = new Vector3(SelectedObj.transform.localEulerAngles.x, ObjectRotation, ObjectAngle);
						SetMirroredRotation();
						UpdateEditorValues();
					}
				}
			}
		}

		private void UpdateRiggingObjectsDropdownMenu()
		{
			// Does nothing when the scene has no dropdown menu. Otherwise the option refresh and
			// the reselection of this block are both handed to FunctionDelayer rather than run at
			// once.
			RiggingObjectsDropdownMenu objectsMenu = FindObjectOfType<RiggingObjectsDropdownMenu>();
			if (objectsMenu != null)
			{
				IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => {
					objectsMenu.RefreshOptions(true);
				});
				IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => {
					objectsMenu.UpdateSelection(SnatchBlockLogic, false);
				});
			}
		}
		#endregion

		#region Mirror
		/// <summary>
		/// Toggling on with no existing mirror clones SelectedObj under the Jobsite root,
		/// initializes the clone for the X axis from the source and registers it. Toggling off
		/// destroys the mirror and clears the reference. Toggling on while a mirror exists changes
		/// nothing. The Z and XZ handlers follow the same steps.
		/// </summary>
		private void OnMirrorXChanged()
		{
			if (null != SnatchBlockLogic)
			{
				if (MirrorX && SnatchBlockLogic.MMirrorXObject == null)
				{
					SnatchBlockLogic logic = Instantiate(SelectedObj, Jobsite.Instance.gameObject.transform).transform.GetComponentInChildren<SnatchBlockLogic>();
					logic.PostCopyInit(RTCommon.InputAxis.X, SelectedObj);
					SnatchBlockLogic.MMirrorXObject = logic.gameObject;

					SnatchBlockLogic.UpdateMirrors();
				}
				else if (!MirrorX)
				{
					Utilities.DestroyObject(SnatchBlockLogic.MMirrorXObject);
					SnatchBlockLogic.MMirrorXObject = null;
				}

				// The button and dropdown are refreshed whichever branch ran.
				UpdateBreakIntoLayersButton();
				UpdateRiggingObjectsDropdownMenu();
			}
		}

		private void OnMirrorZChanged()
		{
			if (null != SnatchBlockLogic)
			{
				if (MirrorZ && SnatchBlockLogic.MMirrorZObject == null)
				{
					SnatchBlockLogic logic = Instantiate(SelectedObj, Jobsite.Instance.gameObject.transform).transform.GetComponentInChildren<SnatchBlockLogic>();
					logic.PostCopyInit(RTCommon.InputAxis.Z, SelectedObj);
					SnatchBlockLogic.MMirrorZObject = logic.gameObject;

					SnatchBlockLogic.UpdateMirrors();
				}
				else if (!MirrorZ)
				{
					Utilities.DestroyObject(SnatchBlockLogic.MMirrorZObject);
					SnatchBlockLogic.MMirrorZObject = null;
				}

				UpdateBreakIntoLayersButton();
				UpdateRiggingObjectsDropdownMenu();
			}
		}

		private void OnMirrorXZChanged()
		{
			if (null != SnatchBlockLogic)
			{
				if (MirrorXZ && SnatchBlockLogic.MMirrorXZObject == null)
				{
					SnatchBlockLogic logic = Instantiate(SelectedObj, Jobsite.Instance.gameObject.transform).transform.GetComponentInChildren<SnatchBlockLogic>();
					logic.PostCopyInit(RTCommon.InputAxis.Y, SelectedObj);
					SnatchBlockLogic.MMirrorXZObject = logic.gameObject;

					SnatchBlockLogic.UpdateMirrors();
				}
				else if (!MirrorXZ)
				{
					Utilities.DestroyObject(SnatchBlockLogic.MMirrorXZObject);
					SnatchBlockLogic.MMirrorXZObject = null;
				}

				UpdateBreakIntoLayersButton();
				UpdateRiggingObjectsDropdownMenu();
			}
		}
		#endregion
	}
}
