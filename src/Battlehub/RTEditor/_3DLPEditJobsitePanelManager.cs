/*
 * Runs the inspector panel for editing a selected jobsite object. It copies the object's values
 * into bindable properties that the property editors show, and sends each edit back through the
 * object's logic component or to the server. Selecting an object goes through UpdatePanel, which
 * sets ObjectDataDisplay and so caches the logic, settings and GameObject together, then picks a
 * menu mode. After that, UpdateActiveEditors shows only the widgets the logic lists as visible,
 * and UpdateEditorValues fills them in. End-edit handlers from SetupInputFieldListeners call the
 * logic's Send* methods or post building, tilt-up opening and image settings through the
 * CommLineOut singleton. The received settings come back in through UpdateBuildingSettings,
 * UpdateTiltUpOpeningsMenu and PopulateImageList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalraRix;
using Battlehub.RTEditor;
using Crosstales.FB;
using OnlineMapsTools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
/// <summary>
/// InitInspectors, CreateProperties, Init, ClearPanel, UpdatePanel, UpdateActiveEditors and
/// SetupInputFieldListeners call their base version first. UpdateEditorValues and
/// OnEndEditUpdateEditorValues replace the base behaviour without calling it.
/// </summary>
public class _3DLPEditJobsitePanelManager : PanelManager
{
    /// <summary>
    /// Logic component types that count as sketchpad objects. IsObjectASketchPadObject compares the
    /// exact runtime type with List.Contains, so a subclass of one of these types does not match.
    /// </summary>
    public static readonly List<Type> sketchPadTypes = new List<Type>{
    typeof(PenObjectLogic),
    typeof(TextObjectLogic),
    typeof(TextObjectLogic),
    typeof(MapObjectLogic),
    typeof(BoxObjectLogic),
    typeof(ZCylinderObjectLogic),
    typeof(GroundObjectLogic),
    };
    /// <summary>
    /// Custom object names that also make a selection a sketchpad object. Each one is checked with
    /// Utilities.IsObjectOfCustomType before the type list is consulted.
    /// </summary>
    public static readonly List<string> sketchPadObjectURLs = new List<string>{
    "GalraTix%20Operator%20Static",
    "Straight%20Arrow",
    "Left%20Curved%20Arrow",
    "Right%20Curved%20Arrow",
    "Left%2090%20Arrow",
    "Right%2090%20Arrow",
    "Bidirectional%20Arrow",
    "Truck%20with%20Flatbed"
    };

    /// <summary>
    /// Picks which creation buttons ToggleObjectButtonByMode shows and which options
    /// RefreshDropDownOptions loads into the object dropdown.
    /// </summary>
    public enum  JobsiteMenuMode {
        NORMAL,
        SKETCHPAD,
        JOBSITEDESIGNER
    }
    
    /// <summary>
    /// Starts as NORMAL and changes only through SetNormalMode, SetSketchPadMode and
    /// SetJobSiteDesignerMode, each of which also toggles the buttons and refreshes the dropdown.
    /// </summary>
    JobsiteMenuMode jobsiteMenuMode = JobsiteMenuMode.NORMAL;
    private TiltUpOpeningsParameter tiltUpOpeningsParameter;

    /// <summary>
    /// The getter creates an instance the first time it is read, so the add, remove and update
    /// helpers never get null. UpdateTiltUpOpeningsMenu replaces it with the parameter it receives.
    /// </summary>
    private TiltUpOpeningsParameter TiltUpOpeningsParameter 
    {
        get {
            if (tiltUpOpeningsParameter == null)
            {
                tiltUpOpeningsParameter = new TiltUpOpeningsParameter();
            }
            return tiltUpOpeningsParameter;
        }
        set {
            tiltUpOpeningsParameter = value;
        }
    }

    private BuildingSettingParameter buildingSettingParameter;
    /// <summary>
    /// SetHollow and SetFloors change one field of this object and then post the whole object. Its
    /// other fields therefore come from the last UpdateBuildingSettings call, or from a fresh
    /// default instance if none has arrived yet.
    /// </summary>
    private BuildingSettingParameter BuildingSettingParameter
    {
        get
        {
            if (buildingSettingParameter == null)
            {
                buildingSettingParameter = new BuildingSettingParameter();
            }
            return buildingSettingParameter;
        }
        set
        {
            buildingSettingParameter = value;
        }
    }

    private ObjectImageParameter objectImageParameter;
    /// <summary>
    /// Holds the image list last given to PopulateImageList. SetObjectImage compares against its
    /// selectedIndex, and SetImageToNewUpload searches its listText.
    /// </summary>
    private ObjectImageParameter ObjectImageParameter
    {
        get
        {
            if (objectImageParameter == null)
            {
                objectImageParameter = new ObjectImageParameter();
            }
            return objectImageParameter;
        }
        set
        {
            objectImageParameter = value;
        }
    }
    private ObjectDataDisplay objectDataDisplay;
    /// <summary>
    /// The setter keeps the cached logic, settings and GameObject in step, so the Send* calls,
    /// UpdateRope and SelectRopeAgain all act on the same object. A display whose
    /// CurrentObjectLogic is null is dropped (the field becomes null), but MyLogic, Settings and
    /// SelectedObj keep their earlier values. Setting null clears all four. While the field is
    /// non-null, MyLogic is always that display's logic.
    /// </summary>
    private ObjectDataDisplay ObjectDataDisplay
    {
        get
        {
            return objectDataDisplay;
        }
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
                } else {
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

    [SerializeField] private GameObject TitleHeader;
        
    /// <summary>
    /// The object dropdown. RefreshDropDownOptions fills it according to the current mode, and
    /// UpdatePanel moves its selection to the current object's logic.
    /// </summary>
    public JobsiteObjectsDropdownMenu jobsiteObjectsDropdownMenu;

    /// <summary>
    /// Holds the panel that Change3DObject instantiates.
    /// </summary>
    GameObject overlayPanel;
    /// <summary>
    /// Object creation buttons, shown or hidden per mode by ToggleObjectButtonByMode.
    /// AddCustomObjectByName also passes modelButton to DrawManagerBH as the active button.
    /// </summary>
    [SerializeField] private Button modelButton;
    [SerializeField] private Button boxButton;
    [SerializeField] private Button zCylinderButton;
    [SerializeField] private Button cylinderButton;
    [SerializeField] private Button sphereButton;
    [SerializeField] private Button buildingButton;
    [SerializeField] private Button beamButton;
    [SerializeField] private Button latticeButton;
    [SerializeField] private Button ropeButton;
    [SerializeField] private Button textButton;
    [SerializeField] private Button panelButton;
    [SerializeField] private Button groundButton;
    [SerializeField] private Button imageButton;
    [SerializeField] private Button fieldOperatorButton;
    [SerializeField] private Button penButton;
    [SerializeField] private Transform arrowButtonsContainer;
    [SerializeField] private Button mapButton;
    [SerializeField] private Button truckButton;
    /// <summary>
    /// Object file name stored by AddCustomObjectByName.
    /// </summary>
    private string fileName;

    /// <summary>
    /// MyLogic, Settings and SelectedObj are assigned only by the ObjectDataDisplay setter.
    /// SelectedObj can also be set from outside because its setter is public.
    /// </summary>
    private BasicObjectLogic MyLogic { get; set; }
    private BaseObjectSettingsParameter Settings { get; set; }
    public GameObject SelectedObj { get; set; }
    /// <summary>
    /// change3DObject and scaleImageBtnObj are plain GameObjects. UpdateActiveEditors shows or
    /// hides them like editors, using their field names as keys.
    /// </summary>
    public GameObject change3DObject;
    public GameObject scaleImageBtnObj;

    bool gridSnapping = true;
    /// <summary>
    /// The getter reads PlayerPrefs each time, using the field only as the fallback default, so a
    /// saved value always wins. The setter writes both the field and PlayerPrefs.
    /// </summary>
    public bool GridSnapping
    {
        get { return PlayerPrefsUtil.GetBool("GridSnapping", gridSnapping); }
        set
        {
            gridSnapping = value;
            PlayerPrefsUtil.SetBool("GridSnapping", value);
        }
    }
    float snapIncrement = 0.5f;
    /// <summary>
    /// Works the same way as GridSnapping: the value is 0.5 until one has been saved under
    /// SnapIncrement.
    /// </summary>
    public float SnapIncrement
    {
        get { return PlayerPrefsUtil.GetFloat("SnapIncrement", snapIncrement); }
        set
        {
            snapIncrement = value;
            PlayerPrefsUtil.SetFloat("SnapIncrement", value);
        }
    }

    /// <summary>
    /// Each m_ editor below pairs with a backing field and a public property. InitInspectors looks
    /// most of these editors up by property name with FindPropertyEditor, replacing the serialized
    /// reference. Editors it does not look up, such as m_ObjectName, m_ShowX, m_ObjectColor and
    /// m_Image, keep their serialized reference.
    /// </summary>
    [Header("Grid Snapping")]
    [SerializeField] private BoolEditor m_GridSnapping = null;
    [SerializeField] private FloatEditor m_SnapIncrement = null;
    
    [Header("Description")]
    [SerializeField] GameObject DescriptionContainer;
    [SerializeField] private StringEditor m_ObjectName = null;
    string objectName;
    [SerializeField] private EnumEditor m_ObjectShape = null;
    PossibleShapesForJobsiteMenu objectShape;
    
    [Header("Position")]
    [SerializeField] GameObject PositionContainer;
    [SerializeField] private FeetMetersFloatEditor m_ObjectCenterX = null;
    float objectCenterX;
    [SerializeField] private FeetMetersFloatEditor m_ObjectCenterY = null;
    float objectCenterY;
    [SerializeField] private FeetMetersFloatEditor m_ObjectCenterZ = null;
    float objectCenterZ;
    [SerializeField] private FeetMetersFloatEditor m_ObjectBottom = null;
    float objectBottom;
    [SerializeField] private FeetMetersFloatEditor m_X1 = null;
    float x1;
    [SerializeField] private FeetMetersFloatEditor m_Y1 = null;
    float y1;
    [SerializeField] private FeetMetersFloatEditor m_Z1 = null;
    float z1;
    [SerializeField] private FeetMetersFloatEditor m_X2 = null;
    float x2;
    [SerializeField] private FeetMetersFloatEditor m_Y2 = null;
    float y2;
    [SerializeField] private FeetMetersFloatEditor m_Z2 = null;
    float z2;

    [Header("Dimensions")]
    [SerializeField] GameObject DimensionsContainer;
    [SerializeField] GameObject ShowDimensionContainer;
    [SerializeField] private BoolEditor m_ShowX = null;
    bool showX;
    [SerializeField] private BoolEditor m_ShowY = null;
    bool showY;
    [SerializeField] private BoolEditor m_ShowZ = null;
    bool showZ;
    [SerializeField] private FeetMetersFloatEditor m_ObjectLength = null;
    float objectLength;
    [SerializeField] private FeetMetersFloatEditor m_ObjectWidth = null;
    float objectWidth;
    [SerializeField] private FeetMetersFloatEditor m_ObjectHeight = null;
    float objectHeight;
    [SerializeField] private FeetMetersFloatEditor m_ObjectDepth = null;
    float objectDepth;
    [SerializeField] private FeetMetersFloatEditor m_ObjectSize = null;
    float objectSize;
    [SerializeField] private FeetMetersFloatEditor m_ObjectDiameter = null;
    float objectDiameter;
    [SerializeField] private AngleFloatEditor m_ObjectRotation = null;
    float objectRotation;
    [SerializeField] private AngleFloatEditor m_ObjectAngle = null;
    float objectAngle;
    [SerializeField] private FeetMetersFloatEditor m_Radius = null;
    float radius;
    [SerializeField] private FeetMetersFloatEditor m_Sag = null;
    float sag;

    [Header("Customizations")]
    [SerializeField] GameObject CustomizationsContainer;
    [SerializeField] private IntEditor m_Floors = null;
    int floors;
    [SerializeField] private BoolEditor m_Hollow = null;
    bool hollow;
    [SerializeField] private ColorEditor m_ObjectColor = null;
    Color objectColor;
    [SerializeField] private BoolEditor m_ObjectTransparent = null;
    bool objectTransparent;
    /// <summary>
    /// Image dropdown. Its index points into ObjectImageParameter.imageList.listText, and the Image
    /// property carries the chosen index to SetObjectImage.
    /// </summary>
    [SerializeField] private DropDownEditor m_Image = null;
    int image;
    [SerializeField] GameObject uploadImageButton;
    /// <summary>
    /// Name of the last uploaded file, without its directory. SetImageToNewUpload looks for it in
    /// the refreshed list.
    /// </summary>
    string uploadedFilename;
    [SerializeField] private NoUnitsFloatEditor m_Thickness = null;
    float thickness;

    [Header("Map Customizations")]
    [SerializeField] GameObject MapDetailsSection;
    [SerializeField] GameObject BuildingDetailsSection;
    [SerializeField] private StringEditor m_Address = null;
    string address;
    [SerializeField] private NoUnitsFloatEditor m_Latitude = null;
    float latitude;
    [SerializeField] private NoUnitsFloatEditor m_Longitude = null;
    float longitude;
    [SerializeField] private BoolEditor m_ShowMap = null;
    bool showMap;
    [SerializeField] private Button addressSubmitButton = null;
    [SerializeField] private Button latLongSubmitButton = null;
    [SerializeField] private Button myLocationButton = null;
    [SerializeField] private Button resetMapButton = null;
    /// <summary>
    /// The provider and map type dropdowns get their options from the logic on every
    /// UpdateEditorValues, before their index is set.
    /// </summary>
    [SerializeField] private DropDownEditor m_MapProvider = null;
    int mapProvider;
    [SerializeField] private DropDownEditor m_MapType = null;
    int mapType;
    [SerializeField] private NoUnitsFloatEditor m_MapSize = null;
    float mapSize;
    [SerializeField] private TextMeshProUGUI mapSizeText;
    /// <summary>
    /// Besides the editor, this slider also sets the map size: its release event calls the float
    /// overload of OnMapSizeChanged, which Init wires up.
    /// </summary>
    [SerializeField] private Slider mapSizeSlider = null;
    [SerializeField] private BoolEditor m_Labels = null;
    bool labels;
    [SerializeField] private BoolEditor m_ShowBuildings = null;
    bool showBuildings;
    [SerializeField] private NoUnitsFloatEditor m_HeightScale = null;
    float heightScale;
    [SerializeField] private NoUnitsFloatEditor m_MinFloors = null;
    float minFloors;
    [SerializeField] private NoUnitsFloatEditor m_MaxFloors = null;
    float maxFloors;
    [SerializeField] private FeetMetersFloatEditor m_FloorHeight = null;
    float floorHeight;
    [SerializeField] private BoolEditor m_UseColliders = null;
    bool useColliders;
    [SerializeField] private Button convertMapToGroundButton = null;
    [SerializeField] private Button convertMapToGridSizedGroundButton = null;

    [Header("Duplicate")]
    [SerializeField] GameObject DuplicateContainer;
    [SerializeField] private FeetMetersFloatEditor m_SpaceBetween = null;
    [SerializeField] private IntEditor m_Copies = null;
    /// <summary>
    /// Only the setters of SpaceBetween and Copies write these fields. The getters read PlayerPrefs
    /// instead.
    /// </summary>
    float spaceBetween = 10f;
    int copies = 1;
    /// <summary>
    /// Set to true by AddCustomObjectByName.
    /// </summary>
    bool createCustomObject;
    
    [Header("Text Properties")]
    public GameObject TextPropertiesContainer;
    [SerializeField] private StringEditor m_TextToDisplay = null;
    string textToDisplay;
    [SerializeField] private BoolEditor m_BackgroundText = null;
    bool backgroundText;
    [SerializeField] private BoolEditor m_BoldText = null;
    bool boldText;
    [SerializeField] private BoolEditor m_UnderlineText = null;
    bool underlineText;
    [SerializeField] private NoUnitsFloatEditor m_OutlineThickness = null;
    float outlineThickness;
    [SerializeField] private ColorEditor m_OutlineColor = null;
    Color outlineColor;
    [SerializeField] private ColorEditor m_BackgrounColor = null;
    Color backgrounColor;
    [SerializeField] private FloatEditor m_FontSize = null;
    float fontSize;
    /// <summary>
    /// Plain pass-through properties. Text-style edits reach the logic only through the end-edit
    /// handlers, not through these setters.
    /// </summary>
    public bool BackgroundText { get => backgroundText; set => backgroundText = value; }
    public bool BoldText { get => boldText; set => boldText = value; }
    public bool UnderlineText { get => underlineText; set => underlineText = value; }
    public float OutlineThickness { get => outlineThickness; set => outlineThickness = value; }
    /// <summary>
    /// Only a real change calls OnOutlineColorChanged. Reassigning the same colour in
    /// UpdateEditorValues sends nothing, and a new colour is sent back only while the colour picker
    /// object exists.
    /// </summary>
    public Color OutlineColor
    {
        get => outlineColor;
        set 
        { 
            if (outlineColor != value)
            {
                outlineColor = value;
                OnOutlineColorChanged();
            }
        }
    }
    /// <summary>
    /// Same rule as OutlineColor: a change calls OnBackgrounColorChanged, which sends the colour
    /// only while the colour picker object exists.
    /// </summary>
    public Color BackgrounColor
    {
        get => backgrounColor;
        set 
        { 
            if (backgrounColor != value)
            {
                backgrounColor = value;
                OnBackgrounColorChanged();
            }
        }
    }
    public string Address { get => address; set => address = value; }
    public float Latitude { get => latitude; set => latitude = value; }
    public float Longitude { get => longitude; set => longitude = value; }
    public bool ShowMap { get => showMap; set => showMap = value; }
    public float Thickness { get => thickness; set => thickness = value; }
    public int MapProvider { get => mapProvider; set => mapProvider = value; }
    public int MapType { get => mapType; set => mapType = value; }
    public float MapSize { get => mapSize; set => mapSize = value; }
    public bool Labels { get => labels; set => labels = value; }
    public bool ShowBuildings { get => showBuildings; set => showBuildings = value; }
    public float HeightScale { get => heightScale; set => heightScale = value; }
    public float FloorHeight { get => floorHeight; set => floorHeight = value; }
    public bool UseColliders { get => useColliders; set => useColliders = value; }
    public float MinFloors { get => minFloors; set => minFloors = value; }
    public float MaxFloors { get => maxFloors; set => maxFloors = value; }
    public string Name { get => objectName; set => objectName = value; }
    public PossibleShapesForJobsiteMenu Shape { get => objectShape; set => objectShape = value; }
    public float CenterX { get => objectCenterX; set => objectCenterX = value; }
    public float CenterY { get => objectCenterY; set => objectCenterY = value; }
    public float CenterZ { get => objectCenterZ; set => objectCenterZ = value; }
    public float Bottom { get => objectBottom; set => objectBottom = value; }
    public float X1 { get => x1; set => x1 = value; }
    public float Y1 { get => y1; set => y1 = value; }
    public float Z1 { get => z1; set => z1 = value; }
    public float X2 { get => x2; set => x2 = value; }
    public float Y2 { get => y2; set => y2 = value; }
    public float Z2 { get => z2; set => z2 = value; }
    public bool ShowX { get => showX; set => showX = value; }
    public bool ShowY { get => showY; set => showY = value; }
    public bool ShowZ { get => showZ; set => showZ = value; }
    public float Length { get => objectLength; set => objectLength = value; }
    public float Width { get => objectWidth; set => objectWidth = value; }
    public float Height { get => objectHeight; set => objectHeight = value; }
    public float Depth { get => objectDepth; set => objectDepth = value; }
    public float Size { get => objectSize; set => objectSize = value; }
    public float Diameter { get => objectDiameter; set => objectDiameter = value; }
    /// <summary>
    /// For Custom shapes the stored value is shifted by 180 degrees and wrapped into the range 0 to
    /// 360. For example, 90 becomes -90; the C# remainder keeps the sign, so it stays -90 and is
    /// then raised by 360 to 270. Other shapes store the value unchanged. The setter reads
    /// ObjectDataDisplay.CurrentObjectLogic, so a selection must be cached.
    /// </summary>
    public float Rotation
    {
        get => objectRotation;
        set
        {
            if (ObjectDataDisplay.CurrentObjectLogic.MyShape == PossibleShapes.Custom)
            {
                objectRotation = value - 180f;
                objectRotation %= 360f;
                if (objectRotation < 0f)
                {
                    objectRotation += 360f;
                }
            }
            else
            {
                objectRotation = value;
            }
        }
    }
    /// <summary>
    /// For Custom shapes the value is rounded to at most two decimals by formatting it with "0.##"
    /// and parsing it back. Both steps use the current culture, so 12.3456 becomes 12.35. Other
    /// shapes store the value as given. Like Rotation, this needs a cached selection.
    /// </summary>
    public float Angle
    {
        get => objectAngle;
        set
        {
            if (ObjectDataDisplay.CurrentObjectLogic.MyShape == PossibleShapes.Custom)
            {
                objectAngle = float.Parse(value.ToString("0.##"));
                return;
            }
            objectAngle = value;
        }
    }
    public float Radius { get => radius; set => radius = value; }
    public float Sag { get => sag; set => sag = value; }
    public int Floors { get => floors; set => floors = value; }
    public bool Hollow { get => hollow; set => hollow = value; }
    /// <summary>
    /// Assigning a different colour calls SetObjectColor, which sends it only while the colour
    /// picker is present. Assigning the same colour does nothing.
    /// </summary>
    public Color Color
    {
        get => objectColor;
        set
        {
            if (objectColor != value)
            {
                objectColor = value;
                SetObjectColor();
            }
        }
    }
    public bool Transparent { get => objectTransparent; set => objectTransparent = value; }
    public int Image { get => image; set => image = value; }
    /// <summary>
    /// Saved in PlayerPrefs under its own key, with a default of 10. The getter never reads the
    /// spaceBetween field. The duplicate methods use this value as the spacing.
    /// </summary>
    public float SpaceBetween
    {
        get { return PlayerPrefsUtil.GetFloat("EditJobsiteSpaceBetween", 10f); }
        set
        {
            PlayerPrefsUtil.SetFloat("EditJobsiteSpaceBetween", value);
            spaceBetween = value;
        }
    }
    /// <summary>
    /// Saved in PlayerPrefs with a default of 1. The duplicate methods pass it as the number of
    /// copies.
    /// </summary>
    public int Copies
    {
        get { return PlayerPrefsUtil.GetInt("EditJobsiteCopies", 1); }
        set
        {
            PlayerPrefsUtil.SetInt("EditJobsiteCopies", value);
            copies = value;
        }
    }
    public string Text { get => textToDisplay; set => textToDisplay = value; }
    public float FontSize { get => fontSize; set => fontSize = value; }

    /// <summary>
    /// Removes the handler added in Start, but only if the file browser instance still exists when
    /// this object is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        if (FileBrowser.Instance != null)
        {
            FileBrowser.Instance.OnOpenFilesComplete -= onOpenFilesComplete;
        }
    }

    /// <summary>
    /// Each listener added here is removed in OnDisable, so enabling the panel again does not leave
    /// duplicate handlers. The map position handler is attached only if an OnlineMaps instance
    /// exists at the time of enabling.
    /// </summary>
    void OnEnable()
    {
        latLongSubmitButton.onClick.AddListener(SubmitLatLong);
        addressSubmitButton.onClick.AddListener(SubmitAddress);
        myLocationButton.onClick.AddListener(SetMyLocation);
        resetMapButton.onClick.AddListener(ClearMap);
        convertMapToGroundButton.onClick.AddListener(ConvertMapToGround);
        convertMapToGridSizedGroundButton.onClick.AddListener(ConvertMapToGridSizedGround);
        if (OnlineMaps.instance)
        {
            OnlineMaps.instance.OnChangePosition += UpdateMapSizeText;
        }
        // The my-location button is hidden every time the panel is enabled, although its click
        // listener is still attached.
        myLocationButton.gameObject.SetActive(false);

        // While the panel is enabled, image list updates published by ObjectImageCommand go
        // straight to PopulateImageList.
        ObjectImageCommand.SettingsChanged += PopulateImageList;
    }

    void OnDisable()
    {
        latLongSubmitButton.onClick.RemoveListener(SubmitLatLong);
        addressSubmitButton.onClick.RemoveListener(SubmitAddress);
        myLocationButton.onClick.RemoveListener(SetMyLocation);
        resetMapButton.onClick.RemoveListener(ClearMap);
        convertMapToGroundButton.onClick.RemoveListener(ConvertMapToGround);
        convertMapToGridSizedGroundButton.onClick.RemoveListener(ConvertMapToGridSizedGround);
        // Cancels any pen action in progress when the panel goes away. The null-conditional call
        // skips this when there is no PenManager in the scene.
        FindFirstObjectByType<PenManager>()?.CancelAction();
        if (OnlineMaps.instance)
        {
            OnlineMaps.instance.OnChangePosition -= UpdateMapSizeText;
        }
        ObjectImageCommand.SettingsChanged -= PopulateImageList;
    }
    /// <summary>
    /// Subscribes to the file browser's completion event so a picked image reaches
    /// onOpenFilesComplete. OnDestroy removes the subscription.
    /// </summary>
    public void Start()
    {
        FileBrowser.Instance.OnOpenFilesComplete += onOpenFilesComplete;
    }

    /// <summary>
    /// Resolves editors by the property names that CreateProperties registers. Each `as` cast gives
    /// null if the editor found under a name has a different type.
    /// </summary>
    public override void InitInspectors()
    {
        base.InitInspectors();

        m_GridSnapping = FindPropertyEditor("GridSnapping") as BoolEditor;
        m_SnapIncrement = FindPropertyEditor("SnapIncrement") as FloatEditor;
        m_ObjectCenterX = FindPropertyEditor("CenterX") as FeetMetersFloatEditor;
        m_ObjectCenterY = FindPropertyEditor("CenterY") as FeetMetersFloatEditor;
        m_ObjectCenterZ = FindPropertyEditor("CenterZ") as FeetMetersFloatEditor;
        m_ObjectBottom = FindPropertyEditor("Bottom") as FeetMetersFloatEditor;
        m_X1 = FindPropertyEditor("X1") as FeetMetersFloatEditor;
        m_Y1 = FindPropertyEditor("Y1") as FeetMetersFloatEditor;
        m_Z1 = FindPropertyEditor("Z1") as FeetMetersFloatEditor;
        m_X2 = FindPropertyEditor("X2") as FeetMetersFloatEditor;
        m_Y2 = FindPropertyEditor("Y2") as FeetMetersFloatEditor;
        m_Z2 = FindPropertyEditor("Z2") as FeetMetersFloatEditor;
        m_Sag = FindPropertyEditor("Sag") as FeetMetersFloatEditor;
        m_ObjectLength = FindPropertyEditor("Length") as FeetMetersFloatEditor;
        m_ObjectWidth = FindPropertyEditor("Width") as FeetMetersFloatEditor;
        m_ObjectHeight = FindPropertyEditor("Height") as FeetMetersFloatEditor;
        m_ObjectDepth = FindPropertyEditor("Depth") as FeetMetersFloatEditor;
        m_ObjectSize = FindPropertyEditor("Size") as FeetMetersFloatEditor;
        m_ObjectDiameter = FindPropertyEditor("Diameter") as FeetMetersFloatEditor;
        m_Radius = FindPropertyEditor("Radius") as FeetMetersFloatEditor;
        m_Sag = FindPropertyEditor("Sag") as FeetMetersFloatEditor;
        m_ObjectRotation = FindPropertyEditor("Rotation") as AngleFloatEditor;
        m_ObjectAngle = FindPropertyEditor("Angle") as AngleFloatEditor;
        m_windowOpeningX = FindPropertyEditor("X") as FeetMetersFloatEditor;
        m_windowOpeningY = FindPropertyEditor("Y") as FeetMetersFloatEditor;
        m_windowWidth = FindPropertyEditor("WindowWidth") as FeetMetersFloatEditor;
        m_windowHeight = FindPropertyEditor("WindowHeight") as FeetMetersFloatEditor;
        m_FontSize = FindPropertyEditor("FontSize") as FloatEditor;
        m_SpaceBetween = FindPropertyEditor("SpaceBetween") as FeetMetersFloatEditor;
        m_Copies = FindPropertyEditor("NumberOfCopies") as IntEditor;

        m_BackgroundText = FindPropertyEditor("BackgroundText") as BoolEditor;
        m_BoldText = FindPropertyEditor("BoldText") as BoolEditor;
        m_UnderlineText = FindPropertyEditor("UnderlineText") as BoolEditor;
        m_OutlineThickness = FindPropertyEditor("OutlineThickness") as NoUnitsFloatEditor;
        m_OutlineColor = FindPropertyEditor("OutlineColor") as ColorEditor;
        m_BackgrounColor = FindPropertyEditor("BackgrounColor") as ColorEditor;
        m_Address = FindPropertyEditor("Address") as StringEditor;
        m_Latitude = FindPropertyEditor("Latitude") as NoUnitsFloatEditor;
        m_Longitude = FindPropertyEditor("Longitude") as NoUnitsFloatEditor;
        m_ShowMap = FindPropertyEditor("ShowMap") as BoolEditor;
        m_Thickness = FindPropertyEditor("Thickness") as NoUnitsFloatEditor;
        m_MapProvider = FindPropertyEditor("MapProvider") as DropDownEditor;
        m_MapType = FindPropertyEditor("MapType") as DropDownEditor;
        m_MapSize = FindPropertyEditor("MapSize") as NoUnitsFloatEditor;
        m_Labels = FindPropertyEditor("Labels") as BoolEditor;
        m_ShowBuildings = FindPropertyEditor("ShowBuildings") as BoolEditor;
        m_HeightScale = FindPropertyEditor("HeightScale") as NoUnitsFloatEditor;
        m_FloorHeight = FindPropertyEditor("FloorHeight") as FeetMetersFloatEditor;
        m_UseColliders = FindPropertyEditor("UseColliders") as BoolEditor;
        m_MinFloors = FindPropertyEditor("MinFloors") as NoUnitsFloatEditor;
        m_MaxFloors = FindPropertyEditor("MaxFloors") as NoUnitsFloatEditor;
    }
    /// <summary>
    /// The base properties are created first, then BHPropertyUtil.CreateAllProperties is run on
    /// this panel instance.
    /// </summary>
    public override void CreateProperties()
    {
        base.CreateProperties();
        BHPropertyUtil.CreateAllProperties(this);
        
    }
    /// <summary>
    /// Properties and listeners are set up before ClearPanel resets visibility. The globally
    /// selected object, if there is one, is then loaded so the panel opens on it. After that, the
    /// image list and building settings are requested, and the map-size slider's release is hooked
    /// up.
    /// </summary>
    public override void Init()
    {
        base.Init();

        CreateProperties();
        SetupInputFieldListeners();
        
        ClearPanel();

        // If the selected object has no ObjectDataDisplay, GetComponent returns null and
        // UpdatePanel returns right after its base call.
        GameObject currentObject = IXTELIXSingleton<A1ABHEventController>.Instance.ActiveSelectedObj;
        if (currentObject != null)
        {
            UpdatePanel(currentObject.GetComponent<ObjectDataDisplay>());
        }

        //Get Object Data when opening Menu
        GetImageList();
        // Requests data only when a construction building is already cached as the selection;
        // otherwise nothing is sent.
        ReceiveDataFromBuildingSettings();
        // Overload resolution picks OnMapSizeChanged(float) for the slider's release event.
        mapSizeSlider.gameObject.GetComponent<IXTELIXSliderMessenger>().sliderReleased += OnMapSizeChanged;
    }
    /// <summary>
    /// Sketchpad mode is chosen only when the active sub-app is Sketchpad and the selection is a
    /// sketchpad object. Every other case falls back to NORMAL, including the Jobsite Designer
    /// sub-app. JOBSITEDESIGNER mode is therefore never set from here.
    /// </summary>
    private void ChangeMenuModeBasedOnCurrentSelection()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad)
        {
            if (IsObjectASketchPadObject())
            {
                SetSketchPadMode();
            }
            else
            {
                SetNormalMode();
            }
        }
        else
        {
            SetNormalMode();
        }
    }

    /// <summary>
    /// Returns false when nothing is selected. Otherwise any matching custom object name returns
    /// true, and only then is the exact type of the selection's BasicObjectLogic checked against
    /// sketchPadTypes.
    /// </summary>
    private bool IsObjectASketchPadObject()
    {
        if (SelectedObj == null)
        {
            return false;
        }
        
        foreach (string fileName in sketchPadObjectURLs)
        {
            if (Utilities.IsObjectOfCustomType(SelectedObj, fileName))
                return true;
        }
            
        return sketchPadTypes.Contains((SelectedObj.GetComponent<BasicObjectLogic>()).GetType());
    }

    /// <summary>
    /// After the base clear, visibility is worked out again. While no logic is cached every
    /// HasEditor call returns false, so every container and editor is hidden. A logic cached
    /// earlier stays cached and keeps its editors visible.
    /// </summary>
    public override void ClearPanel()
    {
        base.ClearPanel();
        UpdateActiveEditors();
    }
    
    /// <summary>
    /// A null display returns after the base call and leaves the previous selection cached. The
    /// mode is re-evaluated only when the display changes. Visibility is set before values, and the
    /// refreshed values include UpdateEditorValues re-toggling the three text background editors.
    /// </summary>
    public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
    {
        base.UpdatePanel(_objectDataDisplay);
        
        if (_objectDataDisplay == null)
        {
            return;
        }
        if (ObjectDataDisplay != _objectDataDisplay)
        {
            ObjectDataDisplay = _objectDataDisplay;
            ChangeMenuModeBasedOnCurrentSelection();
        }
        // This forced refresh runs on every update, not only when the selection changes.
        RefreshDropDownOptions(true);
        UpdateActiveEditors();
        UpdateEditorValues();
        jobsiteObjectsDropdownMenu.UpdateSelection(_objectDataDisplay.CurrentObjectLogic);
        GetImageList();
    }

    /// <summary>
    /// NORMAL, JOBSITEDESIGNER and any other value use RefreshOptions. SKETCHPAD loads sketchpad
    /// objects only and does not use forceRefresh. Afterwards the cached selection is applied again
    /// so the dropdown shows it among the new options.
    /// </summary>
    public void RefreshDropDownOptions(bool forceRefresh = false)
    {
        switch (jobsiteMenuMode)
        {
            case JobsiteMenuMode.NORMAL:
            jobsiteObjectsDropdownMenu.RefreshOptions(forceRefresh);
            break;
        
            case JobsiteMenuMode.SKETCHPAD:
            jobsiteObjectsDropdownMenu.GetSketchPadObjects();
            break;
            
            default:
            jobsiteObjectsDropdownMenu.RefreshOptions(forceRefresh);
            break;
        }
        if (objectDataDisplay != null)
        {
            jobsiteObjectsDropdownMenu.UpdateSelection(objectDataDisplay.CurrentObjectLogic);
        }
    }

    /// <summary>
    /// Names passed here are field names such as nameof(m_ObjectCenterX), parsed into
    /// EditObjectPanelEditors. Each one must therefore be an enum member spelled exactly the same,
    /// or Enum.Parse throws ArgumentException. Renaming a field without renaming the enum member
    /// breaks this lookup. With no logic cached, the method returns false before parsing.
    /// </summary>
    bool HasEditor(string editorName)
    {
        if (MyLogic == null) return false;
        return MyLogic.GetVisibleEditors().Contains((EditObjectPanelEditors)Enum.Parse(typeof(EditObjectPanelEditors), editorName));
    }

    /// <summary>
    /// Same check for callers that already have the enum value, such as the container flags.
    /// </summary>
    bool HasEditor(EditObjectPanelEditors editorName)
    {
        if (MyLogic == null) return false;
        return MyLogic.GetVisibleEditors().Contains(editorName);
    }

    /// <summary>
    /// Tilt-up panel editors. Their values mirror the current opening in TiltUpOpeningsParameter,
    /// and UpdateTiltUpOpeningsMenu enables them only when a real opening is selected.
    /// </summary>
    [Header("Tilt Panel")]
    [SerializeField] private GameObject TiltUpPanelContainer;
    /// <summary>
    /// TMP dropdown read by WindowOpeningDropDownSelection. It is separate from the m_Opening
    /// editor, which goes through UpdateCurrentOpening.
    /// </summary>
    [SerializeField] private TMP_Dropdown openingDropDown;
    [SerializeField] private DropDownEditor m_Opening = null;
    public int Opening { get => opening; set => opening = value; }
    int opening;
    [SerializeField] private FeetMetersFloatEditor m_windowOpeningX = null;
    public float WindowOpeningX { get => windowOpeningX; set => windowOpeningX = value; }
    float windowOpeningX;
    [SerializeField] private FeetMetersFloatEditor m_windowOpeningY = null;
    public float WindowOpeningY { get => windowOpeningY; set => windowOpeningY = value; }
    float windowOpeningY;
    [SerializeField] private FeetMetersFloatEditor m_windowWidth = null;
    public float WindowWidth { get => windowWidth; set => windowWidth = value; }
    float windowWidth;
    [SerializeField] private FeetMetersFloatEditor m_windowHeight = null;
    public float WindowHeight { get => windowHeight; set => windowHeight = value; }
    float windowHeight;

    /// <summary>
    /// RefreshEditorList runs first so that GetVisibleEditors reflects the logic's current state.
    /// Containers and single editors are toggled independently. In Unity, an editor whose own flag
    /// is on stays invisible while its container is inactive.
    /// </summary>
    public override void UpdateActiveEditors()
    {
        base.UpdateActiveEditors();

        if (MyLogic != null)
        {
            MyLogic.RefreshEditorList();
        }
        DescriptionContainer.SetActive(HasEditor(EditObjectPanelEditors.DescriptionContainer));
        PositionContainer.SetActive(HasEditor(EditObjectPanelEditors.PositionContainer));
        DimensionsContainer.SetActive(HasEditor(EditObjectPanelEditors.DimensionsContainer));
        CustomizationsContainer.SetActive(HasEditor(EditObjectPanelEditors.CustomizationsContainer));
        DuplicateContainer.SetActive(HasEditor(EditObjectPanelEditors.DuplicateContainer));

        m_ObjectCenterX.gameObject.SetActive(HasEditor(nameof(m_ObjectCenterX)));
        m_ObjectCenterY.gameObject.SetActive(HasEditor(nameof(m_ObjectCenterY)));
        m_ObjectCenterZ.gameObject.SetActive(HasEditor(nameof(m_ObjectCenterZ)));
        m_ObjectBottom.gameObject.SetActive(HasEditor(nameof(m_ObjectBottom)));
        m_ShowX.gameObject.SetActive(HasEditor(nameof(m_ShowX)));
        m_ShowY.gameObject.SetActive(HasEditor(nameof(m_ShowY)));
        m_ShowZ.gameObject.SetActive(HasEditor(nameof(m_ShowZ)));
        // The show-dimension row appears when at least one of the three toggles was just
        // activated. activeSelf reads each toggle's own flag, whether or not DimensionsContainer
        // is visible.
        if (m_ShowX.gameObject.activeSelf || m_ShowY.gameObject.activeSelf || m_ShowZ.gameObject.activeSelf)
        {
            ShowDimensionContainer.SetActive(true);
        }
        else
        {
            ShowDimensionContainer.SetActive(false);
        }
        m_ObjectLength.gameObject.SetActive(HasEditor(nameof(m_ObjectLength)));
        m_ObjectWidth.gameObject.SetActive(HasEditor(nameof(m_ObjectWidth)));
        m_ObjectHeight.gameObject.SetActive(HasEditor(nameof(m_ObjectHeight)));
        m_ObjectDepth.gameObject.SetActive(HasEditor(nameof(m_ObjectDepth)));
        m_ObjectSize.gameObject.SetActive(HasEditor(nameof(m_ObjectSize)));
        m_ObjectDiameter.gameObject.SetActive(HasEditor(nameof(m_ObjectDiameter)));
        m_Radius.gameObject.SetActive(HasEditor(nameof(m_Radius)));
        m_ObjectRotation.gameObject.SetActive(HasEditor(nameof(m_ObjectRotation)));
        m_ObjectAngle.gameObject.SetActive(HasEditor(nameof(m_ObjectAngle)));
        m_ObjectColor.gameObject.SetActive(HasEditor(nameof(m_ObjectColor)));
        m_ObjectTransparent.gameObject.SetActive(HasEditor(nameof(m_ObjectTransparent)));
        m_Image.gameObject.SetActive(HasEditor(nameof(m_Image)));
        uploadImageButton.SetActive(HasEditor(nameof(uploadImageButton)));
        change3DObject.SetActive(HasEditor(nameof(change3DObject)));
        scaleImageBtnObj.SetActive(HasEditor(nameof(scaleImageBtnObj)));
        m_X1.gameObject.SetActive(HasEditor(nameof(m_X1)));
        m_Y1.gameObject.SetActive(HasEditor(nameof(m_Y1)));
        m_Z1.gameObject.SetActive(HasEditor(nameof(m_Z1)));
        m_X2.gameObject.SetActive(HasEditor(nameof(m_X2)));
        m_Y2.gameObject.SetActive(HasEditor(nameof(m_Y2)));
        m_Z2.gameObject.SetActive(HasEditor(nameof(m_Z2)));
        m_Sag.gameObject.SetActive(HasEditor(nameof(m_Sag)));
        MapDetailsSection.SetActive(HasEditor(nameof(MapDetailsSection)));

        // Building details show only in the Jobsite Designer sub-app, even when the logic lists
        // them.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.JobsiteDesigner)
        {
            BuildingDetailsSection.SetActive(false);
        }
        else
        {
            BuildingDetailsSection.SetActive(HasEditor(nameof(BuildingDetailsSection)));
        }
        TextPropertiesContainer.SetActive(HasEditor(nameof(TextPropertiesContainer)));
        m_TextToDisplay.gameObject.SetActive(HasEditor(nameof(m_TextToDisplay)));
        m_FontSize.gameObject.SetActive(HasEditor(nameof(m_FontSize)));
        m_BackgroundText.gameObject.SetActive(HasEditor(nameof(m_BackgroundText)));
        m_BoldText.gameObject.SetActive(HasEditor(nameof(m_BoldText)));
        m_UnderlineText.gameObject.SetActive(HasEditor(nameof(m_UnderlineText)));
        m_BackgrounColor.gameObject.SetActive(HasEditor(nameof(m_BackgrounColor)));
        m_OutlineThickness.gameObject.SetActive(HasEditor(nameof(m_OutlineThickness)));
        m_OutlineColor.gameObject.SetActive(HasEditor(nameof(m_OutlineColor)));
        TiltUpPanelContainer.SetActive(HasEditor(nameof(TiltUpPanelContainer)));
        m_Hollow.gameObject.SetActive(HasEditor(nameof(m_Hollow)));
        m_Floors.gameObject.SetActive(HasEditor(nameof(m_Floors)));
        m_Thickness.gameObject.SetActive(HasEditor(nameof(m_Thickness)));
    }
    /// <summary>
    /// Refreshes values after an edit ends, but only when both a selection and a display are
    /// cached. The incoming flag is ignored and true is passed on.
    /// </summary>
    public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
    {
        if (SelectedObj == null || ObjectDataDisplay == null)
        {
            return;
        }

        UpdateEditorValues(true);
    }

    /// <summary>
    /// Copies every value from MyLogic into the bound properties whatever the shape, so properties
    /// behind hidden editors are refreshed too. The bTransformOnly flag is never read. A non-null
    /// ObjectDataDisplay guarantees MyLogic belongs to it, so this early return is the only guard
    /// needed.
    /// </summary>
    public override void UpdateEditorValues(bool bTransformOnly = false)
    {
        if (ObjectDataDisplay == null)
        {
            return;
        }
        Shape = MyLogic.GetJobsiteMenuShape();
        Name = MyLogic.Name();
        ShowX = MyLogic.ShowX();
        ShowY = MyLogic.ShowY();
        ShowZ = MyLogic.ShowZ();
        CenterX = MyLogic.CenterX();
        CenterY = MyLogic.CenterY();
        CenterZ = MyLogic.CenterZ();
        Bottom = MyLogic.Bottom();
        Length = MyLogic.Length();
        Height = MyLogic.Height();
        Width = MyLogic.Width();
        Depth = MyLogic.Depth();
        Size = MyLogic.Size();
        Diameter = MyLogic.Diameter();
        // Rotation and Angle go through setters that reshape the value for Custom objects, so the
        // property can differ from what the logic returned.
        Rotation = MyLogic.Rotation();
        Angle = MyLogic.Angle();
        // A colour that differs from the cached one goes back to the logic through SetObjectColor,
        // but only while the colour picker object is active.
        Color = MyLogic.Color();
        Transparent = MyLogic.Transparent();
        Text = MyLogic.Text();
        // FontSize reads the same MyLogic.Size() value as Size.
        FontSize = MyLogic.Size();
        BackgroundText = MyLogic.Background();
        BackgrounColor = MyLogic.BackgroundColor();
        OutlineColor = MyLogic.OutlineColor();
        OutlineThickness = MyLogic.OutlineThickness();
        BoldText = MyLogic.Bold();
        UnderlineText = MyLogic.Underline();
        // These three editors are shown only when the text has a background. This runs after
        // UpdateActiveEditors in UpdatePanel, so it overrides the visibility that method just gave
        // them.
        m_BackgrounColor.gameObject.SetActive(BackgroundText);
        m_OutlineThickness.gameObject.SetActive(BackgroundText);
        m_OutlineColor.gameObject.SetActive(BackgroundText);
        Address = MyLogic.Address();
        m_Address.m_input.ForceLabelUpdate();
        Latitude = MyLogic.Latitude();
        Longitude = MyLogic.Longitude();
        ShowMap = MyLogic.ShowMap();
        // Options are replaced before the index is set, so the index refers to the list for the
        // current provider.
        m_MapProvider.UpdateOptions(MyLogic.GetMapsProviderNames());
        m_MapProvider.LinkedSetInputField(MyLogic.MapProvider());
        m_MapType.UpdateOptions(MyLogic.GetMapTypes());
        m_MapType.LinkedSetInputField(MyLogic.MapType());
        MapSize = MyLogic.MapSize();
        // The slider is set directly so its position matches MapSize.
        mapSizeSlider.value = MapSize;
        Labels = MyLogic.Labels();
        ShowBuildings = MyLogic.ShowBuildings();
        HeightScale = MyLogic.HeightScale();
        FloorHeight = MyLogic.FloorHeight();
        MinFloors = MyLogic.MinFloors();
        MaxFloors = MyLogic.MaxFloors();
        HeightScale =  MyLogic.HeightScale();
        UseColliders = MyLogic.UseColliders();
        UpdateMapSizeText();
        // Thickness is at least 1; a logic value of 0 shows as 1, and 3 stays 3.
        Thickness = Mathf.Max(1, MyLogic.Thickness());
        X1 = MyLogic.X1();
        Y1 = MyLogic.Y1();
        Z1 = MyLogic.Z1();
        X2 = MyLogic.X2();
        Y2 = MyLogic.Y2();
        Z2 = MyLogic.Z2();
        Radius = MyLogic.Radius();
        Sag = MyLogic.Sag();
        // Tilt-up panels request their openings and construction buildings their settings. Each
        // request names its command type as a string through CommLineOut.
        if (MyLogic.GetJobsiteMenuShape() == PossibleShapesForJobsiteMenu.TiltUpPanel)
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.TiltUpOpenings(), nameof(TiltUpOpeningsCommand));
        } else if (MyLogic.GetJobsiteMenuShape() == PossibleShapesForJobsiteMenu.ConstrBuilding)
        {
            ReceiveDataFromBuildingSettings();
        }
    }
    /// <summary>
    /// Each editor gets an end-edit handler that forwards the bound property to MyLogic or to a
    /// helper. The handlers read MyLogic when they run, so they follow the current selection but
    /// assume one is cached.
    /// </summary>
    public override void SetupInputFieldListeners()
    {
        base.SetupInputFieldListeners();

        //Description Container
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectName.transform, () => { MyLogic.SendDescription(Name); });
        BHPropertyUtil.OnEndEditListenerToEnumField(m_ObjectShape.transform, () => { SetObjectShape(); });

        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterX.transform, () => { MyLogic.SendCenterX(CenterX); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterY.transform, () => { MyLogic.SendCenterY(CenterY); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectCenterZ.transform, () => { MyLogic.SendCenterZ(CenterZ); });
        // The bottom is sent together with the current Height and Diameter.
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectBottom.transform, () => { MyLogic.SendObjectBottom(Bottom, Height, Diameter); });

        BHPropertyUtil.OnEndEditListenerToToggle(m_ShowX.transform, () => { MyLogic.SendShowX(ShowX); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_ShowY.transform, () => { MyLogic.SendShowY(ShowY); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_ShowZ.transform, () => { MyLogic.SendShowZ(ShowZ); });

        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectLength.transform, () => { MyLogic.SendLength(Length); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectWidth.transform, () => { MyLogic.SendWidth(Width); });
        // Height, diameter and rotation go through helpers. SetHeight and SetDiameter put the
        // earlier bottom back after the size change.
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectHeight.transform, () => { SetHeight(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDepth.transform, () => { MyLogic.SendDepth(Depth); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectSize.transform, () => { MyLogic.SendSize(Size); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectDiameter.transform, () => { SetDiameter(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectRotation.transform, () => { SetRotation(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_ObjectAngle.transform, () => { MyLogic.SendAngle(Angle); });

        // Floors and hollow are posted as building settings rather than sent to the logic.
        BHPropertyUtil.OnEndEditListenerToIF(m_Floors.transform, () => { SetFloors(); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_Hollow.transform, () => { SetHollow(); });
 
        BHPropertyUtil.OnEndEditListenerToToggle(m_ObjectTransparent.transform, () => { MyLogic.SendTransparent(Transparent); });
        BHPropertyUtil.OnEndEditListenerToEnumField(m_Image.transform, () => { ImageChanged(); });
        
        BHPropertyUtil.OnEndEditListenerToIF(m_TextToDisplay.transform, () => { MyLogic.SendTextToDisplay(Text); });
        BHPropertyUtil.OnEndEditListenerToIF(m_FontSize.transform, () => { MyLogic.SendTextFontSize(FontSize); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_BackgroundText.transform, () => { MyLogic.SendTextBackground(BackgroundText); });
        BHPropertyUtil.OnEndEditListenerToIF(m_OutlineThickness.transform, () => { MyLogic.SendTextOutlineThickness(OutlineThickness); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_BoldText.transform, () => { MyLogic.SendTextBold(BoldText); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_UnderlineText.transform, () => { MyLogic.SendTextUnderline(UnderlineText); });
        
        // Any change to an endpoint, the radius or the sag resends the whole rope. UpdateRope does
        // nothing for shapes other than rope.
        BHPropertyUtil.OnEndEditListenerToIF(m_X1.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Y1.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Z1.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_X2.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Y2.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Z2.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Z2.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Radius.transform, () => { UpdateRope(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_Sag.transform, () => { UpdateRope(); });

        // Changes to the opening selection, size or offset all go through UpdateCurrentOpening,
        // which posts only when something differs from the cached opening.
        BHPropertyUtil.OnEndEditListenerToEnumField(m_Opening.transform, () => { UpdateCurrentOpening(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_windowHeight.transform, () => { UpdateCurrentOpening(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_windowWidth.transform, () => { UpdateCurrentOpening(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningX.transform, () => { UpdateCurrentOpening(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_windowOpeningY.transform, () => { UpdateCurrentOpening(); });

        BHPropertyUtil.OnEndEditListenerToIF(m_Thickness.transform, () => { OnThicknessChanged(); });
 
        // Map edits go to dedicated handlers. A provider change also resets and sends the map
        // type.
        BHPropertyUtil.OnEndEditListenerToEnumField(m_MapProvider.transform, () => { OnMapProviderChanged(); });
        BHPropertyUtil.OnEndEditListenerToEnumField(m_MapType.transform, () => { OnMapTypeChanged(); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_ShowMap.transform, () => { MyLogic.SendShowMap(ShowMap); });
        BHPropertyUtil.OnEndEditListenerToIF(m_MapSize.transform, () => { OnMapSizeChanged(); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_Labels.transform, () => { OnLabelsChanged(); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_ShowBuildings.transform, () => { OnShowBuildingsChanged(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_HeightScale.transform, () => { OnHeightScaleChanged(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_FloorHeight.transform, () => { OnFloorHeightChanged(); });
        BHPropertyUtil.OnEndEditListenerToToggle(m_UseColliders.transform, () => { OnUseCollidersChanged(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_MinFloors.transform, () => { OnMinFloorsChanged(); });
        BHPropertyUtil.OnEndEditListenerToIF(m_MaxFloors.transform, () => { OnMaxFloorsChanged(); });
    }

    void ImageChanged()
    {
        SetObjectImage();
    }

    /// <summary>
    /// Sends the shape only when the menu choice differs from the logic's shape. The enum is cast
    /// straight to PossibleShapes, so the two enums must share numeric values for matching shapes.
    /// Choosing _3D also registers Change3DObject as an external callback with CommLineOut.
    /// </summary>
    public void SetObjectShape()
    {
        
        if (MyLogic.GetJobsiteMenuShape() != Shape)
        {
            MyLogic.SendShape((PossibleShapes)Shape);
            if (Shape == PossibleShapesForJobsiteMenu._3D)
            {
                IXTELIXSingleton<CommLineOut>.Instance.AddExternallCallback(Change3DObject);
            }

        }

    }

    /// <summary>
    /// Saves the bottom before sending the new height. After a delay through FunctionDelayer, it
    /// resends that bottom with the new height and diameter so the base stays put. For example,
    /// with bottom 2 and height changed from 4 to 6, the bottom sent afterwards is still 2.
    /// </summary>
    void SetHeight()
    {
        float savedBottom = MyLogic.Bottom();
        MyLogic.SendHeight(Height);
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { MyLogic.SendObjectBottom(savedBottom, Height, Diameter); });
    }
    /// <summary>
    /// Same sequence as SetHeight, for a diameter change: save the bottom, send the diameter, then
    /// resend the saved bottom after the delay.
    /// </summary>
    void SetDiameter()
    {
        float savedBottom = MyLogic.Bottom();
        MyLogic.SendDiameter(Diameter);
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { MyLogic.SendObjectBottom(savedBottom, Height, Diameter); });
    }
    void SetRotation()
    {
        MyLogic.SendRotation(Rotation);
    }

    /// <summary>
    /// Sends only while an active GameObject named selectcolor exists, since GameObject.Find skips
    /// inactive objects. Colour assignments made when no picker is open are therefore not sent.
    /// </summary>
    public void SetObjectColor()
    {
        if (GameObject.Find("selectcolor") == null)
            return;

        MyLogic.SendColor(Color);
    }

    /// <summary>
    /// Same picker check as SetObjectColor. OnBackgrounColorChanged below follows the same rule.
    /// </summary>
    void OnOutlineColorChanged()
    {
        if (GameObject.Find("selectcolor") == null)
            return;

        MyLogic.SendTextOutlineColor(OutlineColor);
    }

    void OnBackgrounColorChanged()
    {
        if (GameObject.Find("selectcolor") == null)
            return;

        MyLogic.SendBackgroundColor(BackgrounColor);
    }

    /// <summary>
    /// Works only for rope shapes. It posts both endpoints, radius, sag and the colour as # plus an
    /// RGB hex string, so pure red becomes "#FF0000". It then clears the outline selection and
    /// reselects the rope after 0.25 seconds.
    /// </summary>
    private void UpdateRope()
    {
        if (ObjectDataDisplay.CurrentObjectLogic.MyShape == PossibleShapes.Rope)
        {
            WebCallsUtil.RopeScalingFinished(new RopeSettingsParameter()
            {
                ID = Settings.ID,
                X1 = X1,
                Y1 = Y1,
                Z1 = Z1,
                X2 = X2,
                Y2 = Y2,
                Z2 = Z2,
                Radius = Radius,
                Sag = Sag,
                strColor = "#" + ColorUtility.ToHtmlStringRGB(Color)
            });
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(SelectRopeAgain, .25f);
        }
    }

    /// <summary>
    /// Re-adds the outline renderers of whatever SelectedObj is when the delay ends. If the
    /// selection changed during the delay, the new object gets the outline.
    /// </summary>
    void SelectRopeAgain()
    {
        List<Renderer> renderers = new List<Renderer>(IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.GetRenderers(new GameObject[] { SelectedObj }));
        IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.AddRenderers(renderers.ToArray());
    }
    /// <summary>
    /// The first argument picks the direction: 2 here, 3 for Z right, 0 for X forward, 1 for X
    /// back. Copies and SpaceBetween come from PlayerPrefs, defaulting to 1 copy and a spacing of
    /// 10.
    /// </summary>
    public void DuplicateObjectZLeft()
    {
        MyLogic.DuplicateJobsiteObject(2, Copies, SpaceBetween);
    }
    public void DuplicateObjectZRight()
    {
        MyLogic.DuplicateJobsiteObject(3, Copies, SpaceBetween);
    }

    public void DuplicateObjectXForward()
    {
        MyLogic.DuplicateJobsiteObject(0, Copies, SpaceBetween);
    }
    public void DuplicateObjectXBack()
    {
        MyLogic.DuplicateJobsiteObject(1, Copies, SpaceBetween);
    }
    /// <summary>
    /// Stores the name, switches the draw manager found by FindObjectOfType into CUSTOM_BY_NAME
    /// drawing with modelButton as the active button, and sets createCustomObject.
    /// </summary>
    private void AddCustomObjectByName(string objectFileName)
    {
        fileName = objectFileName;
        FindObjectOfType<DrawManagerBH>().SetDrawState(PossibleShapes.CUSTOM_BY_NAME, modelButton);
        createCustomObject = true;
    }

    /// <summary>
    /// Instantiates the model selection panel from Resources under the menu's overlay content panel
    /// and switches the overlay on. It then gives the DTOModels3DLPPanelManager found in the scene
    /// this panel's selection and this GameObject.
    /// </summary>
    void Change3DObject()
    {
        overlayPanel = Instantiate(Resources.Load("3DLP/Jobsite/SelectDTOPanel3DLP") as GameObject, IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.OverlayContentPanel);
        GlobalSettings.SetOverlayContentActive(true);
        FindObjectOfType<DTOModels3DLPPanelManager>().SelectedObj = SelectedObj;
        FindObjectOfType<DTOModels3DLPPanelManager>().editObjectPanel = gameObject;
    }

    /// <summary>
    /// Asks WebCallsUtil to delete the object with the cached settings ID.
    /// </summary>
    private void Delete()
    {
        Debug.LogWarning("DeletingObject");
        WebCallsUtil.DeleteObject(Settings.ID);
    }
    /// <summary>
    /// Builds the JSON by string concatenation; ID abc gives {"ID":"abc"}, which is passed to
    /// SelectObjectToScale.
    /// </summary>
    private void ScaleImage()
    {
        IXTELIXSingleton<CommLineIn>.Instance.SelectObjectToScale("{\"ID\":\"" + Settings.ID + "\"}");
    }
    /// <summary>
    /// Requests building settings only when a construction building is selected. The request is
    /// deferred through FunctionDelayer with a delay of 0. SetHollow and SetFloors also use this as
    /// their post callback, so each post is followed by a fresh fetch.
    /// </summary>
    void ReceiveDataFromBuildingSettings()
    {
        if (ObjectDataDisplay != null)
        {
            if (MyLogic.GetJobsiteMenuShape() == PossibleShapesForJobsiteMenu.ConstrBuilding)
            {
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.BuildingSettings(), nameof(BuildingSettingsCommand));
                }, 0);
            }
        }
    }

    /// <summary>
    /// Keeps the received object for later posts and copies floors and hollow into the bound
    /// properties.
    /// </summary>
    public void UpdateBuildingSettings(BuildingSettingParameter parameter)
    {
        BuildingSettingParameter = parameter;
        Floors = parameter.floors;
        Hollow = parameter.hollow;
    }

    /// <summary>
    /// Writes only hollow into the cached settings and posts the whole object. The callback fetches
    /// the settings again.
    /// </summary>
    private void SetHollow()
    {
        BuildingSettingParameter.hollow = Hollow;
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.BuildingSettings(), BuildingSettingParameter, ReceiveDataFromBuildingSettings);
    }

    private void SetFloors()
    {
        BuildingSettingParameter.floors = Floors;
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.BuildingSettings(), BuildingSettingParameter, ReceiveDataFromBuildingSettings);
    }

    /// <summary>
    /// Ignored unless a tilt-up panel is selected. The cast throws InvalidCastException for any
    /// other parameter type. Dropdown entries line up with array indices, and the editors are
    /// filled and enabled only when currentOpening is above 0. For example, openings of length 3
    /// with currentOpening 2 fill the editors from openings[2], while currentOpening 0 shows zeros
    /// and locks them.
    /// </summary>
    public void UpdateTiltUpOpeningsMenu(AbstractParameter _abstractParameter)
    {
        if (MyLogic.GetJobsiteMenuShape() != PossibleShapesForJobsiteMenu.TiltUpPanel) return;
        TiltUpOpeningsParameter = (TiltUpOpeningsParameter) _abstractParameter;
        List<string> cutoutNames = CutoutNames(TiltUpOpeningsParameter.openings);
        m_Opening.UpdateOptions(cutoutNames);
        m_Opening.LinkedSetInputField(TiltUpOpeningsParameter.currentOpening);

        bool interactable = cutoutNames.Count > 0 && TiltUpOpeningsParameter.currentOpening > 0;
        if (interactable)
        {
            CutoutType cutout = TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening];

            WindowWidth = cutout.w;
            WindowHeight = cutout.h;
            WindowOpeningX = cutout.x;
            WindowOpeningY = cutout.y;
        } else
        {
            WindowWidth = 0;
            WindowHeight = 0;
            WindowOpeningX = 0;
            WindowOpeningY = 0;
        }
        ((CustomFloatEditor)m_windowHeight).Interactable = interactable;
        ((CustomFloatEditor)m_windowWidth).Interactable = interactable;
        ((CustomFloatEditor)m_windowOpeningX).Interactable = interactable;
        ((CustomFloatEditor)m_windowOpeningY).Interactable = interactable;
    }

    /// <summary>
    /// The first label is fixed, followed by names from index 1 onward, so list index i matches
    /// openings[i]. Arrays of length 0 or 1 give just the first label, and a null array throws.
    /// </summary>
    public List<string> CutoutNames(CutoutType[] Openings)
    {
        List<string> result = new();
        result.Add("Select Opening...");
        for (int i = 1; i < Openings.Length; i++)
        {
            string cutOut = Openings[i].name;
            result.Add(cutOut);
        }
        return result;
    }

    /// <summary>
    /// Flags an add, clears remove, and posts the cached parameter. RequestServerUpdate then
    /// fetches the openings again.
    /// </summary>
    private void AddNewOpening()
    {
        TiltUpOpeningsParameter.addOpening = true;
        TiltUpOpeningsParameter.removeOpening = false;
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
    }

    private void RemoveSelectedOpening()
    {
        TiltUpOpeningsParameter.addOpening = false;
        TiltUpOpeningsParameter.removeOpening = true;
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
    }

    /// <summary>
    /// Returns early when nothing changed. Otherwise the editor values are written into the opening
    /// that was current before the switch, then currentOpening moves to the dropdown's Opening and
    /// the result is posted. This order matters: size edits belong to the old index and must not
    /// land on the newly chosen opening.
    /// </summary>
    private void UpdateCurrentOpening()
    {
        if (!HasOpeningChanged()) return;
        
        TiltUpOpeningsParameter.addOpening = false;
        TiltUpOpeningsParameter.removeOpening = false;
        // Both flags are cleared just above, so the post is a plain update rather than an add or a
        // remove.
        TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].w = WindowWidth;
        TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].h = WindowHeight;
        TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].x = WindowOpeningX;
        TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].y = WindowOpeningY;
        TiltUpOpeningsParameter.currentOpening = Opening;
        
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
    }

    /// <summary>
    /// Compares the dropdown index and the four editor values with the cached current opening using
    /// exact float equality, so any difference at all counts as a change. The width check reads the
    /// windowWidth field, which is what WindowWidth returns.
    /// </summary>
    private bool HasOpeningChanged()
    {
        if (TiltUpOpeningsParameter.currentOpening != Opening) return true;
        if (TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].x != WindowOpeningX) return true;
        if (TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].y != WindowOpeningY) return true;
        if (TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].w != windowWidth) return true;
        if (TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].h != WindowHeight) return true;

        return false;
    }

    /// <summary>
    /// Post callback for the tilt-up methods. It requests the openings again through
    /// TiltUpOpeningsCommand.
    /// </summary>
    public void RequestServerUpdate()
    {
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.TiltUpOpenings(), nameof(TiltUpOpeningsCommand));
    }

    /// <summary>
    /// Switches the current opening to the TMP dropdown's index and posts it. Unlike
    /// UpdateCurrentOpening, it does not save the editor values first.
    /// </summary>
    public void WindowOpeningDropDownSelection()
    {
        TiltUpOpeningsParameter.addOpening = false;
        TiltUpOpeningsParameter.removeOpening = false;
        TiltUpOpeningsParameter.currentOpening = openingDropDown.value;
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
    }

    void SubmitAddress()
    {
        // Windows inserts carriage returns, twice, on every input field's newline
        Address = Address.Replace("\r\n", "\n");
        // The normalised text is sent, so "A\r\nB" arrives as "A\nB".
        MyLogic.SendAddress(Address);
    }

    void SubmitLatLong()
    {
        MyLogic.SendLatitudeLongitude(Latitude, Longitude);
    }

    void SetMyLocation()
    {
        MyLogic.FindMyLocation();
    }

    void ClearMap()
    {
        MyLogic.SendClearMap();
    }

    /// <summary>
    /// Only map logic can be converted; the pattern match makes this do nothing for any other logic
    /// type.
    /// </summary>
    void ConvertMapToGround()
    {
        if (MyLogic is MapObjectLogic mapLogic)
        {
            mapLogic.ConvertMapToGroundObject(1024);
        }
    }

    void ConvertMapToGridSizedGround()
    {
        if (MyLogic is MapObjectLogic mapLogic)
        {
            mapLogic.ConvertMapToGridSizedGroundObject();
        }
    }

    /// <summary>
    /// After the provider is sent, the map type editor is reset to its first entry and that type is
    /// sent as well.
    /// </summary>
    void OnMapProviderChanged()
    {
        MyLogic.SendMapProvider(m_MapProvider.GetValue(-1));
        m_MapType.LinkedSetInputField(0);
        OnMapTypeChanged();
    }

    void OnMapTypeChanged()
    {
        MyLogic.SendMapType(m_MapType.GetValue(-1));
    }
    /// <summary>
    /// The slider path passes the value through the float Trim extension before storing it, then
    /// shares the send path used by the editor's end-edit handler.
    /// </summary>
    void OnMapSizeChanged(float value)
    {
        MapSize = value.Trim();
        OnMapSizeChanged();
    }
    void OnMapSizeChanged()
    {
        MyLogic.SendMapSize(MapSize);
    }

    /// <summary>
    /// Also runs on every OnlineMaps position change while the panel is enabled, and does nothing
    /// when no logic is cached. The unit label is US unless IsMetric is set.
    /// </summary>
    void UpdateMapSizeText()
    {
        if (MyLogic == null)
            return;

        var outputUnit = CRPPUnits.Unit.US;
        if (ExtensionMethods.IsMetric)
        {
            outputUnit = CRPPUnits.Unit.Metric;
        }

        // The map width is shown in feet, or in metres when the metric setting is on.
        mapSizeText.text = "Map Width: " + ExtensionMethods.ConvertMetrics(MyLogic.MapSizePhysical(), true).TrimAll().ToString() + CRPPUnits.strUnitLength(outputUnit);
    }

    void OnLabelsChanged()
    {
        MyLogic.SendMapLabels(Labels);
    }

    void OnShowBuildingsChanged()
    {
        MyLogic.SendShowBuildings(ShowBuildings);
    }

    void OnHeightScaleChanged()
    {
        MyLogic.SendHeightScale(HeightScale);
    }

    void OnFloorHeightChanged()
    {
        MyLogic.SendFloorHeight(FloorHeight);
    }

    void OnUseCollidersChanged()
    {
        MyLogic.SendUseColliders(UseColliders);
    }

    void OnMinFloorsChanged()
    {
        MyLogic.SendMinFloors(MinFloors);
    }

    void OnMaxFloorsChanged()
    {
        MyLogic.SendMaxFloors(MaxFloors);
    }

    void OnThicknessChanged()
    {
        MyLogic.SendThickness(Thickness);
    }

    /// <summary>
    /// Logs the result along with the data size, or 0 when there is no data, and returns if the
    /// dialog was cancelled. Otherwise it base64-encodes the file's bytes and posts them with only
    /// the file name. For example, a path ending in photos/site.png gives site.png, the name
    /// SetImageToNewUpload later searches for. ImageUploaded runs after the post.
    /// </summary>
    private void onOpenFilesComplete(bool selected, string singleFile, string[] files)
    {
        Debug.Log("onOpenFilesComplete: " + selected + " - '" + singleFile + "' - " + (FileBrowser.Instance.CurrentOpenSingleFileData == null ? "0" : Crosstales.Common.Util.BaseHelper.FormatBytesToHRF(FileBrowser.Instance.CurrentOpenSingleFileData.Length)), this);
        if (!selected) return;
        byte[] bytes = FileBrowser.Instance.CurrentOpenSingleFileData;
        uploadedFilename = System.IO.Path.GetFileName(FileBrowser.Instance.CurrentOpenSingleFileName);
        //POST 
        UploadImageParameter parameter = new UploadImageParameter { fileName = uploadedFilename, imageData = System.Convert.ToBase64String(bytes) };
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), parameter, ImageUploaded);
    }
    /// <summary>
    /// Coroutine version of the same upload. It waits one second, polls every frame until the file
    /// browser has data, and then posts it the same way.
    /// </summary>
    IEnumerator WaitForData()
    {
        yield return new WaitForSeconds(1);
        byte[] bytes = FileBrowser.Instance.CurrentOpenSingleFileData;
        while (bytes == null)
        {
            yield return null;
            bytes = FileBrowser.Instance.CurrentOpenSingleFileData;
        }
        uploadedFilename = System.IO.Path.GetFileName(FileBrowser.Instance.CurrentOpenSingleFileName);
        //POST 
        UploadImageParameter parameter = new UploadImageParameter { fileName = uploadedFilename, imageData = System.Convert.ToBase64String(bytes) };
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), parameter, ImageUploaded);
    }
    void GetImageList()
    {
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ObjectImage(), nameof(ObjectImageCommand));
    }
    /// <summary>
    /// Options are replaced before the server's index is applied, so the index refers to the new
    /// list.
    /// </summary>
    public void PopulateImageList(ObjectImageParameter parameter)
    {
        ObjectImageParameter = parameter;
        m_Image.UpdateOptions(parameter.imageList.listText);
        m_Image.LinkedSetInputField(parameter.imageList.selectedIndex);
    }
    /// <summary>
    /// Posts only when the chosen index differs from the cached one. The cache is updated first, so
    /// repeated end-edit events with the same index do not post again.
    /// </summary>
    void SetObjectImage()
    {
        if (Image != ObjectImageParameter.imageList.selectedIndex)
        {
            ObjectImageParameter.imageList.selectedIndex = Image;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ObjectImage(), ObjectImageParameter);
        }
    }
    /// <summary>
    /// Opens a single-file dialog limited to jpg and png. The chosen file arrives through
    /// onOpenFilesComplete.
    /// </summary>
    public void OpenFileBrowser()
    {
        string[] filters = new string[] { "jpg", "png" };
        FileBrowser.Instance.OpenSingleFile("Open Image", "", "", filters);
    }
    void CloseBrowser()
    {
    }
    /// <summary>
    /// Uploads every non-empty path by reading the file from disk. uploadedFilename ends up holding
    /// the last name, so SetImageToNewUpload selects only that file.
    /// </summary>
    void OpenFile(string[] paths)
    {
        foreach (string s in paths)
        {
            if (!String.IsNullOrEmpty(s))
            {
                uploadedFilename = System.IO.Path.GetFileName(s);
                // POST
                URILibrary.UploadImage();

                byte[] bytes = System.IO.File.ReadAllBytes(s);
                if (bytes != null)
                {
                    UploadImageParameter parameter = new UploadImageParameter { fileName = uploadedFilename, imageData = System.Convert.ToBase64String(bytes) };
                    IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), parameter, ImageUploaded);
                }
            }
        }
    }

    /// <summary>
    /// After an upload, fetches the image list again and passes SetImageToNewUpload as the
    /// callback.
    /// </summary>
    private void ImageUploaded()
    {
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ObjectImage(), nameof(ObjectImageCommand), SetImageToNewUpload);
    }
    /// <summary>
    /// Picks the first entry equal to the uploaded name and applies it; if nothing matches, nothing
    /// changes. For example, a list of a.png and site.png with site.png uploaded sets Image to 1
    /// and posts it.
    /// </summary>
    void SetImageToNewUpload()
    {
        for (int i = 0; i < ObjectImageParameter.imageList.listText.Count; i++)
        {
            if (ObjectImageParameter.imageList.listText[i] == uploadedFilename)
            {
                Image = i;
                SetObjectImage();
                break;
            }
        }
    }
    /// <summary>
    /// Each mode setter stores the mode, toggles the buttons and then force-refreshes the dropdown
    /// for that mode.
    /// </summary>
    public void SetNormalMode()
    {
        jobsiteMenuMode = JobsiteMenuMode.NORMAL;
        
        ToggleObjectButtonByMode(jobsiteMenuMode);
        RefreshDropDownOptions(true);
    }
    public void SetSketchPadMode()
    {
        jobsiteMenuMode = JobsiteMenuMode.SKETCHPAD;
        
        ToggleObjectButtonByMode(jobsiteMenuMode);
        RefreshDropDownOptions(true);
    }

    public void SetJobSiteDesignerMode()
    {
        jobsiteMenuMode = JobsiteMenuMode.JOBSITEDESIGNER;
        
        ToggleObjectButtonByMode(jobsiteMenuMode);
        RefreshDropDownOptions(true);
    }

    /// <summary>
    /// NORMAL and JOBSITEDESIGNER show the full object set and hide the operator, pen, arrow and
    /// truck buttons, with the map button tied to the account's sketchpad licence flag. SKETCHPAD
    /// shows box, z-cylinder, text, operator, pen, arrows, map and truck and hides the rest. Any
    /// other value leaves the buttons as they were.
    /// </summary>
    private void ToggleObjectButtonByMode(JobsiteMenuMode mode)
    {
        if (mode == JobsiteMenuMode.NORMAL || mode == JobsiteMenuMode.JOBSITEDESIGNER)
        {
            modelButton.gameObject.SetActive(true);
            cylinderButton.gameObject.SetActive(true);
            sphereButton.gameObject.SetActive(true);
            buildingButton.gameObject.SetActive(true);
            beamButton.gameObject.SetActive(true);
            latticeButton.gameObject.SetActive(true);
            ropeButton.gameObject.SetActive(true);
            panelButton.gameObject.SetActive(true);
            groundButton.gameObject.SetActive(true);
            imageButton.gameObject.SetActive(true);
            zCylinderButton.gameObject.SetActive(true);
            boxButton.gameObject.SetActive(true);
            textButton.gameObject.SetActive(true);
            fieldOperatorButton.gameObject.SetActive(false);
            penButton.gameObject.SetActive(false);
            arrowButtonsContainer.gameObject.SetActive(false);
            mapButton.gameObject.SetActive(IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense);
            truckButton.gameObject.SetActive(false);
        }
        else if (mode == JobsiteMenuMode.SKETCHPAD )
        {
            modelButton.gameObject.SetActive(false);
            cylinderButton.gameObject.SetActive(false);
            sphereButton.gameObject.SetActive(false);
            buildingButton.gameObject.SetActive(false);
            beamButton.gameObject.SetActive(false);
            boxButton.gameObject.SetActive(true);
            latticeButton.gameObject.SetActive(false);
            ropeButton.gameObject.SetActive(false);
            panelButton.gameObject.SetActive(false);
            groundButton.gameObject.SetActive(false);
            imageButton.gameObject.SetActive(false);
            zCylinderButton.gameObject.SetActive(true);
            textButton.gameObject.SetActive(true);
            fieldOperatorButton.gameObject.SetActive(true);
            penButton.gameObject.SetActive(true);
            arrowButtonsContainer.gameObject.SetActive(true);
            mapButton.gameObject.SetActive(true);
            truckButton.gameObject.SetActive(true);
        }
    }
}
}
