// The 3DLP scene's part for the lift plans on the server and the output jobs: the plan dialogs' prefabs (new plan,
// load plan, progress), print and capture managers, the update check, the sub-app switches, and the Sketchpad's and
// Jobsite Designer's managers. Called from the 3DLP builder once its own objects are set going.
using NovaEditors;
using Nova;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void AddPlanObjects()
        {
            RegisterPlanPrefabs();

            // The settings the scene file holds before a plan's own arrive (a serialized field is never empty in a scene).
            SettingsManager settings = Object.FindObjectOfType<SettingsManager>();
            settings.CurrentSettings = settings.CurrentSettings ?? new Settings();

            Activate(PrintObjects(), SubAppObjects());
            LoadSubAppScene();
        }

        /// <summary>
        /// The sub-app switches: the manager that sets menus and views when the sub-app changes, a button for each
        /// sub-app (open only with its licence), and the side panel a sub-app adds its section to.
        /// </summary>
        static GameObject SubAppObjects()
        {
            GameObject subApps = Root("SubApps");
            subApps.AddComponent<SubAppsManager>();
            foreach (SubApps subApp in new[] { SubApps.None, SubApps.Sketchpad, SubApps.JobsiteDesigner, SubApps._RiggingDesigner, SubApps._GalraTix })
            {
                NovaSamples.UIControls.Button button = NovaButton(subApps, "SubApp" + (subApp == SubApps.None ? "3DLP" : subApp.ToString().TrimStart('_')));
                Own.Set(button.gameObject.AddComponent<ChangeSubApp>(), "subApp", subApp);
            }
            Block(subApps, "_3DLPSidePanel");
            return subApps;
        }

        /// <summary>
        /// Printing and capture: the print capture overlay and its manager, the screenshot taker (its preview object shows
        /// the last shot), the print mode, the print preview with its loading panel, the UI camera it turns off, and the
        /// app-update check.
        /// </summary>
        static GameObject PrintObjects()
        {
            GameObject output = Root("PrintAndCapture");
            Child(output, "PrintManager").AddComponent<PrintManager>();

            GameObject screen = Child(output, "PrintCaptureScreen");
            screen.AddComponent<ScreenSpace>();
            GameObject overlay = Child(screen, "PrintCaptureOverlay");
            overlay.AddComponent<UIBlock2D>();
            PrintCaptureOverlay capture = overlay.AddComponent<PrintCaptureOverlay>();
            Own.Set(capture, "overlayBorder", Block(overlay, "OverlayBorder"));
            Own.Set(capture, "takeShotButton", NovaButton(overlay, "TakeShotButton"));
            Own.Set(capture, "cancelButton", NovaButton(overlay, "CancelShotButton"));
            Own.Set(capture, "craneInfo", Block(overlay, "CraneInfo"));
            Own.Set(capture, "preplanningDisclaimer", Block(overlay, "PreplanningDisclaimer"));
            UIBlock2D gridSize = Block(overlay, "GridSize");
            Own.Set(capture, "gridSize", gridSize);
            Own.Set(capture, "gridSizeText", Child(gridSize.gameObject, "GridSizeText").AddComponent<TextBlock>());

            GameObject shots = Child(output, "ScreenShot");
            ScreenShot screenShot = shots.AddComponent<ScreenShot>();
            GameObject preview = Child(shots, "SnapshotPreview");
            preview.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "SnapshotPreview" };
            screenShot.mTester = preview;
            shots.AddComponent<CaptureScreenShot>();

            GameObject printPreview = Child(output, "PrintPreview");
            Battlehub.RTEditor.PrintManager previewManager = printPreview.AddComponent<Battlehub.RTEditor.PrintManager>();
            previewManager.takeScreenshotButton = Child(printPreview, "TakeScreenshotButton");
            previewManager.takeScreenshotButton.AddComponent<Button>();
            previewManager.closePrintPreviewButton = Child(printPreview, "ClosePrintPreviewButton");
            previewManager.closePrintPreviewButton.AddComponent<Button>();
            previewManager.guiStyle = new GUIStyle();
            previewManager.portrait = new Texture2D(1, 1);
            previewManager.landscape = new Texture2D(1, 1);
            GameObject loading = Child(printPreview, "LoadingPanel");
            loading.AddComponent<CanvasGroup>();
            Child(loading, "LoadingText").AddComponent<TextMeshProUGUI>();
            Child(loading, "LoadingEffect").AddComponent<Image>().gameObject.AddComponent<IXTELIXLoadingEffect>();
            previewManager.loadingPanel = loading.AddComponent<LoadingPanel>();
            Child(output, "UICamera").AddComponent<Camera>();

            // Off until a capture request puts the app in print mode (the user mode turns it on and off).
            PrintModeLogic printMode = Child(output, "PrintModeLogic").AddComponent<PrintModeLogic>();
            printMode.enabled = false;
            printMode.baseTerrain = GameObject.Find("BaseTerrain");
            printMode.guiStyle = new GUIStyle();
            printMode.portrait = new Texture2D(1, 1);
            printMode.landscape = new Texture2D(1, 1);
            printMode.printManager = previewManager;

            GameObject update = Child(output, "UpdateChecker");
            Own.Set(update.AddComponent<UpdateChecker>(), "version", Child(update, "VersionText").AddComponent<TextBlock>());
            return output;
        }

        static UIBlock2D Block(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<UIBlock2D>();
        }

        static NovaSamples.UIControls.Button NovaButton(GameObject parent, string name)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<UIBlock2D>();
            return go.AddComponent<NovaSamples.UIControls.Button>();
        }

        static void RegisterPlanPrefabs()
        {
            if (Resources.Load("CreateNewLiftPlanPopup") == null) EngineHost.RegisterResource("CreateNewLiftPlanPopup", CreateNewLiftPlanPopupPrefab());
            if (Resources.Load("Dialog/LoadLiftPlanDialog") == null) EngineHost.RegisterResource("Dialog/LoadLiftPlanDialog", LoadLiftPlanDialogPrefab());
            if (Resources.Load("Dialog/DialogPopupProgress") == null) EngineHost.RegisterResource("Dialog/DialogPopupProgress", ProgressDialogPrefab());
            // The pop-ups of the publish and help menus, their fields filled as the panels' prefabs are.
            if (Resources.Load("Dialog/ShareSketchplanPopUp") == null) EngineHost.RegisterResource("Dialog/ShareSketchplanPopUp", PanelPrefab(typeof(ShareSketchplanPopUp)));
            if (Resources.Load("Dialog/SupportRequestPopup") == null) EngineHost.RegisterResource("Dialog/SupportRequestPopup", PanelPrefab(typeof(SupportRequestPopup)));
            // The pop-up that a drawn image object opens to pick its picture.
            if (Resources.Load("Dialog/UploadImagePopup") == null) EngineHost.RegisterResource("Dialog/UploadImagePopup", PanelPrefab(typeof(UploadImagePopup)));
        }

        // The new lift plan dialog: the message dialog with the plan's name, description and customer fields.
        static GameObject CreateNewLiftPlanPopupPrefab()
        {
            GameObject popup = DialogPopupPrefab();
            popup.name = "CreateNewLiftPlanPopup";
            NewLiftPlanMenu menu = popup.AddComponent<NewLiftPlanMenu>();
            Own.Set(menu, "liftPlanName", Child(popup, "LiftPlanNameInput").AddComponent<TMP_InputField>());
            Own.Set(menu, "liftPlanDescription", Child(popup, "LiftPlanDescriptionInput").AddComponent<TMP_InputField>());
            Own.Set(menu, "liftPlanCustomer", Child(popup, "LiftPlanCustomerInput").AddComponent<TMP_InputField>());
            return popup;
        }

        // The load plan dialog: load, cancel and delete buttons, the sort drop-down, the plan list and the chosen name.
        static GameObject LoadLiftPlanDialogPrefab()
        {
            GameObject popup = EngineHost.CreatePrefab("LoadLiftPlanDialog");
            popup.AddComponent<UIBlock2D>();
            popup.AddComponent<ClipMask>();
            LoadLiftPlanPopup dialog = popup.AddComponent<LoadLiftPlanPopup>();
            foreach (string button in new[] { "loadButton", "cancelButton", "deleteButton" })
            {
                GameObject b = Child(popup, char.ToUpper(button[0]) + button.Substring(1));
                b.AddComponent<UIBlock2D>();
                Own.Set(dialog, button, b.AddComponent<NovaSamples.UIControls.Button>());
            }
            GameObject sort = Child(popup, "FileSort");
            sort.AddComponent<ClipMask>();
            Child(sort, "Dropdown").AddComponent<NovaSamples.UIControls.Dropdown>();
            Own.Set(dialog, "fileSort", sort.AddComponent<DropDownEditor>());
            ListView list = Child(popup, "FileList").AddComponent<ListView>();
            list.ItemPrefabs.Add(LoadLiftPlanRowPrefab());
            Own.Set(dialog, "fileList", list);
            Own.Set(dialog, "fileName", Child(popup, "FileName").AddComponent<TextBlock>());
            return popup;
        }

        // A row of the plan list: the plan's name, description and customer on a button that tints.
        static ItemView LoadLiftPlanRowPrefab()
        {
            GameObject row = EngineHost.CreatePrefab("LiftPlanRow");
            row.AddComponent<UIBlock2D>();
            ItemView view = row.AddComponent<ItemView>();
            GameObject button = Child(row, "PlanButton");
            button.AddComponent<UIBlock2D>();
            button.AddComponent<ClipMask>();
            view.Visuals = new LoadLiftPlanVisual
            {
                button = button.AddComponent<NovaSamples.UIControls.Button>(),
                filename = Child(button, "PlanName").AddComponent<TextBlock>(),
                description = Child(button, "PlanDescription").AddComponent<TextBlock>(),
                customer = Child(button, "PlanCustomer").AddComponent<TextBlock>(),
            };
            return view;
        }

        // The progress dialog: header, message, percent, spinner and stop button, and the crane search's progress manager.
        static GameObject ProgressDialogPrefab()
        {
            GameObject popup = EngineHost.CreatePrefab("DialogPopupProgress");
            popup.AddComponent<RectTransform>();
            ProgressDialog dialog = popup.AddComponent<ProgressDialog>();
            Own.Set(dialog, "headerText", Child(popup, "ProgressHeader").AddComponent<TextBlock>());
            Own.Set(dialog, "progressText", Child(popup, "ProgressMessage").AddComponent<TextBlock>());
            Own.Set(dialog, "progressPercent", Child(popup, "ProgressPercent").AddComponent<TextBlock>());
            Own.Set(dialog, "spinBlock", Child(popup, "Spinner").AddComponent<UIBlock2D>());
            Own.Set(dialog, "stopButton", Child(popup, "StopButton").AddComponent<NovaSamples.UIControls.Button>());
            // A crane search's progress is polled by the dialog's own search progress manager.
            popup.AddComponent<SearchProgressManager>();
            return popup;
        }
    }
}
