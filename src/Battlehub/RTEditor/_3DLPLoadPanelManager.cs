/*
 * Runs the load-properties panel for a selected load object. It binds each editor widget to a
 * property that is rounded when set, shows or hides those editors from flags carried by a
 * LoadMenuParameter, and copies edited values back into that same parameter before it is posted.
 * Data comes in through UpdateMenu, which fills the properties and flags from the parameter and
 * then calls UpdateActiveEditors. It goes out through SendServerUpdates, which the shape, opening
 * and dropdown actions call directly; most editor end-edit listeners call SendUpdatesAtEndOfFrame
 * instead. The parameter object is shared state: GetUpdatedParameter hands back the same reference
 * that UpdateMenuParameters writes into, and both Init overloads call CreateProperties,
 * SetupInputFieldListeners and ClearPanel in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NovaEditors;

using Battlehub.RTSaveLoad;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class _3DLPLoadPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Null until UpdateMenu assigns it. The shape, opening and dropdown handlers dereference
        /// it without a check, so they assume UpdateMenu has already run.
        /// </summary>
        private LoadMenuParameter loadMenuParameter = null;
        public LoadMenuParameter LoadMenuParameter
        {
            get { return loadMenuParameter; }
            set { loadMenuParameter = value; }
        }

        ObjectDataDisplay objectDataDisplay;
        /// <summary>
        /// Setting this caches the selected GameObject, its LoadLogic and that logic's
        /// MyCenterOfGravity in one step. The chain needs the display's object to carry a
        /// LoadLogic, which UpdatePanel checks before it assigns.
        /// </summary>
        ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            set
            {
                objectDataDisplay = value;
                SelectedObj = objectDataDisplay.gameObject;
                LoadLogic = SelectedObj.GetComponent<LoadLogic>();
                COG = LoadLogic.MyCenterOfGravity;
            }
        }

        private GameObject SelectedObj
        {
            get; set;
        }

        private LoadLogic LoadLogic { get; set; }
        private GameObject COG { get; set; }

        /// <summary>
        /// Filled from the parameter's txtColor in UpdateMenu. On the way out, txtColor is written
        /// from ObjectColor rather than from this value.
        /// </summary>
        public Color TxtColor { get; set; } = Color.white;
        public bool RotatesWithBoom { get; set; }
        public string Txt3DObject { get; set; } = "";


        [Header("Load Type Buttons")] [SerializeField]
        private GameObject _3DModelButtonObj;

        [SerializeField] private GameObject BoxButtonObj;
        [SerializeField] private GameObject ZCylinderButtonObj;
        [SerializeField] private GameObject CylinderButtonObj;
        [SerializeField] private GameObject SphereButtonObj;
        [SerializeField] private GameObject BuildingButtonObj;
        [SerializeField] private GameObject BeamButtonObj;
        [SerializeField] private GameObject LatticeButtonObj;
        [SerializeField] private GameObject TiltUpPanelButtonObj;

        /// <summary>
        /// Visibility flags copied from the parameter in UpdateMenu. UpdateActiveEditors reads the
        /// dimension, image, color and tilt-up flags to show or hide each matching editor.
        /// </summary>
        public bool Div3DObject
        {
            get; set;
        }

        public bool DivColor
        {
            get; set;
        }

        public bool DivImage
        {
            get; set;
        }

        public bool DivUploadImage
        {
            get; set;
        }

        public bool DivLength
        {
            get; set;
        }

        public bool DivWidth
        {
            get; set;
        }

        public bool DivDepth
        {
            get; set;
        }

        public bool DivHeight
        {
            get; set;
        }

        public bool DivSize
        {
            get; set;
        }

        public bool DivDiameter
        {
            get; set;
        }

        public bool DivRadius
        {
            get; set;
        }

        public bool DivGrpTiltUp
        {
            get; set;
        }

        /// <summary>
        /// Filled only when the tilt-up group flag is on, then applied as the interactable state of
        /// the matching opening inputs.
        /// </summary>
        public bool CutoutNameEnabled { get; set; }
        public bool CutoutXEnabled { get; set; }
        public bool CutoutYEnabled { get; set; }
        public bool CutoutHeightEnabled { get; set; }
        public bool CutoutWidthEnabled { get; set; }
        public string TxtCutoutName { get; set; } = "";
        /// <summary>
        /// Copy of the parameter's selected tilt-up index, taken in UpdateMenu. The dropdown
        /// handler writes the live selection straight into the parameter instead.
        /// </summary>
        public int listTiltUpSelectedIndex { get; set; }
        public bool ShowTiltUpList { get; set; }
        private float? m_hookToCOGHeight = null;

        private GameObject overlayPanel;
        /// <summary>
        /// Starts as NONE. Until UpdateMenu supplies a type, UpdateActiveEditors takes its default
        /// branch and shows only the group containers and the weight editor.
        /// </summary>
        private PossibleShapes loadType = PossibleShapes.NONE;
        public PossibleShapes LoadType
        {
            get { return loadType; }
            set { loadType = value; }
        }




        public Material loadMat;

        [SerializeField]
        private GameObject TitleHeader;

        [SerializeField]
        private GameObject riggingDesignerSection;

        [SerializeField]
        private GameObject backNextButtons;

        [Header("Description")]
        [SerializeField]
        private GameObject LoadPropertiesContainer;

        [SerializeField]
        private LbsTonsFloatEditor m_Weight;
        private float weight;
        public float Weight
        {
            get { return weight; }
            // Stores the value, then rounds it with the Round extension, passing 3 when IsMetric
            // is set and 2 otherwise. The unit setting is read at assignment time, so switching
            // units does not re-round a weight that is already stored.
            set
            {
                weight = value;
                if (ExtensionMethods.IsMetric)
                    weight = weight.Round(3);
                else
                    weight = weight.Round(2);
            }
        }

        [SerializeField]
        private ColorEditor m_ObjectColor;
        private string objectColor;
        /// <summary>
        /// Held as a "#RRGGBB" string. ToHtmlStringRGB drops alpha, so the getter returns whatever
        /// ColorFromHex builds from those six digits, and any alpha that was set is lost.
        /// </summary>
        public Color ObjectColor
        {
            get
            {
                return ColorUtil.ColorFromHex(objectColor);
            }
            set
            {
                objectColor = "#" + ColorUtility.ToHtmlStringRGB(value);
                // Every assignment, including the one in UpdateMenu, goes through
                // LoadColorChanged. That method queues a send only while an object named
                // "selectcolor" is found.
                LoadColorChanged();
            }
        }

        [SerializeField]
        private DropDownEditor m_Image;
        private int image;
        public int Image
        {
            get { return image; }
            set { image = value; }
        }

        [SerializeField]
        private AngleFloatEditor m_ObjectRotation;
        private float objectRotation;
        public float ObjectRotation
        {
            get { return objectRotation; }
            // Formatting with "0.##" and parsing back keeps at most two decimals, so 12.3456 is
            // stored as 12.35 and 7.0 as 7. Both calls use the current culture, so the text
            // round-trips. Every angle, dimension, cutout and centre-of-gravity setter below uses
            // the same pattern.
            set { objectRotation = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private AngleFloatEditor m_ObjectAngle;
        private float objectAngle;
        public float ObjectAngle
        {
            get { return objectAngle; }
            set { objectAngle = float.Parse(value.ToString("0.##")); }
        }

        [Header("Load Types")]
        [SerializeField]
        private GameObject LoadTypesContainer;

        [Header("Dimensions")]
        [SerializeField]
        private GameObject DimensionsContainer;

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectLength;
        private float objectLength;
        public float ObjectLength
        {
            get { return objectLength; }
            set { objectLength = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectWidth;
        private float objectWidth;
        public float ObjectWidth
        {
            get { return objectWidth; }
            set { objectWidth = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectHeight;
        private float objectHeight;
        public float ObjectHeight
        {
            get { return objectHeight; }
            set { objectHeight = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectDepth;
        private float objectDepth;
        public float ObjectDepth
        {
            get { return objectDepth; }
            set { objectDepth = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectSize;
        private float objectSize;
        public float ObjectSize
        {
            get { return objectSize; }
            set { objectSize = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectDiameter;
        private float objectDiameter;
        public float ObjectDiameter
        {
            get { return objectDiameter; }
            set { objectDiameter = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_ObjectRadius;
        private float objectRadius;
        public float ObjectRadius
        {
            get { return objectRadius; }
            set { objectRadius = float.Parse(value.ToString("0.##")); }
        }

        [Header("Tilt Panel")]
        [SerializeField]
        private GameObject TiltUpPanelContainer;

        [SerializeField]
        private DropDownEditor m_OpeningDropDown;
        /// <summary>
        /// Index bound to the opening dropdown editor. The live selection sent to the server is
        /// read from the dropdown in OnOpeningDropdownValueChanged and RemoveSelectedOpening, not
        /// from this field.
        /// </summary>
        private int opening;
        public int Opening
        {
            get { return opening; }
            set { opening = value; }
        }

        [SerializeField]
        private StringEditor m_openingName;
        private string openingName;
        public string OpeningName
        {
            get { return openingName; }
            set { openingName = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_windowOpeningX;
        private float windowOpeningX;
        /// <summary>
        /// Cutout position and size are filled from the parameter only while the tilt-up group is
        /// on. UpdateMenuParameters sends them back whatever the group state.
        /// </summary>
        public float WindowOpeningX
        {
            get { return windowOpeningX; }
            set { windowOpeningX = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_windowOpeningY;
        private float windowOpeningY;
        public float WindowOpeningY
        {
            get { return windowOpeningY; }
            set { windowOpeningY = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_windowWidth;
        private float windowWidth;
        public float WindowWidth
        {
            get { return windowWidth; }
            set { windowWidth = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_windowHeight;
        private float windowHeight;
        public float WindowHeight
        {
            get { return windowHeight; }
            set { windowHeight = float.Parse(value.ToString("0.##")); }
        }

        [Header("Position")]
        [SerializeField]
        private GameObject COGContainer;

        [SerializeField]
        private FeetMetersFloatEditor m_CogCenterX;
        private float cogCenterX;
        public float CogCenterX
        {
            get { return cogCenterX; }
            set { cogCenterX = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_CogCenterY;
        private float cogCenterY;
        public float CogCenterY
        {
            get { return cogCenterY; }
            set { cogCenterY = float.Parse(value.ToString("0.##")); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_CogCenterZ;
        private float cogCenterZ;
        public float CogCenterZ
        {
            get { return cogCenterZ; }
            set { cogCenterZ = float.Parse(value.ToString("0.##")); }
        }

        /// <summary>
        /// 20 by 15 feet converted at 0.3048 metres per foot, which gives 6.096 across X and 4.572
        /// across Z.
        /// </summary>
        Vector3 panelDefaultSize = new Vector3(20 * 0.3048f, 0.229f, 15 * 0.3048f);
        Vector3 beamDefaultSize = new Vector3(3.658f, 0.457f, 0.305f);
        /// <summary>
        /// latticeDefaultSize keeps the raw 15, 5, 5 figures. latticeStartSize converts the same
        /// figures from feet, giving 4.572, 1.524, 1.524.
        /// </summary>
        Vector3 latticeDefaultSize = new Vector3(15.0f, 5.0f, 5.0f);
        Vector3 latticeStartSize = new Vector3(15.0f * 0.3048f, 5.0f * 0.3048f, 5.0f * 0.3048f);

        /// <summary>
        /// Binds each editor to its property through a lambda-built PropertyInfo, together with a
        /// localization key and a fallback label. Init calls this before SetupInputFieldListeners,
        /// so listeners attach to editors that are already bound.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            var BM = BHPropertyUtil.CreateProperty(m_Weight, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => Weight), m_localization, "ID_RTEditor_3DLPLoadPanel_Weight", "Load Weight:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectColor, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, Color>(p => ObjectColor), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectColor", "Color:");
            BM = BHPropertyUtil.CreateProperty(m_Image, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, int>(p => Image), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectImage", "Image:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectRotation, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectRotation), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectRotation", "Rotation:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectAngle, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectAngle), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectAngle", "Angle:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectLength, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectLength), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectLength", "Length:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectWidth, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectWidth), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectWidth", "Width:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectHeight, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectHeight), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectHeight", "Height:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectDepth, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectDepth), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectDepth", "Depth:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectSize, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectSize), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectSize", "Size:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectDiameter, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectDiameter), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectDiameter", "Diameter:");
            BM = BHPropertyUtil.CreateProperty(m_ObjectRadius, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => ObjectRadius), m_localization, "ID_RTEditor_3DLPLoadPanel_ObjectRadius", "Radius:");

            BM = BHPropertyUtil.CreateProperty(m_openingName, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, string>(p => OpeningName), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowOpeningName", "Name:");
            BM = BHPropertyUtil.CreateProperty(m_OpeningDropDown, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, int>(p => Opening), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowOpening", "Opening:");
            BM = BHPropertyUtil.CreateProperty(m_windowOpeningX, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => WindowOpeningX), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowOpeningX", "X:");
            BM = BHPropertyUtil.CreateProperty(m_windowOpeningY, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => WindowOpeningY), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowOpeningY", "Y:");
            BM = BHPropertyUtil.CreateProperty(m_windowWidth, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => WindowWidth), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowWidth", "Width:");
            BM = BHPropertyUtil.CreateProperty(m_windowHeight, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => WindowHeight), m_localization, "ID_RTEditor_3DLPLoadPanel_WindowHeight", "Height:");

            BM = BHPropertyUtil.CreateProperty(m_CogCenterX, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => CogCenterX), m_localization, "ID_RTEditor_3DLPLoadPanel_CogCenterX", "CenterX:");
            BM = BHPropertyUtil.CreateProperty(m_CogCenterY, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => CogCenterY), m_localization, "ID_RTEditor_3DLPLoadPanel_CogCenterY", "CenterY:");
            BM = BHPropertyUtil.CreateProperty(m_CogCenterZ, this, BHPropertyUtil.PropertyInfo<_3DLPLoadPanelManager, float>(p => CogCenterZ), m_localization, "ID_RTEditor_3DLPLoadPanel_CogCenterZ", "CenterZ:");
        }

        public override void Init()
        {
            base.Init();

            // The flag is true when the active sub-app is anything other than Sketchpad, so the
            // buttons it controls appear only outside Sketchpad.
            bool isSketchpad = DoNotDestroyData.Instance.ActiveSubApp == SubApps.Sketchpad ? false : true;
            
            _3DModelButtonObj.SetActive(isSketchpad);
            ZCylinderButtonObj.SetActive(isSketchpad);
            SphereButtonObj.SetActive(isSketchpad);
            // The building button stays hidden in every sub-app. The box and cylinder buttons are
            // not touched here and keep the state they had in the scene.
            BuildingButtonObj.SetActive(false);
            BeamButtonObj.SetActive(isSketchpad);
            LatticeButtonObj.SetActive(isSketchpad);
            TiltUpPanelButtonObj.SetActive(isSketchpad);

            // The order matters: properties are bound first, then listeners are attached, and the
            // panel is cleared before any state arrives.
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            // Asks for fresh server state. The reply reaches the panel through UpdateMenu, which
            // rebuilds the flags and values.
            RequestServerUpdate();

            // Picks the first selected object that has a LoadLogic. If none qualifies, the panel
            // stays cleared until an update arrives.
            var focusedObject = A1ABHEventController.Instance.selectedObjects.Find(x => x.GetComponent<LoadLogic>() != null);
            if (focusedObject != null)
            {
                UpdatePanel(focusedObject.GetComponent<ObjectDataDisplay>());
            }

            // Subscribes so that a top-bar update triggers a server refresh. OnDestroy removes the
            // same handler.
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        /// <summary>
        /// Writes the dropdown selection, passing -1 to GetValue, into the parameter and then
        /// sends. UpdateMenuParameters never touches lstTiltUpSelectedIndex, so the value written
        /// here survives into the send.
        /// </summary>
        void OnOpeningDropdownValueChanged()
        {
            LoadMenuParameter.lstTiltUpSelectedIndex = m_OpeningDropDown.GetValue(-1);
            SendServerUpdates();
        }

        bool dontFinishLoad;
        /// <summary>
        /// Entry point for a given object. Unlike Init(), it leaves the type buttons alone,
        /// requests no server update and does not subscribe to NetworkPanelManagerUpdate; removing
        /// an unsubscribed handler in OnDestroy is a no-op in C#.
        /// </summary>
        public override void Init(GameObject obj)
        {
            base.Init(obj);
            dontFinishLoad = true;


            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            var focusedObject = obj;
            if (focusedObject != null)
            {
                UpdatePanel(focusedObject.GetComponent<ObjectDataDisplay>());
            }
        }

        private void OnDestroy()
        {
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Flags a type change, then opens the model-selection overlay from Resources under the
        /// dialog's overlay panel and hands it the selected object. LoadType is not changed here;
        /// UpdateWebCommandWith3DObjLoad sets Custom and the file name.
        /// </summary>
        private void ChangeInto3DObject()
        {
            LoadMenuParameter.changeLoadType = true;
            overlayPanel = Instantiate(Resources.Load("3DLP/Jobsite/SelectDTOPanel3DLP"), IXTELIXSceneManager.Instance.LPMenuDialog.OverlayContentPanel) as GameObject;

            GlobalSettings.SetOverlayContentActive(true);

            var dtoModel3DLPPanelManager = overlayPanel.GetComponent<DTOModels3DLPPanelManager>();
            dtoModel3DLPPanelManager.SelectedObj = SelectedObj;
        }

        /// <summary>
        /// Sets the type to Custom with the given file name and sends at once. UpdateMenuParameters
        /// then copies Custom into the parameter's loadType.
        /// </summary>
        public void UpdateWebCommandWith3DObjLoad(string fileName)
        {
            LoadType = PossibleShapes.Custom;
            LoadMenuParameter.fileName = fileName;

            SendServerUpdates();
        }

        /// <summary>
        /// Each ChangeInto method follows this pattern. Choosing the shape that is already set does
        /// nothing, so no duplicate send happens. Otherwise the method raises changeLoadType,
        /// clears any model file name from a Custom load, and sends; the new type reaches the
        /// parameter through UpdateMenuParameters.
        /// </summary>
        private void ChangeIntoBox()
        {
            if (LoadType != PossibleShapes.Box)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.Box;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }

        private void ChangeIntoZCylinder()
        {
            if (LoadType != PossibleShapes.ZCylinder)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.ZCylinder;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }

        private void ChangeIntoCylinder()
        {
            if (LoadType != PossibleShapes.Cylinder)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.Cylinder;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }

        private void ChangeIntoSphere()
        {
            if (LoadType != PossibleShapes.Sphere)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.Sphere;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }

        private void ChangeIntoBuilding()
        {
            if (LoadType != PossibleShapes.ConstrBuilding)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.ConstrBuilding;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }

        private void ChangeIntoBeam()
        {
            if (LoadType != PossibleShapes.Beam)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.Beam;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }
        private void ChangeIntoLattice()
        {
            if (LoadType != PossibleShapes.LatticeSection)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.LatticeSection;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }
        private void ChangeIntoPanel()
        {
            if (LoadType != PossibleShapes.TiltUpPanel)
            {
                LoadMenuParameter.changeLoadType = true;
                LoadType = PossibleShapes.TiltUpPanel;
                LoadMenuParameter.fileName = "";
                SendServerUpdates();
            }
        }




        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        /// <summary>
        /// Ignores objects without a LoadLogic, so the ObjectDataDisplay setter's component chain
        /// is never reached for them. Otherwise it caches the object, recomputes which editors are
        /// visible, and then refreshes the values.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            if (_objectDataDisplay.GetComponent<LoadLogic>() == null)
                return;

            base.UpdatePanel(_objectDataDisplay);
            ObjectDataDisplay = _objectDataDisplay;
            UpdateActiveEditors();
            UpdateEditorValues();
        }

        /// <summary>
        /// Clears the panel and hides everything, then turns back on the five groups and the weight
        /// editor. Per-shape editors are re-enabled only from the Div flags that the last
        /// UpdateMenu supplied.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            ClearPanel();
            base.UpdateActiveEditors();
            SetAllEditorsActive(false);

            // GROUPING - title / load properties / load types / dimensions / position / constraints

            TitleHeader.SetActive(true);
            LoadPropertiesContainer.SetActive(true);
            LoadTypesContainer.SetActive(true);
            DimensionsContainer.SetActive(true);
            COGContainer.SetActive(true);
            m_Weight.gameObject.SetActive(true);
            
            // Every listed shape gets the same treatment; which fields appear depends on the
            // flags, not on the shape. NONE and any other value fall to the default branch, which
            // leaves the dimension editors hidden.
            switch (LoadType)
            {
                case PossibleShapes.Custom:
                case PossibleShapes.Box:
                case PossibleShapes.Cylinder:
                case PossibleShapes.Sphere:
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.LatticeSection:
                case PossibleShapes.ZCylinder:
                case PossibleShapes.Beam:
                case PossibleShapes.TiltUpPanel:
                    DimensionsContainer.SetActive(true);
                    m_ObjectRotation.gameObject.SetActive(true);
                    m_ObjectAngle.gameObject.SetActive(true);
                    // This is overwritten a few lines below by DivColor, so the flag alone decides
                    // whether the color editor shows.
                    m_ObjectColor.gameObject.SetActive(true);

                    m_ObjectLength.gameObject.SetActive(DivLength);
                    m_ObjectWidth.gameObject.SetActive(DivWidth);
                    m_ObjectHeight.gameObject.SetActive(DivHeight);
                    m_ObjectDepth.gameObject.SetActive(DivDepth);
                    m_ObjectSize.gameObject.SetActive(DivSize);
                    m_ObjectDiameter.gameObject.SetActive(DivDiameter);
                    m_ObjectRadius.gameObject.SetActive(DivRadius);

                    // The image editor is not part of SetAllEditorsActive. In the default branch
                    // it therefore keeps whatever state it had before.
                    m_Image.gameObject.SetActive(DivImage);
                    m_ObjectColor.gameObject.SetActive(DivColor);
                    TiltUpPanelContainer.SetActive(DivGrpTiltUp); // hides panel tilt custom properties
                    break;
                default:
                    break;

            }

            // Sketchpad hides the rigging-designer section and the back/next buttons. Every other
            // sub-app shows them.
            if (DoNotDestroyData.Instance.ActiveSubApp == SubApps.Sketchpad)
            {
                riggingDesignerSection.SetActive(false);
                backNextButtons.SetActive(false);
            }
            else
            {
                riggingDesignerSection.SetActive(true);
                backNextButtons.SetActive(true);
            }

            BHPropertyUtil.UpdateLabels();
        }

        /// <summary>
        /// Toggles the group containers and every dimension, angle, weight and color editor
        /// together. The image editor and the individual opening inputs are left out, so they keep
        /// their own state.
        /// </summary>
        private void SetAllEditorsActive(bool bActive)
        {

            TitleHeader.SetActive(bActive);
            LoadPropertiesContainer.SetActive(bActive);
            LoadTypesContainer.SetActive(bActive);
            DimensionsContainer.SetActive(bActive);
            COGContainer.SetActive(bActive);

            m_ObjectLength.gameObject.SetActive(bActive);
            m_ObjectWidth.gameObject.SetActive(bActive);
            m_ObjectHeight.gameObject.SetActive(bActive);
            m_ObjectDepth.gameObject.SetActive(bActive);
            m_ObjectSize.gameObject.SetActive(bActive);
            m_ObjectDiameter.gameObject.SetActive(bActive);
            m_ObjectRadius.gameObject.SetActive(bActive);
            m_ObjectRotation.gameObject.SetActive(bActive);
            m_ObjectAngle.gameObject.SetActive(bActive);
            m_Weight.gameObject.SetActive(bActive);
            m_ObjectColor.gameObject.SetActive(bActive);
            TiltUpPanelContainer.SetActive(bActive);
        }

        /// <summary>
        /// Only the base refresh runs here. The panel's own values come from UpdateMenu, not from
        /// the scene object.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            if (ObjectDataDisplay == null)
                return;
        }

        public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            // Always refreshes with bTransformOnly set to true, whatever flag the caller passes.
            UpdateEditorValues(true);

            var logic = ObjectDataDisplay.CurrentObjectLogic.MyShape;
        }

        /// <summary>
        /// Hooks every editor's end-edit event. Most route to SendUpdatesAtEndOfFrame through the
        /// Changed handlers; the opening dropdown sends immediately through
        /// OnOpeningDropdownValueChanged.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToEnumField(m_Image.transform, ImageChanged);

            #region Load properties
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, WeightChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_ObjectColor.transform, LoadColorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectAngle.transform, ObjectAngleChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectRotation.transform, ObjectRotationChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectLength.transform, ObjectLengthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectWidth.transform, ObjectWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectHeight.transform, ObjectHeightChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectSize.transform, ObjectSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDiameter.transform, ObjectDiameterChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDepth.transform, ObjectDepthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterX.transform, CogCenterXChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterY.transform, CogCenterYChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogCenterZ.transform, CogCenterZChanged);

            BHPropertyUtil.OnEndEditListenerToEnumField(m_OpeningDropDown.transform, OnOpeningDropdownValueChanged);
            // The opening name and the cutout inputs skip a dedicated handler and call
            // SendUpdatesAtEndOfFrame directly.
            BHPropertyUtil.OnEndEditListenerToIF(m_openingName.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningX.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningY.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowWidth.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_windowHeight.transform, SendUpdatesAtEndOfFrame);

            #endregion
        }
        
        private void WeightChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ImageChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Sends only while an object named "selectcolor" can be found. A color assigned in
        /// UpdateMenu therefore does not queue a send unless that object exists at that moment.
        /// </summary>
        private void LoadColorChanged()
        {
            if (GameObject.Find("selectcolor") == null)
                return;
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectAngleChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectRotationChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectLengthChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectWidthChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectHeightChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectSizeChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectDiameterChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void ObjectDepthChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void CogCenterXChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void CogCenterYChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void CogCenterZChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void DoNothing()
        {

        }

        #region Implementation of interfaces
        /// <summary>
        /// Applies incoming menu state. The cast throws if the parameter is not a
        /// LoadMenuParameter. Flags are copied first, then the tilt-up section, then the common
        /// values, and UpdateActiveEditors runs last so visibility reflects the new flags.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            LoadMenuParameter = (LoadMenuParameter)_abstractParameter;

            Div3DObject = LoadMenuParameter.div3DObject;
            DivColor = LoadMenuParameter.divColor;
            DivImage = LoadMenuParameter.divImage;
            DivUploadImage = LoadMenuParameter.divUploadImage;
            DivLength = LoadMenuParameter.divLength;
            DivWidth = LoadMenuParameter.divWidth;
            DivDepth = LoadMenuParameter.divDepth;
            DivHeight = LoadMenuParameter.divHeight;
            DivSize = LoadMenuParameter.divSize;
            DivDiameter = LoadMenuParameter.divDiameter;
            DivRadius = LoadMenuParameter.divRadius;
            DivGrpTiltUp = LoadMenuParameter.grpTiltUp; // hide/show panel properties

            TiltUpPanelContainer.SetActive(DivGrpTiltUp); // hides/shows panel tilt custom properties
            // The opening inputs, list and cutout values are refreshed only for loads whose
            // tilt-up group is on. For any other load they keep their earlier contents.
            if (DivGrpTiltUp == true)
            {
                // Clears both request flags on the stored parameter, so it no longer carries an
                // earlier add or delete request when it is next sent.
                LoadMenuParameter.addOpening = false;
                LoadMenuParameter.deleteOpening = false;

                CutoutNameEnabled = LoadMenuParameter.cutoutNameEnabled;
                CutoutXEnabled = LoadMenuParameter.cutoutXEnabled;
                CutoutYEnabled = LoadMenuParameter.cutoutYEnabled;
                CutoutHeightEnabled = LoadMenuParameter.cutoutHeightEnabled;
                CutoutWidthEnabled = LoadMenuParameter.cutoutWidthEnabled;

                m_openingName.m_input.interactable = CutoutNameEnabled;
                m_windowOpeningX.m_input.interactable = CutoutXEnabled;
                m_windowOpeningY.m_input.interactable = CutoutYEnabled;
                m_windowHeight.m_input.interactable = CutoutHeightEnabled;
                m_windowWidth.m_input.interactable = CutoutWidthEnabled;

                listTiltUpSelectedIndex = LoadMenuParameter.lstTiltUpSelectedIndex;
                OpeningName = LoadMenuParameter.txtCutoutName;
                WindowOpeningX = (float)LoadMenuParameter.cutoutX;
                WindowOpeningY = (float)LoadMenuParameter.cutoutY;
                WindowWidth = (float)LoadMenuParameter.cutoutWidth;
                WindowHeight = (float)LoadMenuParameter.cutoutHeight;

                ShowTiltUpList = LoadMenuParameter.showTiltUpList;
                m_OpeningDropDown.gameObject.SetActive(ShowTiltUpList);
                // Copies the names into a new list before passing them to the dropdown, then
                // selects the stored index.
                List<string> tiltUpList = new List<string>();
                foreach (var opening in LoadMenuParameter.tiltUpList)
                {
                    tiltUpList.Add(opening);
                }
                m_OpeningDropDown.UpdateOptions(tiltUpList);
                m_OpeningDropDown.LinkedSetInputField(LoadMenuParameter.lstTiltUpSelectedIndex);
            }

            // Each numeric value is cast from the parameter's type to float and goes through the
            // property setter. For example, a length of 3.14159 is stored as 3.14.
            LoadType = LoadMenuParameter.loadType;
            TxtColor = ColorUtil.ColorFromHex(LoadMenuParameter.txtColor);
            Weight = (float)LoadMenuParameter.loadWeight;
            // Goes through the ObjectColor setter, so it can trigger LoadColorChanged as well.
            ObjectColor = ColorUtil.ColorFromHex(LoadMenuParameter.color);
            ObjectAngle = (float)LoadMenuParameter.angle;
            ObjectRotation = (float)LoadMenuParameter.rotation;
            RotatesWithBoom = LoadMenuParameter.rotatesWithBoom;
            Txt3DObject = LoadMenuParameter.txt3DObject;
            // Options and selection are both taken from the parameter's imageList.
            // UpdateMenuParameters later writes the Image property back as its selectedIndex.
            m_Image.UpdateOptions(LoadMenuParameter.imageList.listText);
            m_Image.LinkedSetInputField(LoadMenuParameter.imageList.selectedIndex);
            ObjectHeight = (float)LoadMenuParameter.height;
            ObjectDiameter = (float)LoadMenuParameter.diameter;
            ObjectLength = (float)LoadMenuParameter.length;
            ObjectWidth = (float)LoadMenuParameter.width;
            ObjectSize = (float)LoadMenuParameter.size;
            ObjectDepth = (float)LoadMenuParameter.depth;
            ObjectRadius = (float)LoadMenuParameter.radius;
            CogCenterX = (float)LoadMenuParameter.cogx;
            CogCenterY = (float)LoadMenuParameter.cogy;
            CogCenterZ = (float)LoadMenuParameter.cogz;

            UpdateActiveEditors();
        }

        /// <summary>
        /// Copies the panel's properties into the parameter before the base send, so the posted
        /// object carries the latest edits. FindObjectOfType takes the first TopAndBottomBar it
        /// finds, and its UpdatedSinceLastPost flag is cleared before posting.
        /// </summary>
        public override void SendServerUpdates()
        {
            UpdateMenuParameters();

            TopAndBottomBar tbb = FindObjectOfType<TopAndBottomBar>();

            tbb.UpdatedSinceLastPost = false;

            base.SendServerUpdates();
        }

        /// <summary>
        /// Writes every panel property back into the shared parameter. The selected tilt-up index,
        /// the add/delete flags and openingIndex are not written here; other methods set those
        /// directly.
        /// </summary>
        private void UpdateMenuParameters()
        {
            LoadMenuParameter.loadWeight = Weight;
            LoadMenuParameter.color = "#" + ColorUtility.ToHtmlStringRGB(ObjectColor);
            // txtColor receives the object color too, so TxtColor read in UpdateMenu never flows
            // back out.
            LoadMenuParameter.txtColor = "#" + ColorUtility.ToHtmlStringRGB(ObjectColor);
            LoadMenuParameter.angle = ObjectAngle;
            LoadMenuParameter.rotation = ObjectRotation;
            LoadMenuParameter.length = ObjectLength;
            LoadMenuParameter.width = ObjectWidth;
            LoadMenuParameter.height = ObjectHeight;
            LoadMenuParameter.size = ObjectSize;
            LoadMenuParameter.diameter = ObjectDiameter;
            // A shape that shows the radius editor sends its value; any other derives it from the
            // diameter, so a diameter of 2.5 is sent as a radius of 1.25.
            LoadMenuParameter.radius = DivRadius ? ObjectRadius : ObjectDiameter * 0.5f;
            LoadMenuParameter.depth = ObjectDepth;
            LoadMenuParameter.cogx = CogCenterX;
            LoadMenuParameter.cogy = CogCenterY;
            LoadMenuParameter.cogz = CogCenterZ;
            LoadMenuParameter.loadType = LoadType;

            // Cutout values are sent whatever the state of the tilt-up group.
            LoadMenuParameter.cutoutHeight = WindowHeight;
            LoadMenuParameter.cutoutWidth = WindowWidth;
            LoadMenuParameter.cutoutX = WindowOpeningX;
            LoadMenuParameter.cutoutY = WindowOpeningY;

            LoadMenuParameter.txtCutoutName = OpeningName;

            LoadMenuParameter.imageList.selectedIndex = Image;
        }

        public override string GetURI()
        {
            return URILibrary.LoadParmsURI();
        }

        public override string GetCommandName()
        {
            return "LoadMenuCommand";
        }

        /// <summary>
        /// Returns the same object that UpdateMenu stored and UpdateMenuParameters fills, not a
        /// copy.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return LoadMenuParameter;
        }

        /// <summary>
        /// The field and the property name the same object. deleteOpening is the negation of
        /// addOpening, so after this addOpening is true and deleteOpening is false.
        /// </summary>
        public void AddNewOpening()
        {
            LoadMenuParameter.addOpening = true;
            loadMenuParameter.deleteOpening = !LoadMenuParameter.addOpening;
            SendServerUpdates();
        }

        /// <summary>
        /// Marks a delete, with addOpening false and deleteOpening true, and records which opening
        /// from the dropdown, passing -1 to GetValue.
        /// </summary>
        public void RemoveSelectedOpening()
        {
            LoadMenuParameter.addOpening = false;
            loadMenuParameter.deleteOpening = !LoadMenuParameter.addOpening;
            loadMenuParameter.openingIndex = m_OpeningDropDown.GetValue(-1);
            SendServerUpdates();
        }

        public void OpenFileBrowser()
        {
        }

        private void CloseBrowser()
        {
        }

        /// <summary>
        /// Posts each path in turn; null or empty entries are skipped. Each upload carries the file
        /// name and the base64 text of its bytes. Every completed post triggers
        /// RequestServerUpdate, so three files produce three posts and three refreshes.
        /// </summary>
        private void OpenFile(string[] paths)
        {
            foreach (string p in paths)
            {
                if (!string.IsNullOrEmpty(p))
                {
                    string name = Path.GetFileName(p);
                    URILibrary.UploadImage();
                    // ReadAllBytes loads the whole file into memory before encoding, and it throws
                    // if the path cannot be read.
                    Byte[] bytes = System.IO.File.ReadAllBytes(p);
                    if (bytes != null)
                    {

                        UploadImageParameter uploadMenuParameter = new UploadImageParameter();
                        uploadMenuParameter.fileName = name;
                        uploadMenuParameter.imageData = Convert.ToBase64String(bytes);

                        // The callback runs when the post completes, so the panel is refreshed
                        // only after the server has received the image.
                        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), uploadMenuParameter, () =>
                        {
                            RequestServerUpdate();
                        });
                    }
                }
            }
        }
        #endregion
    }
}
