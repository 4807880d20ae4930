/*
 * Shows the third search-setup page, where the user picks which cranes to search, filters them and
 * sets search options, all kept in one server-owned parameter object. On enable the panel
 * subscribes to events and asks the server for the current settings. UpdateMenu then copies every
 * field of the received parameter into the editors. Any editor change is routed to
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter copies the editor values back into that same
 * cached object. The Next button first sends the updates and then either opens the
 * individual-crane page or starts the search.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Battlehub.RTEditor;
using NovaSamples.UIControls;

namespace NovaEditors
{


    public class _3DLPSearchSetupPg3PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Collected in OnEnable, including inactive children, and used only by HideFieldVisuals.
        /// UpdateMenu therefore needs OnEnable to have run first.
        /// </summary>
        TextField[] textFields;

        #region member variables
        // This is the variable that stores all the fields that are filled out by the user
        private SearchSetupPg3PanelParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new SearchSetupPg3PanelParameter();
                }
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }
        private SearchSetupPg3PanelParameter panelParameter;
        // This list is used to display the indicated search capacities
        readonly List<(int capValue, string capListOption)> CapList = new List<(int capValue, string capListOption)>()
        {
            (10, "10%"),
            (20, "20%"),
            (30, "30%"),
            (40, "40%"),
            (50, "50%"),
            (60, "60%"),
            (70, "70%"),
            (75, "75%"),
            (80, "80%"),
            (85, "85%"),
            (90, "90%"),
            (95, "95%"),
            (100, "100%")
        };
        #endregion

        #region Unity LifeCycle
        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);

            //Subscribe the updating functions to events
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            // The subscriptions come before the request below, so a reply raised through
            // SettingsChanged or PostToServerComplete can already reach UpdateMenu.
            SearchSetupPg3PanelCommand.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();

            //Request a menu update upon drawing the component
            RequestServerUpdate();

            ViewCraneSearchTutorialButton.Clicked += ViewCraneSearchTutorialButtonListener;
            // These handlers are not removed with -= in OnDisable; RemoveAllClickListeners clears
            // the buttons there instead.
            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += StartSearch;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        /// <summary>
        /// This function is used to unsub the script from the event
        /// </summary>
        private void OnDisable()
        {
            // Unsubscribe to events and remove button listeners
            SearchSetupPg3PanelCommand.SettingsChanged -= UpdateMenu;
            // Must mirror SetupInputFieldListeners exactly. Any editor subscribed there but not
            // unsubscribed here stays attached after the panel is disabled.
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            ViewCraneSearchTutorialButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }
        public void OnDestroy()
        {
        }
        #endregion

        #region Panel Manager Overrides and Helper Methods

        #region Editors
        //Menu sub-sections
        [Header("Menu Sub Sections")]
        [SerializeField]
        Transform SearchFilterSection;
        [SerializeField]
        Transform SearchOptionsSection;

        [Header("")]
        //Search scope editors
        [SerializeField]
        private BoolEditor SearchAllMyCranes;
        [SerializeField]
        private BoolEditor SearchAllCranesOneGroup;
        [SerializeField]
        private BoolEditor SearchMyCranesSpecificManufacturer;
        [SerializeField]
        private BoolEditor SearchAllCranesOneBranch;
        [SerializeField]
        private BoolEditor SearchSpecificCranes;
        //Dropdowns
        [SerializeField]
        private DropDownEditor CraneGroup;
        [SerializeField]
        private DropDownEditor CraneMake;
        [SerializeField]
        private DropDownEditor CraneBranch;
        [SerializeField]
        private GameObject IndividualCraneMessage;

        [Header("Search Filter")]
        //Tonnage range
        [SerializeField]
        private NumberEditor MinTonnage;
        [SerializeField]
        private NumberEditor MaxTonnage;
        //Search ability toggling
        [SerializeField]
        private BoolEditor SearchTeleCranes;
        [SerializeField]
        private BoolEditor SearchLatticeCranes;
        [SerializeField]
        private BoolEditor SearchOnTires;
        [SerializeField]
        private BoolEditor SearchOnOutriggers;
        [SerializeField]
        private BoolEditor SearchOnCrawlers;
        [SerializeField]
        private BoolEditor SearchJib;
        [SerializeField]
        private BoolEditor SearchRestrictedRange;

        [Header("Search Options")]
        //Parameter selection
        [SerializeField]
        private DropDownEditor PercentageChartCapList;
        [SerializeField]
        private BoolEditor FindFirstResult;
        [SerializeField]
        private BoolEditor FindMultipleResults;

        [Header("Menu Buttons")]
        [SerializeField]
        private Button ViewCraneSearchTutorialButton;
        [SerializeField]
        private Button BackButton;
        [SerializeField]
        private Button NextButton;

        [SerializeField]
        private MenuPanelSelect IndividualCraneSearch;

        /// <summary>
        /// This method sets up all the event handlers for when user interacts with elements
        /// Typically, this is called at OnEnable
        /// </summary>
        public override void SetupInputFieldListeners()
        {

            // Every scope, filter and option editor feeds the same handler, so any single change
            // leads to one code path that gathers the whole parameter via GetUpdatedParameter. A
            // new editor needs a line here and a matching line in RemoveInputFieldListeners.
            SearchAllMyCranes.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchAllCranesOneGroup.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchMyCranesSpecificManufacturer.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchAllCranesOneBranch.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchSpecificCranes.ValueChanged += SendUpdatesAtEndOfFrame;

            CraneGroup.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneMake.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneBranch.ValueChanged += SendUpdatesAtEndOfFrame;

            MinTonnage.ValueChanged += SendUpdatesAtEndOfFrame;
            MaxTonnage.ValueChanged += SendUpdatesAtEndOfFrame;

            SearchTeleCranes.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchLatticeCranes.ValueChanged += SendUpdatesAtEndOfFrame;

            SearchOnTires.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchOnOutriggers.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchOnCrawlers.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchJib.ValueChanged += SendUpdatesAtEndOfFrame;
            SearchRestrictedRange.ValueChanged += SendUpdatesAtEndOfFrame;

            PercentageChartCapList.ValueChanged += SendUpdatesAtEndOfFrame;
            FindFirstResult.ValueChanged += SendUpdatesAtEndOfFrame;
            FindMultipleResults.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// This method removes all input field listeners
        /// Typically, this is called at OnDisabled
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            SearchAllMyCranes.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchAllCranesOneGroup.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchMyCranesSpecificManufacturer.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchAllCranesOneBranch.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchSpecificCranes.ValueChanged -= SendUpdatesAtEndOfFrame;

            CraneGroup.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneMake.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneBranch.ValueChanged -= SendUpdatesAtEndOfFrame;

            MinTonnage.ValueChanged -= SendUpdatesAtEndOfFrame;
            MaxTonnage.ValueChanged -= SendUpdatesAtEndOfFrame;

            SearchTeleCranes.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchLatticeCranes.ValueChanged -= SendUpdatesAtEndOfFrame;

            SearchOnTires.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchOnOutriggers.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchOnCrawlers.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchJib.ValueChanged -= SendUpdatesAtEndOfFrame;
            SearchRestrictedRange.ValueChanged -= SendUpdatesAtEndOfFrame;

            PercentageChartCapList.ValueChanged -= SendUpdatesAtEndOfFrame;
            FindFirstResult.ValueChanged -= SendUpdatesAtEndOfFrame;
            FindMultipleResults.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Update the passed parameter with the values from the backend
        /// </summary>
        /// <param name="_abstractParameter"></param>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            //cast back to parameter type
            PanelParameter = (SearchSetupPg3PanelParameter)_abstractParameter;

            //main object scope section
            SearchAllMyCranes.SetValue(PanelParameter.allMyCranes);
            SearchAllCranesOneGroup.SetValue(PanelParameter.allMyCranesInOneCraneGroup);
            SearchMyCranesSpecificManufacturer.SetValue(PanelParameter.allCranesFromManufacturer);
            SearchAllCranesOneBranch.SetValue(PanelParameter.allCranesIDrabeNoBranch);
            SearchSpecificCranes.SetValue(PanelParameter.specificCranes);

            // Visibility is read back from the bool editors just set, not from the parameter. So
            // the group, make and branch dropdowns and the individual-crane message appear only
            // while their own scope option is on.
            CraneGroup.gameObject.SetActive(SearchAllCranesOneGroup.GetValue());
            CraneMake.gameObject.SetActive(SearchMyCranesSpecificManufacturer.GetValue());
            CraneBranch.gameObject.SetActive(SearchAllCranesOneBranch.GetValue());
            IndividualCraneMessage.SetActive(SearchSpecificCranes.GetValue());

            // Each server list may be null. In that case the dropdown keeps its previous options
            // and selection, and GetUpdatedParameter likewise skips the write-back.
            if (PanelParameter.craneGroups != null)
            {
                CraneGroup.SetOptions(PanelParameter.craneGroups.listText);
                //exclude name of manufacturer (first item) from selction options
                int indexValue = (PanelParameter.craneGroups.selectedIndex - 1);
                indexValue = Mathf.Max(0, indexValue );
                CraneGroup.SetValue(indexValue);
            }

            if (PanelParameter.craneMakes != null)
            {
                CraneMake.SetOptions(PanelParameter.craneMakes.listText);
                CraneMake.SetValue(PanelParameter.craneMakes.selectedIndex);
            }

            if (PanelParameter.craneBranches != null)
            {
                CraneBranch.SetOptions(PanelParameter.craneBranches.listText);
                CraneBranch.SetValue(PanelParameter.craneBranches.selectedIndex);
            }

            //filter section
            MinTonnage.SetValue(PanelParameter.minTonnage, false);
            MaxTonnage.SetValue(PanelParameter.maxTonnage, false);
            SearchTeleCranes.SetValue(PanelParameter.searchTelescopicCranes);
            SearchLatticeCranes.SetValue(PanelParameter.searchLatticeCranes);
            SearchOnTires.SetValue(PanelParameter.searchChartsOnTires);
            SearchOnOutriggers.SetValue(PanelParameter.searchChartsOnOutriggers);
            SearchOnCrawlers.SetValue(PanelParameter.searchChartsOnCrawlers);
            SearchJib.SetValue(PanelParameter.searchJibCharts);
            SearchRestrictedRange.SetValue(PanelParameter.searchRestrictedRangeCharts);

            // The labels are rebuilt from CapList on every update. FindIndex matches by stored
            // percentage, so a value of 75 gives index 7, while a value not in the list, such as
            // 65, gives -1.
            var CapListOptions = CapList.Select(CapList => CapList.capListOption).ToList();
            int CapListIndex = this.CapList.FindIndex(c => c.capValue == PanelParameter.percentOfChartCap);

            PercentageChartCapList.SetOptions(CapListOptions);
            PercentageChartCapList.SetValue(CapListIndex);

            //search options
            FindFirstResult.SetValue( PanelParameter.findFirstResultForEachCrane );
            FindMultipleResults.SetValue( PanelParameter.findMultipleResultsPerCrane );


            // Runs last, after all SetValue calls, so focus visuals triggered while filling the
            // editors are cleared.
            HideFieldVisuals();
        }

        /// <summary>
        /// Returns URI string to post requests to
        /// </summary>
        /// <returns></returns>
        public override string GetURI()
        {
            return URILibrary.SearchSetupPg3();
        }

        /// <summary>
        /// Returns command name typically for error messages
        /// </summary>
        /// <returns></returns>
        public override string GetCommandName()
        {
            return "SearchSetupPg3";
        }

        /// <summary>
        /// This method takes the fields in the menu and updates the parameter.
        /// </summary>
        /// <returns></returns>
        public override AbstractParameter GetUpdatedParameter()
        {
            //main object scope section
            PanelParameter.allMyCranes = SearchAllMyCranes.GetValue();
            PanelParameter.allMyCranesInOneCraneGroup = SearchAllCranesOneGroup.GetValue();
            PanelParameter.allCranesFromManufacturer = SearchMyCranesSpecificManufacturer.GetValue();
            PanelParameter.allCranesIDrabeNoBranch = SearchAllCranesOneBranch.GetValue();
            PanelParameter.specificCranes = SearchSpecificCranes.GetValue();

            // Each server list is written back only when present, as UpdateMenu also tolerates
            // them being null.
            if (PanelParameter.craneMakes != null)
                PanelParameter.craneMakes.selectedIndex = CraneMake.GetValue().Item1;
            if (PanelParameter.craneGroups != null)
                PanelParameter.craneGroups.selectedIndex = CraneGroup.GetValue().Item1 +1;
            if (PanelParameter.craneBranches != null)
                PanelParameter.craneBranches.selectedIndex = CraneBranch.GetValue().Item1;

            //filter section
            PanelParameter.minTonnage = MinTonnage.GetValue();
            PanelParameter.maxTonnage = MaxTonnage.GetValue();

            //search ability toggle
            PanelParameter.searchTelescopicCranes = SearchTeleCranes.GetValue();
            PanelParameter.searchLatticeCranes = SearchLatticeCranes.GetValue();

            //search capacity
            PanelParameter.searchChartsOnTires = SearchOnTires.GetValue();
            PanelParameter.searchChartsOnOutriggers = SearchOnOutriggers.GetValue();
            PanelParameter.searchChartsOnCrawlers = SearchOnCrawlers.GetValue();
            PanelParameter.searchJibCharts = SearchJib.GetValue();
            PanelParameter.searchRestrictedRangeCharts = SearchRestrictedRange.GetValue();

            //Parameter selection
            int index = PercentageChartCapList.GetValue().Item1;
            if (index >= 0 && index < CapList.Count)
            {
                PanelParameter.percentOfChartCap = CapList[index].capValue;
            }
            PanelParameter.findFirstResultForEachCrane = FindFirstResult.GetValue();
            PanelParameter.findMultipleResultsPerCrane = FindMultipleResults.GetValue();

            return PanelParameter;
        }
        #endregion

        /// <summary>
        /// This method is used to hide the focus visuals from the input field
        /// It is triggered after the menu is updated.
        /// </summary>
        private void HideFieldVisuals()
        {
            // Hides the visuals on every TextField found under this panel, including ones inside
            // sections that are currently inactive.
            foreach (TextField field in textFields)
            {
                field.HideAllVisuals();
            }
        }

        /// <summary>
        /// This opens a window describing how the options in the menu are used
        /// </summary>
        public void ViewCraneSearchTutorialButtonListener()
        {
            // Opens the tutorial page in the platform browser. The address is built from the
            // remote host that URILibrary reports for a false argument plus a fixed path.
            Application.OpenURL(URILibrary.GetRemoteHost(false) + "/Tutorials/tutCraneSearch.aspx");
        }

        //start the search. send any updates first, and then send the search start request
        public void StartSearch()
        {
            // When the specific-cranes scope is on, the server is updated and the individual crane
            // selection page opens instead of a search. Otherwise the search-start request runs
            // once SendServerUpdates invokes the callback.
            if (SearchSpecificCranes.GetValue())
            {
                SendServerUpdates(() => { IndividualCraneSearch.LoadMenu(); });
            }
            else
            {
                SendServerUpdates(SendSearchStartToServer);
            }
        }

        //This uses a command to start a search. The command returns the appropriate menu back based on the crane group
        private void SendSearchStartToServer()
        {
            // Started through SearchProgressManager rather than a post from this panel.
            SearchProgressManager.SearchStart();
        }
        #endregion
    }
}
