/*
 * Edits jobsite contact and billing fields and shows the current crane load's weight and height.
 * Incoming data arrives through UpdateMenu, which replaces the held JobsiteInfoParameter and fills
 * the editors. Outgoing data is gathered by GetUpdatedParameter, with each field edit and the
 * clear and load buttons going through SendUpdatesAtEndOfFrame. Refreshes are requested on enable,
 * when a load is placed, and when a Sketchpad lift plan loads. The four contact fields are also
 * kept in PlayerPrefs: saved on disable and restored by the load button.
 */
using TelveVo.Utilities;
using TalraRix.Common;
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
#region NOVA_SOFTWARE
using Nova;
using NovaSamples.UIControls;
#endregion


namespace NovaEditors
{
    public class JobsiteInfoPanel : NetworkedPanelManager
    {
        #region VARIABLES
        private JobsiteInfoParameter parameter;
        #endregion

        #region PROPERTIES
        private JobsiteInfoParameter Parameter
        {
            get
            {
                // Never returns null: a missing parameter, including one left null by a failed
                // cast in UpdateMenu, is replaced by a new empty JobsiteInfoParameter.
                return parameter ?? (parameter = (parameter = new JobsiteInfoParameter()));
            }
        }
        #region EDITOR_REFERENCES

        [Header("Menu Sub Sections")]
        [Header("")]
        [SerializeField] private StringEditor SalesPerson;
        [SerializeField] private StringEditor Phone;
        [SerializeField] private StringEditor Fax;
        [SerializeField] private StringEditor Email;
        [SerializeField] private NumberEditor JobNumber;
        [SerializeField] private StringEditor PO;
        [SerializeField] private NumberEditor MobilizationCost;
        [SerializeField] private NumberEditor HourlyRate;
        [SerializeField] private StringEditor Other;

        [Header("Crane Data")]
        [SerializeField] private TextBlock loadWeight;
        [SerializeField] private TextBlock loadY;
        [SerializeField] private NumberEditor loadBottom;

        [Header("Buttons")]
        [SerializeField] private Button loadDetails;
        [SerializeField] private Button clearDetails;
        #endregion

        #endregion

        #region UNITY_CALLS
        void OnEnable()
        {
            loadDetails.OnClicked.AddListener(LoadLastData);
            clearDetails.OnClicked.AddListener(ClearData);
            LiftPlanManager.LiftPlanLoaded += UpdateMenu;
            SetCraneLoadLocation3DLP.LoadPlaced += RequestServerUpdate;

            JobsiteInfoCommand.SettingsChanged += UpdateMenu;

            // loadBottom is not among the fields sent through SendUpdatesAtEndOfFrame; its handler
            // moves the load and then asks for fresh data.
            loadBottom.ValueChanged += UpdateLoadBottom;
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        void OnDisable()
        {
            loadDetails.OnClicked.RemoveListener(LoadLastData);
            clearDetails.OnClicked.RemoveListener(ClearData);
            LiftPlanManager.LiftPlanLoaded -= UpdateMenu;
            SetCraneLoadLocation3DLP.LoadPlaced -= RequestServerUpdate;

            JobsiteInfoCommand.SettingsChanged -= UpdateMenu;

            loadBottom.ValueChanged -= UpdateLoadBottom;
            RemoveInputFieldListeners();
            // Runs after the listeners are removed, keeping the last entered contact details for
            // the load button.
            SaveData();
        }

        #region VALUE_CHANGE_EVENTS
        public override void SetupInputFieldListeners()
        {
            SalesPerson.ValueChanged += SendUpdatesAtEndOfFrame;
            Phone.ValueChanged += SendUpdatesAtEndOfFrame;
            Fax.ValueChanged += SendUpdatesAtEndOfFrame;
            Email.ValueChanged += SendUpdatesAtEndOfFrame;
            JobNumber.ValueChanged += SendUpdatesAtEndOfFrame;
            PO.ValueChanged += SendUpdatesAtEndOfFrame;
            MobilizationCost.ValueChanged += SendUpdatesAtEndOfFrame;
            HourlyRate.ValueChanged += SendUpdatesAtEndOfFrame;
            Other.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            SalesPerson.ValueChanged -= SendUpdatesAtEndOfFrame;
            Phone.ValueChanged -= SendUpdatesAtEndOfFrame;
            Fax.ValueChanged -= SendUpdatesAtEndOfFrame;
            Email.ValueChanged -= SendUpdatesAtEndOfFrame;
            JobNumber.ValueChanged -= SendUpdatesAtEndOfFrame;
            PO.ValueChanged -= SendUpdatesAtEndOfFrame;
            MobilizationCost.ValueChanged -= SendUpdatesAtEndOfFrame;
            HourlyRate.ValueChanged -= SendUpdatesAtEndOfFrame;
            Other.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        private void UpdateLoadBottom()
        {
            //MOVE THE SELECTED CRANES LOAD BOTTOM VALUE
            FindObjectOfType<SetCraneLoadLocation3DLP>().SetLoadY(loadBottom.GetValue());
            //REQUEST A SERVER UPDATE TO UPDATE THE LOAD BOTTOM TO THE SERVER SIGHT
            FunctionDelayer.Instance.DelayFunction(RequestServerUpdate, 0);
        }

        private void UpdateMenu(SubApps apps)
        {
            // Only lift plans loaded for Sketchpad trigger a refresh.
            if (apps == SubApps.Sketchpad)
            {
                RequestServerUpdate();
            }
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // A parameter of another type becomes null here, and the property then supplies an
            // empty one, so the form shows default values.
            parameter = _abstractParameter as JobsiteInfoParameter;

            SalesPerson.SetValue(Parameter.salesPerson);
            Phone.SetValue(Parameter.phone);
            Fax.SetValue(Parameter.fax);
            Email.SetValue(Parameter.email);
            JobNumber.SetValue(Parameter.jobNumber);
            PO.SetValue(Parameter.po);
            MobilizationCost.SetValue(Parameter.mobilizationCost);
            HourlyRate.SetValue(Parameter.hourlyRate);
            Other.SetValue(Parameter.other);

            // Unit labels are chosen by ExtensionMethods.IsMetric.
            CRPPUnits.Unit metricValue = ExtensionMethods.IsMetric ? CRPPUnits.Unit.Metric : CRPPUnits.Unit.US;

            loadWeight.Text = "Load Weight: " + Parameter.loadweight.ConvertMetrics().Trim() + " " + CRPPUnits.strUnitWeight(metricValue);
            loadY.Text = "Load Y: " + Parameter.loadY.ConvertMetrics().Trim() + " " + CRPPUnits.strUnitLength(metricValue);
            // loadBottom receives the same trimmed, converted text shown in the Load Y label.
            loadBottom.SetValue(Parameter.loadY.ConvertMetrics().Trim());
        }
        #endregion

        #endregion

        #region URI
        public override string GetURI()
        {
            return URILibrary.JobsiteInfo();
        }
        #endregion

        #region COMMAND_NAME
        public override string GetCommandName()
        {
            return "JobsiteInfoCommand";
        }
        #endregion

        #region PARAMETER
        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the held parameter, so received fields not edited here, such as
            // loadweight and loadY, keep their last values.
            Parameter.salesPerson = SalesPerson.GetValue();
            Parameter.phone = Phone.GetValue();
            Parameter.fax = Fax.GetValue();
            Parameter.email = Email.GetValue();
            // The cast to int drops any fraction, so 12.9 becomes 12.
            Parameter.jobNumber = (int)JobNumber.GetValue();
            Parameter.po = PO.GetValue();
            Parameter.mobilizationCost = MobilizationCost.GetValue();
            Parameter.hourlyRate = HourlyRate.GetValue();
            Parameter.other = Other.GetValue();

            return Parameter;
        }
        #endregion


        #region BUTTON_CALLS
        /// <summary>
        /// Load last saved details
        /// </summary>
        private void LoadLastData()
        {
            // Keys that were never saved return "", which empties the field.
            SalesPerson.SetValue(PlayerPrefs.GetString("SalesPerson", ""));
            Phone.SetValue(PlayerPrefs.GetString("Phone", ""));
            Fax.SetValue(PlayerPrefs.GetString("Fax", ""));
            Email.SetValue(PlayerPrefs.GetString("Email", ""));
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Save entered contact details
        /// </summary>
        private void SaveData()
        {
            // Only non-empty values overwrite stored ones, so a field cleared before disabling
            // keeps its earlier saved value.
            if(!string.IsNullOrEmpty(SalesPerson.GetValue()))
            {
                PlayerPrefs.SetString("SalesPerson", SalesPerson.GetValue());
            }
            if (!string.IsNullOrEmpty(Phone.GetValue()))
            {
                PlayerPrefs.SetString("Phone", Phone.GetValue());
            }
            if (!string.IsNullOrEmpty(Fax.GetValue()))
            {
                PlayerPrefs.SetString("Fax", Fax.GetValue());
            }
            if (!string.IsNullOrEmpty(Email.GetValue()))
            {
                PlayerPrefs.SetString("Email", Email.GetValue());
            }
        }

        /// <summary>
        /// Clear all details
        /// </summary>
        private void ClearData()
        {
            // PlayerPrefs are left untouched, so the load button can still restore the contact
            // details.
            SalesPerson.SetValue("");
            Phone.SetValue("");
            Fax.SetValue("");
            Email.SetValue("");
            JobNumber.SetValue(0);
            PO.SetValue("");
            MobilizationCost.SetValue(0);
            HourlyRate.SetValue(0);
            Other.SetValue("");
            SendUpdatesAtEndOfFrame();
        }
        #endregion

    }
}
