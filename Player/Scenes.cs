// The start's scenes: for each scene name the program loads, the root objects that scene holds (the program's own
// classes, created and set going), with the inspector fields the scene file would set. Engine scenes and their art
// are not rebuilt: a scene here is only its working objects.
using System;
using Nova;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string Launcher = "_ProductLauncherNova";

        /// <summary>Points URILibrary at the stand-in server on this machine, never at the hosts the code names.</summary>
        public static void PointAtThisMachine()
        {
            Own.Set(Own.Type("URILibrary"), "useLocal", true);
        }

        /// <summary>Registers every scene the start can build; each scene's builder is in its own file (Scene*.cs).</summary>
        public static void RegisterAll()
        {
            ProjectLayers();
            SceneManager.RegisterScene(Launcher, BuildLauncher);
            SceneManager.RegisterScene(LiftPlan3D, BuildLiftPlan3D);
            SceneManager.RegisterScene(Sketchpad, BuildSketchpad);
            SceneManager.RegisterScene(JobsiteDesigner, BuildJobsiteDesigner);
            SceneManager.RegisterScene(RiggingDesigner, BuildRiggingDesigner);
            SceneManager.RegisterScene(GalraTixLoaderRoom, BuildGalraTixLoaderRoom);
            SceneManager.RegisterScene(GalraTix, BuildGalraTix);
        }

        /// <summary>The project's layers (its settings): the names the program asks for, at the indices its ObjectLayer declares.</summary>
        static void ProjectLayers()
        {
            EngineHost.RegisterLayer((int)ObjectLayer.TERRAIN, "Terrain");
            EngineHost.RegisterLayer((int)ObjectLayer.CRANE, "Crane");
            EngineHost.RegisterLayer((int)ObjectLayer.HIDE_FROM_VRCAMERA, "HideFromVRCamera");
        }

        /// <summary>
        /// The launcher: the login screen (name, password, LoginButton) and, shown after a login, the launch screen
        /// with a tab for each app; each tab locks itself when the account has no licence for its app.
        /// </summary>
        static void BuildLauncher()
        {
            // The pop-ups a tab's open path shows while its app loads.
            Register("DialogPopup", DialogPopupPrefab);
            Register("Dialog/DialogPopupProgress", ProgressDialogPrefab);

            GameObject data = Root("DoNotDestroyData");
            Own.Add(data, "DoNotDestroyData");

            GameObject events = Root("EventSystem");
            events.AddComponent<EventSystem>();

            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            GameObject login = Child(canvas, "LoginScreen");
            TMP_InputField username = Child(login, "UsernameInput").AddComponent<TMP_InputField>();
            TMP_InputField password = Child(login, "PasswordInput").AddComponent<TMP_InputField>();
            GameObject loginButton = Child(login, "LoginButton");
            loginButton.AddComponent<Button>();
            Child(loginButton, "Text").AddComponent<TextMeshProUGUI>().text = "Login";

            GameObject launch = Child(canvas, "ProductLaunchScreen");
            launch.SetActive(false);
            Tab(launch, "3DLiftPlan", "_3DLPTab", "_3DLiftPlanNova", "None", "3D Lift Plan");
            Tab(launch, "RiggingDesigner", "RiggingDesignerTab", "_RiggingDesigner", "_RiggingDesigner", "Rigging Designer");
            Tab(launch, "Sketchpad_v2", "SketchpadTab", "_3DLiftPlanNova", "Sketchpad", "Sketchpad");
            Tab(launch, "JobsiteDesigner", "JobsiteDesignerTab", "_3DLiftPlanNova", "JobsiteDesigner", "Jobsite Designer");
            Tab(launch, "GalraTix", "GalraTixTab", "_3DLiftPlanNova", "_GalraTix", "GalraTix");

            GameObject licenses = Child(launch, "LicenseAccess");
            Component access = Own.Add(licenses, "ProductLauncherLicenseAccess");
            foreach (string app in new[] { "_3dlp", "riggingDesigner", "sketchpad", "_JobsiteDesigner" })
            {
                Own.Set(access, app + "Button", Child(licenses, app + "Button").AddComponent<Button>());
            }
            Own.Set(access, "_3dlpLicenseWarningImg", Child(licenses, "_3dlpLicenseWarning").AddComponent<Image>());
            Own.Set(access, "riggingLicenseWarningImg", Child(licenses, "riggingLicenseWarning").AddComponent<Image>());
            Own.Set(access, "sketchpadLicenseWarningImg", Child(licenses, "sketchpadLicenseWarning").AddComponent<Image>());
            Own.Set(access, "_JobsiteDesignerLicenseWarningImg", Child(licenses, "_JobsiteDesignerLicenseWarning").AddComponent<Image>());

            Component checker = Own.Add(login, "CredentialsChecker");
            Own.Set(checker, "usernameInputField", username);
            Own.Set(checker, "passwordInputField", password);
            Own.Set(checker, "m_loginButton", loginButton.GetComponent<Button>());
            Own.Set(checker, "m_loginScreen", login);
            Own.Set(checker, "m_productLaunchScreen", launch);
            Own.Set(checker, "m_licenseAccess", access);

            Activate(data, events, canvas);
        }

        static void Tab(GameObject parent, string name, string tabType, string scene, string subApp, string label)
        {
            GameObject tab = Child(parent, name);
            tab.AddComponent<UIBlock2D>();
            tab.AddComponent<NovaSamples.UIControls.Button>();
            Child(tab, "Label").AddComponent<TextBlock>().Text = label;
            Component c = Own.Add(tab, tabType);
            Own.Set(c, "sceneToLoad", scene);
            Own.Set(c, "subApps", subApp);
            Own.Set(c, "launchButtonInactive", new Color(0.5f, 0.5f, 0.5f, 1f));
        }

        // A root object is built inactive, so that its scripts wake (Awake, OnEnable) with their fields set, as when a
        // scene file loads.
        internal static GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        internal static void Activate(params GameObject[] roots)
        {
            foreach (GameObject go in roots) go.SetActive(true);
        }
    }
}
