/*
 * Drives an editor panel for one selected scene object: it binds UI editors to this class's
 * properties, shows only the editors that suit the object's shape, and sends most edits as named
 * fields through WebCallsUtil.EditObject. A selection enters through UpdatePanel, which sets
 * ObjectDataDisplay and through it MyLogic, Settings and SelectedObj. It then toggles editors,
 * copies transform and settings into the backing fields, and rebuilds the tilt-panel opening
 * dropdown. End-edit listeners call the Set* methods, most of which send one value and re-read the
 * transform with UpdateEditorValues(true). Opening edits go to a CrppObj_TiltUpPanel component and
 * rebuild the selected object's mesh through MergeChilds.
 */
using Battlehub.UIControls;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Every override except OnEndEditUpdateEditorValues calls its PanelManager base version.
    /// UpdatePanel and UpdateEditorValues first return early when there is nothing to show.
    /// </summary>
    public class RiggingEditObjectPanelManager : PanelManager
    {
        //---------------------------------------------------------------
        // Private Variables
        //---------------------------------------------------------------

        private ObjectDataDisplay objectDataDisplay = default;
        /// <summary>
        /// Holds the instance Draw3DObject creates from the SelectDTOPanel resource under the
        /// overlay content panel.
        /// </summary>
        private GameObject overlayPanel = default;

        //Header
        [SerializeField] private GameObject TitleHeader = default;

        //Jobsite Objects
        public JobsiteObjectsDropdownMenu jobsiteObjectsDropdownMenu = default;

        //Create Objects
        public Button boxButton = default;
        /// <summary>
        /// These buttons, like boxButton above, are handed to DrawManagerBH.SetDrawState together
        /// with the matching shape by the Draw* methods near the end of the class.
        /// </summary>
        public Button zCylinderButton = default;
        public Button cylinderButton = default;
        public Button sphereButton = default;
        public Button buildingButton = default;
        public Button beamButton = default;
        public Button latticeButton = default;
        public Button panelButton = default;
        public Button groundButton = default;

        //Description
        [Header("Description")]
        [SerializeField] private GameObject DescriptionContainer = default;
        /// <summary>
        /// Each serialized editor below is paired with a private backing field; CreateProperties
        /// binds the editor to the public property that wraps that field, so editor changes land in
        /// the field and UpdateEditorValues writes flow back to the editor.
        /// </summary>
        [SerializeField] private StringEditor m_ObjectName = default;
        private string objectName;
        [SerializeField] private EnumEditor m_ObjectShape = default;
        private PossibleShapes objectShape;

        //Position
        [Header("Position")]
        [SerializeField] private GameObject PositionContainer = default;
        /// <summary>
        /// Position values are kept in display units: UpdateEditorValues fills them through
        /// ConvertMetrics(true), and the Set* methods convert them back with ConvertIfMetric(false)
        /// before sending. objectCenterZ holds the negated world z.
        /// </summary>
        [SerializeField] private FloatEditor m_ObjectCenterX = default;
        private float objectCenterX;
        [SerializeField] private FloatEditor m_ObjectCenterY = default;
        private float objectCenterY;
        [SerializeField] private FloatEditor m_ObjectCenterZ = default;
        private float objectCenterZ;
        [SerializeField] private FloatEditor m_ObjectBottom = default;
        private float objectBottom;

        //Dimensions
        [Header("Dimensions")]
        [SerializeField] private GameObject DimensionsContainer = default;
        /// <summary>
        /// The three Show flags mirror the display's DimensionsContainer: X maps to
        /// isLengthVisible, Y to isHeightDepthVisible and Z to isWidthVisible, both when loaded and
        /// when written back in SetDimensions.
        /// </summary>
        [SerializeField] private BoolEditor m_ShowX = default;
        private bool showX;
        [SerializeField] private BoolEditor m_ShowY = default;
        private bool showY;
        [SerializeField] private BoolEditor m_ShowZ = default;
        private bool showZ;
        /// <summary>
        /// For most shapes the dimension fields come from localScale: x gives Length, y gives
        /// Height and Depth, z gives Width. Size and Diameter are only filled for cylinders and
        /// spheres.
        /// </summary>
        [SerializeField] private FloatEditor m_ObjectLength = default;
        private float objectLength;
        [SerializeField] private FloatEditor m_ObjectWidth = default;
        private float objectWidth;
        [SerializeField] private FloatEditor m_ObjectHeight = default;
        private float objectHeight;
        [SerializeField] private FloatEditor m_ObjectDepth = default;
        private float objectDepth;
        [SerializeField] private FloatEditor m_ObjectSize = default;
        private float objectSize;
        [SerializeField] private FloatEditor m_ObjectDiameter = default;
        private float objectDiameter;
        /// <summary>
        /// Rotation and Angle hold the local Euler y and z angles in degrees and are sent without
        /// unit conversion.
        /// </summary>
        [SerializeField] private FloatEditor m_ObjectRotation = default;
        private float objectRotation;
        [SerializeField] private FloatEditor m_ObjectAngle = default;
        private float objectAngle;

        //Panel options
        [Header("Tilt Panel")]
        [SerializeField] private GameObject TiltUpPanelContainer = default;
        /// <summary>
        /// Lists one entry per cutout name of the selected tilt panel; its value is the cutout
        /// index passed to SetCutoutWH, SetCutoutPosition and DeleteCutout.
        /// </summary>
        [SerializeField] private TMP_Dropdown openingDropDown = default;
        [SerializeField] private FloatEditor m_windowOpeningX = default;
        private float windowOpeningX;
        [SerializeField] private FloatEditor m_windowOpeningY = default;
        private float windowOpeningY;
        [SerializeField] private FloatEditor m_windowWidth = default;
        private float windowWidth;
        [SerializeField] private FloatEditor m_windowHeight = default;
        private float windowHeight;

        //Customizations
        [Header("Customizations")]
        [SerializeField] private GameObject CustomizationsContainer = default;
        /// <summary>
        /// Writes through the ObjectColor property push the colour to the web side at once unless
        /// skipColorUpdate is set.
        /// </summary>
        [SerializeField] private ColorEditor m_ObjectColor = default;
        private Color objectColor;
        [SerializeField] private BoolEditor m_ObjectTransparent = default;
        private bool objectTransparent;

        //Duplicate
        [Header("Duplicate")]
        [SerializeField] private GameObject DuplicateContainer1 = default;
        [SerializeField] private GameObject DuplicateContainer2 = default;
        [SerializeField] private GameObject DuplicateContainer3 = default;
        [SerializeField] private FloatEditor m_SpaceBetween = default;
        /// <summary>
        /// Starts at 10 and is rounded to two decimals by its setter; it is passed to
        /// DuplicateManager by SetCopySpacing and by every Duplicate* call.
        /// </summary>
        private float spaceBetween = 10f;
        [SerializeField] private IntEditor m_Copies = default;
        /// <summary>
        /// Starts at 1; unlike the float fields it is stored without rounding.
        /// </summary>
        private int copies = 1;

        /// <summary>
        /// Set true only while UpdateEditorValues loads the stored colour, so loading a selection
        /// does not send that same colour back through SetObjectColor.
        /// </summary>
        private bool skipColorUpdate;

        /// <summary>
        /// One merge group: the mesh instances to combine, with their world matrices, and the
        /// material the merged object renders with.
        /// </summary>
        public class MergeInfos
        {
            public List<CombineInstance> toCombine;
            public Material material;

            /// <summary>
            /// The list is created here so SortMeshFilters can add instances without a null check.
            /// </summary>
            public MergeInfos()
            {
                toCombine = new List<CombineInstance>();
            }
        }

        // Additional Derived Variables
        private ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            // A non-null display that has a CurrentObjectLogic refreshes MyLogic, Settings and
            // SelectedObj. A display without logic leaves the backing field null but keeps the
            // three derived values as they were. Null clears all four.
            set
            {
                objectDataDisplay = value;
                if (objectDataDisplay != null)
                {
                    if (objectDataDisplay.CurrentObjectLogic != null)
                    {
                        MyLogic = objectDataDisplay.CurrentObjectLogic;
                        Settings = objectDataDisplay.CurrentObjectLogic.Settings;
                        SelectedObj = objectDataDisplay.gameObject;
                    }
                    else
                    {
                        objectDataDisplay = null;
                    }
                }
                else
                {
                    MyLogic = null;
                    objectDataDisplay = null;
                    SelectedObj = null;
                    Settings = null;
                }
            }
        }
        /// <summary>
        /// MyLogic, Settings and SelectedObj are set only by the ObjectDataDisplay setter, so they
        /// always describe the last display that had logic.
        /// </summary>
        private BasicObjectLogic MyLogic { get; set; }
        private BaseObjectSettingsParameter Settings { get; set; }
        private GameObject SelectedObj { get; set; }


        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }
        public PossibleShapes ObjectShape
        {
            get { return objectShape; }
            set { objectShape = value; }
        }

        /// <summary>
        /// Each rounding setter formats with "0.##" and parses back, keeping at most two decimals
        /// in the current culture. For example, 3.14159 becomes "3.14" and then 3.14f; 0.004
        /// becomes "0" and then 0.
        /// </summary>
        public float ObjectCenterX
        {
            get { return objectCenterX; }
            set { objectCenterX = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectCenterY
        {
            get { return objectCenterY; }
            set { objectCenterY = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectCenterZ
        {
            get { return objectCenterZ; }
            set { objectCenterZ = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectBottom
        {
            get { return objectBottom; }
            set { objectBottom = float.Parse(value.ToString("0.##")); }
        }

        public bool ShowX
        {
            get { return showX; }
            set { showX = value; }
        }
        public bool ShowY
        {
            get { return showY; }
            set { showY = value; }
        }
        public bool ShowZ
        {
            get { return showZ; }
            set { showZ = value; }
        }

        /// <summary>
        /// Same two-decimal rounding as the position properties, so values written back to editors
        /// by UpdateEditorValues show at most two decimals.
        /// </summary>
        public float ObjectLength
        {
            get { return objectLength; }
            set { objectLength = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectWidth
        {
            get { return objectWidth; }
            set { objectWidth = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectHeight
        {
            get { return objectHeight; }
            set { objectHeight = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectDepth
        {
            get { return objectDepth; }
            set { objectDepth = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectSize
        {
            get { return objectSize; }
            set { objectSize = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectDiameter
        {
            get { return objectDiameter; }
            set { objectDiameter = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectRotation
        {
            get { return objectRotation; }
            set { objectRotation = float.Parse(value.ToString("0.##")); }
        }
        public float ObjectAngle
        {
            get { return objectAngle; }
            set { objectAngle = float.Parse(value.ToString("0.##")); }
        }

        /// <summary>
        /// Window values are in display units; SetWindowWidthHeight and SetWindowPosition convert
        /// them back with ConvertIfMetric(false) before writing them to the cutout.
        /// </summary>
        public float WindowOpeningX
        {
            get { return windowOpeningX; }
            set { windowOpeningX = float.Parse(value.ToString("0.##")); }
        }
        public float WindowOpeningY
        {
            get { return windowOpeningY; }
            set { windowOpeningY = float.Parse(value.ToString("0.##")); }
        }
        public float WindowWidth
        {
            get { return windowWidth; }
            set { windowWidth = float.Parse(value.ToString("0.##")); }
        }
        public float WindowHeight
        {
            get { return windowHeight; }
            set { windowHeight = float.Parse(value.ToString("0.##")); }
        }

        /// <summary>
        /// The setter sends the colour immediately. This is the only route for colour edits, since
        /// SetupInputFieldListeners gives m_ObjectColor no end-edit listener.
        /// </summary>
        public Color ObjectColor
        {
            get { return objectColor; }
            set
            {
                objectColor = value;
                if (!skipColorUpdate)
                    SetObjectColor();
            }
        }
        /// <summary>
        /// Assigning this property only stores the flag; the material changes when the toggle's
        /// end-edit listener calls SetObjectTransparent.
        /// </summary>
        public bool ObjectTransparent
        {
            get { return objectTransparent; }
            set { objectTransparent = value; }
        }

        public float SpaceBetween
        {
            get { return spaceBetween; }
            set
            {
                spaceBetween = float.Parse(value.ToString("0.##"));
            }
        }
        public int Copies
        {
            get { return copies; }
            set
            {
                copies = value;
            }
        }

        /// <summary>
        /// Binds each editor to a property through an expression selector, with a localization key
        /// and a fallback label. The opening dropdown is not bound here; UpdateTiltPanelOptions
        /// fills it by hand.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_ObjectName, this, x => x.ObjectName, m_localization, "ID_RTEditor_EditObjectData_ObjectName", "Name:");
            BHPropertyUtil.CreateProperty(m_ObjectShape, this, x => x.ObjectShape, m_localization, "ID_RTEditor_EditObjectData_ObjectShape", "Shape:");
            BHPropertyUtil.CreateProperty(m_ObjectCenterX, this, x => x.ObjectCenterX, m_localization, "ID_RTEditor_EditObjectData_ObjectCenterX", "Center X:");
            BHPropertyUtil.CreateProperty(m_ObjectCenterY, this, x => x.ObjectCenterY, m_localization, "ID_RTEditor_EditObjectData_ObjectCenterY", "Center Y:");
            BHPropertyUtil.CreateProperty(m_ObjectCenterZ, this, x => x.ObjectCenterZ, m_localization, "ID_RTEditor_EditObjectData_ObjectCenterZ", "Center Z:");
            BHPropertyUtil.CreateProperty(m_ObjectBottom, this, x => x.ObjectBottom, m_localization, "ID_RTEditor_EditObjectData_ObjectBottom", "Bottom:");

            BHPropertyUtil.CreateProperty(m_ObjectLength, this, x => x.ObjectLength, m_localization, "ID_RTEditor_EditObjectData_ObjectLength", "Length:");
            BHPropertyUtil.CreateProperty(m_ShowX, this, x => x.ShowX, m_localization, "ID_RTEditor_EditObjectData_ShowX", "Show X:");
            BHPropertyUtil.CreateProperty(m_ShowY, this, x => x.ShowY, m_localization, "ID_RTEditor_EditObjectData_ShowY", "Show Y:");
            BHPropertyUtil.CreateProperty(m_ShowZ, this, x => x.ShowZ, m_localization, "ID_RTEditor_EditObjectData_ShowZ", "Show Z:");
            BHPropertyUtil.CreateProperty(m_ObjectLength, this, x => x.ObjectLength, m_localization, "ID_RTEditor_EditObjectData_ObjectLength", "Length:");
            BHPropertyUtil.CreateProperty(m_ObjectWidth, this, x => x.ObjectWidth, m_localization, "ID_RTEditor_EditObjectData_ObjectWidth", "Width:");
            BHPropertyUtil.CreateProperty(m_ObjectHeight, this, x => x.ObjectHeight, m_localization, "ID_RTEditor_EditObjectData_ObjectHeight", "Height:");
            BHPropertyUtil.CreateProperty(m_ObjectDepth, this, x => x.ObjectDepth, m_localization, "ID_RTEditor_EditObjectData_ObjectDepth", "Depth:");
            BHPropertyUtil.CreateProperty(m_ObjectSize, this, x => x.ObjectSize, m_localization, "ID_RTEditor_EditObjectData_ObjectSize", "Size:");
            BHPropertyUtil.CreateProperty(m_ObjectDiameter, this, x => x.ObjectDiameter, m_localization, "ID_RTEditor_EditObjectData_ObjectDiameter", "Diameter:");
            BHPropertyUtil.CreateProperty(m_ObjectRotation, this, x => x.ObjectRotation, m_localization, "ID_RTEditor_EditObjectData_ObjectRotation", "Rotation:");
            BHPropertyUtil.CreateProperty(m_ObjectAngle, this, x => x.ObjectAngle, m_localization, "ID_RTEditor_EditObjectData_ObjectAngle", "Angle:");

            BHPropertyUtil.CreateProperty(m_windowOpeningX, this, x => x.WindowOpeningX, m_localization, "ID_RTEditor_EditLoadPanel_WindowOpeningX", "X:");
            BHPropertyUtil.CreateProperty(m_windowOpeningY, this, x => x.WindowOpeningY, m_localization, "ID_RTEditor_EditLoadPanel_WindowOpeningY", "Y:");
            BHPropertyUtil.CreateProperty(m_windowWidth, this, x => x.WindowWidth, m_localization, "ID_RTEditor_EditLoadPanel_WindowWidth", "Width:");
            BHPropertyUtil.CreateProperty(m_windowHeight, this, x => x.WindowHeight, m_localization, "ID_RTEditor_EditLoadPanel_WindowHeight", "Height:");

            BHPropertyUtil.CreateProperty(m_ObjectColor, this, x => x.ObjectColor, m_localization, "ID_RTEditor_EditObjectData_ObjectColor", "Color:");
            BHPropertyUtil.CreateProperty(m_ObjectTransparent, this, x => x.ObjectTransparent, m_localization, "ID_RTEditor_EditObjectData_ObjectTransparent", "Transparent:");

            BHPropertyUtil.CreateProperty(m_SpaceBetween, this, x => x.SpaceBetween, m_localization, "ID_RTEditor_EditObjectData_SpaceBetween", "Space Between:");
            BHPropertyUtil.CreateProperty(m_Copies, this, x => x.Copies, m_localization, "ID_RTEditor_EditObjectData_Copies", "Copies:");
        }
        /// <summary>
        /// Binds editors, attaches listeners and hides everything before loading a selection, so
        /// UpdatePanel's value writes land in editors that already exist.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            // With no active selection the panel stays cleared, showing only the title header.
            GameObject selectedJobsiteObject = IXTELIXSingleton<A1ABHEventController>.Instance.ActiveSelectedObj;
            if (selectedJobsiteObject != null)  UpdatePanel(selectedJobsiteObject.GetComponent<ObjectDataDisplay>());
        }
        /// <summary>
        /// Hides every editor and container, then shows the title again and clears the dropdown's
        /// selection; ObjectDataDisplay itself is left unchanged.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
            SetAllEditorsActive(false);
            TitleHeader.SetActive(true);
            jobsiteObjectsDropdownMenu.UpdateSelection(null);
        }
        /// <summary>
        /// A null display returns at once without clearing the panel, so the previous object's
        /// values stay on screen.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            if (_objectDataDisplay == null) return;

            base.UpdatePanel(_objectDataDisplay);

            // The comparison runs before the assignment below, so the object list is refreshed
            // only when the selection actually changes.
            if (ObjectDataDisplay != _objectDataDisplay)
                jobsiteObjectsDropdownMenu.RefreshOptions(false);

            // Assigning through the property also sets MyLogic, Settings and SelectedObj, which
            // the following calls rely on.
            ObjectDataDisplay = _objectDataDisplay;

            // The editors are shown first, then filled, then the opening list is rebuilt from
            // SelectedObj, and finally the object list highlights this object.
            UpdateActiveEditors();
            UpdateEditorValues();
            UpdateTiltPanelOptions();
            jobsiteObjectsDropdownMenu.UpdateSelection(_objectDataDisplay.CurrentObjectLogic);
        }
        /// <summary>
        /// Starts from everything hidden, shows the sections common to any selected object, then
        /// shows the editors that fit the shape returned by MyLogic.MyShapeComplex for MyShape. A
        /// shape with no case here keeps only the common sections.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
            SetAllEditorsActive(false); 

            if (ObjectDataDisplay != null)
            {
                TitleHeader.SetActive(true);
                DescriptionContainer.SetActive(true);
                PositionContainer.SetActive(true);
                DimensionsContainer.SetActive(true);
                CustomizationsContainer.SetActive(true);
                m_ObjectName.gameObject.SetActive(true);
                m_ObjectShape.gameObject.SetActive(true);
                DuplicateContainer1.SetActive(true);
                DuplicateContainer2.SetActive(true);
                DuplicateContainer3.SetActive(true);
                m_SpaceBetween.gameObject.SetActive(true);
                m_Copies.gameObject.SetActive(true);

                // The local z angle chooses between the Center Y and Bottom editors for several
                // shapes. At 0 only Bottom is shown; at any other value, such as 90, only Center Y
                // is shown.
                float currentRotation = ObjectDataDisplay.transform.localEulerAngles.z;
                // The Depth editor is not shown for any shape. Ground shows Center Y and Bottom
                // together but no Center Z. Sphere shows Diameter as its only dimension, and the
                // tilt panel is the only case that opens TiltUpPanelContainer.
                switch (MyLogic.MyShapeComplex(MyLogic.MyShape))
                {
                    // NONE, Rope and Text keep only the common sections set above.
                    case PossibleShapes.NONE:
                        break;
                    case PossibleShapes.Rope:
                        break;
                    case PossibleShapes.Text:
                        break;
                    case PossibleShapes.Box:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    // ZCylinder adds Size, Diameter and Rotation; Cylinder uses Height and
                    // Diameter and has no rotation editor.
                    case PossibleShapes.ZCylinder:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(true);
                        m_ObjectSize.gameObject.SetActive(true);
                        m_ObjectDiameter.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.Cylinder:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectDiameter.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.Sphere:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(true);
                        m_ObjectDiameter.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.ConstrBuilding:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.Beam:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.LatticeSection:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        break;
                    // Tilt panels show the opening editors but no transparency toggle.
                    case PossibleShapes.TiltUpPanel:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        TiltUpPanelContainer.SetActive(true);
                        break;
                    case PossibleShapes.Ground:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(true);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        break;
                    case PossibleShapes.Complex:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        CustomizationsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        m_ObjectColor.gameObject.SetActive(true);
                        m_ObjectTransparent.gameObject.SetActive(true);
                        break;
                    // Custom shows neither colour nor transparency editors, though the
                    // customizations container stays on from the common block.
                    case PossibleShapes.Custom:
                        PositionContainer.SetActive(true);
                        DimensionsContainer.SetActive(true);
                        m_ShowX.gameObject.SetActive(true);
                        m_ShowY.gameObject.SetActive(true);
                        m_ShowZ.gameObject.SetActive(true);
                        m_ObjectCenterX.gameObject.SetActive(true);
                        m_ObjectCenterY.gameObject.SetActive(currentRotation != 0);
                        m_ObjectCenterZ.gameObject.SetActive(true);
                        m_ObjectBottom.gameObject.SetActive(currentRotation == 0);
                        m_ObjectLength.gameObject.SetActive(true);
                        m_ObjectWidth.gameObject.SetActive(true);
                        m_ObjectHeight.gameObject.SetActive(true);
                        m_ObjectRotation.gameObject.SetActive(true);
                        m_ObjectAngle.gameObject.SetActive(true);
                        break;
                }
            }
        }
        /// <summary>
        /// Toggles every container and editor in one call. m_ObjectName and m_ObjectShape are left
        /// out, so only their container's state changes here.
        /// </summary>
        private void SetAllEditorsActive(bool bActive)
        {
            TitleHeader.SetActive(bActive);
            DescriptionContainer.SetActive(bActive);
            PositionContainer.SetActive(bActive);
            DimensionsContainer.SetActive(bActive);
            CustomizationsContainer.SetActive(bActive);
            m_ShowX.gameObject.SetActive(bActive);
            m_ShowY.gameObject.SetActive(bActive);
            m_ShowZ.gameObject.SetActive(bActive);
            m_ObjectCenterX.gameObject.SetActive(bActive);
            m_ObjectCenterY.gameObject.SetActive(bActive);
            m_ObjectCenterZ.gameObject.SetActive(bActive);
            m_ObjectBottom.gameObject.SetActive(bActive);
            m_ObjectLength.gameObject.SetActive(bActive);
            m_ObjectWidth.gameObject.SetActive(bActive);
            m_ObjectHeight.gameObject.SetActive(bActive);
            m_ObjectDepth.gameObject.SetActive(bActive);
            m_ObjectSize.gameObject.SetActive(bActive);
            m_ObjectDiameter.gameObject.SetActive(bActive);
            m_ObjectRotation.gameObject.SetActive(bActive);
            m_ObjectAngle.gameObject.SetActive(bActive);
            m_ObjectColor.gameObject.SetActive(bActive);
            m_ObjectTransparent.gameObject.SetActive(bActive);

            DuplicateContainer1.SetActive(bActive);
            DuplicateContainer2.SetActive(bActive);
            DuplicateContainer3.SetActive(bActive);
            m_SpaceBetween.gameObject.SetActive(bActive);
            m_Copies.gameObject.SetActive(bActive);

            TiltUpPanelContainer.SetActive(bActive);
        }
        /// <summary>
        /// With bTransformOnly true, name, shape, dimension flags, colour and transparency are
        /// skipped and only transform-derived numbers are reloaded. Each dimension Set* method uses
        /// that form after sending its value.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            if (ObjectDataDisplay == null) return;

            base.UpdateEditorValues(bTransformOnly);
            BHPropertyUtil.UpdateLabels();

            if (!bTransformOnly)
            {
                // ObjectShape is written only on a full load; the shape switch further down reads
                // this stored value, while the one before it reads MyLogic.MyShape.
                ObjectName = Settings.Description;
                ObjectShape = MyLogic.MyShape;
                ShowX = ObjectDataDisplay.DimensionsContainer.isLengthVisible;
                ShowY = ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible;
                ShowZ = ObjectDataDisplay.DimensionsContainer.isWidthVisible;
            }

            // Position and scale are converted to display units; rotation stays in degrees.
            Vector3 pos = ObjectDataDisplay.transform.position.ConvertMetrics(true);
            Vector3 scale = ObjectDataDisplay.transform.localScale.ConvertMetrics(true);
            Vector3 rot = ObjectDataDisplay.transform.localEulerAngles;

            ObjectCenterX = pos.x;
            ObjectCenterY = pos.y;
            // Center Z shows the negated world z, and SetObjectCenterZ sends the displayed value
            // as it is.
            ObjectCenterZ = -pos.z;

            // NONE and Complex take their size from Utilities.GetObjectLHW on SelectedObj instead
            // of localScale. Every shape maps x to Length, y to Height and Depth, and z to Width.
            switch (MyLogic.MyShape)
            {
                case PossibleShapes.NONE:
                case PossibleShapes.Complex:
                    scale = Utilities.GetObjectLHW(SelectedObj, false).ConvertMetrics(true);
                    ObjectLength = scale.x;
                    ObjectHeight = scale.y;
                    ObjectWidth = scale.z;
                    ObjectDepth = scale.y;
                    break;
                default:
                    ObjectLength = scale.x;
                    ObjectHeight = scale.y;
                    ObjectWidth = scale.z;
                    ObjectDepth = scale.y;
                    break;
            }
            // Cylinder height is twice scale.y: with scale.y 1.5 and pos.y 5, Height and Size are
            // 3 and Bottom is 3.5. ZCylinder measures Bottom with the diameter: with scale.z 2 and
            // pos.y 5, Bottom is 4.
            switch (ObjectShape)
            {
                case PossibleShapes.Cylinder:
                    ObjectHeight = scale.y * 2f;
                    ObjectSize = scale.y * 2f;
                    ObjectDiameter = scale.z;
                    ObjectBottom = pos.y - ObjectHeight / 2;
                    break;
                case PossibleShapes.ZCylinder:
                    ObjectHeight = scale.y * 2f;
                    ObjectSize = scale.y * 2f;
                    ObjectDiameter = scale.z;
                    ObjectBottom = pos.y - ObjectDiameter / 2;
                    break;
                // Sphere keeps the Height set above from scale.y and uses it for Bottom.
                case PossibleShapes.Sphere:
                    ObjectDiameter = scale.z;
                    ObjectBottom = pos.y - ObjectHeight / 2;
                    break;
                // Other shapes zero Size and Diameter; with pos.y 4 and Height 2, Bottom is 3.
                default:
                    ObjectSize = 0f;
                    ObjectDiameter = 0f;
                    ObjectBottom = pos.y - ObjectHeight / 2;
                    break;
            }

            ObjectRotation = rot.y;
            ObjectAngle = rot.z;

            if (!bTransformOnly)
            {
                // The flag stops the ObjectColor setter from sending the colour that is only being
                // loaded.
                skipColorUpdate = true;
                ObjectColor = ColorUtil.ColorFromHex(Settings.strColor);
                skipColorUpdate = false;
                // Only the field is set, so loading does not change the material;
                // SetObjectTransparent does that when the toggle is edited.
                ObjectTransparent = Settings.Transparent;
            }
        }
        /// <summary>
        /// Returns when either SelectedObj or ObjectDataDisplay is missing, since the reload and
        /// the tilt-panel path both need them. Otherwise it reloads transform values only, then
        /// calls EditPanelSize for tilt panels.
        /// </summary>
        public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            if (SelectedObj == null || ObjectDataDisplay == null) return;

            UpdateEditorValues(true);

            if (MyLogic.MyShape == PossibleShapes.TiltUpPanel) EditPanelSize();
        }

        //---------------------------------------------------------------
        // Class Functions / Private Functions
        //---------------------------------------------------------------
        public override void SetupInputFieldListeners()
        {
            // Routes each input's end-edit to its Set* method. All three Show toggles run
            // SendDimensionsToWeb. Both window size fields share SetWindowWidthHeight and both
            // opening fields share SetWindowPosition, so either edit writes the pair. The shape
            // and colour editors get no listener here.
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectName.transform, () => SetObjectName(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterX.transform, () => SetObjectCenterX());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterY.transform, () => SetObjectCenterY());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterZ.transform, () => SetObjectCenterZ());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectBottom.transform, () => SetObjectBottom());

            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowX.transform, () => SendDimensionsToWeb(), false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowY.transform, () => SendDimensionsToWeb(), false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowZ.transform, () => SendDimensionsToWeb(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectLength.transform, () => SetObjectLength());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectWidth.transform, () => SetObjectWidth());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectHeight.transform, () => SetObjectHeight());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDepth.transform, () => SetObjectDepth());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectSize.transform, () => SetObjectSize());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDiameter.transform, () => SetObjectDiameter());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectRotation.transform, () => SetObjectRotation());
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectAngle.transform, () => SetObjectAngle());

            BHPropertyUtil.OnEndEditListenerToIF(m_windowHeight.transform, () => SetWindowWidthHeight(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowWidth.transform, () => SetWindowWidthHeight(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningX.transform, () => SetWindowPosition(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningY.transform, () => SetWindowPosition(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpaceBetween.transform, () => SetCopySpacing(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Copies.transform, () => SetCopyAmount(), false);

            BHPropertyUtil.OnEndEditListenerToToggle(m_ObjectTransparent.transform, () => SetObjectTransparent(), false);
        }

        // Object Data
        public void SetObjectName()
        {
            // Sends the new Description. The dropdown refresh and the reselection of this object
            // are both queued through FunctionDelayer with a delay of 0 instead of running inline.
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Description", ObjectName);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
            {
                jobsiteObjectsDropdownMenu.RefreshOptions(true);
            }, 0f);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
            {
                jobsiteObjectsDropdownMenu.UpdateSelection(objectDataDisplay.CurrentObjectLogic);
            }, 0f);
        }
        /// <summary>
        /// Sends the enum member's name as the Type field.
        /// </summary>
        public void SetObjectShape() { WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Type", ObjectShape.ToString(), false); }

        // Position
        public void SetObjectCenterX() { WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "X", ObjectCenterX.ConvertIfMetric(false)); }
        /// <summary>
        /// Center X, Y and Z each send the displayed value converted back with
        /// ConvertIfMetric(false); no reload follows.
        /// </summary>
        public void SetObjectCenterY() { WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Y", ObjectCenterY.ConvertIfMetric(false)); }
        public void SetObjectCenterZ() { WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Z", ObjectCenterZ.ConvertIfMetric(false)); }
        /// <summary>
        /// Rebuilds Center Y from the edited bottom and sends only Y. Cylinders and the default
        /// case add half the height: bottom 2 with height 4 gives center 4. ZCylinder adds half the
        /// diameter: bottom 2 with diameter 3 gives 3.5.
        /// </summary>
        public void SetObjectBottom()
        {
            switch (MyLogic.MyShape)
            {
                case PossibleShapes.Cylinder:
                    ObjectCenterY = ObjectBottom + (ObjectHeight / 2);
                    break;
                case PossibleShapes.ZCylinder:
                    ObjectCenterY = ObjectBottom + (ObjectDiameter / 2);
                    break;
                default:
                    ObjectCenterY = ObjectBottom + (ObjectHeight / 2);
                    break;
            }
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Y", ObjectCenterY.ConvertIfMetric(false));
        }

        // Dimensions
        void SetDimensions()
        {
            // Copies the toggles into the display's visibility flags before redrawing the SCALE
            // handles, so the redraw sees the new flags; the container state is updated last.
            ObjectDataDisplay.DimensionsContainer.isLengthVisible = ShowX;
            ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible = ShowY;
            ObjectDataDisplay.DimensionsContainer.isWidthVisible = ShowZ;
            ObjectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
            ObjectDataDisplay.DimensionsContainer.UpdateContainerState(ObjectDataDisplay.gameObject);
        }

        void SendDimensionsToWeb()
        {
            // The flags are applied to the scene first, then the display sends its visible
            // dimensions.
            SetDimensions();
            ObjectDataDisplay.SendVisibleDimensionsToWeb();
        }

        /// <summary>
        /// Only Box, Complex and Custom send a length. Complex sends both ComplexLength and Length.
        /// Every shape still reloads transform values afterwards.
        /// </summary>
        public void SetObjectLength()
        {
            switch (MyLogic.MyShape)
            {
                case PossibleShapes.Box:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Length", ObjectLength.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Complex:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "ComplexLength", ObjectLength.ConvertIfMetric(false));
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Length", ObjectLength.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Custom:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Length", ObjectLength.ConvertIfMetric(false));
                    break;
            }
            UpdateEditorValues(true);
        }
        /// <summary>
        /// Follows the same shape rules as SetObjectLength, with ComplexWidth and Width as the
        /// field names.
        /// </summary>
        public void SetObjectWidth()
        {
            switch (MyLogic.MyShape)
            {
                case PossibleShapes.Box:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Width", ObjectWidth.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Complex:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "ComplexWidth", ObjectWidth.ConvertIfMetric(false));
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Width", ObjectWidth.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Custom:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Width", ObjectWidth.ConvertIfMetric(false));
                    break;
            }
            UpdateEditorValues(true);
        }
        /// <summary>
        /// Height is sent as Depth for Box and Custom, as ComplexDepth and Depth for Complex, and
        /// as Size for Cylinder. Other shapes only reload.
        /// </summary>
        public void SetObjectHeight()
        {
            switch (MyLogic.MyShape)
            {
                case PossibleShapes.Box:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Depth", ObjectHeight.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Cylinder:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Size", ObjectHeight.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Complex:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "ComplexDepth", ObjectHeight.ConvertIfMetric(false));
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Depth", ObjectHeight.ConvertIfMetric(false));
                    break;
                case PossibleShapes.Custom:
                    WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Depth", ObjectHeight.ConvertIfMetric(false));
                    break;
            }
            UpdateEditorValues(true);
        }
        /// <summary>
        /// Sends Depth for any shape; this editor's listener is attached even though
        /// UpdateActiveEditors never shows it.
        /// </summary>
        public void SetObjectDepth()
        {
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Depth", ObjectDepth.ConvertIfMetric(false));
            UpdateEditorValues(true);
        }
        public void SetObjectSize()
        {
            // Sends Size for any shape, then reloads, so the editor shows the value derived from
            // the new scale.
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Size", ObjectSize.ConvertIfMetric(false));
            UpdateEditorValues(true);
        }

        /// <summary>
        /// Halves the diameter before conversion and sends it as Radius: a diameter of 3 is sent as
        /// 1.5, before any metric conversion.
        /// </summary>
        public void SetObjectDiameter()
        {
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Radius", (ObjectDiameter * 0.5f).ConvertIfMetric(false));
            UpdateEditorValues(true);
        }

        /// <summary>
        /// Rotation is sent in degrees without unit conversion.
        /// </summary>
        public void SetObjectRotation () 
        { 
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Rotation", ObjectRotation);
            UpdateEditorValues(true);
        }
        public void SetObjectAngle () 
        { 
            // Angle, like rotation, is sent in degrees without conversion.
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "Angle", ObjectAngle);
            UpdateEditorValues(true);

        }

        // Customization
        public void SetObjectColor()
        {
            // ToHtmlStringRGB drops alpha, so only the RGB hex is stored; pure red is sent as
            // "#FF0000".
            string hex = "#" + ColorUtility.ToHtmlStringRGB(ObjectColor);
            WebCallsUtil.EditObject(ObjectDataDisplay, Settings.ID, "strColor", hex);
        }
        public void SetObjectTransparent()
        {
            // Works on the selected object's MeshRenderer material locally and sends nothing. It
            // needs a MeshRenderer on SelectedObj.
            Material mat = SelectedObj.GetComponent<MeshRenderer>().material;
            // The RGB comes from ObjectColor, not from the material, so the current panel colour
            // is reapplied. Transparent uses alpha 0.9 and opaque uses alpha 1.
            if (ObjectTransparent)
            {
                mat.ChangeRenderMode(StandardShaderUtils.BlendMode.Transparent);
                mat.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, 0.9f);
            }
            else
            {
                mat.ChangeRenderMode(StandardShaderUtils.BlendMode.Opaque);
                mat.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, 1f);
            }
        }
        /// <summary>
        /// Sends the whole object logic rather than one named field.
        /// </summary>
        private void UpdateObject() { WebCallsUtil.UpdateObjectToWebsite(ObjectDataDisplay.CurrentObjectLogic); }

        // Beam Duplication
        public void SetCopySpacing()
        {
            // Stores the spacing in DuplicateManager; the Duplicate* methods also pass
            // SpaceBetween and Copies directly.
            IXTELIXSingleton<DuplicateManager>.Instance.SetCopySpacing(SpaceBetween);
        }
        public void SetCopyAmount()
        {
            IXTELIXSingleton<DuplicateManager>.Instance.SetCopyAmount(Copies);
        }
        /// <summary>
        /// Each Duplicate* method differs only in the DuplicateDir passed with the current copy
        /// count and spacing.
        /// </summary>
        public void DuplicateObjectZLeft()
        {
            IXTELIXSingleton<DuplicateManager>.Instance.DuplicateObject(ObjectDataDisplay, DuplicateManager.DuplicateDir.Z_LEFT, Copies, SpaceBetween);
        }
        public void DuplicateObjectZRight()
        {
            IXTELIXSingleton<DuplicateManager>.Instance.DuplicateObject(ObjectDataDisplay, DuplicateManager.DuplicateDir.Z_RIGHT, Copies, SpaceBetween);
        }
        public void DuplicateObjectXForward()
        {
            IXTELIXSingleton<DuplicateManager>.Instance.DuplicateObject(ObjectDataDisplay, DuplicateManager.DuplicateDir.X_FORWARD, Copies, SpaceBetween);
        }
        public void DuplicateObjectXBack()
        {
            IXTELIXSingleton<DuplicateManager>.Instance.DuplicateObject(ObjectDataDisplay, DuplicateManager.DuplicateDir.X_BACKWARD, Copies, SpaceBetween);
        }

        //object changes
        private void Draw3DObject()
        {
            // Loads the prefab by resource name, places it under the overlay content panel and
            // turns the overlay on. UseLoadObject is then set to false on its
            // DTOModelsPanelManager.
            GameObject prefab = Resources.Load("SelectDTOPanel") as GameObject;
            overlayPanel = Instantiate(prefab, IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.OverlayContentPanel);
            GlobalSettings.SetOverlayContentActive(true);

            DTOModelsPanelManager DTOMPM = overlayPanel.GetComponent<DTOModelsPanelManager>();
            DTOMPM.UseLoadObject = false;
        }
        /// <summary>
        /// Each Draw* method looks up the scene's DrawManagerBH on every call and passes its shape
        /// along with the button to highlight.
        /// </summary>
        private void DrawBox() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.Box, boxButton); }
        private void DrawZCylinder() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.ZCylinder, zCylinderButton); }
        private void DrawCylinder() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.Cylinder, cylinderButton); }
        private void DrawSphere() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.Sphere, sphereButton); }
        private void DrawBuilding() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.ConstrBuilding, buildingButton); }
        private void DrawBeam() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.Beam, beamButton); }
        private void DrawLattice() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.LatticeSection, latticeButton); }
        private void DrawPanel() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.TiltUpPanel, panelButton); }
        private void DrawGround() { (FindObjectOfType<DrawManagerBH>()).SetDrawState(PossibleShapes.Ground, groundButton); }

        /// <summary>
        /// A null panel is ignored. The panel's tiltUpObjs are merged into the selected object's
        /// mesh. The options rebuild is needed only when the number of cutouts changed.
        /// </summary>
        private void UpdateTiltPanel(CrppObj_TiltUpPanel tiltUpPanel, bool updateOptions = false)
        { 
            if(tiltUpPanel == null) return;
            MergeChilds(tiltUpPanel.tiltUpObjs);
            if(updateOptions) UpdateTiltPanelOptions();
        }

        private void AddNewOpening()
        {
            // Adds a cutout, rebuilds mesh and options, then selects the last option.
            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();
            tiltUpPanel.AddNewCutout();
            UpdateTiltPanel(tiltUpPanel, true);
            openingDropDown.value = openingDropDown.options.Count - 1;
        }
        private void SetWindowWidthHeight()
        {
            // Converts the displayed size back and applies it to the cutout at the dropdown's
            // index before rebuilding the mesh.
            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            float width = WindowWidth.ConvertIfMetric(false);
            float height = WindowHeight.ConvertIfMetric(false);

            tiltUpPanel.SetCutoutWH(openingDropDown.value, width, height);
            UpdateTiltPanel(tiltUpPanel);
        }
        private void SetWindowPosition()
        {
            // Same flow as SetWindowWidthHeight, but writes the cutout's X and Y position.
            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();
            
            float X = WindowOpeningX.ConvertIfMetric(false);
            float Y = WindowOpeningY.ConvertIfMetric(false);

            tiltUpPanel.SetCutoutPosition(openingDropDown.value, new Vector2(X, Y));
            UpdateTiltPanel(tiltUpPanel);
        }
        private void RemoveSelectedOpening()
        {
            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            // A panel with exactly one cutout is left unchanged, so the last opening cannot be
            // removed here.
            if (tiltUpPanel.Cutout.Length == 1)
                return;

            tiltUpPanel.DeleteCutout(openingDropDown.value);
            UpdateTiltPanel(tiltUpPanel, true);
        }
        /// <summary>
        /// Rebuilds the opening list from the tilt panel's cutout names and loads the selected
        /// cutout's values. With no component or no names, the list is emptied, the values are
        /// zeroed and the four inputs are disabled.
        /// </summary>
        private void UpdateTiltPanelOptions()
        {   
            if(SelectedObj == null) return;

            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            bool atLeastOneOption = false;
            if (tiltUpPanel != null)
            {
                // The change listener is detached while options and value are replaced, so those
                // writes do not fire the selection handler; it is reattached below.
                openingDropDown.RemoveListener(dropdown => dropdown.onValueChanged, WindowOpeningDropDownSelection);

                List<TMP_Dropdown.OptionData> optionDataList = new List<TMP_Dropdown.OptionData>();
                List<string> cutOutNames = tiltUpPanel.CutoutNames();
                if (cutOutNames.Count > 0)
                {
                    for (int i = 0; i < cutOutNames.Count; i++)
                    {
                        optionDataList.Add(new TMP_Dropdown.OptionData(cutOutNames[i]));
                    }
                    // The previous index is kept across the rebuild when it is in range. Otherwise
                    // it becomes Count - 1: with 3 options and an old value of 5, it becomes 2.
                    int selectedInt = openingDropDown.value;
                    openingDropDown.options = optionDataList;
                    openingDropDown.value = selectedInt > optionDataList.Count ? optionDataList.Count - 1: selectedInt;
                    selectedInt = openingDropDown.value;
                    // Cutout values are converted to display units before they fill the window
                    // editors.
                    WindowWidth = tiltUpPanel.Cutout[selectedInt].W.ConvertMetrics(true);
                    WindowHeight = tiltUpPanel.Cutout[selectedInt].H.ConvertMetrics(true);
                    WindowOpeningX = tiltUpPanel.Cutout[selectedInt].X.ConvertMetrics(true);
                    WindowOpeningY = tiltUpPanel.Cutout[selectedInt].Y.ConvertMetrics(true);
                    atLeastOneOption = true;
                }
            }
            if (!atLeastOneOption)
            {
                openingDropDown.options = new List<TMP_Dropdown.OptionData>();
                openingDropDown.value = 0;
                WindowWidth = 0;
                WindowHeight = 0;
                WindowOpeningX = 0;
                WindowOpeningY = 0;
            }

            // The four window inputs are editable only when at least one opening was listed.
            m_windowWidth.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowHeight.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowOpeningX.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowOpeningY.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;

            // After reattaching the listener, the handler is run once by hand for the current
            // index, since setting value above did not trigger it.
            openingDropDown.AddListener(dropdown => dropdown.onValueChanged, WindowOpeningDropDownSelection);
            if (atLeastOneOption)
                WindowOpeningDropDownSelection(openingDropDown.value);
        }
    
        /// <summary>
        /// Handler for dropdown changes. It reloads the window values from the tilt panel's cutouts
        /// and enables the four inputs only when a matching cutout exists; otherwise it disables
        /// them.
        /// </summary>
        private void WindowOpeningDropDownSelection(int index)
        {
            CrppObj_TiltUpPanel tiltUpPanel = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();
            bool atLeastOneOption = false;
            if (tiltUpPanel != null && tiltUpPanel.Cutout.Length > index + 1)
            {
                WindowWidth = tiltUpPanel.Cutout[index + 1].W.ConvertMetrics(false);
                WindowHeight = tiltUpPanel.Cutout[index + 1].H.ConvertMetrics(false);
                WindowOpeningX = tiltUpPanel.Cutout[index + 1].X.ConvertMetrics(false);
                WindowOpeningY = tiltUpPanel.Cutout[index + 1].Y.ConvertMetrics(false);
                atLeastOneOption = true;
            }
            m_windowWidth.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowHeight.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowOpeningX.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
            m_windowOpeningY.transform.GetComponentInChildren<TMP_InputField>().enabled = atLeastOneOption;
        }

        private void EditPanelSize()
        {

        }

        /// <summary>
        /// Puts the children's meshes in one group and builds one combined mesh from it, then
        /// destroys the source children. The mesh and collider of the selected object take that
        /// combined mesh, and that temporary object is destroyed afterwards.
        /// </summary>
        public void MergeChilds(List<GameObject> children)
        {
            // Children without a MeshFilter are skipped and are not destroyed below.
            List<MeshFilter> meshFilters = new List<MeshFilter>();

            for (int i = 0; i < children.Count; i++)
            {
                MeshFilter childFilter = children[i].GetComponent<MeshFilter>();
                if (childFilter != null) meshFilters.Add(childFilter);
            }

            MeshFilter[] aFilters = meshFilters.ToArray();
            var sortedFilters = SortMeshFilters(aFilters);

            // Merged objects are numbered from 1 and take this panel's own gameObject name: a
            // panel named "Editor" gives "Editor_mesh1".
            int index = 1;
            GameObject finalMesh = null;
            foreach (var key in sortedFilters.Keys)
            {
                finalMesh = MergeParts(key, sortedFilters[key]);
                finalMesh.name = gameObject.name + "_mesh" + index;
                finalMesh.transform.SetParent(Jobsite.Instance.transform);
                index++;
            }

            // Destroys the source children through their filters; Unity carries out Destroy at the
            // end of the frame.
            for (int i = 0; i < aFilters.Length; i++) { Destroy(aFilters[i].gameObject); }

            // The one merged group is positioned and applied; one MeshFilter can hold only one
            // mesh.
            finalMesh.transform.localPosition = Vector3.zero;
            SelectedObj.GetComponent<MeshFilter>().mesh = finalMesh.GetComponent<MeshFilter>().mesh;
            SelectedObj.GetComponent<MeshCollider>().sharedMesh = finalMesh.GetComponent<MeshFilter>().mesh;

            Utilities.DestroyObject(finalMesh);
        }
        /// <summary>
        /// The key is the first part's material colour for every part, so all parts share one
        /// group, whatever their colours. The first part's material becomes the material of that
        /// group.
        /// </summary>
        private Dictionary<Color, MergeInfos> SortMeshFilters (MeshFilter[] aFilters)
        {
            // Each part's world matrix is stored with its shared mesh, so the combined vertices
            // are in world space.
            Dictionary<Color, MergeInfos> sorted = new Dictionary<Color, MergeInfos>();
            for (int i = 0; i < aFilters.Length; i++)
            {
                MeshFilter filter = aFilters[i];
                Color col = aFilters[0].GetComponent<Renderer>().material.color;
                if (!sorted.ContainsKey(col))
                {
                    MergeInfos mergeInfo = new MergeInfos();
                    mergeInfo.material = filter.GetComponent<Renderer>().material;
                    sorted.Add(col, mergeInfo);
                }
                CombineInstance ci = new CombineInstance();
                ci.mesh = filter.sharedMesh;
                ci.transform = filter.transform.localToWorldMatrix;
                // Each source part is activated as it is added to its group.
                filter.gameObject.SetActive(true);
                sorted[col].toCombine.Add(ci);
            }
            return sorted;
        }
        private GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
        {
            // Builds a fresh object that renders the group's material, tinted with the group's key
            // colour.
            GameObject newGO = new GameObject();
            MeshRenderer mr = newGO.AddComponent<MeshRenderer>();
            mr.material = aParts.material;
            mr.material.color = aRenderedColor;
            MeshFilter mf = newGO.AddComponent<MeshFilter>();
            mf.mesh = new Mesh();
            // CombineMeshes with its default arguments merges all parts into one submesh and
            // applies the stored matrices.
            mf.mesh.CombineMeshes(aParts.toCombine.ToArray());
   
            // Colliders for the merged object come from Utilities.SetupColliders.
            if(newGO != gameObject) Utilities.SetupColliders(newGO); 
            return newGO;
        }

        private void Delete() 
        {
            // Removes the selected object, then reloads the active menu so it no longer lists that
            // object.
            Utilities.DestroyObject(SelectedObj);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
        }
    }
}
