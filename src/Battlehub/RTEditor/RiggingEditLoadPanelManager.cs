/*
 * Edits one rigging load in the scene through a panel of property editors, which show its name,
 * shape, weight, position, size, angles, colour, centre of gravity and, for tilt-up panels, its
 * window openings. Init binds each editor to a rounded property on this panel and hooks end-edit
 * handlers, then UpdatePanel caches the load's GameObject, LoadLogic and centre-of-gravity marker
 * and shows only the editors that suit its shape. UpdateEditorValues copies the load's current
 * values into the properties in display units. Each end-edit handler converts them back and writes
 * them to the transform or LoadLogic. A pending shape change on the ObjectDataDisplay goes through
 * ChangeLoad, which detaches snap targets, swaps the load script and rebuilds the mesh, and
 * FinishChangeLoad then reattaches the targets.
 */
using Battlehub.RTEditor;
using Battlehub.UIControls;
using Battlehub.Utils;
using Battlehub.Utils.TestScripts;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnitySampleAssets.SceneUtils;
using static Utils;

namespace Battlehub.RTEditor
{
    public class RiggingEditLoadPanelManager : PanelManager
    {
        /// <summary>
        /// Default sizes that generated meshes are built at, so that a scale of one matches these
        /// sizes. A beam scale is size divided by beamDefaultSize: a length of 7.316 gives 7.316 /
        /// 3.658 = 2 on x. A lattice is built at latticeDefaultSize and then scaled down to
        /// latticeStartSize.
        /// </summary>
        Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f), beamDefaultSize = new Vector3(3.658f, 0.457f, 0.305f), latticeDefaultSize = new Vector3(15f, 5f, 5f), latticeStartSize = new Vector3(4.572f, 1.524f, 1.524f) ;
        float? m_hookToCOGHeight = null;
        /// <summary>
        /// Snap targets that ChangeLoad detaches from the load while its mesh and children are
        /// replaced. FinishChangeLoad parents them back.
        /// </summary>
        List<RiggingSnapTarget> loadSnapTargets = new List<RiggingSnapTarget>();
        ObjectDataDisplay objectDataDisplay;
        /// <summary>
        /// Holds the object picker overlay that ChangeLoad opens when a load turns into a Custom
        /// shape.
        /// </summary>
        GameObject overlayPanel;
        /// <summary>
        /// Material given to the load's renderer when it leaves the Custom shape and needs its own
        /// mesh again.
        /// </summary>
        public Material loadMat;
        /// <summary>
        /// Set by Init(GameObject). While true, a change to the Custom shape does not open the
        /// object picker overlay.
        /// </summary>
        private bool dontFinishLoad;
        /// <summary>
        /// Assigning this property also caches the load's GameObject, its LoadLogic and its
        /// centre-of-gravity marker. The value must carry a LoadLogic, or reading its centre of
        /// gravity fails, which is why UpdatePanel checks for one before it assigns.
        /// </summary>
        private ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            set
            {
                objectDataDisplay = value;
                // Every other member works on SelectedObj, LoadLogic and COG, so they stay valid
                // only while this display is the one being edited.
                SelectedObj = objectDataDisplay.gameObject;
                LoadLogic = SelectedObj.GetComponent<LoadLogic>();

                COG = LoadLogic.MyCenterOfGravity;
            }
        }
        private GameObject SelectedObj { get; set; }
        private LoadLogic LoadLogic { get; set; }
        private GameObject COG { get; set; }


        [SerializeField]
        private GameObject TitleHeader;

        [Header("Description")]
        [SerializeField]
        private GameObject DescriptionContainer;

        [SerializeField]
        private StringEditor m_DisplayName;
        private string displayName;
        /// <summary>
        /// The setter renames the scene object straight away. That means UpdateEditorValues renames
        /// it too when it refreshes the name. SetDisplayName later copies the backing field into
        /// LoadLogic.
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                SelectedObj.name = displayName;
            }
        }

        [SerializeField]
        private EnumEditor m_ObjectShape;
        private PossibleShapes objectShape;
        public PossibleShapes ObjectShape
        {
            get { return objectShape; }
            set { objectShape = value; }
        }

        [SerializeField]
        private FloatEditor m_Weight;
        private float weight;
        public float Weight
        {
            get { return weight; }
            // Rounds to two decimals by formatting and parsing again: 12.3456 becomes "12.35" and
            // then 12.35, and 3.0 becomes "3" and then 3. Both steps use the current culture, so
            // the decimal separator matches. The other numeric properties below round in the same
            // way.
            set { weight = float.Parse(value.ToString("0.##")); }
        }

        [Header("Load Types")]
        [SerializeField]
        private GameObject LoadTypesContainer;

        [Header("Position")]
        [SerializeField]
        private BoolEditor m_MoveRiggingWithLoad;
        private bool moveRiggingWithLoad;
        /// <summary>
        /// The value is kept in PlayerPrefs under a fixed key, so the getter ignores the field and
        /// returns the stored flag, which is false if it was never saved. Each refresh writes the
        /// shown load's flag into the preference.
        /// </summary>
        public bool MoveRiggingWithLoad
        {

            get
            {
                return PlayerPrefsUtil.GetBool("MoveRiggingWithLoad", false);
            }
            set
            {
                moveRiggingWithLoad = value;
                PlayerPrefsUtil.SetBool("MoveRiggingWithLoad", moveRiggingWithLoad);
            }
        }

        [SerializeField]
        GameObject PositionContainer;

        [SerializeField]
        private FloatEditor m_ObjectCenterX;
        private float objectCenterX;
        /// <summary>
        /// The centre is shown in display units and the Z axis is shown negated. SetPosition
        /// negates it again when it writes the position back.
        /// </summary>
        public float ObjectCenterX
        {
            get { return objectCenterX; }
            set { objectCenterX = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_ObjectCenterY;
        private float objectCenterY;
        public float ObjectCenterY
        {
            get { return objectCenterY; }
            set { objectCenterY = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_ObjectCenterZ;
        private float objectCenterZ;
        public float ObjectCenterZ
        {
            get { return objectCenterZ; }
            set { objectCenterZ = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_ObjectBottom;
        private float objectBottom;
        public float ObjectBottom
        {
            get { return objectBottom; }
            set { objectBottom = float.Parse(value.ToString("0.##")); }
        }

        [Header("Dimensions")]
        [SerializeField]
        private GameObject DimensionsContainer;

        [SerializeField]
        private BoolEditor m_ShowX;
        bool showX;
        /// <summary>
        /// ShowX controls the width dimension line, ShowY controls height/depth and ShowZ controls
        /// length, as SetDimensions maps them.
        /// </summary>
        public bool ShowX
        {
            get { return showX; }
            set { showX = value;}
        }
        [SerializeField]
        private BoolEditor m_ShowY;
        bool showY;
        public bool ShowY
        {
            get { return showY; }
            set { showY = value;}
        }
        [SerializeField]
        private BoolEditor m_ShowZ;
        bool showZ;
        public bool ShowZ
        {
            get { return showZ; }
            set { showZ = value;}
        }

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
        private FloatEditor m_ObjectDepth;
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

        [Header("Tilt Panel")]
        [SerializeField]
        private GameObject TiltUpPanelContainer;
        [SerializeField]
        private TMP_Dropdown openingDropDown;

        [SerializeField]
        private FloatEditor m_windowOpeningX;
        private float windowOpeningX;
        public float WindowOpeningX
        {
            get { return windowOpeningX; }
            set { windowOpeningX = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_windowOpeningY;
        private float windowOpeningY;
        public float WindowOpeningY
        {
            get { return windowOpeningY; }
            set { windowOpeningY = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_windowWidth;
        private float windowWidth;
        public float WindowWidth
        {
            get { return windowWidth; }
            set { windowWidth = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_windowHeight;
        private float windowHeight;
        public float WindowHeight
        {
            get { return windowHeight; }
            set { windowHeight = float.Parse(value.ToString("0.##")); }
        }

        [Header("Customizations")]
        [SerializeField]
        private GameObject CustomizationsContainer;
        [SerializeField]
        private ColorEditor m_ObjectColor;
        private Color objectColor;
        /// <summary>
        /// The setter recolours the load's material straight away, so a full refresh in
        /// UpdateEditorValues reapplies the stored colour.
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
        private bool objectTransparent;
        /// <summary>
        /// The setter only stores the flag. The material changes in SetObjectTransparent, which the
        /// toggle's end-edit handler calls.
        /// </summary>
        public bool ObjectTransparent
        {
            get { return objectTransparent; }
            set
            {
                objectTransparent = value;
            }
        }

        [Header("Position")]
        [SerializeField]
        private GameObject COGContainer;

        [SerializeField]
        private FloatEditor m_CogCenterX;
        private float cogCenterX;
        public float CogCenterX
        {
            get { return cogCenterX; }
            set { cogCenterX = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_CogCenterY;
        private float cogCenterY;
        public float CogCenterY
        {
            get { return cogCenterY; }
            set { cogCenterY = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FloatEditor m_CogCenterZ;
        private float cogCenterZ;
        public float CogCenterZ
        {
            get { return cogCenterZ; }
            set { cogCenterZ = float.Parse(value.ToString("0.##")); }
        }



        [SerializeField]
        private BoolEditor m_CogIsVisible;
        private bool cogIsVisible;
        /// <summary>
        /// The setter shows or hides the centre-of-gravity marker's renderer. UpdateEditorValues
        /// writes the backing field directly so that a refresh reads the renderer state without
        /// changing it.
        /// </summary>
        public bool CogIsVisible
        {
            get { return cogIsVisible; }
            set 
            { 
                cogIsVisible = value;
                COG.GetComponent<MeshRenderer>().enabled = cogIsVisible;
            }
        }

        /// <summary>
        /// Binds each editor to one property of this panel through an expression, with a
        /// localisation key and a fallback label. The editors then read and write these rounded
        /// properties, not the scene object.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();


            BHPropertyUtil.CreateProperty(m_DisplayName, this, () => DisplayName, m_localization, "ID_RTEditor_RiggingEditLoadPanel_DisplayName", "Name:");

            BHPropertyUtil.CreateProperty(m_ObjectShape, this, () => ObjectShape, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectShape", "Shape:");

            BHPropertyUtil.CreateProperty(m_MoveRiggingWithLoad, this, () => MoveRiggingWithLoad, m_localization, "ID_RTEditor_RiggingEditLoadPanel_MoveRiggingWithLoad", "Move Slings With Load:");

            BHPropertyUtil.CreateProperty(m_ObjectCenterX,        this, () => ObjectCenterX,    m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectCenterX", "CenterX:");
            BHPropertyUtil.CreateProperty(m_ObjectCenterY,        this, () => ObjectCenterY,    m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectCenterY", "CenterY:");
            BHPropertyUtil.CreateProperty(m_ObjectCenterZ,        this, () => ObjectCenterZ,    m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectCenterZ", "CenterZ:");
            BHPropertyUtil.CreateProperty(m_ObjectBottom,         this, () => ObjectBottom,     m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectBottom", "Bottom:");

            BHPropertyUtil.CreateProperty(m_ObjectLength, this, () => ObjectLength, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectLength", "Length:");
            BHPropertyUtil.CreateProperty(m_ShowX, this, () => ShowX, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ShowX", "Show X:");
            BHPropertyUtil.CreateProperty(m_ShowY, this, () => ShowY, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ShowY", "Show Y:");
            BHPropertyUtil.CreateProperty(m_ShowZ, this, () => ShowZ, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ShowZ", "Show Z:");

            BHPropertyUtil.CreateProperty(m_ObjectLength, this, () => ObjectLength, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectLength", "Length:");
            BHPropertyUtil.CreateProperty(m_ObjectWidth,  this, () => ObjectWidth,  m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectWidth", "Width:");
            BHPropertyUtil.CreateProperty(m_ObjectHeight, this, () => ObjectHeight, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectHeight", "Height:");
            BHPropertyUtil.CreateProperty(m_ObjectDepth,  this, () => ObjectDepth,  m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectDepth", "Depth:");
            BHPropertyUtil.CreateProperty(m_ObjectSize,   this, () => ObjectSize,   m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectSize", "Size:");
            BHPropertyUtil.CreateProperty(m_ObjectDiameter, this, () => ObjectDiameter, m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectDiameter", "Diameter:");



            BHPropertyUtil.CreateProperty(m_ObjectRotation,     this, () => ObjectRotation,    m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectRotation", "Rotation:");
            BHPropertyUtil.CreateProperty(m_ObjectAngle,        this, () => ObjectAngle,       m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectAngle", "Angle:");
            BHPropertyUtil.CreateProperty(m_ObjectTilt,         this, () => ObjectTilt,        m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectTilt", "Tilt:");

            BHPropertyUtil.CreateProperty(m_Weight,          this, () => Weight,            m_localization, "ID_RTEditor_RiggingEditLoad_Weight", "Load Weight:");


            BHPropertyUtil.CreateProperty(m_windowOpeningX,    this, () => WindowOpeningX,        m_localization, "ID_RTEditor_RiggingEditLoadPanel_WindowOpeningX", "X:");
            BHPropertyUtil.CreateProperty(m_windowOpeningY,    this, () => WindowOpeningY,        m_localization, "ID_RTEditor_RiggingEditLoadPanel_WindowOpeningY", "Y:");
            BHPropertyUtil.CreateProperty(m_windowWidth,     this, () => WindowWidth,            m_localization, "ID_RTEditor_RiggingEditLoadPanel_WindowWidth", "Width:");
            BHPropertyUtil.CreateProperty(m_windowHeight,    this, () => WindowHeight,           m_localization, "ID_RTEditor_RiggingEditLoadPanel_WindowHeight", "Height:");
            BHPropertyUtil.CreateProperty(m_ObjectColor,    this, () => ObjectColor,   m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectColor", "Color:");
            BHPropertyUtil.CreateProperty(m_ObjectTransparent,    this, () => ObjectTransparent,   m_localization, "ID_RTEditor_RiggingEditLoadPanel_ObjectTransparent", "Transparent:");


            BHPropertyUtil.CreateProperty(m_CogCenterX,    this, () => CogCenterX,        m_localization, "ID_RTEditor_RiggingEditLoadPanel_CogCenterX", "CenterX:");
            BHPropertyUtil.CreateProperty(m_CogCenterY,    this, () => CogCenterY,        m_localization, "ID_RTEditor_RiggingEditLoadPanel_CogCenterY", "CenterY:");
            BHPropertyUtil.CreateProperty(m_CogCenterZ,  this, () => CogCenterZ,      m_localization, "ID_RTEditor_RiggingEditLoadPanel_CogCenterZ", "CenterZ:");
            BHPropertyUtil.CreateProperty(m_CogIsVisible,  this, () => CogIsVisible,      m_localization, "ID_RTEditor_RiggingEditLoadPanel_CogIsVisible", "Is Visible:");
        }

        /// <summary>
        /// Entry point used when the panel opens on the current selection. The first selected
        /// object that has a LoadLogic is shown. With none, the panel stays cleared and shows only
        /// its title.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Properties and listeners must exist before UpdatePanel fills the values, so this
            // order is required.
            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();

            // Find returns the first match in selection order, so when several loads are selected
            // only the first is edited.
            GameObject loadObj = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Find(x => x.GetComponent<LoadLogic>() != null);
            if (loadObj != null)
            {
                UpdatePanel(loadObj.GetComponent<ObjectDataDisplay>());
            }
        }

        /// <summary>
        /// Entry point used for one given load. dontFinishLoad is set first, so any shape change
        /// this triggers toward Custom skips the object picker. A null object leaves the panel
        /// cleared.
        /// </summary>
        public override void Init(GameObject obj)
        {
            base.Init(obj);
            dontFinishLoad = true;
            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();

            GameObject loadObj = obj;
            if (loadObj != null)
            {
                UpdatePanel(loadObj.GetComponent<ObjectDataDisplay>());
            }
        }

        /// <summary>
        /// Hides every section and editor that SetAllEditorsActive controls, then shows the title
        /// again, so an empty panel still has its header.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();

            //Deactivate all editors, reactivate needed ones
            SetAllEditorsActive(false);
            TitleHeader.SetActive(true);
        }

        /// <summary>
        /// Returns without changing anything when the display has no LoadLogic, which also guards
        /// the ObjectDataDisplay setter. The cached objects must be set before the editor toggles
        /// and values are updated, because both read them.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            if (_objectDataDisplay.GetComponent<LoadLogic>() == null)
            {
                return;
            }
            base.UpdatePanel(_objectDataDisplay);

            ObjectDataDisplay = _objectDataDisplay;

            UpdateActiveEditors();

            UpdateEditorValues();

            // TransitionMode carries a requested shape change. It is acted on only when it names a
            // real shape that differs from the current one. ChangeLoad sets MyShape to the new
            // shape before FinishChangeLoad calls UpdatePanel again, so the nested call takes the
            // else branch and the recursion stops after one level.
            if (LoadLogic.MyShape != ObjectDataDisplay.TransitionMode && ObjectDataDisplay.TransitionMode != PossibleShapes.NONE)
            {

                ChangeLoad(ObjectDataDisplay.TransitionMode);
                ObjectDataDisplay.TransitionMode = PossibleShapes.NONE;
            }
            else
            {
                // The request is cleared in both branches, so it is handled at most once.
                ObjectDataDisplay.TransitionMode = PossibleShapes.NONE;
            }

            // Runs for every shape. A load without a tilt-up panel gets an empty opening list and
            // disabled opening fields.
            UpdateTiltPanelOptions();

        }

        /// <summary>
        /// Rebuilds which editors are visible from the load's shape. The name, shape, weight and
        /// section containers are switched on for every shape, including shapes with no case below.
        /// Each case then switches on its own position, size, angle and customisation editors. The
        /// Depth editor is not switched on for any shape.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            ClearPanel();

            base.UpdateActiveEditors();

            SetAllEditorsActive(false);

            TitleHeader.SetActive(true);
            DescriptionContainer.SetActive(true);
            LoadTypesContainer.SetActive(true);
            PositionContainer.SetActive(true);
            DimensionsContainer.SetActive(true);
            CustomizationsContainer.SetActive(true);
            COGContainer.SetActive(true);

            m_DisplayName.gameObject.SetActive(true);
            m_ObjectShape.gameObject.SetActive(true);
            m_Weight.gameObject.SetActive(true);

            // The tilt (x) and angle (z) Euler angles both count as tilt here. For most shapes,
            // Center Y is editable only when this is non-zero and Bottom only when it is exactly
            // zero, so the two never show together.
            float SelectedObjTilt = ObjectDataDisplay.transform.localEulerAngles.x + ObjectDataDisplay.transform.localEulerAngles.z;

            // Cases differ in the details. The ZCylinder, Cylinder and Sphere cases show Bottom
            // whatever the tilt and never show Center Y. Ground shows both, regardless of tilt.
            switch (LoadLogic.MyShape)
            {
                case PossibleShapes.Box:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);
                    CustomizationsContainer.SetActive(true);

                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    m_ObjectTilt.gameObject.SetActive(true);

                    m_ObjectColor.gameObject.SetActive(true);
                    m_ObjectTransparent.gameObject.SetActive(true);
                    break;



                // The Z-cylinder is sized by Size and Diameter instead of length, width and
                // height, and it has no X dimension toggle.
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

                // An upright cylinder is sized by Height and Diameter and can be rotated and
                // angled, but it has no Tilt editor.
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
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);

                    m_ObjectColor.gameObject.SetActive(true);
                    m_ObjectTransparent.gameObject.SetActive(true);
                    break;

                // A sphere offers only Diameter as a size and no angle editors.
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

                // A building offers Tilt but not Angle.
                case PossibleShapes.ConstrBuilding:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);
                    CustomizationsContainer.SetActive(true);

                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectTilt.gameObject.SetActive(true);

                    m_ObjectColor.gameObject.SetActive(true);
                    m_ObjectTransparent.gameObject.SetActive(true);
                    break;

                // A beam offers Angle but not Tilt.
                case PossibleShapes.Beam:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);
                    CustomizationsContainer.SetActive(true);

                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    m_ObjectColor.gameObject.SetActive(true);
                    m_ObjectTransparent.gameObject.SetActive(true);
                    break;


                // A lattice section has no transparency toggle.
                case PossibleShapes.LatticeSection:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);
                    CustomizationsContainer.SetActive(true);

                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    m_ObjectColor.gameObject.SetActive(true);
                    break;


                // A tilt-up panel additionally shows the window opening editors.
                case PossibleShapes.TiltUpPanel:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);
                    CustomizationsContainer.SetActive(true);


                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    m_ObjectColor.gameObject.SetActive(true);



                    TiltUpPanelContainer.SetActive(true);

                    break;

                // Ground shows Center Y and Bottom together and does not show Center Z. It has no
                // Height, Angle or Tilt editor.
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
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    m_ObjectColor.gameObject.SetActive(true);
                    m_ObjectTransparent.gameObject.SetActive(true);
                    break;


                // A custom object gets position, size and angle editors but no colour or
                // transparency editors.
                case PossibleShapes.Custom:
                    PositionContainer.SetActive(true);
                    DimensionsContainer.SetActive(true);

                    m_ShowX.gameObject.SetActive(true);
                    m_ShowY.gameObject.SetActive(true);
                    m_ShowZ.gameObject.SetActive(true);

                    m_ObjectCenterX.gameObject.SetActive(true);
                    m_ObjectCenterY.gameObject.SetActive(SelectedObjTilt != 0);
                    m_ObjectCenterZ.gameObject.SetActive(true);

                    m_ObjectBottom.gameObject.SetActive(SelectedObjTilt == 0);

                    m_ObjectLength.gameObject.SetActive(true);
                    m_ObjectWidth.gameObject.SetActive(true);
                    m_ObjectHeight.gameObject.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }

            //These are always inactive
            BHPropertyUtil.EnableField(m_ObjectCenterX.transform, false);
            BHPropertyUtil.EnableField(m_ObjectCenterZ.transform, false);
        }
        /// <summary>
        /// Sets the active state of every section container and of most editors in one pass. The
        /// name, shape and centre-of-gravity editors are not in this list, so UpdateActiveEditors
        /// switches the name and shape editors on separately.
        /// </summary>
        private void SetAllEditorsActive(bool bActive)
        {
            TitleHeader.SetActive(bActive);
            DescriptionContainer.SetActive(bActive);
            LoadTypesContainer.SetActive(bActive);
            PositionContainer.SetActive(bActive);
            DimensionsContainer.SetActive(bActive);
            CustomizationsContainer.SetActive(bActive);
            COGContainer.SetActive(bActive);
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
            m_ObjectTilt.gameObject.SetActive(bActive);
            m_Weight.gameObject.SetActive(bActive);
            m_ObjectColor.gameObject.SetActive(bActive);
            m_ObjectTransparent.gameObject.SetActive(bActive);
            TiltUpPanelContainer.SetActive(bActive);
        }

        /// <summary>
        /// Reads the load through a new ObjectInfo and stores each value through the rounding
        /// setters. Lengths, positions and the centre of gravity pass through ConvertMetrics(true),
        /// weight through ConvertWeight(true), and angles are copied as they are. With
        /// bTransformOnly set, the name, shape, colour, transparency and dimension toggles are left
        /// alone, because their setters rename or recolour the object.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            // The base refresh runs first, but nothing here runs before a load has been shown.
            if (ObjectDataDisplay == null)
            {
                return;
            }

            BHPropertyUtil.UpdateLabels();

            ObjectInfo info = new ObjectInfo();
            info.Init(SelectedObj);

            // The setter writes the player preference, so this also stores the load's flag.
            MoveRiggingWithLoad = LoadLogic.MoveRiggingWithLoad;

            ObjectCenterX = info.ObjectCenterX.ConvertMetrics(true);
            ObjectCenterY = info.ObjectCenterY.ConvertMetrics(true);
            ObjectCenterZ = info.ObjectCenterZ.ConvertMetrics(true);

            ObjectLength = info.ObjectLength.ConvertMetrics(true);
            ObjectHeight = info.ObjectHeight.ConvertMetrics(true);
            ObjectWidth = info.ObjectWidth.ConvertMetrics(true);
            ObjectDepth = info.ObjectDepth.ConvertMetrics(true);
            ObjectHeight = info.ObjectHeight.ConvertMetrics(true);
            ObjectSize = info.ObjectSize.ConvertMetrics(true);
            ObjectDiameter = info.ObjectDiameter.ConvertMetrics(true)
                ;
            ObjectBottom = info.ObjectBottom.ConvertMetrics(true);

            // Angles are stored unconverted in degrees. SetObjectRotation, SetObjectAngle and
            // SetObjectTilt write them back as Euler x = tilt, y = rotation, z = angle.
            ObjectRotation = info.ObjectRotation;
            ObjectAngle = info.ObjectAngle;
            ObjectTilt = info.ObjectTilt;

            Weight = info.Weight.ConvertWeight(true);

            if (!bTransformOnly)
            {
                DisplayName = info.DisplayName;
                ObjectShape = LoadLogic.MyShape;
                ObjectColor = info.ObjectColor;
                ObjectTransparent = info.ObjectTransparent;

                ShowX = info.ShowX;
                ShowY = info.ShowY;
                ShowZ = info.ShowZ;

            }
            // The centre-of-gravity fields are refreshed even for transform-only updates, because
            // moving the load changes what they show.
            CogCenterX = LoadLogic.COGX.ConvertMetrics(true);
            CogCenterY = LoadLogic.COGY.ConvertMetrics(true);
            CogCenterZ = LoadLogic.COGZ.ConvertMetrics(true);
            cogIsVisible = COG.GetComponent<MeshRenderer>().enabled;
        }

        /// <summary>
        /// After any end edit, only the transform values are refreshed. A tilt-up panel is also
        /// rebuilt from the current length, height and width, because its mesh is generated rather
        /// than scaled.
        /// </summary>
        public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            UpdateEditorValues(true);
            if (LoadLogic.MyShape == PossibleShapes.TiltUpPanel) { EditPanelSize(); }
        }

        /// <summary>
        /// Connects each editor's end-edit event to the method that writes its value back to the
        /// load. The last argument is true for the position, size, angle and centre-of-gravity
        /// fields and false for the name, weight, window fields and toggles.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToIF(m_DisplayName.transform, () => SetDisplayName(), false);

            // All three centre fields share one handler, which writes the whole position at once.
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterX.transform, () => SetPosition(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterY.transform, () => SetPosition(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterZ.transform, () => SetPosition(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectBottom.transform, () => SetObjectBottom(), true);

            // Length, width and height share SetLHW, which chooses how to apply them by shape.
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectLength.transform, () => SetLHW(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectWidth.transform, () => SetLHW(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectHeight.transform, () => SetLHW(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDepth.transform, () => SetObjectDepth(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectSize.transform, () => SetObjectSize(), true);

            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDiameter.transform, () => SetObjectDiameter(), true);

            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectRotation.transform, () => SetObjectRotation(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectAngle.transform, () => SetObjectAngle(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectTilt.transform, () => SetObjectTilt(), true);


            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, () => SetWeight(), false);

            BHPropertyUtil.OnEndEditListenerToIF(m_windowHeight.transform, () => SetWindowWidthHeight(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowWidth.transform, () => SetWindowWidthHeight(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningX.transform, () => SetWindowPosition(), false);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningY.transform, () => SetWindowPosition(), false);

            // The dimension toggles redraw the dimension lines rather than change the object.
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowX.transform, () => SetDimensions(), false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowY.transform, () => SetDimensions(), false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowZ.transform, () => SetDimensions(), false);

            BHPropertyUtil.OnEndEditListenerToToggle(m_ObjectTransparent.transform, () => SetObjectTransparent(), false);

            // Each centre-of-gravity field moves the load through UpdateCOG.
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterX.transform, () => UpdateCOG(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterY.transform, () => UpdateCOG(), true);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterZ.transform, () => UpdateCOG(), true);

        }


        /// <summary>
        /// Writes the edited centre back as the world position. Z is negated back, so a shown Z of
        /// 3 becomes a world z of -3 before unit conversion.
        /// </summary>
        private void SetPosition()
        {
            // The move is placed between SetupMoveRiggingWithLoad and ReturnRiggingToParents. A
            // new move here must keep that pair in the same order.
            LoadLogic.SetupMoveRiggingWithLoad();
            SelectedObj.transform.position = new Vector3(ObjectCenterX, ObjectCenterY, -ObjectCenterZ).ConvertIfFeet();
            LoadLogic.ReturnRiggingToParents();
        }

        /// <summary>
        /// Moves the load so that its lowest point sits at the entered Bottom, by placing the
        /// centre half an extent above it. A Bottom of 2 with a Height of 4 puts Center Y at 4.
        /// </summary>
        public void SetObjectBottom()
        {
            LoadLogic.SetupMoveRiggingWithLoad();

            switch (LoadLogic.MyShape)
            {

                case PossibleShapes.Cylinder:
                    ObjectCenterY = ObjectBottom + (ObjectHeight / 2);
                    break;
                case PossibleShapes.ZCylinder:
                    // ChangeLoad turns a Z-cylinder 90 degrees about x, so its vertical extent is
                    // its diameter, not its height.
                    ObjectCenterY = ObjectBottom + (ObjectDiameter / 2);
                    break;
                default:
                    ObjectCenterY = ObjectBottom + (ObjectHeight / 2);
                    break;
            }
            // Uses the same negated-Z write and rigging bracket as SetPosition.
            SelectedObj.transform.position = new Vector3(ObjectCenterX, ObjectCenterY, -ObjectCenterZ).ConvertIfFeet();
            LoadLogic.ReturnRiggingToParents();
        }

        /// <summary>
        /// Copies the three toggles into the display's dimension container, then redraws the
        /// dimension lines for the scale handle and updates the container for the current object.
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
        /// Applies the currently stored size after outside code changes it. Cylinders go through
        /// SetObjectSize, spheres through SetObjectDiameter and most other shapes through SetLHW.
        /// Ground, Complex and any unlisted shape are left unchanged.
        /// </summary>
        public void RemoteUpdateSize()
        {
            switch (LoadLogic.MyShape)
            {
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                    SetLHW();
                    break;

                case PossibleShapes.Beam:
                    SetLHW();
                    break;

                case PossibleShapes.LatticeSection:
                    SetLHW();
                    break;

                case PossibleShapes.TiltUpPanel:
                    SetLHW();
                    break;


                case PossibleShapes.ZCylinder:
                    SetLHW();
                    break;

                case PossibleShapes.Cylinder:
                    SetObjectSize();
                    break;

                case PossibleShapes.Sphere:
                    SetObjectDiameter();
                    break;

                case PossibleShapes.Custom:
                    SetLHW();
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Applies Length, Height and Width by shape. Shapes built from a fixed default mesh divide
        /// the entered size by that default to get a scale. The tilt-up panel is rebuilt at full
        /// size instead. Only the beam, lattice and panel cases redraw the dimension lines here.
        /// </summary>
        public void SetLHW()
        {
            switch (LoadLogic.MyShape)
            {
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                    // A box or building mesh is unit-sized, so its scale equals its size. Length
                    // is on x, height on y and width on z.
                    SelectedObj.transform.localScale = new Vector3(ObjectLength, ObjectHeight, ObjectWidth).ConvertIfFeet();
                    break;
                case PossibleShapes.Beam:
                    Vector3 rawBeamScale = new Vector3(ObjectLength, ObjectHeight, ObjectWidth).ConvertIfFeet();


                    // Scale is size over the default size on each axis, so a 3.658 x 0.457 x 0.305
                    // beam gets scale (1, 1, 1).
                    Vector3 beamscale = new Vector3(rawBeamScale.x / beamDefaultSize.x, rawBeamScale.y / beamDefaultSize.y, rawBeamScale.z / beamDefaultSize.z);
                    SelectedObj.transform.localScale = beamscale;
                    SetDimensions();
                    break;


                case PossibleShapes.LatticeSection:
                    Vector3 rawLatticeScale = new Vector3(ObjectLength, ObjectHeight, ObjectWidth).ConvertIfFeet();

                    Vector3 latticeScale = new Vector3(rawLatticeScale.x / latticeDefaultSize.x, rawLatticeScale.y / latticeDefaultSize.y, rawLatticeScale.z / latticeDefaultSize.z);
                    SelectedObj.transform.localScale = latticeScale;
                    SetDimensions();

                    break;


                // The panel mesh is generated by its component, so it is resized by rebuilding
                // rather than by scaling.
                case PossibleShapes.TiltUpPanel:
                    EditPanelSize();
                    SetDimensions();
                    break;

                case PossibleShapes.Custom:
                    Vector3 rawCustomScale = new Vector3(ObjectLength, ObjectHeight, ObjectWidth).ConvertIfFeet();
                    // A custom model's native size comes from LoadLogic, and each axis of the
                    // entered size is divided by it.
                    Vector3 customDefaultSize = LoadLogic.CustomObjectDefaultScale;
                    Vector3 customScale = new Vector3(rawCustomScale.x / customDefaultSize.x, rawCustomScale.y / customDefaultSize.y, rawCustomScale.z / customDefaultSize.z);
                    SelectedObj.transform.localScale = customScale;
                    break;

                // The cylinder mesh comes from Unity's built-in cylinder, which is two units tall
                // and one unit across. The height is therefore halved: a height of 3 gives a y
                // scale of 1.5.
                case PossibleShapes.Cylinder:
                    SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectHeight * 0.5f, ObjectDiameter).ConvertIfFeet();
                    break;



                // Uses the same halved-height formula as the upright cylinder. The 90 degree x
                // rotation makes the mesh's y axis lie horizontally.
                case PossibleShapes.ZCylinder:
                    SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectHeight * 0.5f, ObjectDiameter).ConvertIfFeet();
                    break;

                default:
                    break;

            }


        }

        /// <summary>
        /// Works like SetLHW but takes its y size from Depth instead of Height, then refreshes the
        /// transform values so the fields show what was applied.
        /// </summary>
        public void SetObjectDepth()
        {

            switch (LoadLogic.MyShape)
            {
                case PossibleShapes.Box:
                    // Box meshes are unit-sized, so the entered size is the scale.
                    SelectedObj.transform.localScale = new Vector3(ObjectLength, ObjectDepth, ObjectWidth).ConvertIfFeet();
                    break;
                case PossibleShapes.Beam:
                    Vector3 rawBeamScale = new Vector3(ObjectLength, ObjectDepth, ObjectWidth).ConvertIfFeet();


                    Vector3 beamscale = new Vector3(rawBeamScale.x / beamDefaultSize.x, rawBeamScale.y / beamDefaultSize.y, rawBeamScale.z / beamDefaultSize.z);
                    SelectedObj.transform.localScale = beamscale;
                    SetDimensions();
                    break;

                case PossibleShapes.LatticeSection:
                    Vector3 rawLatticeScale = new Vector3(ObjectLength, ObjectDepth, ObjectWidth).ConvertIfFeet();
                    Vector3 latticeScale = new Vector3(rawLatticeScale.x / latticeDefaultSize.x, rawLatticeScale.y / latticeDefaultSize.y, rawLatticeScale.z / latticeDefaultSize.z);
                    SelectedObj.transform.localScale = latticeScale;
                    SetDimensions();
                    break;

                case PossibleShapes.TiltUpPanel:
                    Vector3 rawPanelScale = new Vector3(ObjectLength, ObjectDepth, ObjectWidth).ConvertIfFeet();
                    Vector3 panelscale = new Vector3(rawPanelScale.x / panelDefaultSize.x, rawPanelScale.y / panelDefaultSize.y, rawPanelScale.z / panelDefaultSize.z);
                    SelectedObj.transform.localScale = panelscale;
                    SetDimensions();
                    break;

                // The divisors come from the server object list entry whose filename matches this
                // display's file name. The entry's default length, depth and width map to x, y and
                // z.
                case PossibleShapes.Custom:
                    AddObjectsDTOModel curDTO = IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects.Find(x => x.filename == ObjectDataDisplay.fileName);
                    Vector3 rawCustomScale = new Vector3(ObjectLength, ObjectDepth, ObjectWidth).ConvertIfFeet();
                    SelectedObj.transform.localScale = new Vector3(rawCustomScale.x / curDTO.defaultL, rawCustomScale.y / curDTO.defaultD, rawCustomScale.z / curDTO.defaultW);
                    break;
            }
            // The refresh reads the new scale back, so the fields show the rounded values that
            // were applied.
            UpdateEditorValues(true);
        }

        /// <summary>
        /// Sets the vertical scale from Size and the horizontal scale from Diameter.
        /// </summary>
        public void SetObjectSize()
        {
            PossibleShapes shape = LoadLogic.MyShape;

            // Cylinder shapes halve the value because the built-in cylinder mesh is two units
            // tall. Other shapes use Size directly as the y scale.
            if (shape == PossibleShapes.Cylinder || shape == PossibleShapes.ZCylinder)
            {
                SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectSize * 0.5f, ObjectDiameter).ConvertIfFeet();
            }
            else
            {
                SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectSize, ObjectDiameter).ConvertIfFeet();
            }

            UpdateEditorValues(true);
        }

        /// <summary>
        /// Rescales by shape from Diameter. Width is first set to half the diameter. Shapes not
        /// listed keep their scale, but their values are still refreshed.
        /// </summary>
        public void SetObjectDiameter()
        {
            ObjectWidth = ObjectDiameter * 0.5f;
            switch (LoadLogic.MyShape)
            {
                case PossibleShapes.Cylinder:
                    SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectHeight * 0.5f, ObjectDiameter).ConvertIfFeet();
                    break;
                case PossibleShapes.ZCylinder:
                    SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectSize * 0.5f, ObjectDiameter).ConvertIfFeet();
                    break;
                // The built-in sphere is one unit across, so the diameter is used directly as a
                // uniform scale.
                case PossibleShapes.Sphere:
                    SelectedObj.transform.localScale = new Vector3(ObjectDiameter, ObjectDiameter, ObjectDiameter).ConvertIfFeet();
                    break;

            }

            UpdateEditorValues(true);
        }

        /// <summary>
        /// Applies all three stored angles together. It then calls UpdatePanel, because the new
        /// angles can change whether Center Y or Bottom is shown, and finally refreshes the
        /// transform values.
        /// </summary>
        public void SetObjectRotation()
        {
            SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
            SetDimensions();

            UpdatePanel(ObjectDataDisplay);

            UpdateEditorValues(true);
        }

        /// <summary>
        /// Works the same way as SetObjectRotation. Angle is the z Euler angle, which also counts
        /// toward the tilt that UpdateActiveEditors tests.
        /// </summary>
        public void SetObjectAngle()
        {
            SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
            SetDimensions();

            UpdatePanel(ObjectDataDisplay);
            UpdateEditorValues(true);

        }

        /// <summary>
        /// Normalises and limits the tilt before applying all three angles, then rebuilds the panel
        /// and values as the rotation and angle handlers do.
        /// </summary>
        public void SetObjectTilt()
        {
            ObjectTilt = ObjectTilt.GetTrueAngle();

            // Tilt is kept outside the open range 90 to 270. A value in that range is replaced by
            // the nearer end. For example, 100 becomes 90 and 200 becomes 270. GetTrueAngle runs
            // first, so the test sees the normalised angle.
            if (ObjectTilt > 90 && ObjectTilt < 270)
            {
                if (Mathf.Abs(ObjectTilt - 90) < Mathf.Abs(ObjectTilt - 270))
                {
                    ObjectTilt = 90;
                }
                else
                {
                    ObjectTilt = 270;
                }
            }

            // The limited tilt is written back to the property first, so the field shows the angle
            // that was applied.
            SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
            SetDimensions();

            UpdatePanel(ObjectDataDisplay);

            UpdateEditorValues(true);
        }

        /// <summary>
        /// Applies the stored angles without redrawing dimensions or refreshing the panel.
        /// </summary>
        public void RemoteUpdateDegrees()
        {
            SelectedObj.transform.localEulerAngles = new Vector3(ObjectTilt, ObjectRotation, ObjectAngle);
        }

        /// <summary>
        /// Stores the shown weight on LoadLogic after converting it back with ConvertIfLbs.
        /// </summary>
        public void SetWeight()
        {
            LoadLogic.Weight = Weight.ConvertIfLbs();
        }

        /// <summary>
        /// Does nothing if the load has no MeshRenderer on its own GameObject. Reading material
        /// gives the renderer its own instance, so other objects that share the asset keep their
        /// colour.
        /// </summary>
        public void SetObjectColor()
        {
            if (SelectedObj.GetComponent<MeshRenderer>())
            {
                SelectedObj.GetComponent<MeshRenderer>().material.color = ObjectColor;
            }
        }

        /// <summary>
        /// Switches the blend mode and then sets the colour from ObjectColor. Transparent mode uses
        /// alpha 0.9 and opaque mode uses alpha 1, so any alpha in ObjectColor is replaced. The
        /// load must have a MeshRenderer.
        /// </summary>
        public void SetObjectTransparent()
        {
            Material mat = SelectedObj.GetComponent<MeshRenderer>().material;
            if (ObjectTransparent)
            {
                mat.ChangeRenderMode(StandardShaderUtils.BlendMode.Transparent);
                mat.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, 0.9f);
            }
            else
            {
                mat.ChangeRenderMode(StandardShaderUtils.BlendMode.Opaque);
                mat.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, 1);
            }
        }

        /// <summary>
        /// Turns the load into another shape. It detaches the snap targets, prepares components
        /// when leaving Custom or a tilt-up panel, swaps the load script, builds the new mesh and
        /// then finishes through FinishChangeLoad. Custom returns early: the picker overlay
        /// finishes that change, and MyShape stays unchanged here.
        /// </summary>
        private void ChangeLoad(PossibleShapes newMode)
        {
            // Taken before any mesh or child is destroyed, so the targets are kept and can be
            // parented back afterwards.
            loadSnapTargets = SelectedObj.transform.GetComponentsInChildren<RiggingSnapTarget>().ToList();
            for (int i = 0; i < loadSnapTargets.Count; i++)
            {
                loadSnapTargets[i].transform.SetParent(null);
            }

            GameObject dummyObj = null;
            // Check if needs mesh or collider
            if (LoadLogic.MyShape == PossibleShapes.Custom && newMode != PossibleShapes.Custom)
            {
                // A custom load may lack its own mesh components. They are added so the primitive
                // and merge steps have a filter, collider and renderer to write into.
                if (SelectedObj.GetComponent<MeshFilter>() == null)
                {
                    SelectedObj.AddComponent<MeshFilter>();
                }
                else SelectedObj.GetComponent<MeshFilter>();
                if (SelectedObj.GetComponent<MeshCollider>() == null)
                {
                    SelectedObj.AddComponent<MeshCollider>();
                }
                else SelectedObj.GetComponent<MeshCollider>();
                (SelectedObj.GetComponent<MeshRenderer>() == null ? SelectedObj.AddComponent<MeshRenderer>() : SelectedObj.GetComponent<MeshRenderer>()).materials = new Material[] { loadMat };
                // The snap targets were unparented above, so they are no longer children when the
                // custom model's children are destroyed.
                Utilities.DestroyChildren(SelectedObj);

            }

            // The panel component is removed so that it no longer generates geometry on the new
            // shape.
            if (LoadLogic.MyShape == PossibleShapes.TiltUpPanel)
            {
                CrppObj_TiltUpPanel tilt = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();
                if (tilt != null)
                {
                    Destroy(tilt);
                }
            }

            // MyShape still holds the old shape here, so the factory receives both the old and the
            // new shape.
            IXTELIXSingleton<RiggingComponentFactory>.Instance.SwapLoadScriptType(LoadLogic.MyShape, newMode, SelectedObj);

            // The built-in shapes copy mesh and collider data from a temporary primitive. Beams,
            // lattices and panels generate their meshes. Buildings, Ground and Complex fall to the
            // default and keep their current mesh.
            switch (newMode)
            {
                case PossibleShapes.Box:
                    dummyObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    SelectedObj.transform.localEulerAngles = Vector3.zero;
                    // Each primitive shape starts with zeroed rotation, apart from the Z-cylinder,
                    // and a uniform scale of 1.524.
                    SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
                    Utilities.ApplyMeshDataAndCollider(SelectedObj, dummyObj, false);
                    break;
                case PossibleShapes.ZCylinder:
                    dummyObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    // A 90 degree turn about x lays the cylinder's axis along z.
                    SelectedObj.transform.localEulerAngles = new Vector3(90, 0, 0);
                    SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
                    Utilities.ApplyMeshDataAndCollider(SelectedObj, dummyObj, false);
                    break;
                case PossibleShapes.Cylinder:
                    dummyObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    SelectedObj.transform.localEulerAngles = Vector3.zero;
                    SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
                    Utilities.ApplyMeshDataAndCollider(SelectedObj, dummyObj, false);
                    break;
                case PossibleShapes.Sphere:
                    dummyObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    SelectedObj.transform.localEulerAngles = Vector3.zero;
                    SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
                    Utilities.ApplyMeshDataAndCollider(SelectedObj, dummyObj, false);
                    break;

                case PossibleShapes.Beam:
                    CreateBeam();
                    break;

                case PossibleShapes.LatticeSection:
                    CreateLattice();
                    break;

                case PossibleShapes.TiltUpPanel:
                    CreatePanel();
                    break;

                case PossibleShapes.Custom:
                    // The overlay is opened only when dontFinishLoad is false, so a panel opened
                    // through Init(GameObject) does not open it.
                    if (!dontFinishLoad)
                    {
                        overlayPanel = Instantiate(Resources.Load("SelectDTOPanel") as GameObject, IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.OverlayContentPanel);
                        GlobalSettings.SetOverlayContentActive(true);
                    }
                    return;

                default:
                    break;
            }

            // This must be set before FinishChangeLoad, whose UpdatePanel call compares MyShape
            // with the pending TransitionMode.
            LoadLogic.MyShape = newMode;
            // Removes the temporary primitive once its mesh has been copied. For shapes that did
            // not create one, the value is null.
            Utilities.DestroyObject(dummyObj);

            FinishChangeLoad();

        }

        /// <summary>
        /// Refreshes the panel for the new shape, redraws the dimensions, parents the kept snap
        /// targets back under the load and then has LoadLogic create its snap points.
        /// </summary>
        private void FinishChangeLoad()
        {
            UpdatePanel(ObjectDataDisplay);
            SetDimensions();
            for (int i = 0; i < loadSnapTargets.Count; i++)
            {
                loadSnapTargets[i].transform.SetParent(SelectedObj.transform);
            }

            LoadLogic.CreateSnapPoints();
        }

        /// <summary>
        /// Scale and rotation are reset first so that the merged panel mesh carries the panel's
        /// full size. An existing panel component is reused. It stays on the load because the
        /// opening and resize methods need it later.
        /// </summary>
        private void CreatePanel()
        {
            SelectedObj.transform.localScale = Vector3.one;
            SelectedObj.transform.localEulerAngles = Vector3.zero;

            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            if (tiltUpObj == null)
            {
                tiltUpObj = SelectedObj.AddComponent<CrppObj_TiltUpPanel>();
            }

            tiltUpObj.Parent = Jobsite.Instance.transform;
            tiltUpObj.Exists = true;

            // The default size is passed through ToFeet, unlike the beam, which receives its
            // default size unconverted.
            tiltUpObj.UpdateSize(panelDefaultSize.ToFeet());

            // The generated panel parts are combined into the load's own mesh and collider, and
            // the part objects are destroyed.
            MergeChilds(tiltUpObj.tiltUpObjs);
        }
        /// <summary>
        /// The beam component is used only to generate parts at beamDefaultSize. After they are
        /// merged it is removed, so later resizing is done by scale against that default.
        /// </summary>
        private void CreateBeam()
        {
            SelectedObj.transform.localScale = Vector3.one;
            SelectedObj.transform.localEulerAngles = Vector3.zero;

            CrppObj_Beam oBeam = SelectedObj.AddComponent<CrppObj_Beam>();
            oBeam.Parent = Jobsite.Instance.transform;
            oBeam.Exists = true;

            oBeam.UpdateSize(beamDefaultSize);

            MergeChilds(oBeam.GetSections());
            Destroy(oBeam);
        }
        /// <summary>
        /// Builds the lattice at latticeDefaultSize and then scales it to latticeStartSize: 4.572 /
        /// 15 = 0.3048 on x, and 1.524 / 5 = 0.3048 on y and z.
        /// </summary>
        private void CreateLattice()
        {
            SelectedObj.transform.localScale = Vector3.one;
            SelectedObj.transform.localEulerAngles = Vector3.zero;

            CrppObj_LatticeSection latticeObj = SelectedObj.AddComponent<CrppObj_LatticeSection>();
            latticeObj.XisCenter = true;
            latticeObj.Exists = true;
            // UpdateSize takes width from the default's z axis and depth from its y axis, and
            // reuses the same values for the last two arguments.
            float l, w, d, rwidth, rdepth;
            l = latticeDefaultSize.x;
            w = latticeDefaultSize.z;
            d = latticeDefaultSize.y;
            rwidth = latticeDefaultSize.z;
            rdepth = latticeDefaultSize.y;

            latticeObj.UpdateSize(l, w, d, rwidth, rdepth);
            MergeChilds(latticeObj.GetSections());

            Vector3 rawScale = latticeStartSize;
            Vector3 scale = new Vector3(rawScale.x / latticeDefaultSize.x, rawScale.y / latticeDefaultSize.y, rawScale.z / latticeDefaultSize.z);
            SelectedObj.transform.localScale = scale;

        }

        /// <summary>
        /// Each ChangeInto method passes one fixed shape to ChangeLoad.
        /// </summary>
        private void ChangeInto3DObject()
        {
            ChangeLoad(PossibleShapes.Custom);
        }
        private void ChangeIntoBox()
        {
            ChangeLoad(PossibleShapes.Box);
        }

        private void ChangeIntoZCylinder()
        {
            ChangeLoad(PossibleShapes.ZCylinder);
        }

        private void ChangeIntoCylinder()
        {
            ChangeLoad(PossibleShapes.Cylinder);
        }

        private void ChangeIntoSphere()
        {
            ChangeLoad(PossibleShapes.Sphere);
        }

        private void ChangeIntoBuilding()
        {
            ChangeLoad(PossibleShapes.ConstrBuilding);
        }

        private void ChangeIntoBeam()
        {
            ChangeLoad(PossibleShapes.Beam);
        }
        private void ChangeIntoLattice()
        {
            ChangeLoad(PossibleShapes.LatticeSection);
        }

        private void ChangeIntoPanel()
        {
            ChangeLoad(PossibleShapes.TiltUpPanel);
        }

        /// <summary>
        /// Stores the edited centre of gravity on LoadLogic and moves the load horizontally so the
        /// centre of gravity plus the existing hook offset lines up as the code sets it. The load's
        /// height is kept. With COGX 1 and XOffset 0.5, the load's x becomes -1.5.
        /// </summary>
        private void UpdateCOG()
        {
            // The offsets are read before any change so the move uses the hook offset from before
            // the edit.
            Vector3 existingHookOffset = new Vector3(LoadLogic.XOffset, LoadLogic.YOffset, LoadLogic.ZOffset);
            Vector3 editedCOG = new Vector3(CogCenterX, CogCenterY, CogCenterZ).ConvertIfFeet();

            LoadLogic.COGX = editedCOG.x;
            LoadLogic.COGY = editedCOG.y;
            LoadLogic.COGZ = editedCOG.z;

            LoadLogic.SetupMoveRiggingWithLoad();
            // x is negated and z is not. The move is placed between the same rigging setup and
            // return calls that SetPosition uses.
            LoadLogic.transform.position = new Vector3(-(editedCOG.x + existingHookOffset.x), LoadLogic.transform.position.y, editedCOG.z + existingHookOffset.z);

            LoadLogic.ReturnRiggingToParents();
            // After the move, the marker's y is set to the load's y plus COGY, and its x and z are
            // left as they were.
            LoadLogic.MyCenterOfGravity.transform.position = LoadLogic.MyCenterOfGravity.transform.position.Y(LoadLogic.transform.position.y + LoadLogic.COGY);
        }
        /// <summary>
        /// Copies the name, which the editor binding has already stored and applied to the object,
        /// into LoadLogic. It then refreshes the hook options and any rigging dropdown so they list
        /// the new name.
        /// </summary>
        private void SetDisplayName()
        {
            LoadLogic.MyDisplayName = displayName;

            // The hook options are refreshed straight away. The dropdown updates go through the
            // FunctionDelayer with a delay of 0.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();
            RiggingObjectsDropdownMenu dropdown = FindObjectOfType<RiggingObjectsDropdownMenu>();

            if (dropdown != null)
            {
                // Options are scheduled before the selection update, so the selection runs against
                // the refreshed list.
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    dropdown.RefreshOptions(true);

                }, 0);

                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    dropdown.UpdateSelection(LoadLogic, false);

                }, 0);
            }
        }

        /// <summary>
        /// Combines the mesh filters of the given part objects into one mesh, assigns it to the
        /// load's MeshFilter and MeshCollider, and destroys the parts. An empty list changes
        /// nothing. The load must already have both components.
        /// </summary>
        public void MergeChilds(List<GameObject> children)
        {
            // Returns before any part is destroyed or any mesh is assigned.
            if (children.Count == 0)
            {
                return;
            }
            // Merge the structure.

            List<MeshFilter> childFilters = new List<MeshFilter>();

            // Parts without a MeshFilter are skipped and are not destroyed below.
            for(int i = 0; i < children.Count; i++)
            {
                MeshFilter child = children[i].GetComponent<MeshFilter>();

                if(child != null)
                {
                    childFilters.Add(child);
                }
            }

            MeshFilter[] meshFilters = childFilters.ToArray();
            // Parts are put in one group under the first part's colour, and the group is combined
            // into one temporary object.
            Dictionary<Color, MergeInfos> filters = SortMeshFilters(meshFilters);
            // Numbers the temporary objects from 1. The name uses this panel's own GameObject
            // name, not the load's.
            int materialIndex = 1;
            GameObject source = null;
            foreach (var material in filters.Keys)
            {
                var mFilter = filters[material];
                // There is one group, so source holds the whole merge applied below.
                source = MergeParts(material, mFilter);
                // The temporary object exists only until its mesh has been taken below.
                source.name = gameObject.name + "_mesh" + materialIndex;
                source.transform.SetParent(Jobsite.Instance.transform);
                ++materialIndex;
            }

            // Delete all parts
            for (int index = 0; index < meshFilters.Length; index++)
            {
                // Only objects that contributed a mesh filter are destroyed.
                GameObject.Destroy(meshFilters[index].gameObject);
            }

            // The combined mesh becomes both the visible mesh and the collision mesh of the load.
            source.transform.localPosition = Vector3.zero;
            SelectedObj.GetComponent<MeshFilter>().mesh = source.GetComponent<MeshFilter>().mesh;
            SelectedObj.GetComponent<MeshCollider>().sharedMesh = source.GetComponent<MeshFilter>().mesh;

            // The temporary object is removed, and the mesh remains referenced by the load.
            Utilities.DestroyObject(source);
        }

        /// <summary>
        /// Groups the filters by colour and turns each one into a CombineInstance with its shared
        /// mesh and world matrix. The world matrix bakes each part's placement into the combined
        /// vertices.
        /// </summary>
        private Dictionary<Color, MergeInfos> SortMeshFilters(MeshFilter[] aFilters)
        {
            Dictionary<Color, MergeInfos> result = new Dictionary<Color, MergeInfos>();
            foreach (var filter in aFilters)
            {
                // Every part takes the first part's colour as its key, so all share one group: the
                // load holds one mesh.
                var color = aFilters[0].GetComponent<Renderer>().material.color;
                if(!result.ContainsKey(color))
                {
                    // The group's material is taken from the filter that creates the key, which is
                    // the first filter.
                    MergeInfos mergeInfos = new MergeInfos();
                    mergeInfos.material = filter.GetComponent<Renderer>().material;
                    result.Add(color, mergeInfos);
                }
                var info = new CombineInstance();
                info.mesh = filter.sharedMesh;
                // Because localToWorldMatrix is used, the vertices are placed where the parts were
                // in the world. The create methods therefore reset the load's scale and rotation
                // first.
                info.transform = filter.transform.localToWorldMatrix;
                filter.gameObject.SetActive(true);
                result[color].toCombine.Add(info);
            }
            return result;
        }

        /// <summary>
        /// Creates a temporary object whose renderer uses the group's material with the group
        /// colour and whose filter holds a new mesh combined from the group's instances.
        /// </summary>
        private GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
        {
            GameObject go = new GameObject();
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            renderer.material = aParts.material;
            renderer.material.color = aRenderedColor;
            MeshFilter filter = go.AddComponent<MeshFilter>();
            filter.mesh = new Mesh();
            // CombineMeshes merges into one submesh and applies the matrices by default. A new
            // Mesh uses 16-bit indices, so the combined parts must stay within 65535 vertices.
            filter.mesh.CombineMeshes(aParts.toCombine.ToArray());

            if(go != gameObject)
            {
                // Colliders are set up on the temporary object.
                Utilities.SetupColliders(go);
            }

            return go;
        }
        /// <summary>
        /// One merge group: the meshes to combine and the material to render them with.
        /// </summary>
        public class MergeInfos
        {
            public List<CombineInstance> toCombine;
            public Material material;
            public MergeInfos()
            {
                toCombine = new List<CombineInstance>();
            }
        }

        /// <summary>
        /// Re-merges the panel's generated parts into the load after its size or openings change. A
        /// missing panel component changes nothing. When asked, it also rebuilds the opening list.
        /// </summary>
        private void UpdateTiltPanel(CrppObj_TiltUpPanel tiltUpPanel, bool updateOptions = false)
        {
            if (tiltUpPanel == null) { return; }

            MergeChilds(tiltUpPanel.tiltUpObjs);

            if (updateOptions) { UpdateTiltPanelOptions(); }
        }
        /// <summary>
        /// Adds a cutout, rebuilds the mesh and list, then selects the last option. Setting the
        /// value fires the dropdown handler, which UpdateTiltPanelOptions has attached again.
        /// </summary>
        private void AddNewOpening()
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            tiltUpObj.AddNewCutout();
            UpdateTiltPanel(tiltUpObj, true);
            openingDropDown.value = openingDropDown.options.Count - 1;
        }
        /// <summary>
        /// Applies the shown width and height to the cutout at the dropdown's index after
        /// converting them with ConvertIfMetric, then rebuilds the merged mesh.
        /// </summary>
        private void SetWindowWidthHeight()
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            float newWidth, newHeight;
            newWidth = WindowWidth.ConvertIfMetric();
            newHeight = WindowHeight.ConvertIfMetric();
            // The dropdown value is used as the cutout index here.
            tiltUpObj.SetCutoutWH(openingDropDown.value, newWidth, newHeight);

            UpdateTiltPanel(tiltUpObj);
        }

        private void SetWindowPosition()
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            float newX, newY;
            newX = WindowOpeningX.ConvertIfMetric();
            newY = WindowOpeningY.ConvertIfMetric();
            tiltUpObj.SetCutoutPosition(openingDropDown.value, new Vector2(newX, newY));

            UpdateTiltPanel(tiltUpObj);
        }

        /// <summary>
        /// Deletes the cutout at the dropdown's index unless it is the only one, so at least one
        /// cutout always remains. The list is then rebuilt.
        /// </summary>
        private void RemoveSelectedOpening()
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            if (tiltUpObj.Cutout.Length == 1) { return; }
            tiltUpObj.DeleteCutout(openingDropDown.value);

            UpdateTiltPanel(tiltUpObj, true);
        }

        /// <summary>
        /// Rebuilds the opening dropdown from the panel's cutout names and fills the window fields
        /// for the chosen opening. Without a panel or without names, it empties the list, zeroes
        /// the fields and disables their inputs.
        /// </summary>
        private void UpdateTiltPanelOptions()
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            bool hasOpenings = false;

            if (tiltUpObj != null)
            {
                // The handler is removed while options and value are rewritten, so those changes
                // do not fire it, and it is added back below.
                openingDropDown.RemoveListener(dropdown => dropdown.onValueChanged, WindowOpeningDropDownSelection);

                List<string> windowNames = tiltUpObj.CutoutNames();

                List<TMP_Dropdown.OptionData> data = new List<TMP_Dropdown.OptionData>();


                if (windowNames.Count > 0)
                {
                    for (int i = 0; i < windowNames.Count; i++)
                    {
                        data.Add(new TMP_Dropdown.OptionData(windowNames[i]));
                    }

                    // The previous choice is kept when possible. With 3 names and a previous
                    // choice of 5, the value becomes 2.
                    int dropDownChoice = openingDropDown.value;
                    openingDropDown.options = data;
                    openingDropDown.value = dropDownChoice > data.Count ? data.Count - 1 : dropDownChoice;

                    // The value is read again after setting it, because the dropdown may adjust
                    // it, and the cutout read below must match it.
                    dropDownChoice = openingDropDown.value;
                    WindowWidth = tiltUpObj.Cutout[dropDownChoice].W.ConvertMetrics(true);
                    WindowHeight = tiltUpObj.Cutout[dropDownChoice].H.ConvertMetrics(true);
                    WindowOpeningX = tiltUpObj.Cutout[dropDownChoice].X.ConvertMetrics(true);
                    WindowOpeningY = tiltUpObj.Cutout[dropDownChoice].Y.ConvertMetrics(true);

                    hasOpenings = true;
                }
            }
            // Zeroed values are stored through the setters, so the fields show 0 instead of the
            // previous panel's openings.
            if (!hasOpenings)
            {
                openingDropDown.options = new List<TMP_Dropdown.OptionData>();
                openingDropDown.value = 0;
                WindowWidth = 0;
                WindowHeight = 0;
                WindowOpeningX = 0;
                WindowOpeningY = 0;
            }

            m_windowWidth.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowHeight.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowOpeningX.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowOpeningY.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;

            // Added back in every case, so the handler stays attached whether or not there are
            // openings.
            openingDropDown.AddListener(dropdown => dropdown.onValueChanged, WindowOpeningDropDownSelection);

            // Calls the handler directly to bring the fields in line with the current option,
            // because setting the value above did not fire it.
            if(hasOpenings)
            {
                WindowOpeningDropDownSelection(openingDropDown.value);
            }
        }

        /// <summary>
        /// Fills the window fields for a chosen option and enables them only if a matching cutout
        /// exists.
        /// </summary>
        private void WindowOpeningDropDownSelection(int index)
        {
            CrppObj_TiltUpPanel tiltUpObj = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();

            bool hasOpenings = false;

            if (tiltUpObj != null)
            {
                // Option index i shows Cutout[i + 1], so option 0 needs at least two cutouts and
                // shows the second one. Otherwise the four inputs are disabled.
                if (tiltUpObj.Cutout.Length > index + 1)
                {
                    WindowWidth = tiltUpObj.Cutout[index + 1].W.ConvertMetrics();
                    WindowHeight = tiltUpObj.Cutout[index + 1].H.ConvertMetrics();
                    WindowOpeningX = tiltUpObj.Cutout[index + 1].X.ConvertMetrics();
                    WindowOpeningY = tiltUpObj.Cutout[index + 1].Y.ConvertMetrics();

                    hasOpenings = true;
                }
            }
            m_windowWidth.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowHeight.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowOpeningX.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
            m_windowOpeningY.transform.GetComponentInChildren<TMP_InputField>().enabled = hasOpenings;
        }

        /// <summary>
        /// Rebuilds the tilt-up panel at the entered length, height and width instead of scaling
        /// it. The load's scale and rotation are set to identity first, so the generated parts
        /// carry the full size. The load must have a panel component.
        /// </summary>
        private void EditPanelSize()
        {
            SelectedObj.transform.localScale = Vector3.one;
            SelectedObj.transform.localEulerAngles = Vector3.zero;

            CrppObj_TiltUpPanel oTiltUp = SelectedObj.GetComponent<CrppObj_TiltUpPanel>() as CrppObj_TiltUpPanel;
            Vector3 scale = new Vector3(ObjectLength, ObjectHeight, ObjectWidth);
            // The entered values are converted with ConvertIfMetric, the same conversion the
            // window fields use before they reach the panel component.
            scale = scale.ConvertIfMetric();

            oTiltUp.UpdateSize(scale);

            UpdateTiltPanel(oTiltUp);
        }


        /// <summary>
        /// Destroys the load and reloads the active menu so that it no longer lists the removed
        /// load.
        /// </summary>
        private void Delete()
        {
            Utilities.DestroyObject(SelectedObj);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
        }
    }
}
