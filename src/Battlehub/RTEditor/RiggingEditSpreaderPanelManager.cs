/*
 * Binds a panel of editor fields to one spreader bar in the scene. Setting ObjectDataDisplay
 * caches the bar's GameObject and SpreaderbarLogic, and almost every handler below reads those
 * two. Init builds the property bindings, wires the end-edit listeners, clears the panel and then
 * calls UpdatePanel, which shows the right editors and fills them through UpdateEditorValues. Each
 * edit runs a Set or On handler that writes the value to the SpreaderbarLogic or transform and
 * copies it to any mirror copies. In pre-assigned mode it also copies the value to the other
 * objects of the same rigging layer, then re-reads the fields. UsePreAssignedObject keeps the
 * panel on the object given to PreAssignedInit and leaves editor visibility as it is.
 */
using Battlehub.RTCommon;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
	/// <summary>
	/// Spreaderbar Panel
	/// </summary>
	public class RiggingEditSpreaderPanelManager : PanelManager
	{
		/// <summary>
		/// Shows the display name of the object handed to PreAssignedInit.
		/// </summary>
		public TextMeshProUGUI preAssignedLabel;
		/// <summary>
		/// Backing value for DisplayName. It reaches the SpreaderbarLogic only when SetDisplayName
		/// runs.
		/// </summary>
		string displayName = "";
		private ObjectDataDisplay objectDataDisplay;
		/// <summary>
		/// The setter also recomputes SelectedObj and OriginalSpreaderLogic. Assigning null clears
		/// both, so any handler that dereferences them needs a bound display first.
		/// </summary>
		public ObjectDataDisplay ObjectDataDisplay 
		{ 
			get
			{
				return objectDataDisplay;
			} 
			set
			{
				objectDataDisplay = value;
				SelectedObj = objectDataDisplay != null ? objectDataDisplay.gameObject : null;
				// Stays null when the object has no SpreaderbarLogic. UpdateActiveEditors checks
				// for that case, but most other handlers do not.
				OriginalSpreaderLogic = SelectedObj != null ? SelectedObj.GetComponent<SpreaderbarLogic>() : null;
			} 
		}

		[SerializeField] 
		private GameObject TitleHeader;

		[Header("Description")]
		[SerializeField] 
		private GameObject DescriptionContainer;

		[SerializeField] 
		private StringEditor m_DisplayName;
		/// <summary>
		/// The setter only stores the value. The end-edit listener calls SetDisplayName to apply
		/// it.
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
			set
			{
				displayName = value;
			}
		}

		[Header("Upper Point")]
		[SerializeField]
		private GameObject PositionContainer;
		
		[SerializeField]
		private FloatEditor m_upperPointEditorX;
		private float m_upperPointX;
		/// <summary>
		/// The upper point, in display units: relative to RelativeToObj when one is set, otherwise
		/// the world position. SetupUpperPoint fills X, Y and Z, and SetRelativePosition reads them
		/// back.
		/// </summary>
		public float UpperPointX
		{
			get { return m_upperPointX; }
			set
			{
				m_upperPointX = value.Trim();
			}
		}

		[SerializeField]
		private FloatEditor m_upperPointEditorY;
		private float m_upperPointY;
		public float UpperPointY
		{
			get { return m_upperPointY; }
			set
			{
				m_upperPointY = value.Trim();
			}
		}

		[SerializeField]
		private FloatEditor m_upperPointEditorZ;
		private float m_upperPointZ;
		public float UpperPointZ
		{
			get { return m_upperPointZ; }
			set
			{
				m_upperPointZ = value.Trim();
			}
		}

		[Header("Dimensions")]
		[SerializeField] 
		private GameObject DimensionsContainer;

		[SerializeField] 
		private FloatEditor m_ObjectLength;
		private float objectLength;
		/// <summary>
		/// ToString("0.##") followed by float.Parse rounds to at most two decimals, e.g. 3.14159 is
		/// stored as 3.14. Every float property below that uses this pattern rounds the same way,
		/// so a later read-back returns the rounded value.
		/// </summary>
		public float ObjectLength
		{
			get { return objectLength; }
			set
			{
				objectLength = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectWidth;
		private float objectWidth;
		public float ObjectWidth
		{
			get { return objectWidth; }
			set
			{
				objectWidth = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectHeight;
		private float objectHeight;
		public float ObjectHeight
		{
			get { return objectHeight; }
			set
			{
				objectHeight = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectDepth;
		private float objectDepth;
		public float ObjectDepth
		{
			get { return objectDepth; }
			set
			{
				objectDepth = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectSize;
		private float objectSize;
		public float ObjectSize
		{
			get { return objectSize; }
			set
			{
				objectSize = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectDiameter;
		private float objectDiameter;
		public float ObjectDiameter
		{
			get { return objectDiameter; }
			set
			{
				objectDiameter = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectRotation;
		private float objectRotation;
		public float ObjectRotation
		{
			get { return objectRotation; }
			set
			{
				objectRotation = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectAngle;
		private float objectAngle;
		public float ObjectAngle
		{
			get { return objectAngle; }
			set
			{
				objectAngle = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_Capacity;
		private float capacity;
		public float Capacity
		{
			get { return capacity; }
			set
			{
				capacity = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_Weight;
		private float weight;
		public float Weight
		{
			get { return weight; }
			set
			{
				weight = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private BoolEditor m_ShowX;
		private bool showX = false;
		/// <summary>
		/// Setting ShowX, ShowY or ShowZ at once calls SetDimensions, which dereferences
		/// ObjectDataDisplay. Assign these only after a display is bound.
		/// </summary>
		public bool ShowX
		{
			get { return showX; }
			set
			{
				showX = value;
				SetDimensions();
			}
		}

		[SerializeField] 
		private BoolEditor m_ShowY;
		private bool showY = false;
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
		private bool showZ = false;
		public bool ShowZ
		{
			get { return showZ; }
			set
			{
				showZ = value;
				SetDimensions();
			}
		}

		[Header("Lifting Lugs")]
		[SerializeField] 
		private GameObject LugContainer;

		[SerializeField] 
		private IntEditor m_ObjectUpperLugCount;
		private int objectUpperLugCount;
		/// <summary>
		/// The lug counts are only stored here. SetLiftingLugCount pushes both of them to the
		/// objects.
		/// </summary>
		public int ObjectUpperLugCount
		{
			get { return objectUpperLugCount; }
			set
			{
				objectUpperLugCount = value;
			}
		}

		[SerializeField] 
		private IntEditor m_ObjectLowerLugCount;
		private int objectLowerLugCount;
		public int ObjectLowerLugCount
		{
			get { return objectLowerLugCount; }
			set
			{
				objectLowerLugCount = value;
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectUpperLugDistance;
		private float objectUpperLugDistance;
		public float ObjectUpperLugDistance
		{
			get { return objectUpperLugDistance; }
			set
			{
				objectUpperLugDistance = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectLowerLugDistance;
		private float objectLowerLugDistance;
		public float ObjectLowerLugDistance
		{
			get { return objectLowerLugDistance; }
			set
			{
				objectLowerLugDistance = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectUpperYLugDistance;
		private float objectUpperYLugDistance;
		public float ObjectUpperYLugDistance
		{
			get { return objectUpperYLugDistance; }
			set
			{
				objectUpperYLugDistance = float.Parse(value.ToString("0.##"));
			}
		}

		[SerializeField] 
		private FloatEditor m_ObjectLowerYLugDistance;
		private float objectLowerYLugDistance;
		public float ObjectLowerYLugDistance
		{
			get { return objectLowerYLugDistance; }
			set
			{
				objectLowerYLugDistance = float.Parse(value.ToString("0.##"));
			}
		}

		[Header("Customizations")]
		[SerializeField] 
		private GameObject CustomizationsContainer;

		[SerializeField] 
		private ColorEditor m_ObjectColor;
		private Color objectColor = new Color(0,0,0,1);
		/// <summary>
		/// The setter calls SetObjectColor straight away. Any assignment, including the one in
		/// UpdateEditorValues, therefore writes the color back to OriginalSpreaderLogic and
		/// reapplies the selected colors.
		/// </summary>
		public Color ObjectColor
		{
			get { return objectColor; }
			set
			{
				objectColor = value;
				SetObjectColor();
			}
		}

		[SerializeField] 
		private BoolEditor m_ObjectTransparent;
		private bool objectTransparent = false;
		/// <summary>
		/// Only stored here. SetObjectTransparent applies it when the toggle finishes editing.
		/// </summary>
		public bool ObjectTransparent
		{
			get { return objectTransparent; }
			set
			{
				objectTransparent = value;
			}
		}

		[SerializeField] 
		private BoolEditor m_mirrorXEditor;
		private bool m_mirrorX = false;
		/// <summary>
		/// MirrorX, MirrorZ and MirrorXZ are read from whether a mirror copy exists on that axis.
		/// The toggle handlers create or destroy copies to match.
		/// </summary>
		public bool MirrorX
		{
			get { return m_mirrorX; }
			set
			{
				m_mirrorX = value;
			}
		}

		[SerializeField] 
		private BoolEditor m_mirrorZEditor;
		private bool m_mirrorZ = false;
		public bool MirrorZ
		{
			get { return m_mirrorZ; }
			set
			{
				m_mirrorZ = value;
			}
		}

		[SerializeField] 
		private BoolEditor m_mirrorXZEditor;
		private bool m_mirrorXZ = false;
		public bool MirrorXZ
		{
			get { return m_mirrorXZ; }
			set
			{
				m_mirrorXZ = value;
			}
		}

		[SerializeField] 
		private BoolEditor m_Box;
		private bool box;
		/// <summary>
		/// Only stored here. OnBoxValueChanged copies it to BoxMirrors and rebuilds the mirrors.
		/// </summary>
		public bool Box
		{
			get { return box; }
			set
			{
				box = value;
			}
		}

		/// <summary>
		/// The shown code sets this only to true, in PreAssignedInit. Every branch that tests it
		/// changes how the panel behaves from then on.
		/// </summary>
		public bool UsePreAssignedObject { get; set; }

		// Used to delete selected object
		private GameObject SelectedObj { get; set; }

		// Used to update spreaderbar properties
		private SpreaderbarLogic OriginalSpreaderLogic { get; set; }

		/// <summary>
		/// Optional button. It is made interactable only when the bar's rigging layer holds more
		/// than one object.
		/// </summary>
		public Button breakIntoLayersButton;

		/// <summary>
		/// Binds each editor to one property of this panel through a selector expression, with a
		/// localized label and fallback text. The listeners that apply edits are wired separately
		/// in SetupInputFieldListeners.
		/// </summary>
		public override void CreateProperties()
        {
            base.CreateProperties();
            m_DisplayName.CreateProperty(this, x => x.DisplayName, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_DisplayName", "Name:"));
            m_upperPointEditorX.CreateProperty(this, x => x.UpperPointX, m_localization.GetString("ID_RTEditor_RiggingEditSling_UpperPointX", "Upper Point X:"));
            m_upperPointEditorY.CreateProperty(this, x => x.UpperPointY, m_localization.GetString("ID_RTEditor_RiggingEditSling_UpperPointY", "Upper Point Y:"));
            m_upperPointEditorZ.CreateProperty(this, x => x.UpperPointZ, m_localization.GetString("ID_RTEditor_RiggingEditSling_UpperPointZ", "Upper Point Z:"));
			m_ObjectLength.CreateProperty(this, x => x.ObjectLength, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectLength", "Length:"));
			m_ObjectWidth.CreateProperty(this, x => x.ObjectWidth, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectWidth", "Width:"));
			m_ObjectHeight.CreateProperty(this, x => x.ObjectHeight, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectHeight", "Height:"));
			m_ObjectDepth.CreateProperty(this, x => x.ObjectDepth, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectDepth", "Depth:"));
			m_ObjectSize.CreateProperty(this, x => x.ObjectSize, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectSize", "Size:"));
			m_ObjectDiameter.CreateProperty(this, x => x.ObjectDiameter, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectDiameter", "Diameter:"));
			m_ObjectRotation.CreateProperty(this, x => x.ObjectRotation, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectRotation", "Rotation:"));
			m_ObjectAngle.CreateProperty(this, x => x.ObjectAngle, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectAngle", "Angle:"));
			m_Capacity.CreateProperty(this, x => x.Capacity, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_Capacity", "Capacity:"));
			m_Weight.CreateProperty(this, x => x.Weight, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_Weight", "Weight:"));
			m_ShowX.CreateProperty(this, x => x.ShowX, m_localization.GetString("ID_RTEditor_RiggingEditSling_ShowX", "X:"));
			m_ShowY.CreateProperty(this, x => x.ShowY, m_localization.GetString("ID_RTEditor_RiggingEditSling_ShowY", "Y:"));
			m_ShowZ.CreateProperty(this, x => x.ShowZ, m_localization.GetString("ID_RTEditor_RiggingEditSling_ShowZ", "Z:"));
			m_ObjectColor.CreateProperty(this, x => x.ObjectColor, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectColor", "Color:"));
			m_ObjectTransparent.CreateProperty(this, x => x.ObjectTransparent, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_ObjectTransparent", "Transparent:"));
            m_mirrorXEditor.CreateProperty(this, x => x.MirrorX, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_MirrorX", "X:"));
            m_mirrorZEditor.CreateProperty(this, x => x.MirrorZ, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_MirrorZ", "Z:"));
            m_mirrorXZEditor.CreateProperty(this, x => x.MirrorXZ, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_MirrorXZ", "XZ:"));
            m_Box.CreateProperty(this, x => x.Box, m_localization.GetString("ID_RTEditor_RiggingEditSpreaderbar_Box", "Box:"));
			m_ObjectUpperLugCount.CreateProperty(this, x => x.ObjectUpperLugCount, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_ObjectUpperLugCount", "Upper Lug Count:"));
			m_ObjectLowerLugCount.CreateProperty(this, x => x.ObjectLowerLugCount, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_ObjectLowerLugCount", "Lower Lug Count:"));
			m_ObjectUpperLugDistance.CreateProperty(this, x => x.ObjectUpperLugDistance, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_UpperHoleDistance", "Distance Between Upper Holes:"));
			m_ObjectLowerLugDistance.CreateProperty(this, x => x.ObjectLowerLugDistance, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_LowerHoleDistance", "Distance Between Lower Holes:"));
			m_ObjectUpperYLugDistance.CreateProperty(this, x => x.ObjectUpperYLugDistance, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_UpperYDistance", "Y-Distance to Upper Holes:"));
			m_ObjectLowerYLugDistance.CreateProperty(this, x => x.ObjectLowerYLugDistance, m_localization.GetString("ID_RTEditor_RiggingEditSpreader_LowerYDistance", "Y-Distance to Lower Holes:"));
		}

		/// <summary>
		/// The layer needs at least one object, and its first entry must carry ObjectDataDisplay
		/// and SpreaderbarLogic, because the label line dereferences OriginalSpreaderLogic.
		/// </summary>
		public void PreAssignedInit(RiggingLayer layer)
		{
			// The flag must be set before Init, so that Init and UpdatePanel use the bound display
			// instead of the editor selection.
			UsePreAssignedObject = true;

			this.ObjectDataDisplay = layer.LayerObjects[0].GetComponent<ObjectDataDisplay>();
			this.preAssignedLabel.text = this.OriginalSpreaderLogic.MyDisplayName;
			Init();
		}

		/// <summary>
		/// Order matters: bindings and listeners come first, then ClearPanel hides everything, and
		/// UpdatePanel shows and fills only what applies.
		/// </summary>
		public override void Init()
        {
		   base.Init();
		   CreateProperties();
		   SetupInputFieldListeners();

		   ClearPanel();

           if (!UsePreAssignedObject)
           {
               // Find returns the first selected object that has a SpreaderbarLogic. With several
               // bars selected, only that one is shown. With none, the panel stays cleared.
               var obj = A1ABHEventController.Instance.selectedObjects.Find(x => x.GetComponent<SpreaderbarLogic>() != null);
               if (obj != null)
               {
                   UpdatePanel(obj.GetComponent<ObjectDataDisplay>());
			   }
           }
           else
           {
               UpdatePanel(this.ObjectDataDisplay);
           }
		}

		/// <summary>
		/// Hides every editor but leaves the title header visible. In pre-assigned mode
		/// SetAllEditorsActive does nothing, so only the header is touched.
		/// </summary>
		public override void ClearPanel()
        {
            base.ClearPanel();
			SetAllEditorsActive(false);
			TitleHeader.SetActive(true);
		}

		/// <summary>
		/// The argument must be non-null because GetComponent is called on it. In pre-assigned mode
		/// it is replaced by the bound display. Objects without a SpreaderbarLogic are rejected
		/// before any state changes, so the previous binding stays.
		/// </summary>
		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
			if (UsePreAssignedObject)
			{
				_objectDataDisplay = this.ObjectDataDisplay;
			}

            if (_objectDataDisplay.GetComponent<SpreaderbarLogic>() == null)
                return;

			base.UpdatePanel(_objectDataDisplay);
	        // Re-binding refreshes SelectedObj and OriginalSpreaderLogic before the editors read
	        // from them.
	        this.ObjectDataDisplay = _objectDataDisplay;
			UpdateActiveEditors();
            UpdateEditorValues();
		}
		
		/// <summary>
		/// Shows a fixed set of editors. Depth, Size and Diameter are switched off by
		/// SetAllEditorsActive and never switched back on. Lug count and mirror editors are not
		/// toggled individually, so they follow LugContainer and CustomizationsContainer.
		/// Pre-assigned mode returns before any change.
		/// </summary>
		public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
            if (UsePreAssignedObject) return;
			if(OriginalSpreaderLogic == null) return;
			SetAllEditorsActive(false);
			
			/* Active ones */
			TitleHeader.SetActive(true);
			DescriptionContainer.SetActive(true);
			PositionContainer.SetActive(true);
			DimensionsContainer.SetActive(true);
			CustomizationsContainer.SetActive(true);
			LugContainer.SetActive(true);
			m_Capacity.gameObject.SetActive(true);
			m_Weight.gameObject.SetActive(true);
			
            Vector3 localEulerAngles = this.ObjectDataDisplay.transform.localEulerAngles;

			PositionContainer.SetActive(true);
			DimensionsContainer.SetActive(true);
			CustomizationsContainer.SetActive(true);
			
			m_upperPointEditorX.gameObject.SetActive(true);
			m_upperPointEditorY.gameObject.SetActive(true);
			m_upperPointEditorZ.gameObject.SetActive(true);
            m_ObjectLength.gameObject.SetActive(true);
			m_ObjectWidth.gameObject.SetActive(true);
			m_ObjectHeight.gameObject.SetActive(true);
			m_ObjectRotation.gameObject.SetActive(true);
			m_ObjectAngle.gameObject.SetActive(true);
			
			m_ObjectColor.gameObject.SetActive(true);
			m_ObjectTransparent.gameObject.SetActive(true);
			
			m_ObjectUpperLugDistance.gameObject.SetActive(true);
			m_ObjectLowerLugDistance.gameObject.SetActive(true);
			m_ObjectUpperYLugDistance.gameObject.SetActive(true);
			m_ObjectLowerYLugDistance.gameObject.SetActive(true);
			
			// Runs after the editors are set, so the button matches the current layer size.
			UpdateBreakIntoLayersButton();
		}

		/* Hide or Show All Editors - Prefab active is false by default so we will only show the selected ones in the UpdateActiveEditors() method */
		private void SetAllEditorsActive(bool bActive)
        {
			// Does nothing in pre-assigned mode, so that panel's layout is never hidden or shown
			// from here.
			if (UsePreAssignedObject) return;
            TitleHeader.SetActive(bActive);
            DescriptionContainer.SetActive(bActive);
            PositionContainer.SetActive(bActive);
            DimensionsContainer.SetActive(bActive);
            LugContainer.SetActive(bActive);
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
            m_Capacity.gameObject.SetActive(bActive);
            m_Weight.gameObject.SetActive(bActive);

            m_ObjectColor.gameObject.SetActive(bActive);
            m_ObjectTransparent.gameObject.SetActive(bActive);
            
            m_ObjectUpperLugDistance.gameObject.SetActive(bActive);
            m_ObjectLowerLugDistance.gameObject.SetActive(bActive);
            m_ObjectUpperYLugDistance.gameObject.SetActive(bActive);
            m_ObjectLowerYLugDistance.gameObject.SetActive(bActive);
        }

		/// <summary>
		/// Ignores its argument and always does a transform-only refresh. That refresh skips
		/// reloading the color and the mini-panel update.
		/// </summary>
		public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
		{
			UpdateEditorValues(true);
		}

		/// <summary>
		/// Copies the object's state into the panel properties. Lengths go through
		/// ConvertMetrics(true) and weight through ConvertWeight(true) into display units, and the
		/// property setters round each float to two decimals. Returns early when no display is
		/// bound.
		/// </summary>
		public override void UpdateEditorValues(bool bTransformOnly = false)
        {
			base.UpdateEditorValues(bTransformOnly);
			Vector3 localEulerAngles;
			
			if (this.ObjectDataDisplay == null) return;

			if (UsePreAssignedObject)
			{
				// Only a full refresh in pre-assigned mode asks the rigging details panel manager
				// to update its mini panels for this panel's GameObject.
				if (!bTransformOnly && IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
				{
					IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingDetailsPanelManager().UpdateActiveMiniPanels(this.gameObject);
				}
			}
			// From here on OriginalSpreaderLogic must be non-null.
			DisplayName = OriginalSpreaderLogic.MyDisplayName;
			BHPropertyUtil.UpdateLabels();			

            // Mirror flags are derived only from whether a copy object exists.
            MirrorX = OriginalSpreaderLogic.MMirrorXObject != null;
            MirrorZ = OriginalSpreaderLogic.MMirrorZObject != null;
            MirrorXZ = OriginalSpreaderLogic.MMirrorXZObject != null;
			
			// The scale is read in display units: x gives width, y gives height, z gives length.
			// The Set handlers below write the scale back in that order.
			Vector3 lScale = this.ObjectDataDisplay.transform.localScale.ConvertMetrics(true);
			localEulerAngles = this.ObjectDataDisplay.transform.localEulerAngles;

			ObjectLength = lScale.z;
			ObjectHeight = lScale.y;
			ObjectWidth = lScale.x;
			// Depth takes the same y scale value as height.
			ObjectDepth = lScale.y;
			// SetupUpperPoint reads SelectedObj and OriginalSpreaderLogic, so it runs after the
			// binding checks above.
			SetupUpperPoint();
			ObjectUpperLugCount = OriginalSpreaderLogic.UpperLiftingLugCount;
			ObjectLowerLugCount = OriginalSpreaderLogic.LowerLiftingLugCount;
            ObjectUpperLugDistance = OriginalSpreaderLogic.DistanceBetweenUpperHoles.ConvertMetrics(true);
            ObjectLowerLugDistance = OriginalSpreaderLogic.DistanceBetweenLowerHoles.ConvertMetrics(true);
            ObjectUpperYLugDistance = OriginalSpreaderLogic.YUpperDistance.ConvertMetrics(true);
            ObjectLowerYLugDistance = OriginalSpreaderLogic.YLowerDistance.ConvertMetrics(true);
			// Size and Diameter are reset to 0 on every refresh, since nothing on the object is
			// read for them.
			ObjectSize = 0;
			ObjectDiameter = 0;
			// Rotation is the Y Euler angle and Angle the Z Euler angle. Unity reports these in
			// the range 0 to 360, so a tilt of -10 shows as 350.
			ObjectRotation = localEulerAngles.y;
			ObjectAngle = localEulerAngles.z;
			// Capacity is copied as is, with no unit conversion, unlike Weight.
			Capacity = OriginalSpreaderLogic.Capacity;
			Weight = OriginalSpreaderLogic.Weight.ConvertWeight(true);
			Box = OriginalSpreaderLogic.BoxMirrors;

			// The color is reloaded only on full refreshes outside pre-assigned mode. Transparency
			// is derived from alpha, e.g. alpha 0.5 gives true and alpha 1 gives false.
			if (!bTransformOnly && !UsePreAssignedObject)
			{
				ObjectColor = OriginalSpreaderLogic.CurrentColor;
				ObjectTransparent = ObjectColor.a < 1;
			}
		}

		/// <summary>
		/// Without RelativeToObj, the point is the world position. With it, the offset is x = obj -
		/// ref, y = obj - ref - 0.21, z = ref - obj, so z is flipped. Example: object (2, 5, 1) and
		/// reference (1, 3, 4) give (1, 1.79, 3), which is then converted to display units.
		/// </summary>
		private void SetupUpperPoint()
		{
			var upperPoint = SelectedObj.transform.position;
			var relativeObj = OriginalSpreaderLogic.RelativeToObj;

			if (relativeObj != null)
			{
				var hook = relativeObj;
				var upperDist = 0f;
				// Inside this branch hook is the non-null RelativeToObj, so 0.21 is always
				// subtracted from y.
				if (hook != null)
				{
					//hook distance is .21
					upperDist -= .21f;
				}
				upperPoint.x -= relativeObj.transform.position.x;
				upperPoint.y = (upperPoint.y - relativeObj.transform.position.y) + upperDist;
				upperPoint.z = relativeObj.transform.position.z - upperPoint.z;
			}
			// The conversion happens after the offset is computed in scene units.
			upperPoint = upperPoint.ConvertMetrics(true);

			UpperPointX = upperPoint.x;
			UpperPointY = upperPoint.y;
			UpperPointZ = upperPoint.z;
		}

		/// <summary>
		/// Connects each editor's end-edit event to its handler. The three upper point fields share
		/// SetRelativePosition, so editing any one reapplies all three. Both lug count fields share
		/// SetLiftingLugCount. Color and the Show toggles have no listener here and apply through
		/// their property setters.
		/// </summary>
		public override void SetupInputFieldListeners()
        {
			base.SetupInputFieldListeners();
            m_DisplayName.transform.OnEndEditListenerToIF(SetDisplayName, false);
            m_upperPointEditorX.transform.OnEndEditListenerToIF(SetRelativePosition, true);
            m_upperPointEditorY.transform.OnEndEditListenerToIF(SetRelativePosition, true);
            m_upperPointEditorZ.transform.OnEndEditListenerToIF(SetRelativePosition, true);
            m_ObjectLength.transform.OnEndEditListenerToIF(SetObjectLength, true);
            m_ObjectWidth.transform.OnEndEditListenerToIF(SetObjectWidth, true);
            m_ObjectHeight.transform.OnEndEditListenerToIF(SetObjectHeight, true);
            m_ObjectDepth.transform.OnEndEditListenerToIF(SetObjectDepth, true);
            m_ObjectSize.transform.OnEndEditListenerToIF(SetObjectSize, true);
            m_ObjectDiameter.transform.OnEndEditListenerToIF(SetObjectDiameter, true);
            m_ObjectRotation.transform.OnEndEditListenerToIF(SetObjectRotation, true);
            m_ObjectAngle.transform.OnEndEditListenerToIF(SetObjectAngle, true);
            m_Capacity.transform.OnEndEditListenerToIF(SetCapacity, false);
            m_Weight.transform.OnEndEditListenerToIF(SetWeight, false);

            m_ObjectTransparent.transform.OnEndEditListenerToToggle(SetObjectTransparent, false);

            m_ObjectUpperLugCount.transform.OnEndEditListenerToIF(SetLiftingLugCount, false);
            m_ObjectLowerLugCount.transform.OnEndEditListenerToIF(SetLiftingLugCount, false);
            m_ObjectUpperLugDistance.transform.OnEndEditListenerToIF(SetObjectUpperLugDistance, false);
            m_ObjectLowerLugDistance.transform.OnEndEditListenerToIF(SetObjectLowerLugDistance, false);
            m_ObjectUpperYLugDistance.transform.OnEndEditListenerToIF(SetObjectUpperYLugDistance, false);
            m_ObjectLowerYLugDistance.transform.OnEndEditListenerToIF(SetObjectLowerYLugDistance, false);

            m_mirrorXEditor.transform.OnEndEditListenerToToggle(OnMirrorXChanged, false);
            m_mirrorZEditor.transform.OnEndEditListenerToToggle(OnMirrorZChanged, false);
            m_mirrorXZEditor.transform.OnEndEditListenerToToggle(OnMirrorXZChanged, false);
			
            m_Box.transform.OnEndEditListenerToToggle(OnBoxValueChanged, false);
		}

		/// <summary>
		/// When the units setting is not METRIC, the vector is passed through ToMeters. In metric
		/// it is returned unchanged. The dimension handlers use it to turn display values into a
		/// scale.
		/// </summary>
		private Vector3 ConvertIfMetric(Vector3 dimension)
		{
			if (SettingsManager.Instance.CurrentSettings.Units != (int)SettingsManager.UnitType.METRIC)
				return dimension.ToMeters();
			else
				return dimension;
		}

		/* Set Changes */
		private void SetMirroredPosition()
        {
            OriginalSpreaderLogic.SetMirroredPosition();
        }
		
		/// <summary>
		/// Set Relative Position
		/// </summary>
		private void SetRelativePosition()
		{
			var yDist = 0f;
			if (OriginalSpreaderLogic.RelativeToObj == null)
			{
				// Without a reference object the fields hold the world position.
				SelectedObj.transform.position = new Vector3(UpperPointX, UpperPointY, UpperPointZ).ConvertIfFeet();
				SetMirroredPosition();
				return;
			}
			var hook = OriginalSpreaderLogic.RelativeToObj.GetComponent<HookLogic>();
			if (hook != null)
			{
				//hook distance is .21
				yDist += .21f;
			}
            
			Vector3 tempPos = new Vector3(UpperPointX, UpperPointY, UpperPointZ).ConvertIfFeet();
            // The 0.21 added on y here undoes the amount subtracted in SetupUpperPoint, and z is
            // negated to match the flip made there.
            SelectedObj.transform.position = new Vector3(OriginalSpreaderLogic.RelativeToObj.transform.position.x + tempPos.x, OriginalSpreaderLogic.RelativeToObj.transform.position.y + tempPos.y + .21f, OriginalSpreaderLogic.RelativeToObj.transform.position.z + -tempPos.z);
            SetMirroredPosition();
		}

        private void SetMirroredSize()
        {
            OriginalSpreaderLogic.SetMirroredSize();
        }

		/* Dimensions */
		public void SetObjectLength() {
			OriginalSpreaderLogic.UnparentLiftingLugs();
			// Builds the scale as (Width, Height, Length), the same axes UpdateEditorValues reads.
			this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
			OriginalSpreaderLogic.ReparentLiftingLugs();
            SetMirroredSize();
			
            // In pre-assigned mode every other object in the layer gets the same scale. Each of
            // them must carry a SpreaderbarLogic.
            if (UsePreAssignedObject)
            {
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.UnparentLiftingLugs();
						spreaderbarLogic.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
						spreaderbarLogic.ReparentLiftingLugs();
					}
				}
			}

			// Re-reading shows the converted and rounded values as stored on the object.
			UpdateEditorValues();
		}
		
		/// <summary>
		/// Same body as SetObjectLength. Editing any one of width, height or length rewrites all
		/// three axes from the current fields.
		/// </summary>
		public void SetObjectWidth() {
			OriginalSpreaderLogic.UnparentLiftingLugs();
			this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
			OriginalSpreaderLogic.ReparentLiftingLugs();
            SetMirroredSize();

            if (UsePreAssignedObject)
            {
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.UnparentLiftingLugs();
						spreaderbarLogic.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
						spreaderbarLogic.ReparentLiftingLugs();
					}
				}
			}

			UpdateEditorValues();
		}
		
		/// <summary>
		/// Same body as SetObjectLength and SetObjectWidth.
		/// </summary>
		public void SetObjectHeight() {
			OriginalSpreaderLogic.UnparentLiftingLugs();
			this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
			OriginalSpreaderLogic.ReparentLiftingLugs();
            SetMirroredSize();

            if (UsePreAssignedObject)
            {
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.UnparentLiftingLugs();
						spreaderbarLogic.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectHeight, ObjectLength));
						spreaderbarLogic.ReparentLiftingLugs();
					}
				}
			}

			UpdateEditorValues();
		}
		
		/// <summary>
		/// Its editor is hidden in normal mode. It writes Depth as the y scale, and the layer
		/// copies get (Width, Depth, Length).
		/// </summary>
		public void SetObjectDepth()
        {
			OriginalSpreaderLogic.UnparentLiftingLugs();
			this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectLength, ObjectDepth, ObjectWidth));
			OriginalSpreaderLogic.ReparentLiftingLugs();
            SetMirroredSize();

			if (UsePreAssignedObject)
			{
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.UnparentLiftingLugs();
						spreaderbarLogic.transform.localScale = ConvertIfMetric(new Vector3(ObjectWidth, ObjectDepth, ObjectLength));
						spreaderbarLogic.ReparentLiftingLugs();
					}
				}       
			}
			UpdateEditorValues();
		}
		
		/// <summary>
		/// Writes (Diameter, Size, Diameter) as the scale. It does not update the layer or re-read
		/// the fields.
		/// </summary>
		public void SetObjectSize()
        {
			OriginalSpreaderLogic.UnparentLiftingLugs();
            this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectDiameter, ObjectSize, ObjectDiameter));
            OriginalSpreaderLogic.ReparentLiftingLugs();
			SetMirroredSize();
		}

		/// <summary>
		/// Also stores half the diameter as Width, e.g. diameter 3 gives width 1.5. That width is
		/// not part of the scale written here.
		/// </summary>
		public void SetObjectDiameter()
        {
			OriginalSpreaderLogic.UnparentLiftingLugs();
			ObjectWidth = ObjectDiameter * .5f;
            this.SelectedObj.transform.localScale = ConvertIfMetric(new Vector3(ObjectDiameter, ObjectSize, ObjectDiameter));
            OriginalSpreaderLogic.ReparentLiftingLugs();
			SetMirroredSize();
		}
		
		private void SetMirroredRotation()
        {
            OriginalSpreaderLogic.SetMirroredRotation();
        }

        /* Rotation and Angle */
		public void SetObjectRotation()
		{
			this.SelectedObj.transform.localEulerAngles = new Vector3(this.SelectedObj.transform.localEulerAngles.x, ObjectRotation, ObjectAngle);
            SetMirroredRotation();
		}

		public void SetObjectAngle()
		{
			this.SelectedObj.transform.localEulerAngles = new Vector3(this.SelectedObj.transform.localEulerAngles.x, ObjectRotation, ObjectAngle);
            SetMirroredRotation();
		}

		/// <summary>
		/// Stored without unit conversion, matching the raw read in UpdateEditorValues.
		/// </summary>
		public void SetCapacity() {
			OriginalSpreaderLogic.Capacity = Capacity;
		}

		/// <summary>
		/// Passed through ConvertIfLbs before storing, whereas reading uses ConvertWeight(true).
		/// </summary>
		public void SetWeight() {
			OriginalSpreaderLogic.Weight = Weight.ConvertIfLbs();
		}

        /// <summary>
        /// Copies an already-converted upper hole distance to each existing mirror copy and
        /// respaces it with SetLugSpacing(true). Missing copies are skipped.
        /// </summary>
        private void SetUpperMirroredLugs(float value)
        {
            if (OriginalSpreaderLogic.MMirrorXObject != null)
            {
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().DistanceBetweenUpperHoles = value;
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
            if (OriginalSpreaderLogic.MMirrorZObject != null)
            {
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().DistanceBetweenUpperHoles = value;
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
            if (OriginalSpreaderLogic.MMirrorXZObject != null)
            {
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().DistanceBetweenUpperHoles = value;
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
        }

		/* Lifting Lugs */
		private void SetLiftingLugCount() {
            SetLugCount(SelectedObj);
            SetLugCount(OriginalSpreaderLogic.MMirrorXObject);
            SetLugCount(OriginalSpreaderLogic.MMirrorZObject);
            SetLugCount(OriginalSpreaderLogic.MMirrorXZObject);
	    }

        /// <summary>
        /// A non-null object must carry a SpreaderbarLogic. Both counts are set before
        /// RefreshLugCount, so the refresh sees the pair together.
        /// </summary>
        private void SetLugCount(GameObject obj)
        {
            if (obj != null)
            {
                obj.GetComponent<SpreaderbarLogic>().UpperLiftingLugCount = ObjectUpperLugCount;
                obj.GetComponent<SpreaderbarLogic>().LowerLiftingLugCount = ObjectLowerLugCount;

                obj.GetComponent<SpreaderbarLogic>().RefreshLugCount();
            }
        }

		/// <summary>
		/// Order: convert and store on the original, respace its upper lugs, and pass the stored
		/// value to the mirrors so it is not converted twice. Then update the other layer objects
		/// in pre-assigned mode and re-read the fields.
		/// </summary>
		public void SetObjectUpperLugDistance() {
            OriginalSpreaderLogic.DistanceBetweenUpperHoles = ObjectUpperLugDistance.ConvertIfFeet();
			OriginalSpreaderLogic.SetLugSpacing(true);

            SetUpperMirroredLugs(OriginalSpreaderLogic.DistanceBetweenUpperHoles);

            if (UsePreAssignedObject)
			{
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.DistanceBetweenUpperHoles = ObjectUpperLugDistance.ConvertIfFeet();
						spreaderbarLogic.SetLugSpacing(true);
					}
				}
			}

			UpdateEditorValues();
		}

        /// <summary>
        /// Same as SetUpperMirroredLugs but for the lower hole distance, using SetLugSpacing(false)
        /// as the lower-lug calls do.
        /// </summary>
        private void SetLowerMirroredLugs(float value)
        {
            if (OriginalSpreaderLogic.MMirrorXObject != null)
            {
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().DistanceBetweenLowerHoles = value;
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
            if (OriginalSpreaderLogic.MMirrorZObject != null)
            {
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().DistanceBetweenLowerHoles = value;
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
            if (OriginalSpreaderLogic.MMirrorXZObject != null)
            {
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().DistanceBetweenLowerHoles = value;
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
        }

		/// <summary>
		/// Same sequence as SetObjectUpperLugDistance, applied to the lower holes.
		/// </summary>
		public void SetObjectLowerLugDistance() {
            OriginalSpreaderLogic.DistanceBetweenLowerHoles = ObjectLowerLugDistance.ConvertIfFeet();
            OriginalSpreaderLogic.SetLugSpacing(false);

            SetLowerMirroredLugs(OriginalSpreaderLogic.DistanceBetweenLowerHoles);

            if (UsePreAssignedObject)
            {
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
                for (int i = 0; i < layer.LayerObjects.Count; ++i)
                {
                    if (layer.LayerObjects[i] != this.SelectedObj)
                    {
                        SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
                        spreaderbarLogic.DistanceBetweenLowerHoles = ObjectLowerLugDistance.ConvertIfFeet();
                        spreaderbarLogic.SetLugSpacing(false);
                    }
                }
            }

			UpdateEditorValues();
		}

        /// <summary>
        /// Copies the upper Y distance to each existing mirror copy and respaces its upper lugs.
        /// </summary>
        private void SetUpperYMirroredLugs(float value)
        {
            if (OriginalSpreaderLogic.MMirrorXObject != null)
            {
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().YUpperDistance = value;
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
            if (OriginalSpreaderLogic.MMirrorZObject != null)
            {
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().YUpperDistance = value;
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
            if (OriginalSpreaderLogic.MMirrorXZObject != null)
            {
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().YUpperDistance = value;
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(true);
            }
        }

		/// <summary>
		/// Same sequence as SetObjectUpperLugDistance, using YUpperDistance.
		/// </summary>
		public void SetObjectUpperYLugDistance() {
            OriginalSpreaderLogic.YUpperDistance = ObjectUpperYLugDistance.ConvertIfFeet();
			OriginalSpreaderLogic.SetLugSpacing(true);

            SetUpperYMirroredLugs(OriginalSpreaderLogic.YUpperDistance);

            if (UsePreAssignedObject)
			{
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
				for (int i = 0; i < layer.LayerObjects.Count; ++i)
				{
					if (layer.LayerObjects[i] != this.SelectedObj)
					{
						SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
						spreaderbarLogic.YUpperDistance = ObjectUpperYLugDistance.ConvertIfFeet();
						spreaderbarLogic.SetLugSpacing(true);
					}
				}
			}

			UpdateEditorValues();
		}

        /// <summary>
        /// Copies the lower Y distance to each existing mirror copy and respaces its lower lugs.
        /// </summary>
        private void SetLowerYMirroredLugs(float value)
        {
            if (OriginalSpreaderLogic.MMirrorXObject != null)
            {
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().YLowerDistance = value;
                OriginalSpreaderLogic.MMirrorXObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
            if (OriginalSpreaderLogic.MMirrorZObject != null)
            {
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().YLowerDistance = value;
                OriginalSpreaderLogic.MMirrorZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
            if (OriginalSpreaderLogic.MMirrorXZObject != null)
            {
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().YLowerDistance = value;
                OriginalSpreaderLogic.MMirrorXZObject.GetComponent<SpreaderbarLogic>().SetLugSpacing(false);
            }
        }

		/// <summary>
		/// Same sequence as SetObjectLowerLugDistance, using YLowerDistance.
		/// </summary>
		public void SetObjectLowerYLugDistance() {
            OriginalSpreaderLogic.YLowerDistance = ObjectLowerYLugDistance.ConvertIfFeet();
            OriginalSpreaderLogic.SetLugSpacing(false);

            SetLowerYMirroredLugs(OriginalSpreaderLogic.YLowerDistance);

            if (UsePreAssignedObject)
            {
                RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(this.SelectedObj);
                for (int i = 0; i < layer.LayerObjects.Count; ++i)
                {
                    if (layer.LayerObjects[i] != this.SelectedObj)
                    {
                        SpreaderbarLogic spreaderbarLogic = layer.LayerObjects[i].GetComponent<SpreaderbarLogic>();
                        spreaderbarLogic.YLowerDistance = ObjectLowerYLugDistance.ConvertIfFeet();
                        spreaderbarLogic.SetLugSpacing(false);
                    }
                }
            }

			UpdateEditorValues();
		}
		
		/* Customizations */
		private void SetDisplayName() {
			OriginalSpreaderLogic.MyDisplayName = displayName;
			IXTELIXSceneManager.Instance.RDMenuDialog.RefreshHookOptions();
			UpdateRiggingObjectsDropdownMenu();
		}

		/// <summary>
		/// Called from the ObjectColor setter. The color is stored before SetSelectedColors so that
		/// it is applied.
		/// </summary>
		public void SetObjectColor() {
			OriginalSpreaderLogic.CurrentColor = ObjectColor;
			OriginalSpreaderLogic.SetSelectedColors();
		}

		public void SetObjectTransparent() {
            OriginalSpreaderLogic.SetTransparent(ObjectTransparent);
		}

		/// <summary>
		/// X controls width, Y controls height/depth, and Z controls length visibility. The
		/// dimensions are then redrawn for the scale handle and the container state is updated.
		/// </summary>
		private void SetDimensions()
        {
			ObjectDataDisplay.DimensionsContainer.isWidthVisible = ShowX;
            ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible = ShowY;
            ObjectDataDisplay.DimensionsContainer.isLengthVisible = ShowZ;

			ObjectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
			ObjectDataDisplay.DimensionsContainer.UpdateContainerState(ObjectDataDisplay.gameObject);
		}

		/// <summary>
		/// BoxMirrors is stored before UpdateMirrors so the rebuild sees it. While Box is on, the
		/// rotation and angle fields are disabled. Turning it off does not restore the earlier
		/// rotation.
		/// </summary>
		private void OnBoxValueChanged()
        {
			OriginalSpreaderLogic.BoxMirrors = Box;
			if (Box)
			{	
				//Since we don't need to apply angle and rotation to our copies we will just zero them out here
				ObjectRotation = 0;
				ObjectAngle = 0;
				this.SelectedObj.transform.localEulerAngles = new Vector3(this.SelectedObj.transform.localEulerAngles.x, ObjectRotation, ObjectAngle);
			}

			OriginalSpreaderLogic.UpdateMirrors(); 
			
			m_ObjectRotation.transform.EnableField(!Box);
			m_ObjectAngle.transform.EnableField(!Box);
		}
		
		/// <summary>
		/// Destroys the bound object and then reloads the active menu, so the menu is rebuilt
		/// without it.
		/// </summary>
		private void Delete()
        {
			Utilities.DestroyObject(this.SelectedObj);	
			IXTELIXSceneManager.Instance.RDMenuDialog.ReloadActiveMenu();
		}
		
		/// <summary>
		/// Unselects all mirror copies before splitting them into layers, then reloads the menu to
		/// show the result.
		/// </summary>
		private void BreakIntoLayers()
        {
            OriginalSpreaderLogic.UnselectAllMyMirrors();
            OriginalSpreaderLogic.BreakIntoLayers();
			IXTELIXSceneManager.Instance.RDMenuDialog.ReloadActiveMenu();
		}

		private void UpdateBreakIntoLayersButton()
		{
            if (breakIntoLayersButton != null)
            {
                // A layer holding only this bar has a count of 1, so the button stays disabled.
                breakIntoLayersButton.interactable = RiggingController.Instance.GetRiggingLayer(OriginalSpreaderLogic).LayerObjects.Count > 1;
            }
		}

        /// <summary>
        /// Uses the first LoadLogic found in the scene and does nothing when there is none. Length
        /// becomes the load's x dimension plus 2 display units: in metric, 2 passed through
        /// ConvertToMeters; otherwise 2 feet, e.g. a ToFeet result of 10 gives 12.
        /// </summary>
        public void MatchLoadLength()
        {
			LoadLogic loadLogic = FindObjectOfType<LoadLogic>();

			if(loadLogic != null)
            {
				Vector3 loadDims = Utilities.GetObjectLHW(loadLogic.gameObject);
				if (ExtensionMethods.IsMetric)
				{
					ObjectLength = loadDims.x + MathUtil.ConvertToMeters(2, false);
				}
				else
				{
					ObjectLength = loadDims.x.ToFeet() + 2;
				}
				// Applied before the lug distances, so the lugs are respaced on the new length.
				SetObjectLength();

				if (ExtensionMethods.IsMetric)
				{
					ObjectUpperLugDistance = loadDims.x;
					ObjectLowerLugDistance = loadDims.x;
				}
				else
				{
					ObjectUpperLugDistance = loadDims.x.ToFeet();
					ObjectLowerLugDistance = loadDims.x.ToFeet();
				}
				OriginalSpreaderLogic.DistanceBetweenUpperHoles = ObjectUpperLugDistance.ConvertIfFeet();
				OriginalSpreaderLogic.DistanceBetweenLowerHoles = ObjectLowerLugDistance.ConvertIfFeet();
				// These handlers respace the lugs, update the mirror copies and, in pre-assigned
				// mode, the layer, then re-read the fields.
				SetObjectUpperLugDistance();
				SetObjectLowerLugDistance();
            }
        }

		/// <summary>
		/// Same as MatchLoadLength but uses the load's z dimension. It still sets the bar's length
		/// and both hole distances.
		/// </summary>
		public void MatchLoadWidth()
		{
			LoadLogic loadLogic = FindObjectOfType<LoadLogic>();

            if (loadLogic != null)
            {
                Vector3 loadDims = Utilities.GetObjectLHW(loadLogic.gameObject);

                if (ExtensionMethods.IsMetric)
                {
                    ObjectLength = loadDims.z + MathUtil.ConvertToMeters(2, false);
                }
                else
                {
                    ObjectLength = loadDims.z.ToFeet() + 2;
                }
                SetObjectLength();

                if (ExtensionMethods.IsMetric)
                {
                    ObjectUpperLugDistance = loadDims.z;
                    ObjectLowerLugDistance = loadDims.z;
                }
                else
                {
                    ObjectUpperLugDistance = loadDims.z.ToFeet();
                    ObjectLowerLugDistance = loadDims.z.ToFeet();
                }
                OriginalSpreaderLogic.DistanceBetweenUpperHoles = ObjectUpperLugDistance.ConvertIfFeet();
                OriginalSpreaderLogic.DistanceBetweenLowerHoles = ObjectLowerLugDistance.ConvertIfFeet();
                SetObjectUpperLugDistance();
                SetObjectLowerLugDistance();
            }
		}

		/// <summary>
		/// Both calls go through FunctionDelayer with zero delay, queued with the options refresh
		/// first and the reselection of this bar second. Nothing happens when no dropdown exists in
		/// the scene.
		/// </summary>
		private void UpdateRiggingObjectsDropdownMenu()
        {
            var riggingObjectsDropdownMenu = FindObjectOfType<RiggingObjectsDropdownMenu>();

            if (riggingObjectsDropdownMenu != null)
            {
                FunctionDelayer.Instance.DelayFunction(() => { riggingObjectsDropdownMenu.RefreshOptions(true); }, 0.0f);
                FunctionDelayer.Instance.DelayFunction(() => { riggingObjectsDropdownMenu.UpdateSelection(OriginalSpreaderLogic, false); }, 0.0f);
            }
        }

		/// <summary>
		/// Turning the toggle on with no copy clones the whole bar under the Jobsite root. The
		/// SpreaderbarLogic is found in the clone, including its root, and initialized for axis X
		/// against the original. The copy is stored and the mirrors are updated. On with an
		/// existing copy does nothing. Off destroys any copy and clears the reference.
		/// </summary>
		private void OnMirrorXChanged()
		{
			if (null != OriginalSpreaderLogic)
			{
				if (MirrorX && OriginalSpreaderLogic.MMirrorXObject == null)
				{
					GameObject newMirror = Instantiate(OriginalSpreaderLogic.transform.gameObject, Jobsite.Instance.gameObject.transform);
                    SpreaderbarLogic child = newMirror.transform.GetComponentInChildren<SpreaderbarLogic>();
					child.PostCopyInit(SpreaderbarLogic.SpreaderbarMirrorAxis.X, this.SelectedObj);
                    OriginalSpreaderLogic.MMirrorXObject = child.gameObject;
					OriginalSpreaderLogic.UpdateMirrors();
				}
				else if (!MirrorX)
				{
					if (OriginalSpreaderLogic.MMirrorXObject != null)
					{
						Utilities.DestroyObject(OriginalSpreaderLogic.MMirrorXObject.transform.gameObject);
					}
					
					OriginalSpreaderLogic.MMirrorXObject = null;
				}

                // Runs in every case, since the layer size and the dropdown entries can change
                // with the copy.
                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
			}
		}

		/// <summary>
		/// Same flow as OnMirrorXChanged for the Z axis and MMirrorZObject.
		/// </summary>
		private void OnMirrorZChanged()
		{
			if (null != OriginalSpreaderLogic)
			{
				if (MirrorZ && OriginalSpreaderLogic.MMirrorZObject == null)
				{
					GameObject newMirror = GameObject.Instantiate(OriginalSpreaderLogic.transform.gameObject, Jobsite.Instance.gameObject.transform);
					SpreaderbarLogic child = newMirror.transform.GetComponentInChildren<SpreaderbarLogic>();
					child.PostCopyInit(SpreaderbarLogic.SpreaderbarMirrorAxis.Z, this.SelectedObj);
					OriginalSpreaderLogic.MMirrorZObject = child.gameObject;
                    OriginalSpreaderLogic.UpdateMirrors();
                }
				else if (!MirrorZ)
				{
					if (OriginalSpreaderLogic.MMirrorZObject != null)
					{
						Utilities.DestroyObject(OriginalSpreaderLogic.MMirrorZObject.transform.gameObject);
					}
					
					OriginalSpreaderLogic.MMirrorZObject = null;
				}

                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
			}
		}

		/// <summary>
		/// Same flow as OnMirrorXChanged for the XZ axis and MMirrorXZObject.
		/// </summary>
		private void OnMirrorXZChanged()
		{
			if (null != OriginalSpreaderLogic)
			{
				if (MirrorXZ && OriginalSpreaderLogic.MMirrorXZObject == null)
				{
					GameObject newMirror = GameObject.Instantiate(OriginalSpreaderLogic.transform.gameObject, Jobsite.Instance.gameObject.transform);
					SpreaderbarLogic child = newMirror.transform.GetComponentInChildren<SpreaderbarLogic>();
					child.PostCopyInit(SpreaderbarLogic.SpreaderbarMirrorAxis.XZ, this.SelectedObj);
					OriginalSpreaderLogic.MMirrorXZObject = child.gameObject;
                    OriginalSpreaderLogic.UpdateMirrors();
                }
				else if (!MirrorXZ)
				{
					if (OriginalSpreaderLogic.MMirrorXZObject != null)
					{
						Utilities.DestroyObject(OriginalSpreaderLogic.MMirrorXZObject.transform.gameObject);
					}
					
					OriginalSpreaderLogic.MMirrorXZObject = null;
				}

                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
			}
		}
	}
}
