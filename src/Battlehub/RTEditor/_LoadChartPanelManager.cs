/*
 * Displays a crane load chart fetched from the server and lets the user edit capacity deductions
 * that are posted back. Init binds four numeric and two text editors to the deduction properties,
 * hooks end-edit listeners, clears the panel and requests data. Incoming data arrives through
 * UpdateMenu, which fills the labels, copies deduction values into the properties and rebuilds the
 * chart table. GetUpdatedParameter writes the properties back into that same parameter object for
 * sending, and each numeric edit schedules a single end-of-frame post through the base class.
 */
using TalraRix.Scripts;
using System.Collections.Generic;
using TMPro;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.Networking;

namespace Battlehub.RTEditor
{
    public class _LoadChartPanelManager :
        NetworkedPanelManager
    {
        #region Inspector
        [Header("Other Bits")]
        [SerializeField] private LoadChartRow  loadChartHeader;
        [SerializeField] private Transform     loadChartContents;
        /// <summary>
        /// Row instances made by LoadCraneConfigItem, kept so the next rebuild can destroy them.
        /// </summary>
        List<GameObject>                       loadChartRowsObjects = new List<GameObject>();
        private LoadChartParameter     panelParameter;
        /// <summary>
        /// Created on first read, so GetUpdatedParameter has an object to write into even before
        /// any server data has arrived.
        /// </summary>
        private LoadChartParameter     PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new LoadChartParameter();
                }
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        [Header("Labels")]
        [SerializeField] private   TextMeshProUGUI         crane;
        [SerializeField] private   TextMeshProUGUI         boom;
        [SerializeField] private   TextMeshProUGUI         jib;
        [SerializeField] private   TextMeshProUGUI         craneBase;
        [SerializeField] private   TextMeshProUGUI         counterWeight;
        [SerializeField] private   TextMeshProUGUI         range;
        [SerializeField] private   TextMeshProUGUI         capacity;
        [SerializeField] private   TextMeshProUGUI         chartID;
        [SerializeField] private   TextMeshProUGUI         secondaryChartCapacities;


        [Header("Editors")]
        [SerializeField] private   NoUnitsFloatEditor      m_CapacityDeduction;
        /// <summary>
        /// Backing values like this one are filled from the server by UpdateMenu and read back by
        /// GetUpdatedParameter; the bound editors read and write them through the public
        /// properties.
        /// </summary>
        private float   capacityDeduction;
        public float CapacityDeduction
        {
            get { return capacityDeduction; }
            set { capacityDeduction = value; }
        }

        [SerializeField] private   LbsTonsFloatEditor      m_StowedJibDeduction;
        private float   stowedJibDeduction;
        public float StowedJibDeduction
        {
            get { return stowedJibDeduction; }
            set { stowedJibDeduction = value; }
        }

        [SerializeField] private   LbsTonsFloatEditor      m_CapacityDeduction1;
        private float   capacityDeduction1;
        public float CapacityDeduction1
        {

            get { return capacityDeduction1; }
            set { capacityDeduction1 = value; }
        }

        [SerializeField] private   StringEditor            m_Deduction1Label;
        private string  deduction1Label;
        public string Deduction1Label
        {
            get { return deduction1Label; }
            set  { deduction1Label = value ; }
        }

        [SerializeField] private   StringEditor            m_Deduction2Label;
        private string  deduction2Label;
        public string Deduction2Label
        {
            get { return deduction2Label; }
            set  { deduction2Label = value ; }
        }

        [SerializeField] private   LbsTonsFloatEditor      m_CapacityDeduction2;
        private float   capacityDeduction2;
        public float CapacityDeduction2
        {
            get { return capacityDeduction2; }
            set { capacityDeduction2 = value; }
        }

        
        #endregion

        #region PANEL FUNCTIONS

        public override void InitInspectors()
        {
            base.InitInspectors();
            
            // Each editor is looked up by its property's name, replacing the serialized reference;
            // an editor of another type becomes null through the as cast.
            m_CapacityDeduction = FindPropertyEditor(nameof(CapacityDeduction)) as NoUnitsFloatEditor;
            m_StowedJibDeduction = FindPropertyEditor(nameof(StowedJibDeduction)) as LbsTonsFloatEditor;
            m_CapacityDeduction1 = FindPropertyEditor(nameof(CapacityDeduction1)) as LbsTonsFloatEditor;
            m_Deduction1Label = FindPropertyEditor(nameof(Deduction1Label)) as StringEditor;
            m_CapacityDeduction2 = FindPropertyEditor(nameof(CapacityDeduction2)) as LbsTonsFloatEditor;
            m_Deduction2Label = FindPropertyEditor(nameof(Deduction2Label)) as StringEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();

            // Binds each editor to its property through a PropertyInfo taken from the lambda. All
            // six calls pass the same localization key and differ only in the trailing text.
            m_CapacityDeduction.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.CapacityDeduction), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager","Capacity Deduction: ");
            m_StowedJibDeduction.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.StowedJibDeduction), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager", "Stowed Jib Deduction: ");

            m_CapacityDeduction1.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.CapacityDeduction1), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager", "Capacity Deduction1: ");
            m_Deduction1Label.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.Deduction1Label), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager", "Right: ");

            m_CapacityDeduction2.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.CapacityDeduction2), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager", "Capacity Deduction2: ");
            m_Deduction2Label.CreateProperty(this, Strong.PropertyInfo((_LoadChartPanelManager x) => x.Deduction2Label), m_localization, "ID_RTEditor__LoadChartPanelManager__LoadChartPanelManager", "Right: ");
        }
        public override void Init()
        {
            base.Init();
            // The order matters: editors are bound, listeners hooked and the panel cleared before
            // server data is requested, and RequestServerUpdate also re-enables input.
            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();
            RequestServerUpdate();
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// This and the three overrides below only forward to the base class.
        /// </summary>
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
            // The direct cast throws InvalidCastException if a parameter of another type is
            // passed.
            PanelParameter = (LoadChartParameter)_abstractParameter;

            crane.text = "Crane: " + PanelParameter.crane;
            boom.text = "Boom: " + PanelParameter.boom;
            jib.text = "Jib: " + PanelParameter.jib;
            craneBase.text = "Base: " + PanelParameter.craneBase;
            counterWeight.text = "Counterweight: " + PanelParameter.counterWeight;
            range.text = "Range: " + PanelParameter.restriction;
            capacity.text = "Capacity: " + PanelParameter.capacity;
            chartID.text = "Chart ID: " + PanelParameter.chartID;
            // The secondary text is set even when hidden; its parent object's visibility follows
            // secondaryChart.visible.
            secondaryChartCapacities.text = "Secondary<br>Capacities: " + PanelParameter.secondaryChart.text;
            secondaryChartCapacities.transform.parent.gameObject.SetActive(PanelParameter.secondaryChart.visible);


            // Server values overwrite the editable properties, so edits not yet posted are
            // replaced by the incoming data.
            CapacityDeduction = PanelParameter.capacityDeduction;
            StowedJibDeduction = PanelParameter.stowedJibDeduction;
            CapacityDeduction1 = PanelParameter.deduction1.value;
            Deduction1Label = PanelParameter.deduction1.name;
            CapacityDeduction2 = PanelParameter.deduction2.value;
            Deduction2Label = PanelParameter.deduction2.name;

            LoadCraneConfigItem(PanelParameter);
        }

        public override string GetURI()
        {
            return URILibrary.LoadChart();
        }

        public override string GetCommandName()
        {
            return "LoadChartCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the parameter kept from the last UpdateMenu, so fields this panel never
            // edits, such as crane, boom and the chart data, go back to the server unchanged.
            PanelParameter.capacityDeduction = CapacityDeduction;
            PanelParameter.stowedJibDeduction = StowedJibDeduction;
            PanelParameter.deduction1.value = CapacityDeduction1;
            PanelParameter.deduction1.name = Deduction1Label;
            PanelParameter.deduction2.value = CapacityDeduction2;
            PanelParameter.deduction2.name = Deduction2Label;

            return PanelParameter;
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // Only the four numeric editors trigger a post. The two label editors have no
            // listener, so their text goes out with the next numeric edit or any other send.
            m_CapacityDeduction.transform.OnEndEditListenerToIF(OnCapacityDeductionChanged);
            m_StowedJibDeduction.transform.OnEndEditListenerToIF(OnStowedJibDeductionChanged);
            m_CapacityDeduction1.transform.OnEndEditListenerToIF(OnCapacityDeduction1Changed);
            m_CapacityDeduction2.transform.OnEndEditListenerToIF(OnCapacityDeduction2Changed);
        }

        private void OnCapacityDeductionChanged()
        {
            // Each handler only schedules the batched post, so editing several deductions in one
            // frame sends once.
            SendUpdatesAtEndOfFrame();
        }

        private void OnStowedJibDeductionChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void OnCapacityDeduction1Changed()
        {

            SendUpdatesAtEndOfFrame();
        }

        private void OnCapacityDeduction2Changed()
        {

            SendUpdatesAtEndOfFrame();
        }

        private void LoadCraneConfigItem(LoadChartParameter parameter)
        {
            // Old rows are destroyed and header entries cleared first, so a repeated UpdateMenu
            // rebuilds the table instead of appending to it.
            Utilities.DestroyObjectsInList(loadChartRowsObjects);
            loadChartHeader.ClearEntries();

            // data[0] is the header row, so data must hold at least one entry; an empty list
            // throws here.
            foreach (string value in parameter.data[0].stringList)
            {
                loadChartHeader.AddEntry(value, 0, false);
            }

            // Rows start at index 1: with data of 4 entries, the table gets the header plus 3
            // rows, and SetRowColor receives 1, 2 and 3.
            for (int i = 1; i < parameter.data.Count; i++)
            {
                // The row prefab is loaded from Resources on each pass of the loop.
                GameObject obj = Instantiate(Resources.Load("3DLP/LiftPlan/LoadChartRow") as GameObject, loadChartContents);
                LoadChartRow lcr = obj.GetComponent<LoadChartRow>();
                lcr.SetRowColor(i);

                foreach (string value in parameter.data[i].stringList)
                {
                    lcr.AddEntry(value, i, false);
                }
                loadChartRowsObjects.Add(obj);
            }
            // Colours are applied after all rows exist, so the new instances are styled too.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors();
        }

        public void GoToCraneConfig()
        {
            // Loads previousPanel with true and without posting the current edits, unlike
            // SendThenMoveToPrev.
            GlobalSettings.MenusLibrary.LoadMenu(previousPanel, true);
        }

        public void OpenLoadChart()
        {
            // Opens the print page URL through Application.OpenURL, outside the editor UI.
            Application.OpenURL(URILibrary.OpenLoadChartPrintPage());
        }
        #endregion
    }
}
