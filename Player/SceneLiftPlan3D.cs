// The 3DLP scene (_3DLiftPlanNova): the root objects the program's own classes find in it (FindObjectOfType,
// Instance, GameObject.Find, inspector fields), built inactive, given their inspector fields, then set going.
using System;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Nova;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string LiftPlan3D = "_3DLiftPlanNova";

        /// <summary>
        /// The 3DLP scene: the runtime editor and its scene window, the managers of commands, settings, sky, ground,
        /// selection and menus, the jobsite root, the lift plan managers, the clearance checkers, the factories and the
        /// canvas the pop-ups open on.
        /// </summary>
        static void BuildLiftPlan3D()
        {
            RegisterLiftPlan3DPrefabs();
            GalraTixEntry();

            GameObject editor = Root("RuntimeEditor");
            editor.AddComponent<RuntimeEditor>();

            GameObject jobsite = Root(GlobalConsts.JOB_SITE_OBJECT_NAME);
            jobsite.AddComponent<Jobsite>();

            GameObject manager = Root("IXTELIXSceneManager");
            IXTELIXSceneManager sceneManager = manager.AddComponent<IXTELIXSceneManager>();
            sceneManager.jobsite = jobsite;
            sceneManager.versionWarning = Child(manager, "VersionWarning");
            sceneManager.versionWarning.SetActive(false);
            sceneManager.coporateAccountBlockers = new System.Collections.Generic.List<GameObject>();
            sceneManager.coporateAccountBlockerMessages = new System.Collections.Generic.List<GameObject>();

            GameObject commands = Root("Commands");
            Child(commands, "CommLineIn").AddComponent<CommLineIn>();
            Child(commands, "CommLineOut").AddComponent<CommLineOut>();
            Child(commands, "Commander").AddComponent<Commander>();
            Child(commands, "IXTELIXSessionManager").AddComponent<IXTELIXSessionManager>();

            // The sun is the settings manager's first child (the weather panel takes it from there).
            GameObject settings = Root("SettingsManager");
            settings.AddComponent<SettingsManager>().doNotDestroy = true;
            Child(settings, "Sun_LightObject").AddComponent<Light>();

            GameObject sky = Root("SkyboxHandler");
            SkyboxHandler skybox = sky.AddComponent<SkyboxHandler>();
            Own.Set(skybox, "skyRenderer", Child(sky, "SkyDome").AddComponent<MeshRenderer>());
            Own.Set(skybox, "skyboxMaterials", Materials("Sky", Enum.GetValues(typeof(SkyboxHandler.Skyboxes)).Length));

            GameObject ground = Root("BaseTerrain");
            TerrainHandler terrain = ground.AddComponent<TerrainHandler>();
            Own.Set(terrain, "groundRenderer", ground.AddComponent<MeshRenderer>());
            Own.Set(terrain, "groundMaterials", Materials("Ground", Enum.GetValues(typeof(TerrainHandler.TerrainTypes)).Length));

            GameObject grid = Grid();

            GameObject selection = Root("SelectionManager");
            selection.AddComponent<SelectionManager>();
            selection.AddComponent<A1ABHEventController>();
            selection.AddComponent<HotKeyManager>();
            selection.AddComponent<EditCraneManager>();

            GameObject views = Root("ViewManager");
            CameraViews(views);

            GameObject factories = Root("Factories");
            LiftObjectFactory factory = Child(factories, "LiftObjectFactory").AddComponent<LiftObjectFactory>();
            factory.textObjectPrefab = TextObjectPrefab();
            Child(factories, "AssetLoader").AddComponent<AssetLoader>();
            Child(factories, "UserModeHandler").AddComponent<UserModeHandler>();

            // The measuring tool the action bar's measure button starts: two clicks on the scene, a sphere at each end.
            GameObject measure = Root("DrawMeasurement");
            GameObject sphere = EngineHost.CreatePrefab("DimensionSphere");
            sphere.AddComponent<MeshFilter>();
            sphere.AddComponent<MeshRenderer>();
            Own.Set(measure.AddComponent<DrawMeasurement>(), "dimensionSphere", sphere);

            // The drawing tool the jobsite menu's shape buttons start; it raycasts the ground.
            GameObject draw = Root("CreateJobsiteObjects");
            draw.AddComponent<CreateJobsiteObjects>();
            ground.AddComponent<BoxCollider>().size = new Vector3(1000, 0, 1000);

            GameObject liftPlans = Root("LiftPlanManager");
            LiftPlanManager plans = liftPlans.AddComponent<LiftPlanManager>();
            liftPlans.AddComponent<CreateLiftPlanManager>();
            GameObject welcome = Child(liftPlans, "NoPlanLoadedWelcomeScreen");
            welcome.AddComponent<UIBlock2D>();
            Own.Set(plans, "noPlanLoadedWelcomeScreen", welcome);
            Own.Set(plans, "noPlanLoadedWelcomeScreenTextBlock", Child(welcome, "Text").AddComponent<TextBlock>());

            GameObject clearances = Root("ClearanceManager");
            clearances.AddComponent<ClearanceChecker>();
            GameObject clearancesToCrane = Root("ClearanceToCraneManager");
            clearancesToCrane.AddComponent<ClearanceToCraneChecker>();
            GameObject clearanceLines = Root("ClearanceDimenionsContainer");
            GameObject texts = Root("GlobalTextContainer");

            GameObject menus = Root("_3DLPMenusLibrary");
            Own.Set(menus.AddComponent<_3DLPMenusLibrary>(), "menuData", LiftPlan3DMenus(LiftPlan3DMenuData(), menus));

            GameObject events = Root("EventSystem");
            events.AddComponent<EventSystem>();

            GameObject canvas = Root("OverlayCanvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();

            GameObject dialog = Root("_3DLPMenuDialogNova");
            dialog.AddComponent<UIBlock2D>();
            _3DLPMenuDialogNova menuDialog = dialog.AddComponent<_3DLPMenuDialogNova>();
            foreach (string home in new[] { "homeMenus", "sketchpadHomeMenus", "jobsiteDesignerHomeMenus", "riggingDesignerHomeMenus" })
            {
                GameObject page = Child(dialog, char.ToUpper(home[0]) + home.Substring(1));
                page.AddComponent<UIBlock2D>();
                page.SetActive(false);
                Own.Set(menuDialog, home, page.transform);
            }
            GameObject side = Child(dialog, "SideMenu");
            side.AddComponent<UIBlock2D>();
            Own.Set(menuDialog, "sideMenuParent", side.transform);
            GameObject fullscreenContainer = Child(dialog, "FullscreenContainer");
            fullscreenContainer.AddComponent<UIBlock2D>();
            fullscreenContainer.SetActive(false);
            GameObject fullscreen = Child(fullscreenContainer, "Fullscreen");
            fullscreen.AddComponent<UIBlock2D>();
            Own.Set(menuDialog, "fullscreenParent", fullscreen.transform);
            GameObject homeButton = Child(dialog, "HomeButton");
            homeButton.AddComponent<UIBlock2D>();
            homeButton.AddComponent<NovaSamples.UIControls.Button>();
            Own.Set(menuDialog, "homeButton", homeButton);
            // The home menus' buttons, and the asset loader's image texture (inspector fields of the scene).
            HomeMenuButtons(dialog, sceneManager);
            factories.GetComponentInChildren<AssetLoader>(true).loadedTexture1024 = new Texture2D(1024, 1024);

            Activate(editor, jobsite, manager, commands, settings, sky, ground, grid, selection, views, factories, measure, draw, liftPlans,
                clearances, clearancesToCrane, clearanceLines, texts, menus, events, canvas, dialog);
            AddPlanObjects();

            // The scene window the editor opens on its Start: its camera and view cube report to the scene manager.
            IOC.Resolve<IWindowManager>().WindowCreated += window =>
            {
                Transform camera = window.Find("SceneCamera");
                if (camera != null) camera.gameObject.AddComponent<FaceCameraHelper>();
                // The drawing tool reads the view's facing from the camera.
                if (camera != null) camera.gameObject.AddComponent<CameraDirection>();
                Battlehub.RTHandles.SceneGizmo gizmo = window.GetComponentInChildren<Battlehub.RTHandles.SceneGizmo>(true);
                if (gizmo != null) gizmo.gameObject.AddComponent<FaceCameraHelper>();
            };
        }

        static Material[] Materials(string name, int count)
        {
            Material[] materials = new Material[count];
            for (int i = 0; i < count; i++) materials[i] = new Material(Shader.Find("Standard")) { name = name + i };
            return materials;
        }

        // The camera views the view manager focuses on (Iso 1-4, then the 2D views right, back, left, front and top),
        // placed round the origin, each looking at it (the top view straight down, north up).
        static void CameraViews(GameObject views)
        {
            ViewManager viewManager = views.AddComponent<ViewManager>();
            viewManager.cameraViews = new System.Collections.Generic.List<GameObject>();
            Vector3[] places = { new Vector3(45, 36, -45), new Vector3(-45, 36, -45), new Vector3(-45, 36, 45), new Vector3(45, 36, 45),
                new Vector3(75, 9, 0), new Vector3(0, 9, 75), new Vector3(-75, 9, 0), new Vector3(0, 9, -75), new Vector3(0, 90, 0) };
            foreach (ViewManager.Views v in Enum.GetValues(typeof(ViewManager.Views)))
            {
                GameObject view = Child(views, v.ToString());
                Vector3 at = places[viewManager.cameraViews.Count];
                view.transform.position = at;
                view.transform.rotation = v == ViewManager.Views._2D_Top ? Quaternion.LookRotation(Vector3.down, Vector3.forward) : Quaternion.LookRotation(-at);
                viewManager.cameraViews.Add(view);
            }
        }

        // The menu library asset: one entry a menu page; the pages' prefabs are the menus' own.
        static NovaEditors.MenuData LiftPlan3DMenuData()
        {
            NovaEditors.MenuData data = ScriptableObject.CreateInstance<NovaEditors.MenuData>();
            data.name = "MenuLibrary";
            foreach (FieldInfo f in typeof(NovaEditors.MenuData).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType != typeof(MenuPanel)) continue;
                MenuPanel menu = new MenuPanel();
                if (LiftPlan3DMenuModes.TryGetValue(f.Name, out EUserModes mode)) Own.Set(menu, "eUserModes", mode);
                f.SetValue(data, menu);
            }
            return data;
        }

        // The user mode a menu belongs to, which its opening sets (the others' is View): the jobsite menu edits the jobsite
        // (its action bar shows in EditJobsite), the first search setup page sets up a search, the print capture prints, the
        // custom rigging menu rigs. A mode that opens a menu itself (ChangeUserModeCommand) opens the one that carries it.
        static readonly System.Collections.Generic.Dictionary<string, EUserModes> LiftPlan3DMenuModes = new System.Collections.Generic.Dictionary<string, EUserModes>
        {
            { "JobsiteMenu", EUserModes.EditJobsite }, { "SearchSetupPg1", EUserModes.SearchSetup }, { "PrintCapture", EUserModes.Print },
            { "CustomRigging", EUserModes.CustomRigging },
        };

        // The jobsite's text object: a text mesh with a background plane and an outline plane behind it, in a box
        // collider the text sizes.
        static GameObject TextObjectPrefab()
        {
            GameObject text = EngineHost.CreatePrefab("TextObject");
            text.AddComponent<BoxCollider>();
            TextObjectLogic logic = text.AddComponent<TextObjectLogic>();
            GameObject label = Child(text, "Text");
            label.AddComponent<MeshRenderer>();
            logic.mText = label.AddComponent<TextMeshPro>();
            foreach (string plane in new[] { "Outline", "Background" })
            {
                GameObject go = Child(text, plane);
                go.AddComponent<MeshFilter>();
                go.AddComponent<MeshRenderer>();
                if (plane == "Outline") logic.outline = go.transform;
                else logic.background = go.transform;
            }
            return text;
        }

        // Each sub-app's home menu (the home button opens it): a button a menu, named after it.
        static readonly System.Collections.Generic.Dictionary<string, string[]> LiftPlan3DHomeMenus = new System.Collections.Generic.Dictionary<string, string[]>
        {
            { "HomeMenus", new[] { "StartPage", "LoadPage", "Rigging", "JobsiteMenu", "DTOObjects3DLP", "CraneConfiguration", "LiftSimulation", "CraneLoads",
                "CraneMats", "TiltUpLift", "MultiCraneLift", "LoadChart", "LiftSummary", "Dimensions", "SnapShots", "Clearances", "MeasurementTool",
                "LiftPlanInfo", "Settings", "Preferences" } },
            { "SketchpadHomeMenus", new[] { "JobsiteInfo", "JobsiteMenu", "DTOObjects3DLP", "MeasurementTool", "LiftPlanInfo", "Settings", "Preferences" } },
            { "JobsiteDesignerHomeMenus", new[] { "JobsiteMenu", "DTOObjects3DLP", "MeasurementTool", "LiftPlanInfo", "Settings", "Preferences" } },
        };

        /// <summary>
        /// The home menus' buttons, each wired as the scene wires it: the settings menus to the scene manager's Open*Menu,
        /// the rigging menu to its side-menu button (advanced lift setup's rigging page), the others to their menu library
        /// entry by SetMenuState3DLP.
        /// </summary>
        static void HomeMenuButtons(GameObject dialog, IXTELIXSceneManager sceneManager)
        {
            var opens = new System.Collections.Generic.Dictionary<string, UnityEngine.Events.UnityAction>
            {
                { "LiftPlanInfo", sceneManager.OpenLiftPlanInfoMenu }, { "Settings", sceneManager.OpenSettingsMenu }, { "Preferences", sceneManager.OpenPreferencesMenu },
            };
            foreach (var home in LiftPlan3DHomeMenus)
            {
                foreach (string menu in home.Value)
                {
                    NovaSamples.UIControls.Button button = NovaButton(dialog.transform.Find(home.Key).gameObject, menu);
                    if (opens.TryGetValue(menu, out UnityEngine.Events.UnityAction open)) button.OnClicked.AddListener(open);
                    else if (menu == "Rigging") button.OnClicked.AddListener(button.gameObject.AddComponent<_3DLPSideMenuRiggingButton>().OpenRiggingMenu);
                    else button.gameObject.AddComponent<SetMenuState3DLP>().menuPanelFieldName = menu;
                }
            }
        }

        // The prefabs and materials the 3DLP code loads from Resources: blank ones with the parts the code reaches for.
        static void RegisterLiftPlan3DPrefabs()
        {
            Register("DialogPopup", DialogPopupPrefab);
            foreach (string material in new[] { "SketchPad/Sketchpad2PenMat", "SketchPad/Sketchpad2PenMatHighligher", "Materials/Complex" })
            {
                Register(material, () => new Material(Shader.Find("Standard")) { name = material.Substring(material.LastIndexOf('/') + 1) });
            }
            Register("Sketchpad/OnlineMapPrefab", () =>
            {
                // The map: a ground plane the map tiles would cover.
                GameObject map = EngineHost.CreatePrefab("OnlineMapPrefab");
                map.AddComponent<MeshFilter>();
                map.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Map" };
                map.AddComponent<BoxCollider>();
                return map;
            });
            Register("CylinderLine", () =>
            {
                // A support line's rope: a cylinder scaled between its two sheaves.
                GameObject line = EngineHost.CreatePrefab("CylinderLine");
                line.AddComponent<MeshFilter>();
                line.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Line" };
                line.AddComponent<CapsuleCollider>();
                return line;
            });
            Register("Dimensions/MeasurementPrefab", () => MeasurementPrefab<DimensionMeasurementDisplay>("MeasurementPrefab"));
            Register("Dimensions/CustomDimensionMeasurementPrefab", () => MeasurementPrefab<CustomDimensionMeasurementDisplay>("CustomDimensionMeasurementPrefab"));
            Register("Dimensions/ClearanceMeasurementPrefab", () => MeasurementPrefab<ClearanceMeasurementDisplay>("ClearanceMeasurementPrefab"));
        }

        internal static void Register(string path, Func<UnityEngine.Object> make)
        {
            if (Resources.Load(path) == null) EngineHost.RegisterResource(path, make());
        }

        // A dimension label: its line (and the side lines of a custom dimension) and a background with the text.
        static GameObject MeasurementPrefab<T>(string name) where T : MeasurementDisplay
        {
            GameObject prefab = EngineHost.CreatePrefab(name);
            T display = prefab.AddComponent<T>();
            display.measurementLine = Line(prefab, "Line");
            CustomDimensionMeasurementDisplay custom = display as CustomDimensionMeasurementDisplay;
            if (custom != null)
            {
                custom.measurementSideLine1 = Line(prefab, "SideLine1");
                custom.measurementSideLine2 = Line(prefab, "SideLine2");
                prefab.tag = "CustomDimension";
            }
            GameObject bg = Child(prefab, "Background");
            display.bg = bg.AddComponent<RectTransform>();
            bg.AddComponent<Image>().material = new Material(Shader.Find("UI/Default"));
            display.measurementText = Child(bg, "Text").AddComponent<TextMeshProUGUI>();
            return prefab;
        }

        static LineRenderer Line(GameObject parent, string name)
        {
            LineRenderer line = Child(parent, name).AddComponent<LineRenderer>();
            line.sharedMaterial = new Material(Shader.Find("Standard"));
            return line;
        }

        // The message dialog: header, message, a button row (buttons made from a button prefab), a close button
        // and a "do not show again" toggle in its own row.
        static GameObject DialogPopupPrefab()
        {
            GameObject popup = EngineHost.CreatePrefab("DialogPopup");
            popup.AddComponent<RectTransform>();
            DialogPopUp dialog = popup.AddComponent<DialogPopUp>();
            Own.Set(dialog, "headerText", Child(popup, "Header").AddComponent<TextMeshProUGUI>());
            Own.Set(dialog, "messageText", Child(popup, "Message").AddComponent<TextMeshProUGUI>());
            GameObject buttons = Child(popup, "Buttons");
            Own.Set(dialog, "buttonContainer", buttons.AddComponent<RectTransform>());
            GameObject close = Child(popup, "CloseButton");
            Own.Set(dialog, "closeButton", close.AddComponent<Button>());
            GameObject doNotShow = Child(popup, "DoNotShow");
            Own.Set(dialog, "doNotShowToggle", Child(doNotShow, "Toggle").AddComponent<Toggle>());
            GameObject button = EngineHost.CreatePrefab("Button");
            button.AddComponent<Button>();
            Child(button, "Text").AddComponent<TextMeshProUGUI>();
            Own.Set(dialog, "buttonPrefab", button.GetComponent<Button>());
            return popup;
        }
    }
}
