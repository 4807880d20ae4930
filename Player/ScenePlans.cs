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
        }

        static void RegisterPlanPrefabs()
        {
            if (Resources.Load("CreateNewLiftPlanPopup") == null) EngineHost.RegisterResource("CreateNewLiftPlanPopup", CreateNewLiftPlanPopupPrefab());
            if (Resources.Load("Dialog/LoadLiftPlanDialog") == null) EngineHost.RegisterResource("Dialog/LoadLiftPlanDialog", LoadLiftPlanDialogPrefab());
            if (Resources.Load("Dialog/DialogPopupProgress") == null) EngineHost.RegisterResource("Dialog/DialogPopupProgress", ProgressDialogPrefab());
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

        // The progress dialog: header, message, percent, spinner and stop button.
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
            return popup;
        }
    }
}
