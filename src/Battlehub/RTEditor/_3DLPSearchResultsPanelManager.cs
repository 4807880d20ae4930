using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using AlmostEngine.Screenshot;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Lists matching crane configurations one page at a time and sends the chosen crane's index
    /// back before switching to the lift simulation panel.
    /// </summary>
    public class _3DLPSearchResultsPanelManager : NetworkedPanelManager
    {
        [Header("Header Bar")]
        [SerializeField]
        GameObject checkAvailHeader;
        [SerializeField]
        GameObject rangeHeader;
        [SerializeField]
        GameObject liftRadiusHeader;
        [SerializeField]
        GameObject tipHeightHeader;
        [SerializeField]
        GameObject boomAngleHeader;

        [Header("Other bits")]
        [SerializeField]
        TextMeshProUGUI m_ChartsFoundText;

        [SerializeField]
        TextMeshProUGUI m_Top25SavedIsVisible;
        SearchResultParameter panelParameter;

        [SerializeField]
        BoolEditor m_ShowDetails;
        bool showDetails; // Indicates if the details are shown or not
        public bool ShowDetails
        {
            get { return showDetails; }
            set { showDetails = value; }
        }

        [SerializeField]
        IntEditor m_PageNumber;
        int pageNumber;
        public int PageNumber
        {
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        //UI/------------>Search Results Display
        // These two give us access to the Script and the properties of the Button on the Canvas within the scene.
        [Header("Search Results Display")]
        [SerializeField]
        Button prevResultsButton;
        [SerializeField]
        Button nextResultsButton;

        /// <summary>
        /// Page size for the Next, Previous and page-number controls. The inspector keeps it at 10
        /// or more.
        /// </summary>
        [SerializeField]
        [Min(10)]
        int numResultsToShow = 20;

        // This stores an index of the currentResultIndex to know where we are in the list.
        int currentResultIndex = 0;

        // ------------------------------------------------------------------------------
        // Code to handle the Action Bar in the Dialog Window

        public Transform searchResultProperties;
        List<GameObject> searchResultItems = new List<GameObject>();

        public override void CreateProperties()
        {
            base.CreateProperties();

            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("SearchResults");

            CreateProperty(m_ShowDetails, this, x => x.ShowDetails, "ID_RTEditor_3DLPSearchResultsPanelManager_ShowDetails", "Show Details:");
            CreateProperty(m_PageNumber, this, x => x.PageNumber, "ID_RTEditor_3DLPSearchResultsPanelManager_PageNumber", "Page #");
        }

        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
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

        // Updates the panel for editing. This takes the object data from the server and then send that to the panel.
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        // Updates the menu for editing. This takes the object data from the server and then send that to the panel.
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws if the server sends any other parameter type. The cached parameter
            // is also what GetUpdatedParameter sends back.
            panelParameter = (SearchResultParameter)_abstractParameter;

            m_ChartsFoundText.text = panelParameter.chartsFoundText;

            // turn on/off the editor that shows details
            m_ShowDetails.gameObject.SetActive(panelParameter.showSearchDetails.visible);
            m_ShowDetails.SetValue(panelParameter.showSearchDetails.value);

            // Remove the leading default crane row that can't be checked
            if (panelParameter.searchResults.Count > 0 && string.IsNullOrEmpty(panelParameter.searchResults[0].make))
            {
                // Only the first row is checked here; empty rows further down are skipped in the
                // loop. After the removal every index shifts down by one, so the resultIndex sent
                // later refers to the trimmed list. This runs again on each details toggle,
                // because that re-enters UpdateMenu with the same list.
                panelParameter.searchResults.RemoveAt(0);
            }

            // turn on/off the header that shows if the crane can check availability
            // Always hide this button for now, because the functionality hasn't been built yet
            checkAvailHeader.SetActive(false);

            // turn off one of the two headers
            rangeHeader.SetActive(!panelParameter.showSearchDetails.value);
            liftRadiusHeader.SetActive(panelParameter.showSearchDetails.value);
            tipHeightHeader.SetActive(panelParameter.showSearchDetails.value);
            boomAngleHeader.SetActive(panelParameter.showSearchDetails.value);

            // turn on/off the header/text that shows if the user only has the top 25
            m_Top25SavedIsVisible.gameObject.SetActive(panelParameter.searchResults.Count >= 25);

            // load the items
            LoadSearchResultItems(panelParameter);
        }

        public override string GetURI()
        {
            return URILibrary.SearchResults();
        }


        public override string GetCommandName()
        {
            return "SearchResultsCommand";
        }

        // This is the paramter we send back to the server
        public override AbstractParameter GetUpdatedParameter()
        {
            return panelParameter;
        }

        // This is what happens when the user selects the crane to proceed.
        // We want to survive the state parameter index (which crane we choose) and also go back to liftsim for real
        private void UpdateResultIndex(int resultIndex)
        {
            if (resultIndex < 0)
            {
                Debug.LogError("Something went wrong. Looking for negative index: " + resultIndex.ToString());
                return;
            }

            // Set before SendServerUpdates, because the update carries the cached parameter. The
            // send comes before the panel switch so the server has the choice before the
            // simulation panel asks for data.
            panelParameter.resultIndex = resultIndex;
            SendServerUpdates(); // this sends the server things, including the resultIndex

            // this tells the active dialog to switch to the lift simulation panel.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.OverrideActiveMenu(Resources.Load("3DLP/LiftPlan/3DLPLiftSimulationPanel") as GameObject, false);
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
            m_ShowDetails.transform.OnEndEditListenerToToggle(MyShowDetailsChanged);
        }

        private void MyShowDetailsChanged()
        {
            panelParameter.showSearchDetails.value = ShowDetails;
            UpdateMenu(panelParameter);
        }

        /// <summary>
        /// Rebuilds the current page from currentResultIndex. It is called again for every page
        /// change and details toggle.
        /// </summary>
        void LoadSearchResultItems(SearchResultParameter panelParameter)
        {
            // searchResultItems holds only the rows of the page on screen, so the old page is
            // destroyed before the new one is built.
            Utilities.DestroyObjectsInList(searchResultItems);
            var units = ExtensionMethods.IsMetric ? CRPPUnits.Unit.metric : CRPPUnits.Unit.standard;
            var numFormat = (CRPPUnits.NumFormat)SettingsManager.Instance.CurrentSettings.NumberFormat;
            // The window is [first, last). For example, index 40 with a page size of 20 and 45
            // results gives 40 to 45 after the cap below.
            int firstBoxToShow = currentResultIndex;
            int lastBoxToShow = currentResultIndex + numResultsToShow;

            // finish off the list if there are less things than requested
            if (firstBoxToShow > panelParameter.searchResults.Count)
            {
                // If the start is past the end, the window moves back by one page size. For
                // example, a start of 60 with 45 results becomes rows 25 to 45.
                firstBoxToShow = panelParameter.searchResults.Count - numResultsToShow;
                lastBoxToShow = firstBoxToShow + numResultsToShow;
            }
            if (lastBoxToShow > panelParameter.searchResults.Count)
            {
                lastBoxToShow = panelParameter.searchResults.Count;
            }
            // When the window is empty, the text keeps the plain chartsFoundText set in
            // UpdateMenu.
            if (firstBoxToShow != lastBoxToShow)
            {
                // The +1 makes the start one-based. The end is exclusive, so it is already the
                // one-based last row: 40 to 45 shows "41 to 45".
                m_ChartsFoundText.text = panelParameter.chartsFoundText + string.Format(" (Showing {0} to {1})", firstBoxToShow + 1, lastBoxToShow);
            }
            for (int i = firstBoxToShow; i < lastBoxToShow; i++)
            {
                // Rows with an empty make create no item but still count toward the window, so a
                // page can show fewer rows than the page size.
                if (!string.IsNullOrEmpty(panelParameter.searchResults[i].make)) // Stops the stuff that was added because of json parsing
                {                    
                    GameObject child = Instantiate(Resources.Load("3DLP/SearchResultItem") as GameObject, searchResultProperties);
                    SearchResultItemData resultItemData = child.GetComponent<SearchResultItemData>();
                    // i is the index in the whole list, not the position on the page, so the
                    // chosen index can be used directly as resultIndex.
                    resultItemData.AssignButton(UpdateResultIndex, i); // This is the function that is executed when the button is touched.
                    resultItemData.ShowDetails(showDetails);
                    resultItemData.ShowCheckAvailability(false);
                    resultItemData.Crane.text = panelParameter.searchResults[i].make + " " + panelParameter.searchResults[i].model;

                    // Set font to bold if the crane is a sponsored crane
                    if (panelParameter.craneIsSponsored[i])
                    {
                        resultItemData.Crane.fontStyle = FontStyles.Bold;
                    }
                    
                    // The Strings are special since there are substrings highlighted
                    resultItemData.CantCheckAvail.text = " " + i.ToString(); // this adds test to the end of the string
                    

                    string tempBoomLength = CRPPUnits.FormatValue(units, numFormat, CRPPUnits.ConvertLength(units, panelParameter.searchResults[i].craneConfig.boomLength), false, -1)
                                + CRPPUnits.strUnitLength(units, false, false);

                    string str1 = panelParameter.searchResults[i].loadChartDescription.boom;
                    // "XX" in the boom description is the slot for the formatted boom length with
                    // its unit, in the user's units and number format.
                    var str0 = str1.ToString().Replace("XX", tempBoomLength);
                    resultItemData.BoomAndJib.text = str0;

                    resultItemData.Counterweight.text = panelParameter.searchResults[i].loadChartDescription.counterweight;

                    // Isn't this true for all search results?
                    resultItemData.Capacity.text = CRPPUnits.FormatValue(units, numFormat, CRPPUnits.ConvertWeight(units, panelParameter.searchResults[i].capacity), false, -1)
                                + CRPPUnits.strUnitWeight(units, false);

                    // Utilization is net load over capacity, times 100, rounded. With float
                    // weights, 7.5 against 10 shows 75%.
                    if (showDetails)
                    {
                        // Utilization calc
                        int utilizationPercent = Mathf.RoundToInt(((panelParameter.currentNetLoadWeight / panelParameter.searchResults[i].capacity) * 100));
                        resultItemData.Capacity.text += "\n(" + utilizationPercent.ToString() + "%)";
                    }

                    // These display different values depending on if showingDetails

                    // Show details
                    if (showDetails)
                    {
                        // In details mode the Range header is hidden, so restriction and base
                        // share the Base cell on two lines.
                        resultItemData.Base.text = panelParameter.searchResults[i].loadChartDescription.restriction + "\n" + 
                                                   panelParameter.searchResults[i].loadChartDescription.Base;

                        resultItemData.LiftRadius.text = CRPPUnits.FormatValue(units, numFormat, CRPPUnits.ConvertLength(units, panelParameter.searchResults[i].liftRadius), false, -1)
                        + CRPPUnits.strUnitLength(units, false, false);

                        resultItemData.TipHeight.text = CRPPUnits.FormatValue(units, numFormat, CRPPUnits.ConvertLength(units, panelParameter.searchResults[i].tipHeight), false, -1)
                        + CRPPUnits.strUnitLength(units, false, false);

                        resultItemData.BoomAngle.text = CRPPUnits.FormatValue(units, numFormat, panelParameter.searchResults[i].craneConfig.boomAngle, false, -1)
                        + CRPPUnits.strUnitAngle(units, false);
                    }
                    // Hide Details
                    else
                    {
                        resultItemData.Range.text = panelParameter.searchResults[i].loadChartDescription.restriction;
                        resultItemData.Base.text = panelParameter.searchResults[i].loadChartDescription.Base;
                    }

                    // Highlight Alternating rows
                    if (i % 2 == 0)
                    {
                        // The shade is keyed on the list index rather than the row's place on the
                        // page, so a skipped empty row leaves two neighbours with the same shade.
                        resultItemData.bgImage.color = new Color32(178, 178, 178, 255);
                    }
                    else
                    {
                        resultItemData.bgImage.color = new Color32(140, 140, 140, 255);
                    }

                    searchResultItems.Add(child);
                }
            }
            
            // Queued through FunctionDelayer with zero delay instead of called inline. It stays
            // after the loop so it runs once for the whole new page.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate
                                        {
                                            Utilities.ApplyColors(); 
                                        }, 0.0f);
        }

        public void ShowNext20Results()
        {
            // Check to make sure we there are more results in the list
            if (panelParameter.searchResults.Count > currentResultIndex + numResultsToShow)
            {
                currentResultIndex += numResultsToShow;
                LoadSearchResultItems(panelParameter);
            }
        }


        public void ShowPrevious20Results()
        {
            // Check to make sure we aren't already at the top of the list
            if (currentResultIndex == 0)
            {
                return;
            }

            currentResultIndex -= numResultsToShow;

            // Make sure we aren't going past the top of the list
            if (currentResultIndex < 0)
            {
                // Keeps the start from going below the first result.
                currentResultIndex = 0;
            }

            LoadSearchResultItems(panelParameter);
        }

        /// <summary>
        /// Page numbers are zero-based: page 0 shows the first results. Count / numResultsToShow is
        /// integer division, so it is floored before CeilToInt. For example, 45 / 20 gives a
        /// maximum page of 2, which shows results 41 to 45.
        /// </summary>
        public void GoToPageNumber()
        {
            // do conversions real fast
            int maxPageIndex = Mathf.CeilToInt(panelParameter.searchResults.Count / numResultsToShow);

            // check validity of the request
            if (PageNumber > maxPageIndex)
            {
                PageNumber = maxPageIndex;
            }
            if (PageNumber < 0)
            {
                PageNumber = 0;                
            }

            // Page 2 with a page size of 20 starts at index 40.
            currentResultIndex = numResultsToShow * PageNumber;
            LoadSearchResultItems(panelParameter);
        }
    }
}
