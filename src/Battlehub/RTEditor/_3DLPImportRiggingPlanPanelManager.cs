/*
 * Runs a networked panel for importing rigging plans. It binds four editor fields to properties,
 * fetches settings from the server and rebuilds a list of selectable plan entries from each reply.
 * Init checks for a corporate account first; without one it swaps in another panel and sets
 * nothing up. Server replies reach ReceiveProgressData, which parses the JSON into the panel
 * parameter and calls UpdateMenu to refresh visibility, toggles and the plan list. User choices go
 * back through GetUpdatedParameter, which copies the property values into that same parameter
 * before it is posted.
 */
using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class _3DLPImportRiggingPlanPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Replaced in full by each server reply. The PanelParameter getter creates it on first
        /// read, so callers never see null.
        /// </summary>
        private ImportRiggingParameter panelParameter;
        /// <summary>
        /// Set by StartImport. While it is set, the next RequestServerUpdate skips its fetch and
        /// clears the flag, so exactly one refresh is swallowed after an import is posted.
        /// </summary>
        private bool waitingForImport = false;

        [Header("Editors")]
        [SerializeField]
        private StringEditor m_Username;
        string username;

        [SerializeField]
        private DropDownEditor m_UserNameDropDown;
        /// <summary>
        /// Index into PanelParameter.userList.listText. GetUpdatedParameter reads it to pick the
        /// selected user text.
        /// </summary>
        int userNameDropDown;

        [SerializeField]
        private BoolEditor m_RecentRiggingPlans;
        bool recentRiggingPlans;

        [SerializeField]
        private BoolEditor m_AllRiggingPlans;
        bool allRiggingPlans;

        [Header("Other Bits")]
        [SerializeField]
        private GameObject userPanel;

        [SerializeField]
        private GameObject riggingPlanPrefab;

        [SerializeField]
        private Transform riggingPlanContainer;

        [SerializeField]
        private ToggleGroup toggleGroup;

        [SerializeField]
        private Button newRiggingPlanButton;

        /// <summary>
        /// Plan entries made by UpdateMenu. They are destroyed and recreated on every update, so
        /// entries from earlier replies never pile up.
        /// </summary>
        private List<GameObject> rpResults = new List<GameObject>();

        public ImportRiggingParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new ImportRiggingParameter();
                }
                return panelParameter;
            }
            set => panelParameter = value;
        }

        public string Username { get => username; set => username = value; }
        public int UserNameDropDown { get => userNameDropDown; set => userNameDropDown = value; }
        public bool RecentRiggingPlans { get => recentRiggingPlans; set => recentRiggingPlans = value; }
        public bool AllRiggingPlans { get => allRiggingPlans; set => allRiggingPlans = value; }

        public override void InitInspectors()
        {
            base.InitInspectors();
            // The as casts give null if the editor found has another type. These fields must be
            // set before CreateProperties and SetupInputFieldListeners use them.
            m_Username = FindPropertyEditor(nameof(Username)) as StringEditor;
            m_UserNameDropDown = FindPropertyEditor(nameof(UserNameDropDown)) as DropDownEditor;
            m_RecentRiggingPlans = FindPropertyEditor(nameof(RecentRiggingPlans)) as BoolEditor;
            m_AllRiggingPlans = FindPropertyEditor(nameof(AllRiggingPlans)) as BoolEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            // Every binding shares one localization key, and each gives its own fallback label.
            m_Username.CreateProperty(this.Strong().Property(x => x.Username), m_localization, "ID_RTEditor__3DLPImportRiggingPlanPanelManager__3DLPImportRiggingPlanPanelManager", "Username: ");
            m_UserNameDropDown.CreateProperty(this.Strong().Property(x => x.UserNameDropDown), m_localization, "ID_RTEditor__3DLPImportRiggingPlanPanelManager__3DLPImportRiggingPlanPanelManager", "User Name Drop Down: ");
            m_RecentRiggingPlans.CreateProperty(this.Strong().Property(x => x.RecentRiggingPlans), m_localization, "ID_RTEditor__3DLPImportRiggingPlanPanelManager__3DLPImportRiggingPlanPanelManager", "Recent Rigging Plans: ");
            m_AllRiggingPlans.CreateProperty(this.Strong().Property(x => x.AllRiggingPlans), m_localization, "ID_RTEditor__3DLPImportRiggingPlanPanelManager__3DLPImportRiggingPlanPanelManager", "All Rigging Plans: ");
        }

        public override void Init()
        {
            // Non-corporate accounts get the corporate feature panel instead. The return skips
            // base.Init, the bindings, the listeners and the server fetch.
            if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
            {
                IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenu(Resources.Load("3DLP/3DLPCorporateFeaturePanel") as GameObject, false);
                return;
            }
            else
            {
                base.Init();
                // Properties are created before listeners attach to their editors.
                // RequestServerUpdate then fetches data whose reply fills the cleared panel
                // through UpdateMenu.
                CreateProperties();
                SetupInputFieldListeners();
                ClearPanel();
                RequestServerUpdate();
                // Creating a new plan is only possible with a rigging designer licence on the
                // account.
                newRiggingPlanButton.interactable = DoNotDestroyData.Instance.Account.hasRiggingDesignerAppLicense;
            }
        }
        public override void OnDestroy()
        {

        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }
        
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The parameter is stored before the corporate check, so even a returning
            // non-corporate call keeps the latest data. A parameter of another type throws
            // InvalidCastException here.
            PanelParameter = (ImportRiggingParameter)_abstractParameter;
            
            if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
            {
                return;
            }
            
            userPanel.gameObject.SetActive(PanelParameter.userText.visible);
            m_UserNameDropDown.gameObject.SetActive(PanelParameter.userList.visible);
            m_UserNameDropDown.UpdateOptions(PanelParameter.userList.listText);

            RecentRiggingPlans = PanelParameter.recentRigging;
            // AllRiggingPlans is always set to the inverse of RecentRiggingPlans, so the two
            // toggles show exactly one mode.
            AllRiggingPlans = !PanelParameter.recentRigging;
            
            Utilities.DestroyObjectsInList(rpResults);
            
            // One entry is made per riggingList text. Each entry gets its index, its text, the
            // shared toggle group and RiggingPlanSelected as its callback.
            for (int i = 0; i < PanelParameter.riggingList.listText.Count; i++)
            {
                GameObject lp = GameObject.Instantiate(riggingPlanPrefab, riggingPlanContainer);
                lp.GetComponent<PlanImportSelect>().SetLiftPlan(i, PanelParameter.riggingList.listText[i], toggleGroup, RiggingPlanSelected);
                rpResults.Add(lp);
            }
            
            // Colours are reapplied so the newly made entries match the current appearance.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();
        }

        /// <summary>
        /// Only the index is stored; the name is ignored. The index lasts until the next server
        /// reply replaces the whole parameter.
        /// </summary>
        void RiggingPlanSelected(int index, string name)
        {
            PanelParameter.riggingList.selectedIndex = index;
        }

        public override string GetURI()
        {
            return URILibrary.ImportRiggingSettings();
        }
        public override string GetCommandName()
        {
            return "ImportRiggingCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the same parameter object that is returned, so the stored state changes
            // even if the post fails.
            PanelParameter.userText.text = Username;
            PanelParameter.recentRigging = RecentRiggingPlans;
            
            // The user list is read only when its dropdown is visible. For example,
            // UserNameDropDown 2 on a three-item list picks the third text, while an index past
            // the list end throws ArgumentOutOfRangeException.
            if (m_UserNameDropDown.gameObject.activeInHierarchy)
            {
                PanelParameter.userList.selectedText = PanelParameter.userList.listText[UserNameDropDown];
            }
            return PanelParameter;
        }

        public override void RequestServerUpdate()
        {
            if (!waitingForImport)
            {
                // The reply goes to ReceiveProgressData, which rebuilds the menu.
                IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ImportRiggingSettings(), ReceiveProgressData);
            }
            else
            {
                waitingForImport = false;
            }
        }
        public override void SendServerUpdates()
        {
            // Posts to the settings URI, not the import URI, and the reply rebuilds the menu. Each
            // dropdown or Recent toggle change therefore makes a round trip that refreshes the
            // plan list.
            IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(URILibrary.ImportRiggingSettings(), GetUpdatedParameter(), ReceiveProgressData);
        }

        public void ReceiveProgressData(string aParams)
        {
            // Replacing the parameter drops any local selectedIndex unless the server returns it.
            PanelParameter = LitJson.JsonMapper.ToObject<ImportRiggingParameter>(aParams);
            UpdateMenu(panelParameter);
        }
        
        public void StartImport()
        {
            waitingForImport = true;
            // A negative selectedIndex means no plan entry has been chosen. The flag is cleared
            // again in that case so the next refresh still runs.
            if (PanelParameter.riggingList.selectedIndex < 0)
            {
                IXTELIXSceneManager.Instance.ActiveDialog.CustomWarningDialog("Warning", "You must select rigging to import.", 
                    IXTELIXSceneManager.Instance.ActiveDialog.Cancel, IXTELIXSceneManager.Instance.ActiveDialog.Cancel,
                    "You must select rigging to import.");
                waitingForImport = false;
            }
            else
            {
                // The import goes to its own URI with no reply handler; the flag set above
                // suppresses the next settings fetch.
                IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ImportRigging(), GetUpdatedParameter(), null);                
            }
        }
        

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToEnumField(m_UserNameDropDown.transform, OnUserNameDropDownChanged, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_RecentRiggingPlans.transform, OnRecentRiggingPlansChanged, false);
            // The All toggle's handler sends nothing. The server learns the mode only through
            // RecentRiggingPlans on the next post.
            BHPropertyUtil.OnEndEditListenerToToggle(m_AllRiggingPlans.transform, OnAllRiggingPlansChanged, false);
        }
        
        private void OnUserNameDropDownChanged()
        {
            SendServerUpdates();
        }
        
        private void OnRecentRiggingPlansChanged()
        {
            SendServerUpdates();
        }
        
        private void OnAllRiggingPlansChanged()
        {
            
        }

        public void OpenRiggingDesigner()
        {
            // Single mode unloads every loaded scene, this panel included, before the rigging
            // designer scene loads.
            SceneManager.LoadScene("_RiggingDesigner", LoadSceneMode.Single);
        }
        
    }

}
