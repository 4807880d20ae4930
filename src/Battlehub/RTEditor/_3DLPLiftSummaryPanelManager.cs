using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Battlehub.RTEditor
{
    public class _3DLPLiftSummaryPanelManager : NetworkedPanelManager
    {
        [Header("bits")]
        [SerializeField] private GameObject boomConfigurationSection;
        [SerializeField] private TextMeshProUGUI boomConfigurationText;
        [SerializeField] private GameObject chartRowPrefab;
        [SerializeField] private GameObject loadChartContainer;
        [SerializeField] private GameObject riggingChartContainer;
        [SerializeField] private TextMeshProUGUI slingTensionText;
        [SerializeField] private GameObject vpcSection;
        [SerializeField] private GameObject vpcLockedMessage;
        [SerializeField] private LoadChartRow loadChartHeader;
        [SerializeField] private LoadChartRow riggingChartHeader;



        //UI components
        [SerializeField] private FeetMetersFloatEditor m_VPCRadius;

        //UI Variables
        private float vpcRadius;
        private LiftSummaryParameter panelParameter;
        private LiftSummaryParameter PanelParameter
        {
            get
            {
                // The parameter is created lazily, so GetUpdatedParameter never returns null
                // before the first server update arrives.
                if (panelParameter == null)
                {
                    panelParameter = new LiftSummaryParameter();
                }

                return panelParameter;
            }
            set { panelParameter = value; }
        }
        public float VpcRadius
        {
            get
            {
                return vpcRadius;
            }
            set
            {
                vpcRadius = value;
            }
        }

        //Render objects
        private List<GameObject> loadChartRowObjects = new List<GameObject>();
        private List<GameObject> riggingChartRowObjects = new List<GameObject>();


        public override void CreateProperties()
        {
            base.CreateProperties();
            // The radius editor is bound to VpcRadius, which is why UpdateMenu writes the property
            // rather than the editor.
            BHPropertyUtil.CreateProperty(m_VPCRadius, this, Strong.PropertyInfo((_3DLPLiftSummaryPanelManager x) => x.VpcRadius), m_localization, BTextConstantStrings.LoadChartPanelRadius);
        }


        //---------------------Updating Panel and Initialization--------------------------------

        public override void Init()
        {
            base.Init();
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("LiftSummary");
            CreateProperties();
            SetupInputFieldListeners();
            // The panel is cleared before the request, so old values are not shown while the
            // server reply is pending.
            ClearPanel();
            RequestServerUpdate();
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

        //Update the values contained by the active editors to match the current state of the selected scene object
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
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws if a different parameter type is passed. Every later read goes
            // through this value, so all sections reflect the same server update.
            PanelParameter = (LiftSummaryParameter)_abstractParameter;

            boomConfigurationSection.gameObject.SetActive(panelParameter.boomConfig.visible);
            boomConfigurationText.text = "Boom Configuration " + PanelParameter.boomConfig.text;

            VpcRadius = PanelParameter.vpcRadius.value;
            // The radius is display only. It is set from the server every update and the editor is
            // never made editable here.
            m_VPCRadius.Interactable = false;
            vpcLockedMessage.SetActive(PanelParameter.vpcIsLocked);
            vpcSection.SetActive(PanelParameter.vpcRadius.visible);

            PopulateLoadChart(PanelParameter.data);
            PopulateRiggingChart(PanelParameter.riggingData);
            slingTensionText.text = FormatSlingText(PanelParameter.slingData);
        }

        private void PopulateLoadChart(List<BackendUIModel.ListOfStringModel> data)
        {
            Utilities.DestroyObjectsInList(loadChartRowObjects);
            loadChartHeader.ClearEntries();

            //Add the text entries
            foreach (var item in data[0].stringList) //the first string in the list contains character seperated values representing each column
            {
                loadChartHeader.AddEntry(item, 0, true);
            }

            if (data.Count == 1) //We only have the column headers so we cant checkerboard by rows
            {
                // ApplyColors runs on both the early-return path and the full path, so the header
                // is coloured even when there are no data rows.
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors(); //call this if you arent already calling it for checkerboarding, not sure why this works but it does.
                return;
            }

            //Add additional rows
            for (int i = 1; i < data.Count; i++) //Start at index 1 because index 0 contains cells for the columns
            {
                GameObject newRow = Instantiate(chartRowPrefab, loadChartContainer.transform);
                var rowScript = newRow.GetComponent<LoadChartRow>(); //Each row stores its object
                // The row index drives the alternating colour. Row 0 is the header, so data rows
                // start at 1.
                rowScript.SetRowColor(i);
                foreach (var item in data[i].stringList) //populate the row cell by cell
                {
                    rowScript.AddEntry(item, i, false);
                }
                loadChartRowObjects.Add(newRow);
            }
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors();
        }

        private void PopulateRiggingChart(string data)
        {
            // Parsing runs before the old rows are destroyed, so if the string is null the
            // previous chart stays on screen.
            List<List<string>> tableVals = ParseTable(data, "</tr>", "<td", "</td>");
            Utilities.DestroyObjectsInList(riggingChartRowObjects);
            riggingChartHeader.ClearEntries();

            //Add the text entries
            foreach (var item in tableVals[0]) //the first string in the list contains character seperated values representing each column
            {
                riggingChartHeader.AddEntry(item, 0, true);
            }

            if (tableVals.Count == 1) //We only have the column headers so we cant checkerboard by rows
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors();
                return;
            }

            //Add additional rows
            for (int i = 1; i < tableVals.Count; i++) //Start at index 1 because index 0 contains cells for the columns
            {
                // Parsing can leave a trailing empty row after the final row ending, so the chart
                // stops at the first empty row or first row whose first cell is empty. Any rows
                // after that one are not shown.
                if (tableVals[i] == null || tableVals[i].Count == 0 || string.IsNullOrEmpty(tableVals[i][0])) break;
                GameObject newRow = Instantiate(chartRowPrefab, riggingChartContainer.transform);
                var rowScript = newRow.GetComponent<LoadChartRow>(); //Each row stores its object
                rowScript.SetRowColor(i);
                foreach (var item in tableVals[i]) //populate the row cell by cell
                {
                    rowScript.AddEntry(item, i, false);
                }
                riggingChartRowObjects.Add(newRow);
            }
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors();
        }

        private List<List<string>> ParseTable(string tableData, string rowEnding = "</tr>", string cellStart = "<td", string cellEnding = "</td>")
        {
            List<List<string>> result = new List<List<string>>();
            string[] tokens = new string[0];

            //create a list of strings that are all content before the cell terminator tag
            tokens = tableData.Split(new string[] { cellEnding }, System.StringSplitOptions.RemoveEmptyEntries);

            //clean up the list
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i] = tokens[i].Trim();
            }

            //Object we will be adding stuff to
            List<string> row;
            //Add a new list and store reference to it on a list that corresponds to the column headers, we dont know if the first <tr is before <th
            row = new List<string>();
            result.Add(row);

            foreach (string token in tokens)
            {
                // A token that ends a row also carries the next cell, because tokens are split
                // only on the cell terminator. The new row is therefore opened before that cell is
                // added, so the cell lands in the row it belongs to.
                if (token.Contains(rowEnding))
                {
                    //Add a new list for each row if one is already defined the code ignores it by adding and overwriting the reference then creating a blank list
                    row = new List<string>();
                    result.Add(row);
                }
                if (token.Contains(cellStart))
                {
                    //Add the data into the current row
                    //Finds the index where the ">" is by counting backwards then take the string from the position after the ">" to the end of the string
                    int endOfCellIndex = token.LastIndexOf('>');
                    // Takes the text after the last '>' in the token, so attributes on the opening
                    // cell tag are dropped. For "<tr><td class=\"x\">5 t" this yields "5 t". A
                    // token holding no '>' gives index -1 and the whole token is kept.
                    row.Add(token.Substring(endOfCellIndex + 1));
                }
            }
            return result;
        }

        private string FormatSlingText(string slingData)
        {
            // Paragraph tags become line breaks for the TextMeshPro text, so "<p>A</p><p>B</p>"
            // becomes "A<br>B<br>", which leaves a trailing break.
            slingData = slingData.Replace("<p>", "");
            slingData = slingData.Replace("</p>", "<br>");
            return slingData;
        }

        public override string GetURI()
        {
            return URILibrary.LiftSummary();
        }

        public override string GetCommandName()
        {
            return "LiftSummaryCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return PanelParameter;
        }
    }
}
