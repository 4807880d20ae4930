/*
 * Networked panel for editing jobsite details (sales contact, job number, PO, costs, notes) that
 * also shows load weight and load height as read-only text. The panel's properties are the working
 * copy. UpdateMenu copies an incoming JobsiteInfoParameter into them, and GetUpdatedParameter
 * writes them back into the same cached parameter for the base class to send as
 * "JobsiteInfoCommand" to URILibrary.JobsiteInfo(). Editor end-edits, the load-last button and the
 * clear button all trigger SendUpdatesAtEndOfFrame. Server refreshes are requested on Init, when a
 * load is placed, and when a Sketchpad lift plan loads. Contact fields are kept across sessions in
 * PlayerPrefs.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Sketchpad
{
    public class JobsiteInfoPanel : Battlehub.RTEditor.NetworkedPanelManager
    {
        /// <summary>
        /// Replaced by each incoming UpdateMenu. When it is null, the getter creates an empty
        /// parameter, so reads and writes always have an instance.
        /// </summary>
        JobsiteInfoParameter parameter;
        JobsiteInfoParameter Parameter
        {
            get
            {
                if(parameter == null)
                {
                    parameter = parameter = new JobsiteInfoParameter();
                }
                return parameter;
            } 
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_SalesPerson = null;

        string salesPerson;
        /// <summary>
        /// These setters only store the value. Sending happens through the end-edit listeners and
        /// buttons, not through assignment.
        /// </summary>
        public string SalesPerson
        {
            get { return salesPerson; }
            set
            {
                salesPerson = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_Phone = null;

        string phone;
        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_Fax = null;

        string fax;
        public string Fax
        {
            get { return fax; }
            set
            {
                fax = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_Email = null;

        string email;
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.IntEditor m_JobNumber = null;

        int jobNumber;
        public int JobNumber
        {
            get { return jobNumber; }
            set
            {
                jobNumber = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_PO = null;

        string pO;
        public string PO
        {
            get { return pO; }
            set
            {
                pO = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.NoUnitsFloatEditor m_MobilizationCost = null;

        float mobilizationCost;
        public float MobilizationCost
        {
            get { return mobilizationCost; }
            set
            {
                mobilizationCost = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.NoUnitsFloatEditor m_HourlyRate = null;

        float hourlyRate;
        public float HourlyRate
        {
            get { return hourlyRate; }
            set
            {
                hourlyRate = value;
            }
        }

        [SerializeField]
        Battlehub.RTEditor.StringEditor m_Other = null;

        string other;
        public string Other
        {
            get { return other; }
            set
            {
                other = value;
            }
        }

        /// <summary>
        /// These texts are rebuilt only in UpdateMenu, so they change only when server data
        /// arrives.
        /// </summary>
        [Header("Crane Data")]
        [SerializeField]
        TextMeshProUGUI loadWeight;

        [SerializeField]
        TextMeshProUGUI loadY;

        [Header("Buttons")]
        [SerializeField]
        Button loadDetails;

        [SerializeField]
        Button clearDetails;

        /// <summary>
        /// Editors are looked up by property name, replacing any serialized references. The "as"
        /// casts give null when an editor is of another type, and SetupInputFieldListeners reads
        /// all nine.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            m_SalesPerson = FindPropertyEditor("SalesPerson") as Battlehub.RTEditor.StringEditor;
            m_Phone = FindPropertyEditor("Phone") as Battlehub.RTEditor.StringEditor;
            m_Fax = FindPropertyEditor("Fax") as Battlehub.RTEditor.StringEditor;
            m_Email = FindPropertyEditor("Email") as Battlehub.RTEditor.StringEditor;
            m_JobNumber = FindPropertyEditor("JobNumber") as Battlehub.RTEditor.IntEditor;
            m_PO = FindPropertyEditor("PO") as Battlehub.RTEditor.StringEditor;
            m_MobilizationCost = FindPropertyEditor("MobilizationCost") as Battlehub.RTEditor.NoUnitsFloatEditor;
            m_HourlyRate = FindPropertyEditor("HourlyRate") as Battlehub.RTEditor.NoUnitsFloatEditor;
            m_Other = FindPropertyEditor("Other") as Battlehub.RTEditor.StringEditor;
        }

        public override void CreateProperties()
        {          
            base.CreateProperties();
            BHPropertyUtil.CreateAllProperties(this);
        }

        public override void Init()
        {
            base.Init();
            // Editors are bound and listeners attached before the panel is cleared and the first
            // update is requested, so the reply fills editors that already exist.
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        private void OnEnable()
        {
            // RemoveAllListeners in OnDisable strips every script-added click listener, which
            // keeps re-enabling from doubling these handlers.
            loadDetails.onClick.AddListener(LoadLastData);
            clearDetails.onClick.AddListener(ClearData);
            // Resolves to the SubApps overload of UpdateMenu by the event's signature; the
            // AbstractParameter overload is the base-class hook.
            LiftPlanManager.LiftPlanLoaded += UpdateMenu;
            SetCraneLoadLocation3DLP.LoadPlaced += RequestServerUpdate;
        }

        private void OnDisable()
        {
            loadDetails.onClick.RemoveAllListeners();
            clearDetails.onClick.RemoveAllListeners();
            LiftPlanManager.LiftPlanLoaded -= UpdateMenu;
            SetCraneLoadLocation3DLP.LoadPlaced -= RequestServerUpdate;           
        }

        public override void OnDestroy()
        {
            // Persists the contact fields when the panel is destroyed, so LoadLastData can restore
            // them in a later session.
            SaveData();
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

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            
            // All nine editors, numeric ones included, push the full parameter at end of frame
            // once editing ends.
            BHPropertyUtil.OnEndEditListenerToIF(m_SalesPerson.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_Phone.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_Fax.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_Email.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_JobNumber.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_PO.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_MobilizationCost.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_HourlyRate.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_Other.transform, SendUpdatesAtEndOfFrame);
        }

        void UpdateMenu(SubApps apps)
        {
            // Only lift plans loaded for Sketchpad trigger a refresh; other sub-apps are ignored.
            if(apps != SubApps.Sketchpad)
            {
                return;
            }

            RequestServerUpdate();
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // A parameter of another type casts to null, so the getter below supplies a fresh
            // empty one and the fields take its defaults.
            parameter = _abstractParameter as JobsiteInfoParameter;
            SalesPerson = Parameter.salesPerson;
            Phone = Parameter.phone;
            Fax = Parameter.fax;
            Email = Parameter.email;
            JobNumber = Parameter.jobNumber;
            PO = Parameter.po;
            MobilizationCost = Parameter.mobilizationCost;
            HourlyRate = Parameter.hourlyRate;
            Other = Parameter.other;

            //Metrics         
            CRPPUnits.Unit unit = ExtensionMethods.IsMetric ? CRPPUnits.Unit.Metric : CRPPUnits.Unit.US;
            loadWeight.text = "Load Weight: " + Parameter.loadweight.ConvertMetrics().Trim() + " " + CRPPUnits.strUnitWeight(unit);
            loadY.text = "Load Y: " + Parameter.loadY.ConvertMetrics().Trim() + " " + CRPPUnits.strUnitLength(unit, false);
        }

        public override string GetURI()
        {
            return URILibrary.JobsiteInfo();
        }

        public override string GetCommandName()
        {
            return "JobsiteInfoCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the cached instance and returns it, so the same object holds both server
            // data and local edits.
            Parameter.salesPerson = SalesPerson;
            Parameter.phone = Phone;
            Parameter.fax = Fax;
            Parameter.email = Email;
            Parameter.jobNumber = JobNumber;
            Parameter.po = PO;
            Parameter.mobilizationCost = MobilizationCost;
            Parameter.hourlyRate = HourlyRate;
            Parameter.other = Other;
            return Parameter;
        }

        void LoadLastData()
        {           
            // Only the four contact fields are restored; a missing key yields "". The restored
            // values are then sent to the server.
            SalesPerson = PlayerPrefs.GetString("SalesPerson", "");
            Phone = PlayerPrefs.GetString("Phone", "");
            Fax = PlayerPrefs.GetString("Fax", "");
            Email = PlayerPrefs.GetString("Email", "");
            SendUpdatesAtEndOfFrame();
        }

        void SaveData()
        {
            // Empty values are skipped, so clearing a field never erases the stored one. For
            // example, after ClearData and then destroy, the previously saved phone remains.
            if (!string.IsNullOrEmpty(SalesPerson))
            {
                PlayerPrefs.SetString("SalesPerson", SalesPerson);
            }
            if (!string.IsNullOrEmpty(Phone))
            {
                PlayerPrefs.SetString("Phone", Phone);
            }
            if (!string.IsNullOrEmpty(Fax))
            {
                PlayerPrefs.SetString("Fax", Fax);
            }
            if (!string.IsNullOrEmpty(Email))
            {
                PlayerPrefs.SetString("Email", Email);
            }
        }

        void ClearData()
        {
            // Resets all nine fields, not only contacts, then sends the cleared parameter.
            // PlayerPrefs is left untouched, so LoadLastData can still bring the contacts back.
            SalesPerson = "";
            Phone = "";
            Fax = "";
            Email = "";
            JobNumber = 0;
            PO = "";
            MobilizationCost = 0;
            HourlyRate = 0;
            Other = "";         
            SendUpdatesAtEndOfFrame();
        }
    } 
}
