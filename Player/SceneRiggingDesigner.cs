// The Rigging Designer scene: the runtime editor with its scene window, the scene manager (which starts the designer
// through InitRD once the scene camera is there), the rigging controller and factory, the command intake, the file
// I/O and save dialog, the rigging menu dialog with its menu prefabs, and the jobsite drawing tool on its ground. The
// Resources prefabs the rigging code loads by name are blank placeholders carrying the components that code expects.
using System.Collections.Generic;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string RiggingDesigner = "_RiggingDesigner";

        static void BuildRiggingDesigner()
        {
            RiggingResources();
            // The message dialog the save and open warnings come up in, as in the 3DLP scene.
            Register("DialogPopup", DialogPopupPrefab);

            GameObject events = Root("EventSystem");
            events.AddComponent<EventSystem>();
            // Where measurement labels are kept.
            GameObject texts = Root("GlobalTextContainer");
            // The canvas the message dialogs open on.
            GameObject canvas = Root("OverlayCanvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();

            GameObject editor = Root("RuntimeEditor");
            editor.AddComponent<RuntimeEditor>();

            GameObject jobsite = Root(GlobalConsts.JOB_SITE_OBJECT_NAME);
            jobsite.AddComponent<Jobsite>();

            GameObject managers = Root("SceneManager");
            IXTELIXSceneManager sceneManager = managers.AddComponent<IXTELIXSceneManager>();
            sceneManager.jobsite = jobsite;
            sceneManager.coporateAccountBlockers = new List<GameObject>();
            sceneManager.coporateAccountBlockerMessages = new List<GameObject>();
            managers.AddComponent<CommLineIn>();
            managers.AddComponent<Commander>();
            managers.AddComponent<SettingsManager>();
            managers.AddComponent<AssetLoader>();
            managers.AddComponent<LiftObjectFactory>();
            managers.AddComponent<A1ABHEventController>();

            // The view-mode dropdown of the tool bar (iso views ... top down).
            GameObject views = Root("ViewModeDropDown");
            TMP_Dropdown viewModes = views.AddComponent<TMP_Dropdown>();
            for (int i = 0; i < 9; i++) viewModes.options.Add(new TMP_Dropdown.OptionData("View " + i));
            views.AddComponent<IXTELIXViewModeDropDownController>();
            // The camera's viewpoints: four iso views round the origin, the four sides and the top.
            ViewManager viewManager = views.AddComponent<ViewManager>();
            viewManager.cameraViews = new List<GameObject>();
            foreach (Vector3 at in new[] { new Vector3(15, 12, -15), new Vector3(-15, 12, -15), new Vector3(-15, 12, 15), new Vector3(15, 12, 15),
                new Vector3(25, 3, 0), new Vector3(0, 3, 25), new Vector3(-25, 3, 0), new Vector3(0, 3, -25), new Vector3(0, 30, 0) })
            {
                GameObject view = Child(views, "View" + viewManager.cameraViews.Count);
                view.transform.position = at;
                view.transform.rotation = Quaternion.LookRotation(at.y == 30 ? Vector3.down : -at, at.y == 30 ? Vector3.forward : Vector3.up);
                viewManager.cameraViews.Add(view);
            }

            GameObject grid = Grid();

            GameObject rigging = Root("RiggingController");
            RiggingController controller = rigging.AddComponent<RiggingController>();
            GameObject coordinates = Child(rigging, "MouseCoordinateCanvas");
            controller.MouseCoordinateCanvas = coordinates.AddComponent<Canvas>();
            MouseCoordinateTracker tracker = Child(coordinates, "MouseCoordinates").AddComponent<MouseCoordinateTracker>();
            tracker.coordTextX = Child(tracker.gameObject, "X").AddComponent<TextMeshProUGUI>();
            tracker.coordTextY = Child(tracker.gameObject, "Y").AddComponent<TextMeshProUGUI>();
            tracker.coordTextZ = Child(tracker.gameObject, "Z").AddComponent<TextMeshProUGUI>();
            controller.MouseCoordinateTracker = tracker;

            GameObject factory = Root("RiggingComponentFactory");
            RiggingComponentFactory rcf = factory.AddComponent<RiggingComponentFactory>();

            // The loading panel: its text, the turning loader and a cancel button.
            GameObject loading = Root("LoadingPanel");
            loading.AddComponent<CanvasGroup>();
            LoadingPanel loadingPanel = loading.AddComponent<LoadingPanel>();
            Child(loading, "LoadingText").AddComponent<TextMeshProUGUI>();
            Child(loading, "LoadingEffect").AddComponent<IXTELIXLoadingEffect>();
            GameObject cancel = Child(loading, "CancelButton");
            cancel.AddComponent<Button>();
            Child(cancel, "Text").AddComponent<TextMeshProUGUI>();
            rcf.loadingPanel = loadingPanel;
            rcf.m_superHookPrefab = SuperHook();
            rcf.m_slingPrefab = Resource("Sling");
            rcf.m_snapSpherePrefab = Resource("SnapSphere");
            // A rigging leg's record: its primary object (sling, spreader ...), a custom one, and four hardware slots
            // above and below.
            rcf.RiggingLegPrefab = EngineHost.CreatePrefab("RiggingLeg");
            foreach (string part in new[] { "PrimaryObject", "CustomPrimaryObject", "UpperObject1", "UpperObject2", "UpperObject3", "UpperObject4",
                "LowerObject1", "LowerObject2", "LowerObject3", "LowerObject4" })
            {
                Child(rcf.RiggingLegPrefab, part);
            }
            rcf.SpreaderBarPrefab = Resource("SpreaderBar");
            Own.Set(rcf, "SnatchBlockPrefab", Resource("KingSnatchBlock"));

            GameObject files = Root("FileIO");
            IXTELIXFileIO fileIO = files.AddComponent<IXTELIXFileIO>();
            LiftPlanReader reader = files.AddComponent<LiftPlanReader>();
            LiftPlanWriter writer = files.AddComponent<LiftPlanWriter>();
            RiggingLiftPlanManager plans = files.AddComponent<RiggingLiftPlanManager>();
            files.AddComponent<LiftPlanInfo>();
            reader.liftPlanManager = plans;
            reader.loadingPanel = loadingPanel;
            writer.loadingPanel = loadingPanel;
            DialogSaveOpen dialogs = files.AddComponent<DialogSaveOpen>();
            dialogs.ixteLixFileIO = fileIO;
            dialogs.liftPlanReader = reader;
            dialogs.liftPlanWriter = writer;
            dialogs.liftPlanManager = plans;
            dialogs.fileButtonPrefab = FileButton();

            GameObject menu = Root("RiggingMenuDialog");
            BuildRiggingMenuDialog(menu);

            // The drawing tool the edit-jobsite menu's shape buttons start, on the ground it raycasts.
            GameObject draw = Root("DrawManager");
            draw.AddComponent<DrawManagerBH>().jobsite = jobsite.transform;
            GameObject ground = Root("BaseTerrain");
            ground.AddComponent<BoxCollider>().size = new Vector3(1000, 0, 1000);

            Activate(events, texts, canvas, editor, jobsite, managers, views, grid, rigging, factory, loading, files, menu, draw, ground);

            // The scene window's camera registers itself with the scene manager, as in the scene file.
            var windows = IOC.Resolve<IWindowManager>() as WindowManager;
            windows.WindowCreated += window =>
            {
                Transform camera = window.Find("SceneCamera");
                if (camera == null) return;
                camera.gameObject.AddComponent<FaceCameraHelper>();
                // The drawing tool reads the view's facing from the camera.
                camera.gameObject.AddComponent<CameraDirection>();
            };
        }

        static void BuildRiggingMenuDialog(GameObject menu)
        {
            RiggingMenuDialog dialog = menu.AddComponent<RiggingMenuDialog>();
            dialog.m_panel = Child(menu, "Panel").transform;
            dialog.OverlayContentPanel = Child(menu, "OverlayContent").transform;
            dialog.aButtonGroup = Child(menu, "MenuButtons").AddComponent<IXTELIXButtonGroup>();
            dialog.aButtonGroup.buttons = new List<GameObject>();

            GameObject section = Child(menu, "RiggingLayerSection");
            RiggingLayerSectionPanel layers = section.AddComponent<RiggingLayerSectionPanel>();
            layers.seperator1 = Child(section, "Seperator1");
            layers.seperator2 = Child(section, "Seperator2");
            layers.activeHookParent = Child(section, "ActiveHook");
            layers.relativeToParent = Child(section, "RelativeTo");
            layers.targetObjParent = Child(section, "TargetObj");
            layers.activeHookDropdown = Child(layers.activeHookParent, "ActiveHookDropdown").AddComponent<TMP_Dropdown>();
            layers.relativeToDropdown = Child(layers.relativeToParent, "RelativeToDropdown").AddComponent<TMP_Dropdown>();
            layers.targetObjDropdown = Child(layers.targetObjParent, "TargetObjDropdown").AddComponent<TMP_Dropdown>();
            dialog.riggingLayerSection = layers;

            dialog.menuPrefabs = new List<GameObject>
            {
                Panel<RiggingAdvancedLoadSetupPanelManager>("RiggingAdvancedLoadSetupPanel", AdvancedLoadSetup),
                Panel<RiggingDimensionsPanelManager>("RiggingDimensionsPanel", null),
                Panel<RiggingDetailsPanelManager>("RiggingDetailsPanel", RiggingDetails),
                Panel<RiggingEditRiggingPanelManager>("RiggingEditRiggingPanel", EditRigging),
                Panel<RiggingHardwarePanelManager>("RiggingHardwarePanel", RiggingHardware),
                Panel<RiggingEditObjectPanelManager>("RiggingEditObjectPanel", EditObject),
                Panel<RiggingSettingsPanelManager>("RiggingSettingsPanel", null),
                Panel<RiggingPrintPanelManager>("RiggingPrintPanel", null),
            };
        }

        // A menu prefab: an object carrying the panel, with the children and fields its code needs.
        static GameObject Panel<T>(string name, System.Action<T> fill) where T : Component
        {
            GameObject prefab = EngineHost.CreatePrefab(name);
            T panel = prefab.AddComponent<T>();
            Fill(panel);
            fill?.Invoke(panel);
            return prefab;
        }

        // As the scene file sets them: each empty inspector field (public or [SerializeField]) that names a part of
        // the panel gets a child of that name carrying it: a section (GameObject, Transform), a control (button,
        // image, text, input field, toggle, dropdown), or an editor row with its input control. Prefab and asset
        // fields are set by the scene builder itself.
        static void Fill(Component c, int depth = 0)
        {
            const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Instance))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
                    if (f.Name.EndsWith("Prefab") || f.GetValue(c) as Object != null) continue;
                    System.Type ft = f.FieldType;
                    string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                    if (ft == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, name));
                    else if (ft == typeof(Transform)) f.SetValue(c, Child(c.gameObject, name).transform);
                    else if (ft == typeof(RectTransform)) f.SetValue(c, Child(c.gameObject, name).AddComponent<RectTransform>());
                    else if (Part(ft, depth))
                    {
                        Component part = Child(c.gameObject, name).AddComponent(ft);
                        if (part is LineRenderer line) line.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
                        Fill(part, depth + 1);
                        f.SetValue(c, part);
                    }
                }
            }
        }

        static bool Part(System.Type t, int depth)
        {
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return false;
            if (typeof(PropertyEditor).IsAssignableFrom(t)) return depth < 2;
            return t == typeof(Button) || t == typeof(Image) || t == typeof(Toggle) || t == typeof(TextMeshProUGUI)
                || t == typeof(TMP_InputField) || t == typeof(TMP_Dropdown) || t == typeof(TextMeshPro) || t == typeof(Slider) || t == typeof(LineRenderer) || t == typeof(RiggingObjectsDropdownMenu) || t == typeof(JobsiteObjectsDropdownMenu);
        }

        // The load setup menu resizes its load through an edit-load panel it makes for the purpose.
        static void AdvancedLoadSetup(RiggingAdvancedLoadSetupPanelManager panel)
        {
            panel.riggingEditLoadPanelPrefab = Resource("RiggingEditLoadPanel");
            foreach (string shape in new[] { "3DObject", "Box", "ZCylinder", "Cylinder", "Sphere", "Building", "Beam", "Lattice", "Panel" })
            {
                Wire(Child(panel.gameObject, shape + "Button"), panel.gameObject, "ChangeInto" + shape);
            }
        }

        // The edit-jobsite menu's shape buttons start the drawing tool on their shape.
        static void EditObject(RiggingEditObjectPanelManager panel)
        {
            foreach (string shape in new[] { "Box", "ZCylinder", "Cylinder", "Sphere", "Building", "Beam", "Lattice", "Panel", "Ground" })
            {
                Wire(panel.transform.Find(char.ToLower(shape[0]) + shape.Substring(1) + "Button").gameObject, panel.gameObject, "Draw" + shape);
            }
        }

        // A menu's button as the scene file wires it: a click sends its handler's name to the menu (IXTELIXButtonMessenger).
        static void Wire(GameObject button, GameObject menu, string handler)
        {
            if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
            IXTELIXButtonMessenger messenger = button.AddComponent<IXTELIXButtonMessenger>();
            messenger.target = menu;
            messenger.functionName = handler;
        }

        // The hardware menu: the hardware slots above and below the layer, and the rigging weight list (a row: name, weight).
        static void RiggingHardware(RiggingHardwarePanelManager panel)
        {
            GameObject row = EngineHost.CreatePrefab("RiggingListRow");
            row.AddComponent<Image>();
            Child(row, "Name").AddComponent<TextMeshProUGUI>();
            Child(row, "Weight").AddComponent<TextMeshProUGUI>();
            panel.RiggingListPrefab = row;
            panel.RiggingListTitlePrefab = row;
        }

        // A hardware slot's menu (type, model, item, size, weight ...; an image of each kind of hardware) and the
        // sling layer's middle menu (the kind of sling).
        static void HardwareMenus()
        {
            GameObject menu = Resource("RiggingHardware/RiggingHardwareMenu");
            RiggingHardwareDTOPanelManager slot = menu.AddComponent<RiggingHardwareDTOPanelManager>();
            Fill(slot);
            slot.hardwareImages = new List<Sprite>();
            foreach (var kind in System.Enum.GetValues(typeof(RiggingHardwareDTOPanelManager.DTOType)))
            {
                slot.hardwareImages.Add(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
            }
            Fill(Resource("RiggingHardware/RiggingHardwareMiddleMenu").AddComponent<RiggingHardwareDTOMiddlePanelManager>());
        }

        // The edit menu: one sub-panel prefab for each kind of rigging object, in the order of its EditPanels.
        static void EditRigging(RiggingEditRiggingPanelManager panel)
        {
            panel.menuPrefabs = EditPanels();
        }

        // The edit panel of each kind of rigging object; the details menu shows them small, one for each layer.
        static List<GameObject> editPanels;
        static List<GameObject> EditPanels()
        {
            if (editPanels != null && editPanels[0] != null) return editPanels;
            return editPanels = new List<GameObject>
            {
                Panel<RiggingEditLoadPanelManager>("RiggingEditLoadPanel", null),
                Panel<RiggingEditSpreaderPanelManager>("RiggingEditSpreaderPanel", null),
                Panel<RiggingEditHookPanelManager>("RiggingEditHookPanel", null),
                Panel<RiggingEditSlingPanelManager>("RiggingEditSlingPanel", null),
                Panel<RiggingEditSnatchBlockPanelManager>("RiggingEditSnatchBlockPanel", null),
                Panel<RiggingMultiEditMenuManager>("RiggingMultiEditPanel", null),
            };
        }

        // The rigging details menu: the hook and sling wizards are its Add Hook and Add Sling buttons.
        static void RiggingDetails(RiggingDetailsPanelManager panel)
        {
            GameObject hook = Child(panel.gameObject, "AddHook");
            hook.AddComponent<Button>();
            panel.hookWizard = hook.AddComponent<HookWizard>();
            Own.Set(panel.hookWizard, "m_createHookButton", hook.GetComponent<Button>());
            Own.Set(panel.hookWizard, "m_superHookPrefab", SuperHook());
            GameObject sling = Child(panel.gameObject, "AddSling");
            sling.AddComponent<Button>();
            panel.slingWizard = sling.AddComponent<SlingWizard>();
            Fill(panel.slingWizard);
            panel.slingWizard.OptionsContainer.SetActive(false);
            panel.slingWizard.addSlingButtonHighlight.SetActive(false);
            panel.slingWizard.SlingPrefab = Resource("Sling");
            Wire(hook, panel.gameObject, "CreateHook");
            Wire(sling, panel.gameObject, "CreateSling");
            Wire(Child(panel.slingWizard.OptionsContainer, "AddSlingButton"), sling, "AddSling");
            Wire(panel.createSpreaderButton.gameObject, panel.gameObject, "CreateSpreaderBar");
            Wire(panel.createSnatchblockButton.gameObject, panel.gameObject, "CreateSnatchBlock");
            panel.editSpreaderMiniPanelPrefab = EditPanels()[1];
            panel.editHookMiniPanelPrefab = EditPanels()[2];
            panel.editSlingMiniPanelPrefab = EditPanels()[3];
            panel.editSnatchBlockMiniPanelPrefab = EditPanels()[4];
        }

        // The hook: its logic, the pivot the roll block turns on, the roll block with its plates, pulley and
        // headache-ball containers, and the snap sphere slings hang from (a quarter metre across, as the program
        // sizes its snap spheres).
        static GameObject superHook;
        static GameObject SuperHook()
        {
            if (superHook != null) return superHook;
            superHook = EngineHost.CreatePrefab("SuperHook");
            superHook.AddComponent<ExposeToEditor>();
            superHook.AddComponent<ObjectDataDisplay>();
            HookLogic hook = superHook.AddComponent<HookLogic>();
            GameObject pivot = Child(superHook, "HookPivot");
            RollBlockLogic roll = Child(pivot, "RollBlock").AddComponent<RollBlockLogic>();
            roll.rollblockContainer = Child(pivot, "RollBlockContainer");
            roll.headacheBallContainer = Shape(Child(pivot, "HeadacheBall"), PrimitiveType.Sphere);
            roll.PositivePlate = Child(pivot, "PositivePlate");
            roll.NegativePlate = Child(pivot, "NegativePlate");
            roll.PinTransforms = new[] { Child(pivot, "Pin").transform };
            roll.SnapSphere = SlingSnap(Shape(Child(superHook, "HookSnapSphere"), PrimitiveType.Sphere));
            roll.SnapSphere.AddComponent<RiggingSnapTarget>();
            roll.SnapSphere.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            hook.hookSnapObj = roll.SnapSphere;
            Own.Set(hook, "_rollBlockLogic", roll);

            // A pulley: its sling guide (a line through the guide points round the sheave).
            GameObject pulley = EngineHost.CreatePrefab("RollBlockPulley");
            GameObject guide = Child(pulley, "SlingGuide");
            guide.AddComponent<LineRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            for (int i = 0; i < 9; i++) Shape(Child(guide, "GuidePoint" + i), PrimitiveType.Sphere).transform.localPosition = new Vector3(0f, -0.05f * i, 0f);
            roll.RollBlockPrefab = pulley;
            return superHook;
        }

        // The jobsite's grid (the Rigging Designer's and the 3DLP's): its lines, labels and origin lines.
        static GameObject Grid()
        {
            GameObject grid = Root("Grid");
            IXTELIXGrid ixGrid = grid.AddComponent<IXTELIXGrid>();
            Own.Set(ixGrid, "gridTextX", GridText("GridTextX"));
            Own.Set(ixGrid, "gridTextZ", GridText("GridTextZ"));
            GameObject gridLine = EngineHost.CreatePrefab("GridLine");
            gridLine.AddComponent<LineRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
            Own.Set(ixGrid, "gridLinePrefab", gridLine);
            Fill(ixGrid);
            return grid;
        }

        // A grid label: the label text in the world, and its measurement display (background, text, line).
        static GameObject GridText(string name)
        {
            GameObject prefab = EngineHost.CreatePrefab(name);
            prefab.AddComponent<TextMeshPro>();
            Measurement<GridMeasurementDisplay>(prefab);
            return prefab;
        }

        // A measurement label: its background, text and line.
        static T Measurement<T>(GameObject go) where T : MeasurementDisplay
        {
            T display = go.AddComponent<T>();
            Fill(display);
            display.bg.gameObject.AddComponent<Image>();
            return display;
        }

        // A row of the save/open dialog's file list: a click hands its file name to the dialog.
        static GameObject FileButton()
        {
            GameObject prefab = EngineHost.CreatePrefab("FileButton");
            prefab.AddComponent<Button>();
            FilenameButtonData data = prefab.AddComponent<FilenameButtonData>();
            Fill(data);
            data.ixtelixButtonMessenger = prefab.AddComponent<IXTELIXButtonMessenger>();
            data.ixtelixButtonMessenger.targetName = "FileIO";
            data.ixtelixButtonMessenger.functionName = "OnFileSelect";
            data.ixtelixButtonMessenger.bSendString = true;
            return prefab;
        }

        // The prefabs the rigging code loads from Resources by name.
        static void RiggingResources()
        {
            if (Resources.Load("LoadPrefab") != null) return;
            GameObject load = Resource("LoadPrefab");
            load.AddComponent<MeshFilter>();
            load.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            load.AddComponent<ExposeToEditor>();
            load.AddComponent<ObjectDataDisplay>();
            Shape(Resource("Center Of Gravity"), PrimitiveType.Sphere);
            SlingSnap(Shape(Resource("SnapSphere"), PrimitiveType.Sphere)).AddComponent<RiggingSnapTarget>();
            Shape(Resource("PlaceHolderSnapSphere"), PrimitiveType.Sphere).AddComponent<RiggingSnapTarget>();
            Shape(Resource("PlaceHolderSnapSphereWithSnapTarget"), PrimitiveType.Sphere).AddComponent<RiggingSnapTarget>();
            Shape(Resource("Rigging/Slings/SlingWizardGhostSphere"), PrimitiveType.Sphere);
            Shape(Resource("SnapTargetWall"), PrimitiveType.Cube);
            Resource("Rigging/Slings/GhostSling").AddComponent<LineRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            Measurement<DimensionMeasurementDisplay>(Resource("Dimensions/MeasurementPrefab"));
            Measurement<MeasurementDisplay>(Resource("Dimensions/LoadPickPointMeasurementPrefab"));

            // The save/open dialog's content: the file name, the sort, the save-to-server toggle (in its row), Delete.
            GameObject saveLoad = Resource("SaveLoadDialog");
            Child(saveLoad, "FileName").AddComponent<TMP_InputField>();
            TMP_Dropdown sort = Child(saveLoad, "FileSort").AddComponent<TMP_Dropdown>();
            foreach (string option in new[] { "Recent Files", "All Files", "Recovery Files" }) sort.options.Add(new TMP_Dropdown.OptionData(option));
            Child(Child(Child(saveLoad, "SaveToServerRow"), "SaveToServer"), "Toggle").AddComponent<Toggle>();
            Child(saveLoad, "Delete").AddComponent<Button>();
            EngineHost.RegisterResource("CableMat", new Material(Shader.Find("Standard")));

            HardwareMenus();

            // A sling: its body (a cylinder) and a snap sphere at each end.
            GameObject sling = Rigging<SlingLogic>(Resource("Sling"), PrimitiveType.Cylinder);
            SlingLogic slingLogic = sling.GetComponent<SlingLogic>();
            slingLogic.StartSnapTarget = Shape(Child(sling, "SlingStartSnapSphere"), PrimitiveType.Sphere).AddComponent<RiggingSnapTarget>();
            slingLogic.EndSnapTarget = Shape(Child(sling, "SlingEndSnapSphere"), PrimitiveType.Sphere).AddComponent<RiggingSnapTarget>();
            // A spreader bar (a box its scale sizes; it makes its lugs), a mirrored bar in a parent, a snatch block (it makes its sheave;
            // its CRPP block holds the sheave width a saved plan writes).
            Rigging<SpreaderbarLogic>(Resource("SpreaderBar"), PrimitiveType.Cube);
            Rigging<SpreaderbarLogic>(Child(Resource("SpreaderParent"), "SpreaderBar"), PrimitiveType.Cube);
            Rigging<SnatchBlockLogic>(Resource("KingSnatchBlock"), null).AddComponent<CrppObj_SnatchBlock>();
            // A basket's or choker's wrap round the load: its segments (cylinders) and the corners between them.
            Shape(Resource("SlingWrap"), PrimitiveType.Cylinder).AddComponent<A1ABHSelectParent>();
            Shape(Resource("SlingWrapCorner"), PrimitiveType.Sphere);
            Resource("RiggingEditLoadPanel").AddComponent<RiggingEditLoadPanelManager>();
            Fill(Resource("RiggingEditLoadPanel").GetComponent<RiggingEditLoadPanelManager>());
        }

        // A blank model: the mesh, its renderer with a plain material and its collider.
        static GameObject Shape(GameObject go, PrimitiveType type)
        {
            GameObject primitive = GameObject.CreatePrimitive(type);
            go.AddComponent<MeshFilter>().sharedMesh = primitive.GetComponent<MeshFilter>().sharedMesh;
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else go.AddComponent<BoxCollider>();
            Object.DestroyImmediate(primitive);
            return go;
        }

        // A rigging piece the editor can select: its logic, its measured data and (for a sling) its body.
        static GameObject Rigging<T>(GameObject go, PrimitiveType? body) where T : BaseLogic
        {
            if (body != null) Shape(go, body.Value);
            go.AddComponent<ExposeToEditor>();
            go.AddComponent<ObjectDataDisplay>();
            // The serialized fields as a saved prefab holds them: empty lists, a base layer.
            T logic = go.AddComponent<T>();
            logic.LowerSlings = new List<GameObject>();
            logic.UpperSlings = new List<GameObject>();
            logic.LowerAttachedObjects = new List<GameObject>();
            logic.UpperAttachedObjects = new List<GameObject>();
            logic.MyRiggingLayer = new RiggingLayer(BaseLogic.LayerType.BASE);
            return go;
        }

        // A point a sling end snaps to: on the layer the sling wizard's clicks hit.
        static GameObject SlingSnap(GameObject go)
        {
            go.layer = LayerMask.NameToLayer("Crane");
            go.tag = "SlingSnap";
            return go;
        }

        static GameObject Resource(string path)
        {
            Object known = Resources.Load(path);
            if (known != null) return (GameObject)known;
            GameObject prefab = EngineHost.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
            EngineHost.RegisterResource(path, prefab);
            return prefab;
        }
    }
}
