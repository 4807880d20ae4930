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

            GameObject selection = Root("SelectionManager");
            selection.AddComponent<SelectionManager>();
            selection.AddComponent<A1ABHEventController>();
            selection.AddComponent<HotKeyManager>();

            // The camera views the view manager focuses on (Iso 1-4, then the 2D views), placed round the origin.
            GameObject views = Root("ViewManager");
            ViewManager viewManager = views.AddComponent<ViewManager>();
            viewManager.cameraViews = new System.Collections.Generic.List<GameObject>();
            foreach (ViewManager.Views v in Enum.GetValues(typeof(ViewManager.Views)))
            {
                viewManager.cameraViews.Add(Child(views, v.ToString()));
            }

            GameObject factories = Root("Factories");
            LiftObjectFactory factory = Child(factories, "LiftObjectFactory").AddComponent<LiftObjectFactory>();
            factory.textObjectPrefab = TextObjectPrefab();
            Child(factories, "AssetLoader").AddComponent<AssetLoader>();
            Child(factories, "UserModeHandler").AddComponent<UserModeHandler>();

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

            Activate(editor, jobsite, manager, commands, settings, sky, ground, selection, views, factories, liftPlans,
                clearances, clearancesToCrane, clearanceLines, texts, menus, events, canvas, dialog);

            // The scene window the editor opens on its Start: its camera and view cube report to the scene manager.
            IOC.Resolve<IWindowManager>().WindowCreated += window =>
            {
                Transform camera = window.Find("SceneCamera");
                if (camera != null) camera.gameObject.AddComponent<FaceCameraHelper>();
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

        // The menu library asset: one entry a menu page; the pages' prefabs are the menus' own.
        static NovaEditors.MenuData LiftPlan3DMenuData()
        {
            NovaEditors.MenuData data = ScriptableObject.CreateInstance<NovaEditors.MenuData>();
            data.name = "MenuLibrary";
            foreach (FieldInfo f in typeof(NovaEditors.MenuData).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(MenuPanel)) f.SetValue(data, new MenuPanel());
            }
            return data;
        }

        // The jobsite's text objects: a text mesh on a blank object.
        static GameObject TextObjectPrefab()
        {
            GameObject text = EngineHost.CreatePrefab("TextObject");
            text.AddComponent<TextMeshPro>();
            return text;
        }

        // The prefabs the 3DLP code loads from Resources: blank ones with the parts the code reaches for.
        static void RegisterLiftPlan3DPrefabs()
        {
            if (Resources.Load("DialogPopup") == null) EngineHost.RegisterResource("DialogPopup", DialogPopupPrefab());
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
