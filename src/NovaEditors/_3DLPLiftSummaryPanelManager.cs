/*
 * Shows a read-only summary of a lift sent by the server: boom configuration text, VPC radius with
 * a lock message, a load chart, a rigging table and sling tension text. UpdateMenu stores the
 * parameter, sets each section's visibility, binds list data and hides text-field visuals. The
 * rigging data arrives as an HTML table fragment that ParseTable splits into rows of cell strings.
 * The binders registered in Awake turn each row into TableRowVisuals entries. GetUpdatedParameter
 * returns the last received parameter unchanged.
 */
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace NovaEditors
{

    /// <summary>
    /// For the LiftSummary Menu, this script extends the NetworkedPanelManager, which connects to the webserver
    /// </summary>
    public class _3DLPLiftSummaryPanelManager : NetworkedPanelManager
    {
        private TextField[] textFields;
        private LiftSummaryParameter panelParameter;
        /// <summary>
        /// Lazily creates an empty LiftSummaryParameter when nothing has been received yet.
        /// </summary>
        private LiftSummaryParameter PanelParameter
        {
            get => panelParameter ?? (panelParameter = new LiftSummaryParameter());
            set => panelParameter = value;
        }
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform boomConfigSection;
        [SerializeField] private TextBlock boomConfigText;
        [SerializeField] private Transform VPCSection;
        [SerializeField] private Transform VPCLockedMessage;
        [SerializeField] private Transform LoadChartSection;
        [SerializeField] private ListView LoadChart;
        [SerializeField] private Transform RiggingListSection;
        [SerializeField] private ListView RiggingList;
        [SerializeField] private Transform SlingsSection;
        [SerializeField] private TextBlock slingTensionText;

        //VPC Radius
        [Header("VPC")]
        [SerializeField] private NumberEditor VPCRadius;
        private void Awake()
        {
            // Binders are registered once here, before UpdateMenu first calls SetDataSource.
            LoadChart.AddDataBinder<BackendUIModel.ListOfStringModel, TableRowVisuals>(PopulateLoadChart);
            RiggingList.AddDataBinder<List<string>, TableRowVisuals>(PopulateRiggingChart);
        }
        

        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            LiftSummaryCommand.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        private void OnDisable()
        {
            LiftSummaryCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Add all the editors in this script to a listener that will call SendUpdatesAtEndOfFrame() when their value changes
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            VPCRadius.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // Remove these listeners on disable
        public void RemoveInputFieldListeners()
        {
            VPCRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Called when the WebServer has data for this menu. We'll update the displayed values.
        /// </summary>
        /// <param name="_abstractParameter">LiftSummaryParameter</param>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            {
                PanelParameter = (LiftSummaryParameter)_abstractParameter;

                // Reads the field directly; it was just assigned through the property.
                boomConfigSection.gameObject.SetActive(panelParameter.boomConfig.visible);
                boomConfigText.Text = "Boom Configuration " + PanelParameter.boomConfig.text;

                VPCRadius.SetValue(PanelParameter.vpcRadius.value, false);
                // The radius is display-only, so interaction is turned off on every update.
                VPCRadius.Interactable = false;
                VPCLockedMessage.gameObject.SetActive(PanelParameter.vpcIsLocked);
                VPCSection.gameObject.SetActive(PanelParameter.vpcRadius.visible);

                // Refresh runs before the new data source is set.
                LoadChart.Refresh();
                LoadChart.SetDataSource(PanelParameter.data);

                var rigging = ParseTable(PanelParameter.riggingData);
                RiggingList.Refresh();
                RiggingList.SetDataSource(rigging);

                slingTensionText.Text = FormatSlingText(PanelParameter.slingData);

                // Runs after every update, on the fields gathered in OnEnable.
                HideFieldVisuals();
            }

        }

        /// <summary>
        /// Removes paragraph openings and turns closings into line breaks:
        /// "&lt;p&gt;A&lt;/p&gt;&lt;p&gt;B&lt;/p&gt;" becomes "A&lt;br&gt;B&lt;br&gt;".
        /// </summary>
        private string FormatSlingText(string slingData)
        {
            slingData = slingData.Replace("<p>", "");
            slingData = slingData.Replace("</p>", "<br>");
            return slingData;
        }

        private void PopulateRiggingChart(Nova.Data.OnBind<List<string>> evt, TableRowVisuals target, int index)
        {
            // Entries are cleared first because ListView reuses row visuals, and a reused row
            // would otherwise keep entries from an earlier bind.
            target.ClearEntries();
            foreach (var content in evt.UserData)
            {
                target.AddEntry(content, index);
            }
        }

        private void PopulateLoadChart(Nova.Data.OnBind<BackendUIModel.ListOfStringModel> evt, TableRowVisuals target, int index)
        {
            target.ClearEntries();
            foreach (var content in evt.UserData.stringList)
            {
                target.AddEntry(content, index);
            }
        }

        /// <summary>
        /// Splits on "&lt;/td&gt;", trims each piece, starts a new row whenever a piece holds
        /// "&lt;/tr&gt;", and keeps the text after the last '&gt;' as the cell. Example:
        /// "&lt;tr&gt;&lt;td&gt;A&lt;/td&gt;&lt;td&gt;B&lt;/td&gt;&lt;/tr&gt;&lt;tr&gt;&lt;td&gt;C&lt;/td&gt;&lt;/tr&gt;"
        /// yields [[A, B], [C], []]. The first row always exists, so empty input gives one empty
        /// row.
        /// </summary>
        private List<List<string>> ParseTable(string tableData, string rowEnding = "</tr>", string cellStart = "<td", string cellEnding = "</td>")
        {
            var parsedTable = new List<List<string>>();
            var tableLines = new string[0];
            tableLines = tableData.Split(new[] { cellEnding }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tableLines.Length; i++)
            {
                tableLines[i] = tableLines[i].Trim();
            }

            var cells = new List<string>();
            parsedTable.Add(cells);

            foreach (var row in tableLines)
            {
                if (row.Contains(rowEnding))
                {
                    cells = new List<string>();
                    parsedTable.Add(cells);
                }

                if (row.Contains(cellStart))
                {
                    var cellTargetEnd = row.LastIndexOf('>');
                    cells.Add(row.Substring(cellTargetEnd + 1));
                }

            }
            return parsedTable;
        }

        public override string GetURI()
        {
            return URILibrary.LiftSummary();
        }

        public override string GetCommandName()
        {
            return nameof(LiftSummaryCommand);
        }

        /// <summary>
        /// Nothing is copied back from the screen; the last received parameter, or a fresh one, is
        /// returned as is.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return PanelParameter;
        }

        private void HideFieldVisuals()
        {
            foreach (TextField textField in textFields)
            {
                textField.HideAllVisuals();
            }
        }

    }
}
