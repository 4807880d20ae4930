/*
 * Runs the jobsite object-editing panel. It shows or hides each editor widget based on the
 * selected object's visible-editor list, fills the widgets from that object's logic, and sends
 * user edits back through the logic's Send methods or as posts to server URIs. OnEnable wires the
 * button and event handlers and then calls Init, which clears the panel and hands the current
 * selection to UpdatePanel. For a newly selected object, UpdatePanel caches its logic and
 * settings, detaches the editor listeners, toggles and fills the editors, asks the server for
 * extra data, and then reattaches the listeners. Server replies come back through static command
 * events for tilt-up openings, building settings and the image list; these refresh their editors
 * and cache the parameter objects that later edits change and post again. The active sub-app
 * decides which object-creation buttons are visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Battlehub.RTEditor;
using Crosstales.Common.Util;
using Crosstales.FB;
using Nova;
using Nova.UX;
using NovaSamples.UIControls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NovaEditors
{
    public class _3DLPEditJobsitePanelManager : PanelManager
    {
        /// <summary>
        /// Backing field for the cached tilt-up openings data. It is replaced by each server
        /// broadcast and changed in place before each openings post.
        /// </summary>
        private TiltUpOpeningsParameter tiltUpOpeningsParameter;
        /// <summary>
        /// Created on first read, so an openings post or a HasOpeningChanged check never gets a
        /// null parameter object, even before any server reply has arrived.
        /// </summary>
        private TiltUpOpeningsParameter TiltUpOpeningsParameter
        {
            get
            {
                if (tiltUpOpeningsParameter == null)
                {
                    tiltUpOpeningsParameter = new TiltUpOpeningsParameter();
                }
                return tiltUpOpeningsParameter;
            }
            set
            {
                tiltUpOpeningsParameter = value;
            }
        }
        /// <summary>
        /// Backing field for the last building settings the server sent. SetHollow and SetFloors
        /// change one field of it and post the whole object.
        /// </summary>
        private BuildingSettingParameter buildingSettingParameter;
        /// <summary>
        /// Created on first read, so SetHollow and SetFloors can post even before
        /// UpdateBuildingSettings has stored a server reply.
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
        /// <summary>
        /// Backing field for the cached image list. Its selectedIndex is compared with the Image
        /// dropdown to decide whether a post is needed.
        /// </summary>
        private ObjectImageParameter objectImageParameter;
        /// <summary>
        /// Created on first read, so SetObjectImage and SetImageToNewUpload have an object to read
        /// before PopulateImageList has run.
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

        /// <summary>
        /// UpdatePanel compares this reference with the incoming display to decide whether the
        /// editors must be rebuilt, so only a different object causes listener and value churn.
        /// </summary>
        private ObjectDataDisplay objectDataDisplay;
        private ObjectDataDisplay ObjectDataDisplay
        {
            get
            {
                return objectDataDisplay;
            }
            set
            {
                // Setting this property also sets MyLogic, Settings and SelectedObj, so the four
                // always describe the same object. A display with no CurrentObjectLogic is cleared
                // back to null, together with the cached MyLogic, Settings and SelectedObj.
                objectDataDisplay = value;
                if(objectDataDisplay != null)
                {
                    if(objectDataDisplay.CurrentObjectLogic != null)
                    {
                        MyLogic = objectDataDisplay.CurrentObjectLogic;
                        Settings = objectDataDisplay.CurrentObjectLogic.Settings;
                        SelectedObj = objectDataDisplay.gameObject;
                    }
                    else
                    {
                        objectDataDisplay = null;
                        MyLogic = null;
                        SelectedObj = null;
                        Settings = null;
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
        /// Most editor handlers use MyLogic with no null check. SetupInputFieldListeners attaches
        /// them only while MyLogic is set.
        /// </summary>
        private BasicObjectLogic MyLogic { get; set; }
        /// <summary>
        /// Supplies the object ID used by Delete, UpdateRope and OpenImageScaling.
        /// </summary>
        private BaseObjectSettingsParameter Settings { get; set; }
        /// <summary>
        /// The GameObject of the current display. OnEndEditUpdateEditorValues checks it, and
        /// SelectRopeAgain outlines its renderers.
        /// </summary>
        public GameObject SelectedObj { get; set; }
        /// <summary>
        /// Refreshed on enable, on Init and after a delete. Its selection follows UpdatePanel, and
        /// it is cleared when nothing is selected.
        /// </summary>
        public JobsiteObjectsDropdownMenu jobsiteObjectsDropdownMenu;

        private GameObject overlayPanel;

        [SerializeField]
        private NovaSamples.UIControls.Button modelButton;
        [SerializeField]
        private NovaSamples.UIControls.Button boxButton;
        [SerializeField]
        private NovaSamples.UIControls.Button zCylinderButton;
        [SerializeField]
        private NovaSamples.UIControls.Button cylinderButton;
        [SerializeField]
        private NovaSamples.UIControls.Button sphereButton;
        [SerializeField]
        private NovaSamples.UIControls.Button buildingButton;
        [SerializeField]
        private NovaSamples.UIControls.Button beamButton;
        [SerializeField]
        private NovaSamples.UIControls.Button latticeButton;
        [SerializeField]
        private NovaSamples.UIControls.Button ropeButton;
        [SerializeField]
        private NovaSamples.UIControls.Button textButton;
        [SerializeField]
        private NovaSamples.UIControls.Button panelButton;
        [SerializeField]
        private NovaSamples.UIControls.Button groundButton;
        [SerializeField]
        private NovaSamples.UIControls.Button imageButton;
        [SerializeField]
        private NovaSamples.UIControls.Button fieldOperatorButton;
        [SerializeField]
        private NovaSamples.UIControls.Button penButton;
        /// <summary>
        /// Shown or hidden as a whole group by ToggleObjectButtonByMode, not button by button.
        /// </summary>
        [SerializeField]
        private Transform arrowButtonsContainer;
        [SerializeField]
        private NovaSamples.UIControls.Button mapButton;
        [SerializeField]
        private NovaSamples.UIControls.Button truckButton;

        private string fileName;

        [Header("Grid Snapping")]
        [SerializeField]
        private BoolEditor GridSnapping;
        /// <summary>
        /// Stored in PlayerPrefs under "SnapIncrement", with a default of 1 when no value is
        /// stored.
        /// </summary>
        [SerializeField]
        private NumberEditor SnapIncrement;

        [Header("Description")]
        [SerializeField]
        private GameObject DescriptionContainer;
        [SerializeField]
        private StringEditor ObjectName;
        /// <summary>
        /// Its options are rebuilt by GetShapeOptions on every value refresh. SetObjectShape maps
        /// the selected index back through that same filtered list.
        /// </summary>
        [SerializeField]
        private DropDownEditor ObjectShape;
        [SerializeField]
        private NovaSamples.UIControls.Button Change3DObjectButton;

        [Header("Position")]
        [SerializeField]
        private GameObject PositionContainer;
        [SerializeField]
        private NumberEditor ObjectCenterX;
        [SerializeField]
        private NumberEditor ObjectCenterY;
        [SerializeField]
        private NumberEditor ObjectCenterZ;
        /// <summary>
        /// Its handler sends the bottom together with the current height and diameter editor
        /// values, not the bottom alone.
        /// </summary>
        [SerializeField]
        private NumberEditor ObjectBottom;
        /// <summary>
        /// X1 to Z2 hold the two rope end points. A change to any of them, or to Radius or Sag,
        /// resends the whole rope through UpdateRope.
        /// </summary>
        [SerializeField]
        private NumberEditor X1;
        [SerializeField]
        private NumberEditor Y1;
        [SerializeField]
        private NumberEditor Z1;
        [SerializeField]
        private NumberEditor X2;
        [SerializeField]
        private NumberEditor Y2;
        [SerializeField]
        private NumberEditor Z2;

        [Header("Dimensions")]
        [SerializeField]
        private GameObject DimensionsContainer;
        [SerializeField]
        private GameObject ShowDimensionContainer;
        [SerializeField]
        private BoolEditor ShowX;
        [SerializeField]
        private BoolEditor ShowY;
        [SerializeField]
        private BoolEditor ShowZ;
        [SerializeField]
        private NumberEditor ObjectLength;
        [SerializeField]
        private NumberEditor ObjectWidth;
        [SerializeField]
        private NumberEditor ObjectHeight;
        [SerializeField]
        private NumberEditor ObjectDepth;
        [SerializeField]
        private NumberEditor ObjectSize;
        [SerializeField]
        private NumberEditor ObjectDiameter;
        [SerializeField]
        private NumberEditor ObjectRotation;
        [SerializeField]
        private NumberEditor ObjectAngle;
        [SerializeField]
        private NumberEditor Radius;
        [SerializeField]
        private NumberEditor Sag;

        [Header("Customizations")]
        [SerializeField]
        private GameObject CustomizationsContainer;
        [SerializeField]
        private NumberEditor Floors;
        [SerializeField]
        private BoolEditor Hollow;
        [SerializeField]
        private ColorEditor ObjectColor;
        [SerializeField]
        private BoolEditor ObjectTransparent;
        /// <summary>
        /// The dropdown indexes line up with ObjectImageParameter.imageList.listText, and
        /// selectedIndex is the value posted back.
        /// </summary>
        [SerializeField]
        private DropDownEditor Image;
        [SerializeField]
        private NovaSamples.UIControls.Button uploadImageButton;
        [SerializeField]
        private NovaSamples.UIControls.Button scaleImageButton;
        /// <summary>
        /// File name of the most recent upload. SetImageToNewUpload looks for it in the refreshed
        /// image list and selects it.
        /// </summary>
        private string uploadedFilename;
        [SerializeField]
        private NumberEditor Thickness;

        [Header("Map Customizations")]
        [SerializeField]
        private GameObject MapDetailsSection;
        [SerializeField]
        private GameObject BuildingDetailsSection;
        [SerializeField]
        private StringEditor Address;
        [SerializeField]
        private NumberEditor Latitude;
        [SerializeField]
        private NumberEditor Longitude;
        [SerializeField]
        private NovaSamples.UIControls.Button addressSubmitButton;
        [SerializeField]
        private NovaSamples.UIControls.Button latLongSubmitButton;
        [SerializeField]
        private NovaSamples.UIControls.Button myLocationButton;
        [SerializeField]
        private NovaSamples.UIControls.Button resetMapButton;
        [SerializeField]
        private DropDownEditor MapProvider;
        [SerializeField]
        private DropDownEditor MapType;
        [SerializeField]
        private NumberEditor MapSize;
        /// <summary>
        /// Shows the physical map width in the active unit system. It is rewritten by
        /// UpdateMapSizeText.
        /// </summary>
        [SerializeField]
        private Nova.TextBlock mapSizeText;
        /// <summary>
        /// Set from MapSize in UpdateEditorValues so the slider and the number editor show the same
        /// value.
        /// </summary>
        [SerializeField]
        private NovaSamples.UIControls.Slider mapSizeSlider;
        [SerializeField]
        private BoolEditor ShowBuildings;
        [SerializeField]
        private NumberEditor HeightScale;
        [SerializeField]
        private NumberEditor MinFloors;
        [SerializeField]
        private NumberEditor MaxFloors;
        [SerializeField]
        private NumberEditor FloorHeight;
        [SerializeField]
        private NovaSamples.UIControls.Button recenterMapOnClickButtpn;
        [SerializeField]
        private NovaSamples.UIControls.Button convertMapToGroundButton;
        [SerializeField]
        private NovaSamples.UIControls.Button convertMapToGridSizedGroundButton;

        [Header("Duplicate")]
        [SerializeField]
        private GameObject DuplicateContainer;
        /// <summary>
        /// The four duplicate buttons each pass a fixed direction code from 0 to 3 to
        /// DuplicateJobsiteObject, together with the Copies and SpaceBetween values.
        /// </summary>
        [SerializeField]
        private NovaSamples.UIControls.Button DuplicateObjectZLeftButton;
        [SerializeField]
        private NovaSamples.UIControls.Button DuplicateObjectZRightButton;
        [SerializeField]
        private NovaSamples.UIControls.Button DuplicateObjectXBackButton;
        [SerializeField]
        private NovaSamples.UIControls.Button DuplicateObjectXForwardButton;
        /// <summary>
        /// Reset to 10 each time the panel is enabled, while Copies is reset to 1.
        /// </summary>
        [SerializeField]
        private NumberEditor SpaceBetween;
        [SerializeField]
        private NumberEditor Copies;

        [Header("Text Properties")]
        public GameObject TextPropertiesContainer;
        [SerializeField]
        private StringEditor TextToDisplay;
        [SerializeField]
        private BoolEditor BackgroundText;
        [SerializeField]
        private BoolEditor BoldText;
        [SerializeField]
        private BoolEditor UnderlineText;
        [SerializeField]
        private NumberEditor OutlineThickness;
        [SerializeField]
        private ColorEditor OutlineColor;
        [SerializeField]
        private ColorEditor BackgroundColor;
        [SerializeField]
        private NumberEditor FontSize;

        [Header("Tilt Panel")]
        [SerializeField]
        private GameObject TiltUpPanelContainer;
        /// <summary>
        /// Index 0 is the "Select Opening..." placeholder. Any other index i stands for openings[i]
        /// of the cached tilt-up parameter.
        /// </summary>
        [SerializeField]
        private DropDownEditor Opening;
        /// <summary>
        /// WindowOpeningX, WindowOpeningY, WindowWidth and WindowHeight edit the selected opening.
        /// They are zeroed and made non-interactive while the placeholder is selected.
        /// </summary>
        [SerializeField]
        private NumberEditor WindowOpeningX;
        [SerializeField]
        private NumberEditor WindowOpeningY;
        [SerializeField]
        private NumberEditor WindowWidth;
        [SerializeField]
        private NumberEditor WindowHeight;

        [Header("Navigation Buttons")]
        [SerializeField]
        private NovaSamples.UIControls.Button BackButton;
        /// <summary>
        /// Loaded when BackButton is clicked. NextPanel plays the same role for NextButton.
        /// </summary>
        [SerializeField]
        private MenuPanelSelect PreviousPanel;
        [SerializeField]
        private NovaSamples.UIControls.Button NextButton;
        [SerializeField]
        private MenuPanelSelect NextPanel;

        /// <summary>
        /// Set when a custom object is created and just before the 3D model menu is opened for the
        /// selected object.
        /// </summary>
        [HideInInspector]
        public GameObject recentlyAddedCustomObject;
        private bool createCustomObject;


        #region unity functions
        /// <summary>
        /// Button and event handlers are attached here and detached in OnDisable, keeping the two
        /// in step. SetupInputFieldListeners runs first, but it does nothing unless an object is
        /// already cached. Init then rebuilds the panel from the current selection.
        /// </summary>
        private void OnEnable()
        {
            // Setup Listeners
            SetupInputFieldListeners();

            Change3DObjectButton.Clicked += Change3DObject;
            latLongSubmitButton.Clicked += SubmitLatLong;
            addressSubmitButton.Clicked += SubmitAddress;
            myLocationButton.Clicked += SetMyLocation;
            resetMapButton.Clicked += ClearMap;
            convertMapToGroundButton.Clicked += ConvertMapToGround;
            convertMapToGridSizedGroundButton.Clicked += ConvertMapToGridSizedGround;
            uploadImageButton.Clicked += OpenFileBrowser;
            scaleImageButton.Clicked += OpenImageScaling;

            DuplicateObjectZLeftButton.Clicked += DuplicateObjectZLeft;
            DuplicateObjectZRightButton.Clicked += DuplicateObjectZRight;
            DuplicateObjectXForwardButton.Clicked += DuplicateObjectXForward;
            DuplicateObjectXBackButton.Clicked += DuplicateObjectXBack;

            DeleteObjectButton.Clicked += Delete;

            AddOpeningButton.Clicked += AddNewOpening;
            DeleteOpeningButton.Clicked += RemoveSelectedOpening;

            // The map singleton may not exist in the scene, so its event is only subscribed when
            // an instance is present.
            if (OnlineMaps.instance)
            {
                OnlineMaps.instance.OnChangePosition += UpdateMapSizeText;
            }
            TiltUpOpeningsCommand.SettingsChanged += UpdateTiltUpOpeningsMenu;
            BuildingSettingsCommand.SettingChanged += UpdateBuildingSettings;
            ObjectImageCommand.SettingsChanged += PopulateImageList;
            AddObjectCommand.CustomObjectCreated += CustomObjectAdded;

            // The stored values are loaded before the save handlers below are attached, so loading
            // them cannot trigger a save.
            GridSnapping.SetValue(PlayerPrefsUtil.GetBool("GridSnapping", true));
            SnapIncrement.SetValue(PlayerPrefsUtil.GetFloat("SnapIncrement", 1f), false);
            // These handlers are anonymous lambdas, which "-=" cannot remove, so OnDisable and
            // OnDestroy clear them with RemoveAllListeners.
            GridSnapping.OnValueChanged += (bool b) => { PlayerPrefsUtil.SetBool("GridSnapping", b); };
            SnapIncrement.OnValueChanged += (float f) => { PlayerPrefsUtil.SetFloat("SnapIncrement", f); };

            SpaceBetween.SetValue(10.0f);
            Copies.SetValue(1);

            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;

            DoNotDestroyData.SubAppSet += SubAppSet;
            // Applies the current sub-app straight away, so the creation buttons are correct
            // before the next SubAppSet event.
            SubAppSet(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);

            jobsiteObjectsDropdownMenu.RefreshOptions(true);
            Init();
        }

        private void OnDisable()
        {
            // Handlers added in OnEnable are removed here, so each enable adds them only once.
            AddObjectCommand.CustomObjectCreated -= CustomObjectAdded;

            // RemoveInputListeners does nothing while MyLogic is null, so editor listeners are
            // only cleared here if an object is still cached.
            RemoveInputListeners();

            Change3DObjectButton.Clicked -= Change3DObject;
            latLongSubmitButton.Clicked -= SubmitLatLong;
            addressSubmitButton.Clicked -= SubmitAddress;
            myLocationButton.Clicked -= SetMyLocation;
            resetMapButton.Clicked -= ClearMap;
            convertMapToGroundButton.Clicked -= ConvertMapToGround;
            convertMapToGridSizedGroundButton.Clicked -= ConvertMapToGridSizedGround;
            uploadImageButton.Clicked -= OpenFileBrowser;
            scaleImageButton.Clicked -= OpenImageScaling;

            DuplicateObjectZLeftButton.Clicked -= DuplicateObjectZLeft;
            DuplicateObjectZRightButton.Clicked -= DuplicateObjectZRight;
            DuplicateObjectXForwardButton.Clicked -= DuplicateObjectXForward;
            DuplicateObjectXBackButton.Clicked -= DuplicateObjectXBack;

            DeleteObjectButton.Clicked -= Delete;

            AddOpeningButton.Clicked -= AddNewOpening;
            DeleteOpeningButton.Clicked -= RemoveSelectedOpening;

            if (OnlineMaps.instance)
            {
                OnlineMaps.instance.OnChangePosition -= UpdateMapSizeText;
            }
            TiltUpOpeningsCommand.SettingsChanged -= UpdateTiltUpOpeningsMenu;
            BuildingSettingsCommand.SettingChanged -= UpdateBuildingSettings;
            ObjectImageCommand.SettingsChanged -= PopulateImageList;

            // Clears the lambdas that persist the grid-snapping settings, which "-=" could not
            // remove.
            GridSnapping.RemoveAllListeners();
            SnapIncrement.RemoveAllListeners();

            BackButton.Clicked -= PreviousPanel.LoadMenu;
            NextButton.Clicked -= NextPanel.LoadMenu;

            DoNotDestroyData.SubAppSet -= SubAppSet;
        }

        /// <summary>
        /// Repeats the OnDisable teardown. It also removes the file-browser handler added in Start,
        /// which stays attached across disable and enable, and cancels any pending action on a
        /// PenManager found in the scene.
        /// </summary>
        private void OnDestroy()
        {
            // The file-browser singleton may already be gone during teardown, so the handler is
            // only removed when an instance exists.
            if (Singleton<Crosstales.FB.FileBrowser>.Instance != null)
            {
                Singleton<Crosstales.FB.FileBrowser>.Instance.OnOpenFilesComplete -= onOpenFilesComplete;
            }
            AddObjectCommand.CustomObjectCreated -= CustomObjectAdded;

            RemoveInputListeners();

            // Remove Listeners
            Change3DObjectButton.Clicked -= Change3DObject;
            latLongSubmitButton.Clicked -= SubmitLatLong;
            addressSubmitButton.Clicked -= SubmitAddress;
            myLocationButton.Clicked -= SetMyLocation;
            resetMapButton.Clicked -= ClearMap;
            convertMapToGroundButton.Clicked -= ConvertMapToGround;
            convertMapToGridSizedGroundButton.Clicked -= ConvertMapToGridSizedGround;
            uploadImageButton.Clicked -= OpenFileBrowser;
            scaleImageButton.Clicked -= OpenImageScaling;

            // FindObjectOfType returns null when no PenManager exists, and the null-conditional
            // call then skips CancelAction.
            FindObjectOfType<PenManager>()?.CancelAction();

            DuplicateObjectZLeftButton.Clicked -= DuplicateObjectZLeft;
            DuplicateObjectZRightButton.Clicked -= DuplicateObjectZRight;
            DuplicateObjectXForwardButton.Clicked -= DuplicateObjectXForward;
            DuplicateObjectXBackButton.Clicked -= DuplicateObjectXBack;

            DeleteObjectButton.Clicked -= Delete;

            AddOpeningButton.Clicked -= AddNewOpening;
            DeleteOpeningButton.Clicked -= RemoveSelectedOpening;

            if (OnlineMaps.instance)
            {
                OnlineMaps.instance.OnChangePosition -= UpdateMapSizeText;
            }
            TiltUpOpeningsCommand.SettingsChanged -= UpdateTiltUpOpeningsMenu;
            BuildingSettingsCommand.SettingChanged -= UpdateBuildingSettings;
            ObjectImageCommand.SettingsChanged -= PopulateImageList;

            GridSnapping.RemoveAllListeners();
            SnapIncrement.RemoveAllListeners();

            BackButton.Clicked -= PreviousPanel.LoadMenu;
            NextButton.Clicked -= NextPanel.LoadMenu;

            DoNotDestroyData.SubAppSet -= SubAppSet;
        }

        /// <summary>
        /// Handler for the DoNotDestroyData.SubAppSet event. OnEnable also calls it once with the
        /// active sub-app.
        /// </summary>
        public void SubAppSet(SubApps subApp)
        {
            ToggleObjectButtonByMode(subApp);
        }

        /// <summary>
        /// The file-browser completion handler is attached once for the component's lifetime, not
        /// on every enable, and it is removed in OnDestroy.
        /// </summary>
        public void Start()
        {
            Singleton<Crosstales.FB.FileBrowser>.Instance.OnOpenFilesComplete += onOpenFilesComplete;
        }
        #endregion

        /// <summary>
        /// Setup values that need to reference gameobjects
        /// </summary>
        public override void Init()
        {
            // The base setup runs first, then the properties are created and the panel is cleared
            // before the active selection is loaded. With no active selection, the panel stays
            // cleared.
            base.Init();
            CreateProperties();
            ClearPanel();
            GameObject selObj = IXTELIXSingleton<A1ABHEventController>.Instance.ActiveSelectedObj;
            if (selObj != null)
            {
                UpdatePanel(selObj.GetComponent<ObjectDataDisplay>());
            }
            // Requests the image list. The reply arrives through
            // ObjectImageCommand.SettingsChanged, which is handled by PopulateImageList.
            GetImageList();
            // Returns straight away unless the cached object is a construction building.
            ReceiveDataFromBuildingSettings();
            jobsiteObjectsDropdownMenu.RefreshOptions(true);
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
            // When MyLogic is null, every HasEditor check is false, so every container and editor
            // that UpdateActiveEditors toggles ends up hidden.
            UpdateActiveEditors();
        }

        /// <summary>
        /// Called through AddObjectCommand.CustomObjectCreated. It records the new object and, if
        /// it carries an ObjectDataDisplay, makes it the panel's subject. Objects without that
        /// component are only recorded.
        /// </summary>
        private void CustomObjectAdded(GameObject jobsiteObject, CustomSettingsParameter parameter)
        {
            recentlyAddedCustomObject = jobsiteObject;
            ObjectDataDisplay objectDataDisplay;
            if (jobsiteObject.TryGetComponent(out objectDataDisplay))
            {
                UpdatePanel(objectDataDisplay);
            }
        }

        /// <summary>
        /// Update the Panel with a new object
        /// </summary>
        /// <param name="_objectDataDisplay"></param>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
            if (_objectDataDisplay == null || _objectDataDisplay.CurrentObjectLogic == null)
            {
                // Cleared before ClearPanel, so UpdateActiveEditors sees no logic and hides all
                // the editors.
                ObjectDataDisplay = null;
                ClearPanel();
                jobsiteObjectsDropdownMenu.UpdateSelection(null);

                return;
            }

            if (ObjectDataDisplay != _objectDataDisplay)
            {
                // The setter caches the new MyLogic and Settings first, so every step below works
                // on the new object.
                ObjectDataDisplay = _objectDataDisplay;
                
                // Listeners are detached before the new values are written, so loading another
                // object's values cannot be sent to the server as edits. They are reattached at
                // the end, bound to the new logic.
                RemoveInputListeners();
                UpdateActiveEditors();

                UpdateEditorValues();
                // Asks the server for data only some shapes need, such as tilt-up openings or
                // building settings. The replies update their editors through command events.
                GetAdditionalInformationFromServer();
                jobsiteObjectsDropdownMenu.UpdateSelection(_objectDataDisplay.CurrentObjectLogic);
                GetImageList();
                SetupInputFieldListeners();

                _3DLPMenusLibrary.ActiveMenu.ResetScrollbar();

            }
        }

        /// <summary>
        /// Parses the name into an EditObjectPanelEditors value. Enum.Parse throws an
        /// ArgumentException for a name that is not in the enum.
        /// </summary>
        private bool HasEditor(string editorName)
        {
            if(MyLogic == null) { return false; }
            return MyLogic.GetVisibleEditors().Contains((EditObjectPanelEditors)System.Enum.Parse(typeof(EditObjectPanelEditors), editorName));
        }
        /// <summary>
        /// Returns false when nothing is selected, so every widget it gates stays hidden.
        /// </summary>
        private bool HasEditor(EditObjectPanelEditors editorName)
        {
            if (MyLogic == null) { return false; }
            return MyLogic.GetVisibleEditors().Contains(editorName);
        }

        /// <summary>
        /// Toggle UI elements based on which values are inside the MyObjectType
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
            if(MyLogic != null)
            {
                MyLogic.RefreshEditorList();
            }


            DescriptionContainer.SetActive(HasEditor(EditObjectPanelEditors.DescriptionContainer));
            PositionContainer.SetActive(HasEditor(EditObjectPanelEditors.PositionContainer));
            DimensionsContainer.SetActive(HasEditor(EditObjectPanelEditors.DimensionsContainer));
            CustomizationsContainer.SetActive(HasEditor(EditObjectPanelEditors.CustomizationsContainer));
            DuplicateContainer.SetActive(HasEditor(EditObjectPanelEditors.DuplicateContainer));

            /* Description Container */
            ObjectCenterX.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectCenterX));
            ObjectCenterY.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectCenterY));
            ObjectCenterZ.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectCenterZ));
            ObjectBottom.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectBottom));

            ShowX.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ShowX));
            ShowY.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ShowY));
            ShowZ.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ShowZ));
            // The "show dimension" row is shown if at least one of the three toggles is active.
            // activeSelf reads each toggle's own flag, which was set just above, regardless of its
            // parents.
            if(ShowX.gameObject.activeSelf || ShowY.gameObject.activeSelf || ShowZ.gameObject.activeSelf) { ShowDimensionContainer.SetActive(true); }
            else { ShowDimensionContainer.SetActive(false); }

            ObjectLength.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectLength));
            ObjectWidth.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectWidth));
            ObjectHeight.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectHeight));
            ObjectDepth.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectDepth));
            ObjectSize.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectSize));
            ObjectDiameter.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectDiameter));
            Radius.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Radius));

            ObjectRotation.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectRotation));
            ObjectAngle.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectAngle));

            ObjectColor.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectColor));
            ObjectTransparent.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_ObjectTransparent));
            Image.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Image));

            uploadImageButton.gameObject.SetActive(HasEditor(EditObjectPanelEditors.uploadImageButton));
            // change3DObject is the GameObject that holds the change-model control, so it is
            // toggled directly rather than through a button's gameObject.
            change3DObject.SetActive(HasEditor(EditObjectPanelEditors.change3DObject));
            scaleImageButton.gameObject.SetActive(HasEditor(EditObjectPanelEditors.scaleImageBtnObj));

            X1.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_X1));
            Y1.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Y1));
            Z1.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Z1));
            X2.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_X2));
            Y2.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Y2));
            Z2.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Z2));
            Sag.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Sag));

            MapDetailsSection.SetActive(HasEditor(EditObjectPanelEditors.MapDetailsSection));
            // Building details appear only in the Jobsite Designer sub-app, even when the logic
            // lists that section.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.JobsiteDesigner)
            {
                BuildingDetailsSection.SetActive(false);
            }
            else
            {
                BuildingDetailsSection.SetActive(HasEditor(EditObjectPanelEditors.BuildingDetailsSection));
            }
            // The rotation editor gets increment buttons only for objects that list the map
            // details section.
            ObjectRotation.UseIncrementButtons(HasEditor(EditObjectPanelEditors.MapDetailsSection));


            TextPropertiesContainer.SetActive(HasEditor(EditObjectPanelEditors.TextPropertiesContainer));
            TextToDisplay.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_TextToDisplay));
            FontSize.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_FontSize));
            BackgroundText.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_BackgroundText));
            BoldText.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_BoldText));
            UnderlineText.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_UnderlineText));
            BackgroundColor.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_BackgrounColor));
            OutlineThickness.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_OutlineThickness));
            OutlineColor.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_OutlineColor));

            TiltUpPanelContainer.SetActive(HasEditor(EditObjectPanelEditors.TiltUpPanelContainer));

            Hollow.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Hollow));
            Floors.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Floors));

            Thickness.gameObject.SetActive(HasEditor(EditObjectPanelEditors.m_Thickness));
        }

        /// <summary>
        /// Called when an edit ends. It returns if nothing is selected and otherwise refreshes all
        /// the editor values, passing true.
        /// </summary>
        public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            if (SelectedObj == null || ObjectDataDisplay == null) { return; }
            UpdateEditorValues(true);
        }

        /// <summary>
        /// Update the Editors with new object values
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            if (ObjectDataDisplay == null) { return; }
            ObjectShape.SetOptions(GetShapeOptions());
            ObjectShape.TrySetValue(MyLogic.GetJobsiteMenuShape().ToString());
            ObjectName.SetValue(MyLogic.Name(), false);

            ShowX.SetValue(MyLogic.ShowX());
            ShowY.SetValue(MyLogic.ShowY());
            ShowZ.SetValue(MyLogic.ShowZ());

            ObjectCenterX.SetValue(MyLogic.CenterX(), false);
            ObjectCenterY.SetValue(MyLogic.CenterY(), false);
            ObjectCenterZ.SetValue(MyLogic.CenterZ(), false);
            ObjectBottom.SetValue(MyLogic.Bottom(), false);
            ObjectLength.SetValue(MyLogic.Length(), false);
            ObjectHeight.SetValue(MyLogic.Height(), false);
            ObjectWidth.SetValue(MyLogic.Width(), false);
            ObjectDepth.SetValue(MyLogic.Depth(), false);
            ObjectSize.SetValue(MyLogic.Size(), false);
            ObjectDiameter.SetValue(MyLogic.Diameter(), false);
            ObjectRotation.SetValue(MyLogic.Rotation(), false);
            ObjectAngle.SetValue(MyLogic.Angle(), false);

            ObjectColor.SetValue(MyLogic.Color(), false);
            ObjectTransparent.SetValue(MyLogic.Transparent());

            TextToDisplay.SetValue(MyLogic.Text(), false);
            // FontSize is filled from Size(), the same value ObjectSize shows, so text and other
            // shapes share that value.
            FontSize.SetValue(MyLogic.Size(), false);
            BackgroundText.SetValue(MyLogic.Background());
            BackgroundColor.SetValue(MyLogic.BackgroundColor(), false);
            OutlineColor.SetValue(MyLogic.OutlineColor(), false);
            OutlineThickness.SetValue(MyLogic.OutlineThickness(), false);
            BoldText.SetValue(MyLogic.Bold());
            UnderlineText.SetValue(MyLogic.Underline());
            // The background colour and outline editors follow the background toggle and override
            // the visibility UpdateActiveEditors gave them.
            BackgroundColor.gameObject.SetActive(BackgroundText.GetValue());
            OutlineThickness.gameObject.SetActive(BackgroundText.GetValue());
            OutlineColor.gameObject.SetActive(BackgroundText.GetValue());

            Address.SetValue(MyLogic.Address(), false);
            Latitude.SetValue(MyLogic.Latitude(), false);
            Longitude.SetValue(MyLogic.Longitude(), false);
            // Options are set before each dropdown value, so the stored index points into the
            // current list.
            MapProvider.SetOptions(MyLogic.GetMapsProviderNames());
            MapProvider.SetValue(MyLogic.MapProvider());
            MapType.SetOptions(MyLogic.GetMapTypes());
            MapType.SetValue(MyLogic.MapType());
            MapSize.SetValue(MyLogic.MapSize(), false);
            mapSizeSlider.Value = MyLogic.MapSize();

            ShowBuildings.SetValue(MyLogic.ShowBuildings());
            HeightScale.SetValue(MyLogic.HeightScale(), false);
            FloorHeight.SetValue(MyLogic.FloorHeight(), false);
            MinFloors.SetValue(MyLogic.MinFloors(), false);
            MaxFloors.SetValue(MyLogic.MaxFloors(), false);
            HeightScale.SetValue(MyLogic.HeightScale(), false);
            UpdateMapSizeText();

            // The editor shows at least 1. For example, a stored thickness of 0 is shown as 1.
            Thickness.SetValue(Mathf.Max(1, MyLogic.Thickness()), false);

            /* rope stuff */
            X1.SetValue(MyLogic.X1(), false);
            Y1.SetValue(MyLogic.Y1(), false);
            Z1.SetValue(MyLogic.Z1(), false);
            X2.SetValue(MyLogic.X2(), false);
            Y2.SetValue(MyLogic.Y2(), false);
            Z2.SetValue(MyLogic.Z2(), false);
            Radius.SetValue(MyLogic.Radius(), false);
            Sag.SetValue(MyLogic.Sag(), false);
        }

        /// <summary>
        /// Only tilt-up panels and construction buildings need more data. Openings replies reach
        /// UpdateTiltUpOpeningsMenu, and building replies reach UpdateBuildingSettings, both
        /// through static command events.
        /// </summary>
        private void GetAdditionalInformationFromServer()
        {
            if(MyLogic.GetJobsiteMenuShape() == PossibleShapesForJobsiteMenu.TiltUpPanel)
            {
                IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.TiltUpOpenings(), "TiltUpOpeningsCommand");
            }
            else if(MyLogic.GetJobsiteMenuShape() == PossibleShapesForJobsiteMenu.ConstrBuilding)
            {
                ReceiveDataFromBuildingSettings();
            }
        }

        /// <summary>
        /// Lists the shape names in enum order, skipping those CanDisplayShape rejects. Because of
        /// the skipped names, a dropdown index can differ from the enum value.
        /// </summary>
        private List<string> GetShapeOptions()
        {
            List<string> returnOptions = new List<string>();
            foreach(PossibleShapesForJobsiteMenu shape in System.Enum.GetValues(typeof(PossibleShapesForJobsiteMenu)))
            {
                if(CanDisplayShape(shape))
                {
                    returnOptions.Add(shape.ToString());
                }
            }
            return returnOptions;
        }

        /// <summary>
        /// The object's current shape is always allowed, so its name appears even when it is a Map,
        /// Arrow, Pen or Verts shape. Those four are otherwise left out of the dropdown.
        /// </summary>
        private bool CanDisplayShape(PossibleShapesForJobsiteMenu shape)
        {
            if(MyLogic != null && MyLogic.GetJobsiteMenuShape() == shape) { return true; }
            if(
                shape == PossibleShapesForJobsiteMenu.Map
                || shape == PossibleShapesForJobsiteMenu.Arrow
                || shape == PossibleShapesForJobsiteMenu.Pen
                || shape == PossibleShapesForJobsiteMenu.Verts
                ) { return false; }
            return true;
        }

        /// <summary>
        /// Setup listeners for Editor events
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            if (MyLogic == null) { return; }
            // Setup input field listeners
            ObjectName.OnValueChanged += MyLogic.SendDescription;
            ObjectShape.ValueChanged += SetObjectShape;
            ObjectCenterX.OnValueChanged += MyLogic.SendCenterX;
            ObjectCenterY.OnValueChanged += MyLogic.SendCenterY;
            ObjectCenterZ.OnValueChanged += MyLogic.SendCenterZ;
            // The lambda reads MyLogic and the three editors when it runs, so it sends the bottom
            // with the current height and diameter.
            ObjectBottom.ValueChanged += () => { MyLogic.SendObjectBottom(ObjectBottom.GetValue(), ObjectHeight.GetValue(), ObjectDiameter.GetValue()); };
            ShowX.OnValueChanged += MyLogic.SendShowX;
            ShowY.OnValueChanged += MyLogic.SendShowY;
            ShowZ.OnValueChanged += MyLogic.SendShowZ;
            ObjectLength.OnValueChanged += MyLogic.SendLength;
            ObjectWidth.OnValueChanged += MyLogic.SendWidth;
            // Height and diameter go through wrappers that resend the previous bottom after the
            // size change.
            ObjectHeight.OnValueChanged += SetHeight;
            ObjectDepth.OnValueChanged += MyLogic.SendDepth;
            ObjectSize.OnValueChanged += MyLogic.SendSize;
            ObjectDiameter.OnValueChanged += SetDiameter;
            ObjectRotation.OnValueChanged += SetRotation;
            ObjectAngle.OnValueChanged += MyLogic.SendAngle;
            Floors.OnValueChanged += SetFloors;
            Hollow.OnValueChanged += SetHollow;
            ObjectColor.OnValueChanged += SetObjectColor;
            ObjectTransparent.OnValueChanged += MyLogic.SendTransparent;
            Image.ValueChanged += ImageChanged;

            TextToDisplay.OnValueChanged += MyLogic.SendTextToDisplay;
            FontSize.OnValueChanged += MyLogic.SendTextFontSize;
            BackgroundText.OnValueChanged += MyLogic.SendTextBackground;
            OutlineThickness.OnValueChanged += MyLogic.SendTextOutlineThickness;
            BoldText.OnValueChanged += MyLogic.SendTextBold;
            UnderlineText.OnValueChanged += MyLogic.SendTextUnderline;
            BackgroundColor.OnValueChanged += MyLogic.SendBackgroundColor;
            OutlineColor.OnValueChanged += MyLogic.SendTextOutlineColor;


            
            // Every rope editor triggers the same full rope update, so a single coordinate change
            // resends all the values.
            X1.ValueChanged += UpdateRope;
            Y1.ValueChanged += UpdateRope;
            Z1.ValueChanged += UpdateRope;
            X2.ValueChanged += UpdateRope;
            Y2.ValueChanged += UpdateRope;
            Z2.ValueChanged += UpdateRope;
            Z2.ValueChanged += UpdateRope;
            Radius.ValueChanged += UpdateRope;
            Sag.ValueChanged += UpdateRope;

            // All five opening editors share one handler, and HasOpeningChanged filters out calls
            // where nothing differs from the cached opening.
            Opening.ValueChanged += UpdateCurrentOpening;
            WindowHeight.ValueChanged += UpdateCurrentOpening;
            WindowWidth.ValueChanged += UpdateCurrentOpening;
            WindowOpeningX.ValueChanged += UpdateCurrentOpening;
            WindowOpeningY.ValueChanged += UpdateCurrentOpening;

            Thickness.OnValueChanged += OnThicknessChanged;

            MapProvider.ValueChanged += OnMapProviderChanged;
            MapType.ValueChanged += OnMapTypeChanged;
            MapSize.OnValueChanged += OnMapSizeChanged;
            ShowBuildings.ValueChanged += OnShowBuildingsChanged;
            HeightScale.OnValueChanged += OnHeightScaleChanged;
            FloorHeight.OnValueChanged += OnFloorHeightChanged;
            MinFloors.OnValueChanged += OnMinFloorsChanged;
            MaxFloors.OnValueChanged += OnMaxFloorsChanged;
        }

        /// <summary>
        /// Remove listeners for Editor events
        /// </summary>
        private void RemoveInputListeners()
        {
            if(MyLogic == null) { return; }
            ObjectName.RemoveAllListeners();
            ObjectShape.RemoveAllListeners();
            ObjectCenterX.RemoveAllListeners();
            ObjectCenterY.RemoveAllListeners();
            ObjectCenterZ.RemoveAllListeners();
            ObjectBottom.RemoveAllListeners();
            ShowX.RemoveAllListeners();
            ShowY.RemoveAllListeners();
            ShowZ.RemoveAllListeners();
            ObjectLength.RemoveAllListeners();
            ObjectWidth.RemoveAllListeners();
            ObjectHeight.RemoveAllListeners();
            ObjectDepth.RemoveAllListeners();
            ObjectSize.RemoveAllListeners();
            ObjectDiameter.RemoveAllListeners();
            ObjectRotation.RemoveAllListeners();
            ObjectAngle.RemoveAllListeners();
            Floors.RemoveAllListeners();
            Hollow.RemoveAllListeners();
            ObjectColor.RemoveAllListeners();
            ObjectTransparent.RemoveAllListeners();
            Image.RemoveAllListeners();

            TextToDisplay.RemoveAllListeners();
            FontSize.RemoveAllListeners();
            BackgroundText.RemoveAllListeners();
            OutlineThickness.RemoveAllListeners();           
            BoldText.RemoveAllListeners();   
            UnderlineText.RemoveAllListeners();
            BackgroundColor.RemoveAllListeners();
            OutlineColor.RemoveAllListeners();


            
            X1.RemoveAllListeners();
            Y1.RemoveAllListeners();
            Z1.RemoveAllListeners();
            X2.RemoveAllListeners();
            Y2.RemoveAllListeners();
            Z2.RemoveAllListeners();
            Radius.RemoveAllListeners();
            Sag.RemoveAllListeners();

            Opening.RemoveAllListeners();
            WindowHeight.RemoveAllListeners();
            WindowWidth.RemoveAllListeners();
            WindowOpeningX.RemoveAllListeners();
            WindowOpeningY.RemoveAllListeners();

            Thickness.RemoveAllListeners();

            MapProvider.RemoveAllListeners();
            MapType.RemoveAllListeners();
            MapSize.RemoveAllListeners();
            ShowBuildings.RemoveAllListeners();
            HeightScale.RemoveAllListeners();
            FloorHeight.RemoveAllListeners();
            MinFloors.RemoveAllListeners();
            MaxFloors.RemoveAllListeners();
        }

        /// <summary>
        /// Adapts the parameterless dropdown event to SetObjectImage.
        /// </summary>
        private void ImageChanged()
        {
            SetObjectImage();
        }

        /// <summary>
        /// Update the object type when the menu changes
        /// </summary>
        public void SetObjectShape()
        {
            // A server shape update is sent only when the picked shape differs from the current
            // shape. The dropdown index is mapped back through the list from GetShapeOptions,
            // because that list can skip values.
            PossibleShapesForJobsiteMenu selectedShape = (PossibleShapesForJobsiteMenu)System.Enum.Parse(typeof(PossibleShapesForJobsiteMenu), GetShapeOptions()[ObjectShape.GetValue().Item1]);
            if(MyLogic.GetJobsiteMenuShape() != selectedShape)
            {
                // The menu shape is sent as a PossibleShapes value with the same integer. For
                // example, a menu value of 3 is sent as PossibleShapes value 3.
                MyLogic.SendShape((PossibleShapes)(int)selectedShape);
                // Shape value 0 is treated as the shape that needs a 3D model picked, so the model
                // menu opens through a callback once the server has handled the shape change.
                if ((int)selectedShape == 0)
                {
                    IXTELIXSingleton<CommLineOut>.Instance.AddExternallCallback(Change3DObject);
                }
            }
        }
        
        /// <summary>
        /// Reads the old bottom and diameter before sending the new height. It then resends that
        /// old bottom with the new height through FunctionDelayer with a delay of 0, instead of
        /// running it inline.
        /// </summary>
        private void SetHeight(float height)
        {
            float oldBottom = MyLogic.Bottom();
            float oldDiameter = MyLogic.Diameter();
            MyLogic.SendHeight(height);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate {
                MyLogic.SendObjectBottom(oldBottom, height, oldDiameter);
            }, 0);
        }
        /// <summary>
        /// Does the same as SetHeight for the diameter: the old bottom and height are read first,
        /// and the bottom is resent with the new diameter through FunctionDelayer with a delay of
        /// 0.
        /// </summary>
        private void SetDiameter(float diameter)
        {
            float oldBottom = MyLogic.Bottom();
            float oldHeight = MyLogic.Height();
            MyLogic.SendDiameter(diameter);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate {
                MyLogic.SendObjectBottom(oldBottom, oldHeight, diameter);
            }, 0);
        }

        private void SetRotation(float rotation)
        {
            MyLogic.SendRotation(rotation);
        }

        /// <summary>
        /// Send the object color to the server
        /// </summary>
        /// <param name="color"></param>
        public void SetObjectColor(Color color)
        {
            //can't send color without the color picker open 
            if (FindFirstObjectByType<NovaColorPicker>() == null)
            {
                return;
            }
            MyLogic.SendColor(color);
        }

        #region UpdateText
        private void OnOutlineColorChanged()
        {
            //can't send color without the color picker open 
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            MyLogic.SendTextOutlineColor(OutlineColor.GetValue());
        }

        private void OnBackgrounColorChanged()
        {
            //can't send color without the color picker open
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            MyLogic.SendBackgroundColor(BackgroundColor.GetValue());
        }
        #endregion

        /// <summary>
        /// Acts only on rope objects. It builds one RopeSettingsParameter from the current editor
        /// values and the object's ID, sends it, clears all outlines, and restores this object's
        /// outline 0.25 seconds later.
        /// </summary>
        private void UpdateRope()
        {
            if (ObjectDataDisplay.CurrentObjectLogic.MyShape == PossibleShapes.Rope)
            {
                WebCallsUtil.RopeScalingFinished(
                    new RopeSettingsParameter
                    {
                        ID = Settings.ID,
                        X1 = X1.GetValue(),
                        Y1 = Y1.GetValue(),
                        Z1 = Z1.GetValue(),
                        X2 = X2.GetValue(),
                        Y2 = Y2.GetValue(),
                        Z2 = Z2.GetValue(),
                        Radius = Radius.GetValue(),
                        Sag = Sag.GetValue(),
                        strColor = "#" + ColorUtility.ToHtmlStringRGB(ObjectColor.GetValue())
                    }
                );

                IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(SelectRopeAgain, 0.25f);
            }
        }

        /// <summary>
        /// Collects the renderers of SelectedObj and adds them back to the outline manager, so the
        /// rope appears selected again after its update.
        /// </summary>
        private void SelectRopeAgain()
        {
            List<Renderer> ray = IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.GetRenderers(new GameObject[] { SelectedObj });
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.AddRenderers(ray.ToArray());
        }


        /// <summary>
        /// Send Duplicate commands when the buttons are clicked
        /// </summary>
        #region Duplicate Callbacks
        public void DuplicateObjectZLeft()
        {
            MyLogic.DuplicateJobsiteObject(2, Copies.GetValue(), SpaceBetween.GetValue());
        }
        public void DuplicateObjectZRight()
        {
            MyLogic.DuplicateJobsiteObject(3, Copies.GetValue(), SpaceBetween.GetValue());
        }
        public void DuplicateObjectXForward()
        {
            MyLogic.DuplicateJobsiteObject(0, Copies.GetValue(), SpaceBetween.GetValue());
        }
        public void DuplicateObjectXBack()
        {
            MyLogic.DuplicateJobsiteObject(1, Copies.GetValue(), SpaceBetween.GetValue());
        }
        #endregion /* Duplicate Callbacks */

        #region Change3DObject

        /// <summary>
        /// Toggled by UpdateActiveEditors for objects that list the change3DObject editor.
        /// </summary>
        public GameObject change3DObject;
        /// <summary>
        /// Marks the selected object as recentlyAddedCustomObject before the 3D object menu opens.
        /// SetObjectShape also registers it as a server callback for shape value 0.
        /// </summary>
        private void Change3DObject()
        {
            recentlyAddedCustomObject = SelectedObj;
            GlobalSettings.MenuData.DTOObjects3DLP.LoadMenu();
        }

        #endregion /* Change3DObject */

        #region Delete
        [SerializeField]
        private NovaSamples.UIControls.Button DeleteObjectButton;

        /// <summary>
        /// Sends a delete request for the selected object's ID and refreshes the objects dropdown
        /// straight away, without waiting for a server reply.
        /// </summary>
        private void Delete()
        {
            Debug.LogWarning("DeletingObject");
            WebCallsUtil.DeleteObject(Settings.ID);
            jobsiteObjectsDropdownMenu.RefreshOptions(true);
        }
        #endregion /* Delete */

        #region ImageScaling
        /// <summary>
        /// Creates a scaling tool bound to the selected logic, then passes a JSON string naming the
        /// object's ID to SelectObjectToScale. For example, ID 42 produces {"ID":"42"}.
        /// </summary>
        public void OpenImageScaling()
        {
            ImageScaling newImageScaling = ImageScaling.CreateNew();
            newImageScaling.SetObject(MyLogic);
            IXTELIXSingleton<CommLineIn>.Instance.SelectObjectToScale("{\"ID\":\"" + Settings.ID.ToString() + "\"}");
        }
        #endregion /* ImageScaling */

        #region BuildingPanelEditor
        /// <summary>
        /// Returns unless a construction building is selected. The fetch is deferred through
        /// FunctionDelayer with a delay of 0. Its reply arrives through
        /// BuildingSettingsCommand.SettingChanged and is handled by UpdateBuildingSettings.
        /// </summary>
        private void ReceiveDataFromBuildingSettings()
        {
            if(ObjectDataDisplay == null || MyLogic.GetJobsiteMenuShape() != PossibleShapesForJobsiteMenu.ConstrBuilding) { return; }
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate
            {
                IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.BuildingSettings(), "BuildingSettingsCommand");
            }, 0);
        }

        /// <summary>
        /// Caches the server's building settings so that later floor or hollow edits post its other
        /// fields unchanged.
        /// </summary>
        public void UpdateBuildingSettings(BuildingSettingParameter parameter)
        {
            BuildingSettingParameter = parameter;
            Floors.SetValue(parameter.floors);
            Hollow.SetValue(parameter.hollow);
        }

        /// <summary>
        /// Changes only the hollow flag on the cached settings, posts them, and fetches them again
        /// through ReceiveDataFromBuildingSettings when the post completes.
        /// </summary>
        private void SetHollow(bool hollow)
        {
            BuildingSettingParameter.hollow = hollow;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.BuildingSettings(), BuildingSettingParameter, ReceiveDataFromBuildingSettings);
        }

        /// <summary>
        /// The cast drops the fraction. For example, 3.7 floors is stored and posted as 3.
        /// </summary>
        private void SetFloors(float floors)
        {
            BuildingSettingParameter.floors = (int)floors;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.BuildingSettings(), BuildingSettingParameter, ReceiveDataFromBuildingSettings);
        }
        #endregion /* BuildingPanelEditor */

        #region TiltUpPanelEditor

        public void UpdateTiltUpOpeningsMenu(AbstractParameter _abstractParameter)
        {
            // Settings broadcasts arrive for every listener; they are ignored unless the selected
            // object is a tilt-up panel, so another object's editors are never overwritten. With
            // no object selected they are ignored too.
            if (MyLogic == null || MyLogic.GetJobsiteMenuShape() != PossibleShapesForJobsiteMenu.TiltUpPanel) { return; }
            TiltUpOpeningsParameter = (TiltUpOpeningsParameter)_abstractParameter;
            // CutoutNames returns a list as long as the openings array, so each dropdown index
            // matches an array index.
            List<string> optionsList = CutoutNames(TiltUpOpeningsParameter.openings);
            Opening.SetOptions(optionsList);
            // A currentOpening of 0 is the placeholder, and so is an empty list. In that case the
            // window editors are zeroed and locked. For example, with three openings and
            // currentOpening 2, the editors show openings[2] and stay editable.
            bool hasCurrentOpening = optionsList.Count > 0 && TiltUpOpeningsParameter.currentOpening > 0;
            if (hasCurrentOpening)
            {
                CutoutType cutout = TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening];
                WindowWidth.SetValue(cutout.w, false);
                WindowHeight.SetValue(cutout.h, false);
                WindowOpeningX.SetValue(cutout.x, false);
                WindowOpeningY.SetValue(cutout.y, false);
            }
            else
            {
                WindowWidth.SetValue(0, false);
                WindowHeight.SetValue(0, false);
                WindowOpeningX.SetValue(0, false);
                WindowOpeningY.SetValue(0, false);
            }
            WindowHeight.Interactable = hasCurrentOpening;
            WindowWidth.Interactable = hasCurrentOpening;
            WindowOpeningX.Interactable = hasCurrentOpening;
            WindowOpeningY.Interactable = hasCurrentOpening;
            // The dropdown is set after the window editors hold this opening's values, because
            // setting it runs UpdateCurrentOpening.
            Opening.SetValue(TiltUpOpeningsParameter.currentOpening);
        }

        /// <summary>
        /// Replaces entry 0 with the "Select Opening..." placeholder and copies the names of
        /// entries 1 onward. For example, an array of 3 gives the placeholder plus two names, and
        /// an empty array gives just the placeholder.
        /// </summary>
        public List<string> CutoutNames(CutoutType[] Openings)
        {
            List<string> list = new List<string>();
            list.Add("Select Opening...");
            for (int i = 1; i < Openings.Length; i++)
            {
                list.Add(Openings[i].name);
            }
            return list;
        }

        [SerializeField]
        private NovaSamples.UIControls.Button AddOpeningButton;

        /// <summary>
        /// Sets addOpening and clears removeOpening so the post carries a single request. The
        /// RequestServerUpdate callback then fetches the openings again, and the reply rebuilds the
        /// menu.
        /// </summary>
        private void AddNewOpening()
        {
            TiltUpOpeningsParameter.addOpening = true;
            TiltUpOpeningsParameter.removeOpening = false;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
        }

        [SerializeField]
        private NovaSamples.UIControls.Button DeleteOpeningButton;

        /// <summary>
        /// Posts with removeOpening set and addOpening cleared, keeping the current index as it is.
        /// It then fetches the openings again through RequestServerUpdate.
        /// </summary>
        private void RemoveSelectedOpening()
        {
            TiltUpOpeningsParameter.addOpening = false;
            TiltUpOpeningsParameter.removeOpening = true;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
        }

        /// <summary>
        /// The editor values are written into the opening at the old currentOpening index before
        /// the index switches to the dropdown selection. For example, if opening 1 is shown and the
        /// user picks 2, opening 1 keeps its values, index 2 is posted, and the refetch fills the
        /// editors with opening 2.
        /// </summary>
        private void UpdateCurrentOpening()
        {
            if (!HasOpeningChanged()) { return; }
            TiltUpOpeningsParameter.addOpening = false;
            TiltUpOpeningsParameter.removeOpening = false;
            TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].w = WindowWidth.GetValue();
            TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].h = WindowHeight.GetValue();
            TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].x = WindowOpeningX.GetValue();
            TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].y = WindowOpeningY.GetValue();
            TiltUpOpeningsParameter.currentOpening = Opening.GetValue().Item1;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
        }

        /// <summary>
        /// Returns true if the dropdown index, or any of x, y, w or h, differs from the cached
        /// opening, using exact float comparison. This stops a post when a refresh writes back the
        /// values already stored.
        /// </summary>
        private bool HasOpeningChanged()
        {
            if(TiltUpOpeningsParameter.currentOpening != Opening.GetValue().Item1) { return true; }
            if(TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].x != WindowOpeningX.GetValue()) { return true; }
            if(TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].y != WindowOpeningY.GetValue()) { return true; }
            if(TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].w != WindowWidth.GetValue()) { return true; }
            if(TiltUpOpeningsParameter.openings[TiltUpOpeningsParameter.currentOpening].h != WindowHeight.GetValue()) { return true; }
            return false;
        }

        /// <summary>
        /// Fetches the openings again. The reply comes back through
        /// TiltUpOpeningsCommand.SettingsChanged and is handled by UpdateTiltUpOpeningsMenu.
        /// </summary>
        public override void RequestServerUpdate()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.TiltUpOpenings(), "TiltUpOpeningsCommand");
        }

        /// <summary>
        /// Switches to the opening selected in the dropdown without writing the window editor
        /// values back, then posts and fetches the openings again.
        /// </summary>
        public void WindowOpeningDropDownSelection()
        {
            TiltUpOpeningsParameter.addOpening = false;
            TiltUpOpeningsParameter.removeOpening = false;
            TiltUpOpeningsParameter.currentOpening = Opening.GetValue().Item1;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.TiltUpOpenings(), TiltUpOpeningsParameter, RequestServerUpdate);
        }
        #endregion /* TiltUpPanelEditor */

        #region MapEditor
        private void SubmitAddress()
        {
            // Line breaks are normalised and written back into the editor before sending. For
            // example, "A\r\nB" becomes "A\nB".
            Address.SetValue(Address.GetValue().Replace("\r\n", "\n"), false);
            MyLogic.SendAddress(Address.GetValue());
        }
        private void SubmitLatLong()
        {
            MyLogic.SendLatitudeLongitude(Latitude.GetValue(), Longitude.GetValue());
        }

        private void SetMyLocation()
        {
            MyLogic.FindMyLocation();
        }

        private void ClearMap()
        {
            MyLogic.SendClearMap();
        }

        private void ConvertMapToGround()
        {
            // Only map logic can be converted. Clicks while any other kind of object is selected
            // do nothing.
            if(MyLogic is MapObjectLogic)
            {
                (MyLogic as MapObjectLogic).ConvertMapToGroundObject(1024);
            }
        }

        private void ConvertMapToGridSizedGround()
        {
            if (MyLogic is MapObjectLogic)
            {
                (MyLogic as MapObjectLogic).ConvertMapToGridSizedGroundObject();
            }
        }

        /// <summary>
        /// A provider change resets the type dropdown to index 0 and sends that type, so the server
        /// receives a type together with each new provider.
        /// </summary>
        private void OnMapProviderChanged()
        {
            MyLogic.SendMapProvider(MapProvider.GetValue().Item1);
            MapType.SetValue(0);
            OnMapTypeChanged();
        }

        private void OnMapTypeChanged()
        {
            MyLogic.SendMapType(MapType.GetValue().Item1);
        }

        /// <summary>
        /// Passes the typed value through the Trim extension and writes the result back into the
        /// editor without notification, then sends the editor's value.
        /// </summary>
        private void OnMapSizeChanged(float value)
        {
            MapSize.SetValue(value.Trim(), false);
            OnMapSizeChanged();
        }

        private void OnMapSizeChanged()
        {
            MyLogic.SendMapSize(MapSize.GetValue());
        }

        /// <summary>
        /// Also runs on the map's OnChangePosition event, so it returns when nothing is selected.
        /// It converts the physical map size for display and adds the length unit of the active
        /// system.
        /// </summary>
        private void UpdateMapSizeText()
        {
            if (MyLogic == null)
            {
                return;
            }
            CRPPUnits.Unit unit = ExtensionMethods.IsMetric ? CRPPUnits.Unit.Metric : CRPPUnits.Unit.US;
            mapSizeText.Text = "Map Width: " + MyLogic.MapSizePhysical().ConvertMetrics(true).TrimAll().ToString() + CRPPUnits.strUnitLength(unit);
        }

        private void OnLabelsChanged(bool showLabels)
        {
            MyLogic.SendMapLabels(showLabels);
        }

        private void OnShowBuildingsChanged()
        {
            MyLogic.SendShowBuildings(ShowBuildings.GetValue());
        }

        private void OnHeightScaleChanged(float heightScale)
        {
            MyLogic.SendHeightScale(heightScale);
        }

        private void OnFloorHeightChanged(float floorHeight)
        {
            MyLogic.SendFloorHeight(floorHeight);
        }

        private void OnUseCollidersChanged(bool useColliders)
        {
            MyLogic.SendUseColliders(useColliders);
        }

        private void OnMinFloorsChanged(float minFloors)
        {
            MyLogic.SendMinFloors(minFloors);
        }

        private void OnMaxFloorsChanged(float maxFloors)
        {
            MyLogic.SendMaxFloors(maxFloors);
        }

        private void OnThicknessChanged(float thickness)
        {
            MyLogic.SendThickness(thickness);
        }
        #endregion /* MapEditor */

        #region ImageUploadListener
        /// <summary>
        /// Uses the file browser's CurrentOpenSingleFileData and CurrentOpenSingleFileName rather
        /// than the callback arguments. It returns when no data is present, and otherwise posts the
        /// base64-encoded bytes under the file's name. ImageUploaded then refreshes the list.
        /// </summary>
        void onOpenFilesComplete(bool selected, string singleFile, string[] files)
        {
            Debug.Log(string.Format("onOpenFilesComplete: {0} - '{1}' - {2}", selected, singleFile, Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileData == null ? "0" : Crosstales.Common.Util.BaseHelper.FormatBytesToHRF(Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileData.Length)), this);
            byte[] bytes = Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileData;
            if (bytes == null)
            {
                return;
            }
            uploadedFilename = Path.GetFileName(Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileName);

            UploadImageParameter parameter = new UploadImageParameter()
            {
                fileName = uploadedFilename,
                imageData = Convert.ToBase64String(bytes)
            };

            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), parameter, ImageUploaded);
        }


        /// <summary>
        /// Waits one second, then checks once per frame until the file browser has data, then
        /// uploads it in the same way as onOpenFilesComplete.
        /// </summary>
        IEnumerator WaitForData()
        {
            yield return new WaitForSeconds(1);
            byte[] dataWait = Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileData;

            while (dataWait == null)
            {
                yield return null;
                dataWait = Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileData;
            }

            uploadedFilename = Path.GetFileName(Singleton<Crosstales.FB.FileBrowser>.Instance.CurrentOpenSingleFileName);

            UploadImageParameter parameter = new UploadImageParameter()
            {
                fileName = uploadedFilename,
                imageData = Convert.ToBase64String(dataWait)
            };

            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.UploadImage(), parameter, ImageUploaded);
        }
        #endregion /* ImageUploadListener */

        #region ImageDropdown
        /// <summary>
        /// The reply arrives through ObjectImageCommand.SettingsChanged and is handled by
        /// PopulateImageList.
        /// </summary>
        private void GetImageList()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ObjectImage(), "ObjectImageCommand");
        }

        /// <summary>
        /// Caches the list and shows its options and selection. For ground objects with a selected
        /// index above 0, the colour and transparency editors are hidden.
        /// </summary>
        public void PopulateImageList(ObjectImageParameter parameter)
        {
            ObjectImageParameter = parameter;

            Image.SetOptions(parameter.imageList.listText);
            Image.SetValue(parameter.imageList.selectedIndex);

            if (parameter.imageList.selectedIndex > 0 && MyLogic is GroundObjectLogic)
            {
                ObjectColor.gameObject.SetActive(false);
                ObjectTransparent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Posts only when the dropdown differs from the cached selectedIndex. It updates the cache
        /// first, and no refetch follows because no callback is passed.
        /// </summary>
        private void SetObjectImage()
        {
            if (Image.GetValue().Item1 != ObjectImageParameter.imageList.selectedIndex)
            {
                ObjectImageParameter.imageList.selectedIndex = Image.GetValue().Item1;
                IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ObjectImage(), ObjectImageParameter, null);
            }
        }
        #endregion /* ImageDropdown */

        #region FileBrowser
        /// <summary>
        /// Opens a single-file dialog limited to jpg and png. The result arrives through
        /// onOpenFilesComplete, which was subscribed in Start.
        /// </summary>
        public void OpenFileBrowser()
        {
            string[] AlowedFormats = new string[] { "jpg", "png" };

            Singleton<Crosstales.FB.FileBrowser>.Instance.OpenSingleFile("Open Image", "", "", AlowedFormats);
        }

        private void CloseBrowser()
        {

        }

        /// <summary>
        /// Process the filepath from the uploaded image and send the data to the server
        /// </summary>
        /// <param name="paths"></param>
        private void OpenFile(string[] paths)
        {
            foreach (string path in paths)
            {
                if (string.IsNullOrEmpty(path))
                    continue;
                uploadedFilename = Path.GetFileName(path);
                string URI = URILibrary.UploadImage();
                byte[] bytes = System.IO.File.ReadAllBytes(path);
                if (bytes == null) { continue; }

                UploadImageParameter parameter = new UploadImageParameter()
                {
                    fileName = uploadedFilename,
                    imageData = Convert.ToBase64String(bytes)
                };

                IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URI, parameter, ImageUploaded);
            }
        }

        /// <summary>
        /// Fetches the image list again and then calls SetImageToNewUpload. That method reads the
        /// cached ObjectImageParameter, so it finds the new file only once PopulateImageList has
        /// stored the refreshed list.
        /// </summary>
        private void ImageUploaded()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ObjectImage(), "ObjectImageCommand", SetImageToNewUpload);
        }

        /// <summary>
        /// Selects the first entry whose text exactly matches the uploaded file name and posts that
        /// choice. If nothing matches, the selection is left as it is.
        /// </summary>
        private void SetImageToNewUpload()
        {
            for(int i = 0; i < ObjectImageParameter.imageList.listText.Count; i++)
            {
                if(ObjectImageParameter.imageList.listText[i] == uploadedFilename)
                {
                    Image.SetValue(i);
                    SetObjectImage();
                    return;
                }
            }
        }
        #endregion /* FileBrowser */

        /// <summary>
        /// Show and hide object creation buttons based on what sub app is active
        /// </summary>
        /// <param name="mode"></param>
        #region PersonalObjectBar
        private void ToggleObjectButtonByMode(SubApps mode)
        {
            // Jobsite Designer has the full button set, with the map button shown only to
            // accounts that hold the sketchpad license. Sketchpad shows a smaller set with the
            // arrows, field operator, map and truck buttons. Other modes leave the buttons as they
            // were.
            if(mode == SubApps.JobsiteDesigner)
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
                // The pen button is hidden in both modes handled here.
                fieldOperatorButton.gameObject.SetActive(false);
                penButton.gameObject.SetActive(false);
                arrowButtonsContainer.gameObject.SetActive(false);
                mapButton.gameObject.SetActive(IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense);
                truckButton.gameObject.SetActive(false);
            }
            else if(mode == SubApps.Sketchpad)
            {
                modelButton.gameObject.SetActive(false);
                cylinderButton.gameObject.SetActive(false);
                sphereButton.gameObject.SetActive(false);
                buildingButton.gameObject.SetActive(false);
                beamButton.gameObject.SetActive(false);
                latticeButton.gameObject.SetActive(false);
                ropeButton.gameObject.SetActive(false);
                panelButton.gameObject.SetActive(false);
                groundButton.gameObject.SetActive(false);
                imageButton.gameObject.SetActive(false);


                boxButton.gameObject.SetActive(true);
                zCylinderButton.gameObject.SetActive(true);
                textButton.gameObject.SetActive(true);
                fieldOperatorButton.gameObject.SetActive(true);
                penButton.gameObject.SetActive(false);
                arrowButtonsContainer.gameObject.SetActive(true);
                mapButton.gameObject.SetActive(true);
                truckButton.gameObject.SetActive(true);
            }
        }
        #endregion /* PersonalObjectBar */
    }
}
