/*
 * Shows a crane load chart and its capacity deductions from a LoadChartParameter received from the
 * server. OnEnable subscribes to server and settings events, wires the six deduction editors to
 * schedule an end-of-frame send, and requests the chart. UpdateMenu fills the read-only labels,
 * the editors and two ListViews, one for the header row and one for the chart rows.
 * GetUpdatedParameter writes only the deduction values and labels back. The buttons switch to
 * crane configuration, open a print page, or close the full-screen menu and destroy the panel.
 */
using Battlehub.RTEditor;
using Nova;
using static Nova.Data;
using NovaSamples.UIControls;
using UnityEngine;
using ListOfStringModel = BackendUIModel.ListOfStringModel;

namespace NovaEditors
{
    using System;

    public class _LoadChartPanelManager : NetworkedPanelManager
    {
        private TextField[] textFields;

        private LoadChartParameter panelParameter;

        private LoadChartParameter PanelParameter
        {
            get => panelParameter ?? (panelParameter = new LoadChartParameter());
            set => panelParameter = value;
        }
        //Labels
        [Header("Labels")]
        [SerializeField] private TextBlock crane;
        [SerializeField] private TextBlock boom;
        [SerializeField] private TextBlock jib;
        [SerializeField] private TextBlock craneBase;
        [SerializeField] private TextBlock counterWeight;
        [SerializeField] private TextBlock range;
        [SerializeField] private TextBlock capacity;
        [SerializeField] private TextBlock chartID;
        [SerializeField] private TextBlock secondaryChartCapacities;
        
        //Module Editors
        [Header("Information 2")]
        [SerializeField] private NumberEditor CapacityDeduction;
        [SerializeField] private NumberEditor StowedJibDeduction;
        [SerializeField] private NumberEditor CapacityDeduction1;
        [SerializeField] private StringEditor Deduction1Label;
        [SerializeField] private NumberEditor CapacityDeduction2;
        [SerializeField] private StringEditor Deduction2Label;
        
        [Header("Load Chart")]
        [SerializeField] private ListView tableHeader;
        [SerializeField] private ListView LoadChart;
        [SerializeField] private Scroller loadchartScroller;
        
        //Module Buttons
        [Header("Menu Buttons")]
        [SerializeField] private Button SelectADifferentLoadChart;
        [SerializeField] private Button PrintTheLoadChart;
        [SerializeField] private Button CloseButton;

        private void Awake()
        {
            // Binders are added in Awake, which runs before OnEnable, so they exist before any
            // data source is set.
            tableHeader.AddDataBinder<ListOfStringModel, TableRowVisuals>(
                PopulateChartHeader);
            LoadChart.AddDataBinder<ListOfStringModel, TableRowVisuals>(
                PopulateLoadChart);
        }

        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            // Attached before the request below is sent, so a settings change raised in response
            // reaches UpdateMenu.
            LoadChartCommand.OnSettingChanged += UpdateMenu;
            
            SetupInputFieldListeners();
            RequestServerUpdate();

            // Keeps the header width in step with the chart scroller's scrollbar.
            loadchartScroller.ScrollbarHidden += ResizeChartHeader;

            SelectADifferentLoadChart.Clicked += SelectADifferentLoadChartListener;
            PrintTheLoadChart.Clicked += PrintTheLoadChartListener;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            CloseButton.Clicked += CloseMenu;
        }

        private void OnDisable()
        {
            LoadChartCommand.OnSettingChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            loadchartScroller.ScrollbarHidden -= ResizeChartHeader;
            
            // RemoveAllClickListeners clears every handler on these buttons, not only the ones
            // added in OnEnable.
            SelectADifferentLoadChart.RemoveAllClickListeners();
            PrintTheLoadChart.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
            CloseButton.RemoveAllClickListeners();
        }

        public override void SetupInputFieldListeners()
        {
            CapacityDeduction.ValueChanged += SendUpdatesAtEndOfFrame;
            StowedJibDeduction.ValueChanged += SendUpdatesAtEndOfFrame;
            CapacityDeduction1.ValueChanged += SendUpdatesAtEndOfFrame;
            Deduction1Label.ValueChanged += SendUpdatesAtEndOfFrame;
            CapacityDeduction2.ValueChanged += SendUpdatesAtEndOfFrame;
            Deduction2Label.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            CapacityDeduction.ValueChanged -= SendUpdatesAtEndOfFrame;
            StowedJibDeduction.ValueChanged -= SendUpdatesAtEndOfFrame;
            CapacityDeduction1.ValueChanged -= SendUpdatesAtEndOfFrame;
            Deduction1Label.ValueChanged -= SendUpdatesAtEndOfFrame;
            CapacityDeduction2.ValueChanged -= SendUpdatesAtEndOfFrame;
            Deduction2Label.ValueChanged -= SendUpdatesAtEndOfFrame;
        }
        
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (LoadChartParameter)_abstractParameter;

            // Each label is a bold rich-text caption followed by the value as received.
            crane.Text = "<b>Crane:</b> " + PanelParameter.crane;
            boom.Text = "<b>Boom:</b> " + PanelParameter.boom;
            jib.Text = "<b>Jib:</b> " + PanelParameter.jib;
            craneBase.Text = "<b>Base:</b> " + PanelParameter.craneBase;
            counterWeight.Text = "<b>Counterweight:</b> " + PanelParameter.counterWeight;
            range.Text = "<b>Range:</b> " + PanelParameter.restriction;
            capacity.Text = "<b>Capacity:</b> " + PanelParameter.capacity;
            chartID.Text = "<b>Chart ID:</b> " + PanelParameter.chartID;
			
            secondaryChartCapacities.Text = "<b>Secondary Capacities:</b> " + PanelParameter.secondaryChart.text;
            // The secondary line's text is always set, but the line is shown only when the
            // parameter marks it visible.
            secondaryChartCapacities.gameObject.SetActive(PanelParameter.secondaryChart.visible);

            CapacityDeduction.SetValue(PanelParameter.capacityDeduction, false);
            StowedJibDeduction.SetValue(PanelParameter.stowedJibDeduction, false);
            CapacityDeduction1.SetValue(PanelParameter.deduction1.value, false);
            Deduction1Label.SetValue(PanelParameter.deduction1.name, false);
            CapacityDeduction2.SetValue(PanelParameter.deduction2.value, false);
            Deduction2Label.SetValue(PanelParameter.deduction2.name, false);
            
            // Row 0 of data is the column header and the rest are chart rows. Empty data leaves
            // both lists empty.
            tableHeader.SetDataSource(PanelParameter.data.GetRange(0, Math.Min(1, PanelParameter.data.Count)));
            // With five rows, the header gets GetRange(0, 1) and this list gets GetRange(1, 4);
            // with one row, this list gets GetRange(1, 0).
            LoadChart.SetDataSource(PanelParameter.data.GetRange(Math.Min(1, PanelParameter.data.Count), Math.Max(0, PanelParameter.data.Count - 1)));


            HideFieldVisuals();
        }

        private void PopulateLoadChart(OnBind<ListOfStringModel> evt, TableRowVisuals target, int index)
        {
            // Bound items can be reused for other rows, so old cells are cleared before this row's
            // strings are added.
            target.ClearEntries();
            foreach(var c in evt.UserData.stringList)
            {    
                // Each chart cell is given its row index, while the header binder passes true
                // instead.
                target.AddEntry(c, index);
            }
        }

        private void PopulateChartHeader(OnBind<ListOfStringModel> evt, TableRowVisuals target, int index)
        {
            target.ClearEntries();
            foreach(var c in evt.UserData.stringList)
            {    
                target.AddEntry(c, true);
            }
        }

        private void ResizeChartHeader(bool scrollbarIsHidden)
        {
            // The header is 1400 units wide when the scrollbar is hidden and 15 fewer when it
            // shows.
            tableHeader.GetComponent<UIBlock>().Size.X.Value = scrollbarIsHidden ? 1400 : 1385;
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
            // Only the six editable fields are copied back; the chart data and label values go out
            // as last received.
            PanelParameter.capacityDeduction = CapacityDeduction.GetValue();
            PanelParameter.stowedJibDeduction = StowedJibDeduction.GetValue();
            PanelParameter.deduction1.value = CapacityDeduction1.GetValue();
            PanelParameter.deduction1.name = Deduction1Label.GetValue();
            PanelParameter.deduction2.value = CapacityDeduction2.GetValue();
            PanelParameter.deduction2.name = Deduction2Label.GetValue();
            return PanelParameter;
        }

        private void HideFieldVisuals()
        {
            foreach(var f in textFields)
            {
                f.HideAllVisuals();
            }
        }

        #region Button Listeners

        public void SelectADifferentLoadChartListener()
        {
            GlobalSettings.MenuData.CraneConfiguration.LoadMenu();
        }

        public void PrintTheLoadChartListener()
        {
            Application.OpenURL(URILibrary.OpenLoadChartPrintPage());
        }

        private void CloseMenu()
        {
            // The full-screen menu is closed first, then this object is destroyed, which runs
            // OnDisable and removes the subscriptions.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialogNova.CloseFullScreenMenu();
            Destroy(gameObject);
        }

        #endregion
    }
}
