/*
 * Backs one import panel that lists and imports lift, rigging or sketchpad plans, chosen by its
 * serialized planType. Awake binds the plan ListView and relabels the panel so that only that
 * type's options show. Server settings arrive as JSON or through the commands' SettingsChanged
 * events and are cast into the matching parameter, whose plan names become ImportPlanData rows.
 * Picking a row stores its index, and edits to the user fields or the Recent/All toggles post the
 * parameter back. StartImport posts the settings, checks the reply for an error message and then
 * posts to the import route, while waitingForImport keeps a progress dialog open.
 */
using System;
using System.Collections.Generic;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Battlehub.RTEditor;
using NovaEditors;
using Debug = Battlehub.RTCommon.Debug;
using LitJson;

namespace NovaEditors
{
    public class _3DLPImportLiftPlanPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// One row of the plan list. index is the position in the server's name list, and callback
        /// is PlanSelected, which stores that index as the list's selectedIndex.
        /// </summary>
        public struct ImportPlanData
        {
            public int index;
            public string planName;
            public ToggleGroup toggleGroup;
            public Action<int,string> callback;
        }

        /// <summary>
        /// Set per panel instance in the inspector. Every switch below dispatches on it, so one
        /// class serves three panels.
        /// </summary>
        enum PlanType
        {
            LiftPlan,
            RiggingPlan,
            SketchpadPlan
        }

        TextField[] textFields;

        #region Parameters
        /// <summary>
        /// Each plan type keeps its own parameter, created empty on first read. Only the one
        /// matching planType is filled, shown or posted by a given instance.
        /// </summary>
        private ImportLiftPlanParameter liftplanParameter;
        ImportLiftPlanParameter LiftPlanParameter
        {
            get
            {
                if (liftplanParameter is null)
                    liftplanParameter = new ImportLiftPlanParameter();

                return liftplanParameter;
            }
            set => liftplanParameter = value;
        }

        /// <summary>
        /// Set true by a StartImport that has a selection. It is cleared by the next
        /// RequestServerUpdate, by an error reply in DoImport, or by a StartImport with no
        /// selection. While it is true, the progress dialog stays open.
        /// </summary>
        private bool waitingForImport;

        private ImportRiggingParameter riggingPlanParameter;
        ImportRiggingParameter RiggingPlanParameter
        {
            get
            {
                if (riggingPlanParameter is null)
                    riggingPlanParameter = new ImportRiggingParameter();

                return riggingPlanParameter;
            }
            set => riggingPlanParameter = value;
        }

        private ImportSketchParameter sketchpadPlanParameter;
        ImportSketchParameter SketchpadPlanParameter
        {
            get
            {
                if (sketchpadPlanParameter is null)
                    sketchpadPlanParameter = new ImportSketchParameter();

                return sketchpadPlanParameter;
            }
            set => sketchpadPlanParameter = value;
        }
        #endregion
        #region Header
        [SerializeField] PlanType planType;

        [Header("Menu Sub Sections")]
        [SerializeField] ListView LiftPlanSection;
        ToggleGroup toggleGroup;
        [SerializeField] GameObject UserPanel;

        [Header("")]
        [SerializeField] private LabelEditor MenuHeader;
        [SerializeField] private LabelEditor PlanListHeader;
        [SerializeField] private StringEditor Username;
        [SerializeField] private DropDownEditor UserNameDropDown;
        [SerializeField] GameObject ImportOptionsHeader;
        [SerializeField] private TextBlock ImportButtonLabel;

        [Header("LiftPlan Options")]
        [SerializeField] private BoolEditor RecentLiftPlans;
        [SerializeField] private BoolEditor AllLiftPlans;
        [SerializeField] private BoolEditor Jobsite;
        [SerializeField] private BoolEditor LoadAndRigging;
        [SerializeField] private BoolEditor AllCranesLoadAndRigging;
        [SerializeField] private BoolEditor EntireLiftPlan;

        [Header("Rigging Plan Options")]
        [SerializeField] private BoolEditor RecentRiggingPlans;
        [SerializeField] private BoolEditor AllRiggingPlans;

        [Header("Sketchpad Plan Options")]
        [SerializeField] private BoolEditor RecentSketchpadPlans;
        [SerializeField] private BoolEditor AllSketchpadPlans;
        [SerializeField] private BoolEditor CraneAndLoadLocation;
        [SerializeField] private BoolEditor CraneLocation;
        [SerializeField] private BoolEditor LoadLocation;
        [SerializeField] private BoolEditor LoadDimensions;

        [Header("Menu Buttons")]
        [SerializeField] private Button ImportLiftPlanButton;

        #endregion

        private void Awake()
        {
            // Registers PopulatePlans for ImportPlanData rows, so SetDataSource in the
            // Update*PlanMenu methods draws each entry through a SelectPlanVisuals.
            LiftPlanSection.AddDataBinder<ImportPlanData, SelectPlanVisuals>(PopulatePlans);
            toggleGroup = LiftPlanSection.GetComponent<ToggleGroup>();

            // Runs once in Awake because planType does not change for the instance, so labels and
            // option visibility need no resetting on server updates.
            UpdateVisibility();
        }

        void OnEnable()
        {
            // Filled before RequestServerUpdate because any reply that reaches UpdateMenu calls
            // HideFieldVisuals, which loops over this array.
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            ImportLiftPlanCommand.SettingsChanged += UpdateMenu;
            // All three commands are subscribed. UpdateMenu then casts by planType, so a rigging update
            // reaching a lift-plan panel would fail the cast.
            ImportRiggingCommand.SettingsChanged += UpdateMenu;
            ImportSketchCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            ImportLiftPlanButton.Clicked += ImportLiftPlanButtonListener;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        void OnDisable()
        {
            ImportLiftPlanCommand.SettingsChanged -= UpdateMenu;
            ImportRiggingCommand.SettingsChanged -= UpdateMenu;
            ImportSketchCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            ImportLiftPlanButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        #region Setup/Update Menu

        public override void SetupInputFieldListeners()
        {
            // The same handlers are attached whatever the planType. Toggle pairs that
            // UpdateVisibility hides stay subscribed but are not shown.
            Username.ValueChanged += SendUpdatesAtEndOfFrame;
            UserNameDropDown.ValueChanged += SendUpdatesAtEndOfFrame;

            RecentLiftPlans.ValueChanged += SendUpdatesAtEndOfFrame;
            AllLiftPlans.ValueChanged += SendUpdatesAtEndOfFrame;

            RecentRiggingPlans.ValueChanged += SendUpdatesAtEndOfFrame;
            AllRiggingPlans.ValueChanged += SendUpdatesAtEndOfFrame;

            RecentSketchpadPlans.ValueChanged += SendUpdatesAtEndOfFrame;
            AllSketchpadPlans.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            // Must mirror SetupInputFieldListeners one for one. Otherwise a disable followed by an
            // enable would stack a second handler, and each change would be sent twice.
            Username.ValueChanged -= SendUpdatesAtEndOfFrame;
            UserNameDropDown.ValueChanged -= SendUpdatesAtEndOfFrame;

            RecentLiftPlans.ValueChanged -= SendUpdatesAtEndOfFrame;
            AllLiftPlans.ValueChanged -= SendUpdatesAtEndOfFrame;

            RecentRiggingPlans.ValueChanged -= SendUpdatesAtEndOfFrame;
            AllRiggingPlans.ValueChanged -= SendUpdatesAtEndOfFrame;

            RecentSketchpadPlans.ValueChanged -= SendUpdatesAtEndOfFrame;
            AllSketchpadPlans.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // Non-corporate accounts get no refresh: the incoming parameter is not cast or stored
            // here, the plan list keeps its old rows and field visuals are not hidden.
            if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
                return;

            switch(planType)
            {
                case PlanType.LiftPlan:
                    LiftPlanParameter = (ImportLiftPlanParameter) _abstractParameter;
                    UpdateLiftPlanMenu();
                    break;
                case PlanType.RiggingPlan:
                    RiggingPlanParameter = (ImportRiggingParameter) _abstractParameter;
                    UpdateRiggingPlanMenu();
                    break;
                case PlanType.SketchpadPlan:
                    SketchpadPlanParameter = (ImportSketchParameter) _abstractParameter;
                    UpdateSketchpadPlanMenu();
                    break;
            }

            HideFieldVisuals();
        }

        void UpdateVisibility()
        {
            if (planType == PlanType.LiftPlan)
            {
                MenuHeader.SetLabel("Import Lift Plan");
                PlanListHeader.SetLabel("Lift Plans");
                ImportOptionsHeader.SetActive(true);
                ImportButtonLabel.Text = "Import Lift Plan";
            }
            else if (planType == PlanType.SketchpadPlan)
            {
                MenuHeader.SetLabel("Import Sketchpad Plan");
                PlanListHeader.SetLabel("Sketchpad Plans");
                ImportOptionsHeader.SetActive(true);
                ImportButtonLabel.Text = "Import Sketchpad Plan";
            }
            else
            {
                MenuHeader.SetLabel("Import Rigging Plan");
                PlanListHeader.SetLabel("Rigging Plans");
                ImportOptionsHeader.SetActive(false);
                ImportButtonLabel.Text = "Import Rigging Plan";
            }

            // Each toggle is active only for its own plan type. Jobsite is the one shared editor:
            // it shows for lift and sketchpad plans, hides for rigging, and is read into both the
            // lift and sketchpad parameters.
            RecentLiftPlans.gameObject.SetActive(planType == PlanType.LiftPlan);
            AllLiftPlans.gameObject.SetActive(planType == PlanType.LiftPlan);
            Jobsite.gameObject.SetActive(planType != PlanType.RiggingPlan);
            LoadAndRigging.gameObject.SetActive(planType == PlanType.LiftPlan);
            AllCranesLoadAndRigging.gameObject.SetActive(planType == PlanType.LiftPlan);
            EntireLiftPlan.gameObject.SetActive(planType == PlanType.LiftPlan);

            RecentRiggingPlans.gameObject.SetActive(planType == PlanType.RiggingPlan);
            AllRiggingPlans.gameObject.SetActive(planType == PlanType.RiggingPlan);

            RecentSketchpadPlans.gameObject.SetActive(planType == PlanType.SketchpadPlan);
            AllSketchpadPlans.gameObject.SetActive(planType == PlanType.SketchpadPlan);
            CraneAndLoadLocation.gameObject.SetActive(planType == PlanType.SketchpadPlan);
            CraneLocation.gameObject.SetActive(planType == PlanType.SketchpadPlan);
            LoadLocation.gameObject.SetActive(planType == PlanType.SketchpadPlan);
            LoadDimensions.gameObject.SetActive(planType == PlanType.SketchpadPlan);
        }

        void UpdateLiftPlanMenu()
        {
            // The server decides whether the free-text user panel and the user dropdown appear.
            // SetOptions runs even when the dropdown is hidden, so its options always follow the
            // latest list.
            UserPanel.gameObject.SetActive(LiftPlanParameter.userText.visible);
            UserNameDropDown.gameObject.SetActive(LiftPlanParameter.userList.visible);
            UserNameDropDown.SetOptions(LiftPlanParameter.userList.listText);

            // Both toggles are driven from one flag, so they are set as opposites: recentLP true
            // checks Recent and clears All.
            RecentLiftPlans.SetValue(LiftPlanParameter.recentLP);
            AllLiftPlans.SetValue(!LiftPlanParameter.recentLP);

            // Rows are rebuilt from scratch on each update, and row i carries listText[i]. With
            // names A, B and C, the rows get indexes 0, 1 and 2, and picking B stores
            // selectedIndex 1.
            List<ImportPlanData> data = new List<ImportPlanData>();
            for(int i = 0; i < LiftPlanParameter.lpList.listText.Count; ++i)
            {
                ImportPlanData plan = new ImportPlanData();
                plan.index = i;
                plan.planName = LiftPlanParameter.lpList.listText[i];
                plan.toggleGroup = toggleGroup;
                plan.callback = PlanSelected;
                data.Add(plan);
            }

            // Replaces the ListView contents; each visible row is then drawn through
            // PopulatePlans.
            LiftPlanSection.SetDataSource(data);
        }

        void UpdateRiggingPlanMenu()
        {
            UserPanel.gameObject.SetActive(RiggingPlanParameter.userText.visible);
            UserNameDropDown.gameObject.SetActive(RiggingPlanParameter.userList.visible);
            UserNameDropDown.SetOptions(RiggingPlanParameter.userList.listText);

            RecentRiggingPlans.SetValue(RiggingPlanParameter.recentRigging);
            AllRiggingPlans.SetValue(!RiggingPlanParameter.recentRigging);

            List<ImportPlanData> data = new List<ImportPlanData>();
            for(int i = 0; i < RiggingPlanParameter.riggingList.listText.Count; ++i)
            {
                ImportPlanData plan = new ImportPlanData();
                plan.index = i;
                plan.planName = RiggingPlanParameter.riggingList.listText[i];
                plan.toggleGroup = toggleGroup;
                plan.callback = PlanSelected;
                data.Add(plan);
            }

            LiftPlanSection.SetDataSource(data);
        }

        /// <summary>
        /// The server's import options are shown as it sends them; only the user and the Recent/All pair post.
        /// </summary>
        void UpdateSketchpadPlanMenu()
        {
            UserPanel.gameObject.SetActive(SketchpadPlanParameter.userText.visible);
            UserNameDropDown.gameObject.SetActive(SketchpadPlanParameter.userList.visible);
            UserNameDropDown.SetOptions(SketchpadPlanParameter.userList.listText);

            RecentSketchpadPlans.SetValue(SketchpadPlanParameter.recentSketch);
            AllSketchpadPlans.SetValue(!SketchpadPlanParameter.recentSketch);
            // Only the sketchpad menu pushes option toggle states from the server. The lift-plan
            // menu leaves Jobsite and its other options as the user last set them.
            Jobsite.SetValue(SketchpadPlanParameter.jobsite);
            CraneAndLoadLocation.SetValue(SketchpadPlanParameter.craneLoadLocationForSearch);
            CraneLocation.SetValue(SketchpadPlanParameter.craneLocation);
            LoadLocation.SetValue(SketchpadPlanParameter.loadLocation);
            LoadDimensions.SetValue(SketchpadPlanParameter.loadDimensions);

            List<ImportPlanData> data = new List<ImportPlanData>();
            for(int i = 0; i < SketchpadPlanParameter.sketchList.listText.Count; ++i)
            {
                ImportPlanData plan = new ImportPlanData();
                plan.index = i;
                plan.planName = SketchpadPlanParameter.sketchList.listText[i];
                plan.toggleGroup = toggleGroup;
                plan.callback = PlanSelected;
                data.Add(plan);
            }

            LiftPlanSection.SetDataSource(data);
        }

        /// <summary>
        /// Binder registered in Awake. It passes the whole row, including index and callback, to
        /// the visuals.
        /// </summary>
        void PopulatePlans(Nova.Data.OnBind<ImportPlanData> evt, SelectPlanVisuals target, int index)
        {
            target.SetLiftPlan(evt.UserData);
        }

        /// <summary>
        /// The index refers to the list the server last sent. It is only stored here and goes out
        /// with the next post; StartImport treats a negative value as no selection.
        /// </summary>
        void PlanSelected(int index, string name)
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    LiftPlanParameter.lpList.selectedIndex = index;
                    break;
                case PlanType.RiggingPlan:
                    RiggingPlanParameter.riggingList.selectedIndex = index;
                    break;
                case PlanType.SketchpadPlan:
                    SketchpadPlanParameter.sketchList.selectedIndex = index;
                    break;
            }
        }

        /// <summary>
        /// Settings route for this type. The default arm only applies to a planType outside the
        /// three named values and falls back to lift plans, as GetCommandName and
        /// GetUpdatedParameter also do.
        /// </summary>
        public override string GetURI()
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    return URILibrary.ImportLiftPlanSettings();
                case PlanType.RiggingPlan:
                    return URILibrary.ImportRiggingSettings();
                case PlanType.SketchpadPlan:
                    return URILibrary.ImportSketchSettings();
                default:
                    return URILibrary.ImportLiftPlanSettings();
            }
        }

        public override string GetCommandName()
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    return "ImportLiftPlanCommand";
                case PlanType.RiggingPlan:
                    return "ImportRiggingCommand";
                case PlanType.SketchpadPlan:
                    return "ImportSketchCommand";
                default:
                    return "ImportLiftPlanCommand";
            }
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    return GetLiftPlanParameter();
                case PlanType.RiggingPlan:
                    return GetRiggingPlanParameter();
                case PlanType.SketchpadPlan:
                    return GetSketchpadPlanParameter();
                default:
                    return GetLiftPlanParameter();
            }   
        }

        /// <summary>
        /// Copies the on-screen editor values into the cached parameter before returning it, so
        /// every post and every import sends what the user currently sees.
        /// </summary>
        AbstractParameter GetLiftPlanParameter()
        {
            LiftPlanParameter.userText.text = Username.GetValue();

            LiftPlanParameter.recentLP = RecentLiftPlans.GetValue();
            LiftPlanParameter.allLP = AllLiftPlans.GetValue();

            // The dropdown is read only while it is shown; when it is hidden, selectedText keeps
            // the server's last value. Item2 is the selected option's text.
            if (UserNameDropDown.gameObject.activeInHierarchy)
                LiftPlanParameter.userList.selectedText = UserNameDropDown.GetValue().Item2;

            LiftPlanParameter.jobsite = Jobsite.GetValue();
            LiftPlanParameter.loadAndRigging = LoadAndRigging.GetValue();
            LiftPlanParameter.allCranesLoadRigging = AllCranesLoadAndRigging.GetValue();
            LiftPlanParameter.entireLP = EntireLiftPlan.GetValue();

            return LiftPlanParameter;
        }

        AbstractParameter GetRiggingPlanParameter()
        {
            // Unlike the lift-plan version, this writes only recentRigging; no separate all flag
            // is taken from AllRiggingPlans.
            RiggingPlanParameter.userText.text = Username.GetValue();

            RiggingPlanParameter.recentRigging = RecentRiggingPlans.GetValue();

            if (UserNameDropDown.gameObject.activeInHierarchy)
                RiggingPlanParameter.userList.selectedText = UserNameDropDown.GetValue().Item2;

            return RiggingPlanParameter;
        }

        AbstractParameter GetSketchpadPlanParameter()
        {
            SketchpadPlanParameter.userText.text = Username.GetValue();

            SketchpadPlanParameter.recentSketch = RecentSketchpadPlans.GetValue();

            if (UserNameDropDown.gameObject.activeInHierarchy)
                SketchpadPlanParameter.userList.selectedText = UserNameDropDown.GetValue().Item2;

            SketchpadPlanParameter.jobsite = Jobsite.GetValue();
            SketchpadPlanParameter.craneLoadLocationForSearch = CraneAndLoadLocation.GetValue();
            SketchpadPlanParameter.craneLocation = CraneLocation.GetValue();
            SketchpadPlanParameter.loadLocation = LoadLocation.GetValue();
            SketchpadPlanParameter.loadDimensions = LoadDimensions.GetValue();

            return SketchpadPlanParameter;
        }

        /// <summary>
        /// Normally fetches settings and feeds them to ReceiveProgressData. During an import, the
        /// first call after StartImport skips the fetch. Either way the flag is cleared, which
        /// meets the progress dialog's close condition.
        /// </summary>
        public override void RequestServerUpdate()
        {
            if(!waitingForImport)
            {
                CommLineOut.Instance.ReceiveDataFromServer(GetURI(), ReceiveProgressData);
            }

            waitingForImport = false;
        }

        public override void SendServerUpdates()
        {
            // Routes the reply to an option change through ReceiveProgressData, so the server's
            // answer redraws the menu.
            PostDataToServer(ReceiveProgressData);
        }

        public void ReceiveProgressData(string aParams)
        {
            // Each branch replaces the cached parameter with the parsed reply and passes it to
            // UpdateMenu, which casts it again for the same planType.
            switch(planType)
            {
                case PlanType.LiftPlan:
                    LiftPlanParameter = JsonMapper.ToObject<ImportLiftPlanParameter>(aParams);
                    UpdateMenu(LiftPlanParameter);
                    break;
                case PlanType.RiggingPlan:
                    RiggingPlanParameter = JsonMapper.ToObject<ImportRiggingParameter>(aParams);
                    UpdateMenu(RiggingPlanParameter);
                    break;
                case PlanType.SketchpadPlan:
                    SketchpadPlanParameter = JsonMapper.ToObject<ImportSketchParameter>(aParams);
                    UpdateMenu(SketchpadPlanParameter);
                    break;
            }
        }

        public void StartImport()
        {
            // Keeps -1 if planType matches none of the cases, which leads to the warning below.
            int selectedIndex = -1;

            switch(planType)
            {
                case PlanType.LiftPlan:
                    selectedIndex = LiftPlanParameter.lpList.selectedIndex;
                    break;
                case PlanType.RiggingPlan:
                    selectedIndex = RiggingPlanParameter.riggingList.selectedIndex;
                    break;
                case PlanType.SketchpadPlan:
                    selectedIndex = SketchpadPlanParameter.sketchList.selectedIndex;
                    break;
            }

            // A negative index means no selection is stored, either from the server's list or from
            // a picked row.
            if(selectedIndex < 0)
            {
                DialogPopUp.CreateNew("You must select a Plan to import.", "Warning").HideDoNotShow().AddClose("Close");
                waitingForImport = false;
            }
            else
            {
                waitingForImport = true;
                // The dialog closes once waitingForImport turns false, through RequestServerUpdate
                // or through an error reply in DoImport.
                DialogPopUp.CreateNew("Please wait while we import the plan.", "Importing Plan").HideDoNotShow().CloseWhen(() => !waitingForImport);
                // The settings are posted first; DoImport receives that reply and only then posts
                // to the import route.
                PostDataToServer(DoImport);
            }
        }

        void PostDataToServer(Action<string> callback)
        {
            // GetUpdatedParameter first refreshes the cached parameter from the editors, so the
            // post carries the current on-screen choices.
            CommLineOut.Instance.PostDataToServer( GetURI(), GetUpdatedParameter(), callback);
        }

        public void DoImport(string aParams)
        {
            // The reply to the settings post is parsed only for its errorMessage; the cached
            // parameter is not replaced by it.
            string errors = GetErrors(aParams);
            if (String.IsNullOrEmpty(errors))
            {
                // The import post sends the same refreshed parameter, with the stored
                // selectedIndex, and passes no reply callback.
                CommLineOut.Instance.PostMenuToServer(GetImportURI(), GetUpdatedParameter());
                FindObjectOfType<TopAndBottomBar>().UpdatedSinceLastPost = false;
            }
            else
            {
                DialogPopUp.CreateNew(errors, "Warning").HideDoNotShow().AddClose("Close");
                waitingForImport = false;
            }
        }

        string GetImportURI()
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    return URILibrary.ImportLiftPlan();
                case PlanType.RiggingPlan:
                    return URILibrary.ImportRigging();
                case PlanType.SketchpadPlan:
                    return URILibrary.ImportSketch();
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only lift and rigging replies are checked. A sketchpad reply yields an empty string, so
        /// DoImport goes straight on to the import post.
        /// </summary>
        string GetErrors(string aParams)
        {
            switch(planType)
            {
                case PlanType.LiftPlan:
                    return JsonMapper.ToObject<ImportLiftPlanParameter>(aParams).errorMessage;
                case PlanType.RiggingPlan:
                    return JsonMapper.ToObject<ImportRiggingParameter>(aParams).errorMessage;
                default:
                    return string.Empty;
            }
        }

        #endregion
        #region InputFieldVisuals
        void HideFieldVisuals()
        {
            foreach (TextField t in textFields)
            {
                t.HideAllVisuals();
            }
        }
        #endregion

        #region Menu Buttons
        public void ImportLiftPlanButtonListener()
        {
            // Button handler attached in OnEnable; all import logic lives in StartImport.
            StartImport();
        }
        #endregion
    }
}
