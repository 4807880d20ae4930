/*
 * Lets a corporate account pick one lift plan from a server-supplied list, choose which parts to
 * import, and import it. Non-corporate accounts get a corporate-feature panel instead, and the
 * rest of setup is skipped. Settings come from the server into ReceiveProgressData, which stores
 * them and has UpdateMenu rebuild the user controls and one selectable row per lift plan. Every
 * outgoing post first runs GetUpdatedParameter, which copies the editor-bound properties into the
 * shared PanelParameter. Importing is two posts: StartImport sends the settings, and DoImport
 * sends the import only if the reply carries no error. The waitingForImport flag ties the wait
 * dialog to RequestServerUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BHPropertyUtil = global::BHPropertyUtil;

namespace Battlehub.RTEditor
{
	public class _3DLPImportLiftPlanPanelManager : NetworkedPanelManager
	{
		#region Data

		private ImportLiftPlanParameter panelParameter;
		/// <summary>
		/// True from a valid StartImport until an error or the next RequestServerUpdate clears it.
		/// The wait dialog closes once it is false.
		/// </summary>
		private bool waitingForImport;
		#endregion

		#region Editors
		[Header("Editers")]

		[SerializeField]
		private StringEditor m_Username;

		private string username;

		[SerializeField]
		private DropDownEditor m_UserNameDropdown;

		/// <summary>
		/// Index into PanelParameter.userList.listText, used by GetUpdatedParameter to pick the
		/// selected user name.
		/// </summary>
		private int usernameDropDown;

		[SerializeField]
		private BoolEditor m_RecentLiftPlans;

		private bool recentLiftPlans;

		[SerializeField]
		private BoolEditor m_AllLiftPlans;

		private bool allLiftPlans;

		[SerializeField]
		private BoolEditor m_Jobsite;

		private bool jobsite;

		[SerializeField]
		private BoolEditor m_LoadAndRigging;

		private bool loadAndRigging;

		[SerializeField]
		private BoolEditor m_AllCranesLoadAndRigging;

		private bool allCranesLoadAndRigging;

		[SerializeField]
		private BoolEditor m_EntireLiftPlan;

		private bool entireLiftPlan;

		[Header("Other Bits")]

		[SerializeField]
		private GameObject userPanel;

		[SerializeField]
		private GameObject liftPlanPrefab;

		[SerializeField]
		private Transform liftPlanContainer;

		[SerializeField]
		private ToggleGroup toggleGroup;

		#endregion

		#region Properties

		/// <summary>
		/// Created on first read, so GetUpdatedParameter and LiftPlanSelected never see null even
		/// before any server reply.
		/// </summary>
		private ImportLiftPlanParameter PanelParameter
		{
			get
			{
				if(panelParameter == null)
				{
					panelParameter = new ImportLiftPlanParameter();
				}
				return panelParameter;
			}
			set
			{
				panelParameter = value;
			}
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		public int UserNameDropDown
		{
			get { return usernameDropDown; }
			// Also pushes the new index into the dropdown editor so the displayed choice follows
			// the property.
			set
			{
				usernameDropDown = value;
				m_UserNameDropdown.LinkedSetInputField(value);
			}
		}
		public bool RecentLiftPlans
		{
			get { return recentLiftPlans; }
			set { recentLiftPlans = value; }
		}

		public bool AllLiftPlans
		{
			get { return allLiftPlans; }
			set { allLiftPlans = value; }
		}

		public bool Jobsite
		{
			get { return jobsite; }
			set { jobsite = value; }
		}

		public bool LoadAndRigging
		{
			get { return loadAndRigging; }
			set { loadAndRigging = value; }
		}

		public bool AllCranesLoadAndRigging
		{
			get { return allCranesLoadAndRigging; }
			set { allCranesLoadAndRigging = value; }
		}

		public bool EntireLiftPlan
		{
			get { return entireLiftPlan; }
			set { entireLiftPlan = value; }
		}
		#endregion

		#region Unity Functions

		public override void InitInspectors()
		{
			base.InitInspectors();

			m_Username = FindPropertyEditor("Username") as StringEditor;
			m_UserNameDropdown = FindPropertyEditor("UserNameDropDown") as DropDownEditor;
			m_RecentLiftPlans = FindPropertyEditor("RecentLiftPlans") as BoolEditor;
			m_AllLiftPlans = FindPropertyEditor("AllLiftPlans") as BoolEditor;
			m_Jobsite = FindPropertyEditor("Jobsite") as BoolEditor;
			m_LoadAndRigging = FindPropertyEditor("LoadAndRigging") as BoolEditor;
			m_AllCranesLoadAndRigging = FindPropertyEditor("AllCranesLoadAndRigging") as BoolEditor;
			m_EntireLiftPlan = FindPropertyEditor("EntireLiftPlan") as BoolEditor;
		}

		public override void CreateProperties()
		{
			base.CreateProperties();

			BHPropertyUtil.CreateProperty(m_Username, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.Username),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "Username: ");
			BHPropertyUtil.CreateProperty(m_UserNameDropdown, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.UserNameDropDown),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "User: ");
			BHPropertyUtil.CreateProperty(m_RecentLiftPlans, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.RecentLiftPlans),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "Recent Lift Plans: ");
			BHPropertyUtil.CreateProperty(m_AllLiftPlans, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.AllLiftPlans),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "All Lift Plans: ");
			BHPropertyUtil.CreateProperty(m_Jobsite, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.Jobsite),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "Jobsite: ");
			BHPropertyUtil.CreateProperty(m_LoadAndRigging, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.LoadAndRigging),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "Load And Rigging: ");
			BHPropertyUtil.CreateProperty(m_AllCranesLoadAndRigging, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.AllCranesLoadAndRigging),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "All Cranes Load And Rigging: ");
			BHPropertyUtil.CreateProperty(m_EntireLiftPlan, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPImportLiftPlanPanelManager x) => x.EntireLiftPlan),
				m_localization, "ID_RTEditor_3DLPImportLiftPlanPanelManager_3DLPImportLiftPlanPanelManager", "Entire Lift Plan: ");
		}

		public override void Init()
		{
			// Returning before base.Init means no properties, no listeners and no event
			// subscription are set up. OnDestroy's unsubscribe then removes a handler that was
			// never added, which C# events allow without error.
			if(SettingsManager.Instance.CurrentSettings.IsCorporateAccount == false)
			{
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.OverrideActiveMenu(Resources.Load("3DLP/3DLPCorporateFeaturePanel") as GameObject, false);
				return;
			}
			base.Init();

			CreateProperties();
			SetupInputFieldListeners();
			ClearPanel();
			RequestServerUpdate();

			// Any NetworkPanelManagerUpdate raised by TopAndBottomBar refreshes this panel's
			// settings.
			TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
		}

		public override void OnDestroy()
		{
			// Unsubscribing keeps the static event from calling back into a destroyed panel.
			TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
		}
		#endregion

		#region Overrides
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
			// The reply is stored before the account check, so PanelParameter holds it even when
			// the menu is not rebuilt.
			PanelParameter = (ImportLiftPlanParameter) _abstractParameter;

			if(SettingsManager.Instance.CurrentSettings.IsCorporateAccount == false)
			{
				return;
			}

			userPanel.gameObject.SetActive(PanelParameter.userText.visible);
			m_UserNameDropdown.gameObject.SetActive(PanelParameter.userList.visible);
			m_UserNameDropdown.UpdateOptions(PanelParameter.userList.listText);

			// The two toggles are derived only from recentLP and are always opposite. A recentLP
			// of true gives Recent on and All off.
			RecentLiftPlans = PanelParameter.recentLP;
			AllLiftPlans = !PanelParameter.recentLP;

			// Rows from the previous update are destroyed first, so rebuilding does not duplicate
			// them.
			Utilities.DestroyObjectsInList(lpResults);

			// One row per list entry, and each row is given its index i so a click maps back to
			// listText. An empty list produces no rows.
			for(int i = 0; i < PanelParameter.lpList.listText.Count; ++i)
			{
				GameObject liftPlanField = Instantiate(liftPlanPrefab, liftPlanContainer);
				liftPlanField.GetComponent<PlanImportSelect>().SetLiftPlan(i, PanelParameter.lpList.listText[i], toggleGroup, LiftPlanSelected);
				lpResults.Add(liftPlanField);
			}

			// Colors are reapplied because the newly instantiated rows have not had the dialog's
			// appearance applied yet.
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();
		}

		public override string GetURI()
		{
			return URILibrary.ImportLiftPlan();
		}

		public override string GetCommandName()
		{
			return "ImportLiftPlanCommand";
		}

		/// <summary>
		/// Copies current editor values into the shared parameter and returns that same object, not
		/// a copy.
		/// </summary>
		public override AbstractParameter GetUpdatedParameter()
		{
			PanelParameter.userText.text = Username;
			PanelParameter.recentLP = RecentLiftPlans;
			PanelParameter.allLP = AllLiftPlans;
			// The selected user is written only while the dropdown is shown. Otherwise
			// selectedText keeps its previous value. With listText {"a","b"} and index 1 it
			// becomes "b"; an index outside the list throws.
			if(m_UserNameDropdown.gameObject.activeInHierarchy)
			{
				PanelParameter.userList.selectedText = PanelParameter.userList.listText[UserNameDropDown];
			}
			PanelParameter.jobsite  = this.Jobsite;
			PanelParameter.loadAndRigging = LoadAndRigging;
			PanelParameter.allCranesLoadRigging = AllCranesLoadAndRigging;
			PanelParameter.entireLP = EntireLiftPlan;
			return PanelParameter;
		}

		private List<GameObject> lpResults = new List<GameObject>();

		/// <summary>
		/// Only the index is stored. StartImport treats a value below zero as no selection.
		/// </summary>
		private void LiftPlanSelected(int index, string name)
		{
			PanelParameter.lpList.selectedIndex = index;
		}
		/// <summary>
		/// While an import is pending, this skips the fetch and only clears the flag, which also
		/// closes the wait dialog. Otherwise it fetches the settings, and the reply goes to
		/// ReceiveProgressData.
		/// </summary>
		public override void RequestServerUpdate()
		{
			if (waitingForImport == false)
			{
				CommLineOut.Instance.ReceiveDataFromServer(URILibrary.ImportLiftPlanSettings(), ReceiveProgressData);
			}
			waitingForImport = false;
		}
		/// <summary>
		/// Posts the current settings, and the reply rebuilds the menu through ReceiveProgressData.
		/// </summary>
		public override void SendServerUpdates()
		{
			CommLineOut.Instance.PostDataToServer(URILibrary.ImportLiftPlanSettings(), GetUpdatedParameter(), ReceiveProgressData);
		}
		public void ReceiveProgressData(string aParams)
		{
			PanelParameter = LitJson.JsonMapper.ToObject<ImportLiftPlanParameter>(aParams);
			UpdateMenu(PanelParameter);
		}

		/// <summary>
		/// A parameter with no errorMessage allows the import. In every other case the wait flag is
		/// cleared and false is returned. The warning shown uses the panel's stored errorMessage
		/// and appears only if that message is non-empty.
		/// </summary>
		public bool CanDoImport(ImportLiftPlanParameter parameter)
		{
			if(string.IsNullOrEmpty(parameter.errorMessage))
			{
				return true;
			}

			if(string.IsNullOrEmpty(PanelParameter.errorMessage) == false)
			{
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.CustomWarningDialog("Warning", PanelParameter.errorMessage,
				                                                                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.Cancel,
				                                                                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.Cancel,
				                                                                    PanelParameter.errorMessage);
			}
			waitingForImport = false;
			return false;
		}
		public void StartImport()
		{
			// A negative selectedIndex means no row has been chosen, so a warning is shown and
			// nothing is posted.
			if(PanelParameter.lpList.selectedIndex < 0)
			{
				DialogPopUp popUp = DialogPopUp.CreateNew("You must select a Lift Plan to import.", "Warning");
				popUp.HideDoNotShow().AddClose("Close");
				waitingForImport = false;
				return;
			}

			// The flag is set before the dialog is created, because the dialog's close condition
			// polls it.
			waitingForImport = true;
			DialogPopUp.CreateNew("Please wait while we import the lift plan.", "Importing Lift Plan")
				.HideDoNotShow()
				.CloseWhen(() => waitingForImport == false);


			// This post only sends the settings. Its reply goes to DoImport, which decides whether
			// the actual import is posted.
			CommLineOut.Instance.PostDataToServer(URILibrary.ImportLiftPlanSettings(), GetUpdatedParameter(), DoImport);
		}
		/// <summary>
		/// With no error, the import is posted to the import endpoint without a callback, and the
		/// top bar is marked as not updated since the last post. waitingForImport stays true, so
		/// the wait dialog stays open until a later RequestServerUpdate clears it. With an error,
		/// the message is shown and the flag is cleared.
		/// </summary>
		public void DoImport(string aParams)
		{
			ImportLiftPlanParameter parameter = LitJson.JsonMapper.ToObject<ImportLiftPlanParameter>(aParams);
			if(string.IsNullOrEmpty(parameter.errorMessage))
			{
				CommLineOut.Instance.PostMenuToServer(URILibrary.ImportLiftPlan(), GetUpdatedParameter(), null);
				FindObjectOfType<TopAndBottomBar>().UpdatedSinceLastPost = false;
			}
			else
			{
				DialogPopUp popUp = DialogPopUp.CreateNew(parameter.errorMessage, "Warning");
				popUp.HideDoNotShow().AddClose("Close");
				waitingForImport = false;
			}
		}
		#endregion

		#region Public Functions

		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();

			// Only the user dropdown and the recent-plans toggle trigger a server post. The other
			// toggles' values are sent with the next post.
			m_UserNameDropdown.transform.OnEndEditListenerToEnumField(OnUserNameDropdownchanged);
			m_RecentLiftPlans.transform.OnEndEditListenerToToggle(OnRecentLiftPlansChanged);
			m_AllLiftPlans.transform.OnEndEditListenerToToggle(OnAllLiftPlansChanged);
			m_Jobsite.transform.OnEndEditListenerToToggle(OnJobsiteChanged);
			m_LoadAndRigging.transform.OnEndEditListenerToToggle(OnLoadAndRiggingChanged);
			m_AllCranesLoadAndRigging.transform.OnEndEditListenerToToggle(OnAllCranesLoadAndRiggingChanged);
			m_EntireLiftPlan.transform.OnEndEditListenerToToggle(OnEntireLiftPlanChanged);
		}

		private void OnUserNameDropdownchanged()
		{
			// Posting the changed user selection makes the reply rebuild the menu, including the
			// lift plan rows.
			SendServerUpdates();
		}

		private void OnRecentLiftPlansChanged()
		{
			SendServerUpdates();
		}

		private void OnAllLiftPlansChanged()
		{
		}

		private void OnJobsiteChanged()
		{
		}

		private void OnLoadAndRiggingChanged()
		{
		}

		private void OnAllCranesLoadAndRiggingChanged()
		{
		}

		private void OnEntireLiftPlanChanged()
		{
		}
		#endregion
	}
}
