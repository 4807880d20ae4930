using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Panel listing the load-chart matches one page at a time; opening a row records its index and
    /// moves on to the lift simulation.
    /// </summary>
    public class _3DLPSearchResultsPanelManager : NetworkedPanelManager
    {
        TextField[] textFields;

        // parameter object from which all values in this menu will obtain
        private SearchResultParameter panelParameter;
        /// <summary>
        /// Never returns null, so members can read it before the first server update arrives.
        /// </summary>
        private SearchResultParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                    panelParameter = new SearchResultParameter();
                return panelParameter;
            }

            set => panelParameter = value;
        }

        // sections on the menu
        [Header("Menu Sub Sections")]
        [SerializeField] ListView SearchResults;

        [Header("Other Bits")]
        [SerializeField] TextBlock ChartsFoundText;
        [SerializeField] TextBlock Top25SavedText;
        [SerializeField] UIBlock headerBlock;
        [SerializeField] Scroller resultScroller;
        [SerializeField] GameObject CheckAvailHeader;
        [SerializeField] GameObject RangeHeader;
        [SerializeField] GameObject LiftRadiusHeader;
        [SerializeField] GameObject TipHeightHeader;
        [SerializeField] GameObject BoomAngleHeader;

        [Header("Search Results 2")]
        [SerializeField] BoolEditor ShowDetails;

        // page select
        [Header("Page Select")]
        [SerializeField] NumberEditor PageNumber;
        [SerializeField] Button BackButton;
        [SerializeField] Button PrevPage;
        [SerializeField] Button NextPage;
        [SerializeField] Button GoToPage;

        /// <summary>
        /// Page size; the same value sets how far the previous, next and go-to-page buttons move,
        /// whatever their names say.
        /// </summary>
        [SerializeField, Min(10)] int numResultsToShow = 20;

        /// <summary>
        /// Zero-based index of the first row shown, not a page number.
        /// </summary>
        private int currentResultIndex;

        // buttons on the menu
        [Header("Buttons")]
        [SerializeField] Button CloseButton;

        private void Awake()
        {
            // Registered once in Awake so enabling the panel again does not add a second binder.
            SearchResults.AddDataBinder<BackendUIModel.SearchResultModel, SearchResultVisuals>(PopulateSearchResults);
        }

        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);

            // Every finished post triggers a fresh pull, so the panel shows what the server kept
            // rather than what was typed.
            CommLineOut.PostToServerComplete += RequestServerUpdate;

            SearchResultCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            // Pulls the current state when the panel opens instead of waiting for another user to
            // change it.
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            BackButton.Clicked += PreviousPanel.LoadMenu;
            PrevPage.Clicked += ShowPrevious20Results;
            NextPage.Clicked += ShowNext20Results;
            GoToPage.Clicked += GoToPageNumber;
            CloseButton.Clicked += CloseMenu;

            resultScroller.ScrollbarHidden += ScrollbarHidden;
        }

        private void OnDisable()
        {
            SearchResultCommand.SettingsChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;

            BackButton.Clicked -= PreviousPanel.LoadMenu;
            PrevPage.Clicked -= ShowPrevious20Results;
            NextPage.Clicked -= ShowNext20Results;
            GoToPage.Clicked -= GoToPageNumber;
            CloseButton.Clicked -= CloseMenu;

            resultScroller.ScrollbarHidden -= ScrollbarHidden;
        }

        // this panel registers for discrete events when any text within a field is changed, such that any change
        // can immediately be pushed to the server
        public override void SetupInputFieldListeners()
        {
            ShowDetails.ValueChanged += SendUpdatesAtEndOfFrame;
            PageNumber.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // this panel registers for discrete events when any text within a field is changed, such that any change
        // can immediately be pushed to the server
        public void RemoveInputFieldListeners()
        {
            ShowDetails.ValueChanged -= SendUpdatesAtEndOfFrame;
            PageNumber.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        // updating the panel with the data from the GT line out
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The incoming object replaces the cached one, so later edits write into what the
            // server sent.
            PanelParameter = (SearchResultParameter)_abstractParameter;
            ChartsFoundText.Text = PanelParameter.chartsFoundText;

            // assign the search details toggle a current value
            ShowDetails.gameObject.SetActive(PanelParameter.showSearchDetails.visible);
            ShowDetails.SetValue(PanelParameter.showSearchDetails.value);

            // if there are any issues obtaining results, there will be one blank row that is still registered as a BBOX
            // we remove this BBOX
            if (PanelParameter.searchResults.Count > 0 && string.IsNullOrEmpty(PanelParameter.searchResults[0].make))
                PanelParameter.searchResults.RemoveAt(0);

            // change which column headers are active based on how many search results there are, and if the details toggle is active
            CheckAvailHeader.SetActive(false);
            // Range and the detail columns are mutually exclusive: one set shows when details are
            // off, the other when on.
            RangeHeader.SetActive(!PanelParameter.showSearchDetails.value);
            LiftRadiusHeader.SetActive(PanelParameter.showSearchDetails.value);
            TipHeightHeader.SetActive(PanelParameter.showSearchDetails.value);
            BoomAngleHeader.SetActive(PanelParameter.showSearchDetails.value);

            // should we show the message about only showing the top 25 results?
            Top25SavedText.gameObject.SetActive(PanelParameter.searchResults.Count >= 25);

            // only show search results we have been asked to show
            LoadSearchResultItems(PanelParameter);

            // Runs last so field outlines stay hidden after the values were set above.
            HideFieldVisuals();
        }

        /// <summary>
        /// Shows one page of results. Example with 45 results and page size 20: index 40 shows rows
        /// 41 to 45, and index 60 is past the end, so it is pulled back to rows 26 to 45.
        /// </summary>
        private void LoadSearchResultItems(SearchResultParameter panelParameter)
        {
            // Reads the cached PanelParameter, not the argument of the same name.
            int startCount = currentResultIndex;
            int endCount = currentResultIndex + numResultsToShow;

            // making sure our startCount index is not higher than our count
            if (startCount > PanelParameter.searchResults.Count)
            {
                // With fewer results than one page this gives 0, so the whole list shows.
                startCount = Mathf.Max(0, PanelParameter.searchResults.Count - numResultsToShow);
                endCount = startCount + numResultsToShow;
            }

            // making sure our endCount index is not higher than our count
            if (endCount > PanelParameter.searchResults.Count)
                endCount = PanelParameter.searchResults.Count;

            // updating the charts found text to specify which results we are currently showing
            if (startCount != endCount)
                ChartsFoundText.Text = PanelParameter.chartsFoundText + $" (Showing {startCount + 1} to {endCount})";

            //get the right range of results and remove any empty results that somehow got in there
             List<BackendUIModel.SearchResultModel> resultList = PanelParameter.searchResults
                 .GetRange(startCount, endCount-startCount)
                 .Where(r => !string.IsNullOrEmpty(r.make))     //trim any empty results that may have gotten through
                 .ToList();


            // populate the list with the new rows
            SearchResults.SetDataSource(resultList);
        }

        //passes result model data to visuals for display, and assigns click action for the load chart buttons on those visuals too
        private void PopulateSearchResults(Nova.Data.OnBind<BackendUIModel.SearchResultModel> evt, SearchResultVisuals target, int index)
        {
            target.PopulateSearchData(evt.UserData, PanelParameter, currentResultIndex + index);
            target.AssignButton(UpdateResultIndex, currentResultIndex + index);
            target.SetRowColor(index);
        }

        /// <summary>
        /// Receives the row index given by AssignButton; a negative value stops here before
        /// anything is sent or opened.
        /// </summary>
        private void UpdateResultIndex(int resultIndex)
        {
            if (resultIndex < 0)
            {
                Debug.LogError("Something went wrong. Looking for negative index: " + resultIndex);
                return;
            }

            PanelParameter.resultIndex = resultIndex;
            // Sent before the simulation opens so the chosen index is shared with the other users.
            SendServerUpdates();

            GlobalSettings.MenuData.LiftSimulation.LoadMenu();
        }

       // part of the abstract class-used in CommLineOut

        public override string GetURI()
        {
            return URILibrary.SearchResults();
        }

        public override string GetCommandName()
        {
            return "SearchResultsCommand";
        }

        /// <summary>
        /// Only the details toggle comes from the UI; the page number changes locally and is not
        /// copied into the parameter.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.showSearchDetails.value = ShowDetails.GetValue();

            return PanelParameter;
        }

        // works on find-and-replace basis to set the field visuals to false at all times
        private void HideFieldVisuals()
        {
            foreach (TextField textField in textFields)
                textField.HideAllVisuals();
        }

        private void ScrollbarHidden(bool isHidden)
        {
            // The header is 15 units wider with no scrollbar so its columns stay over the row
            // columns.
            headerBlock.Size.X.Value = isHidden ? 1430 : 1415;
        }

        public void ShowNext20Results()
        {
            // Moves only if at least one row exists past the current page, so it never lands on an
            // empty page.
            if (PanelParameter.searchResults.Count > currentResultIndex + numResultsToShow)
            {
                currentResultIndex += numResultsToShow;
                LoadSearchResultItems(PanelParameter);
            }
        }

        public void ShowPrevious20Results()
        {
            // Stepping back from the middle of a page is clamped to 0, so it returns to the start.
            if (currentResultIndex == 0) return;

            currentResultIndex -= numResultsToShow;
            if (currentResultIndex < 0)
                currentResultIndex = 0;

            LoadSearchResultItems(PanelParameter);
        }

        public void GoToPageNumber()
        {
            // The division is integer division, so the ceiling has no effect: 45 results at 20 per
            // page give 2, not 3.
            int maxPages = Mathf.CeilToInt(PanelParameter.searchResults.Count / numResultsToShow);

            if (PageNumber.GetValue() > maxPages)
                PageNumber.SetValue(maxPages);

            if (PageNumber.GetValue() < 0)
                PageNumber.SetValue(0);

            // Page numbers count from 0 here. Example: page 2 at 20 per page starts at index 40.
            currentResultIndex = numResultsToShow * PageNumber.GetIntValue();

            LoadSearchResultItems(PanelParameter);
        }

        private void CloseMenu()
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialogNova.CloseFullScreenMenu();
            // Destroying the panel runs OnDisable, which takes the event handlers off.
            Destroy(gameObject);
        }
    }
}
