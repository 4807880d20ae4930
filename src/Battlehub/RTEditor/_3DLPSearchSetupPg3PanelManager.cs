/*
 * Edits the settings for a crane search and starts the search. Each setting has three parts: a UI
 * editor, a backing field and a public property. CreateProperties binds the editor to the
 * property, UpdateMenu fills the properties from a SearchSetupPg3PanelParameter, and
 * GetUpdatedParameter writes them back into that same parameter object for sending. The
 * radio-button handlers decide which crane dropdown or message is visible. StartSearch first tests
 * whether any crane's load overlaps other colliders and warns before it sends the settings and
 * either opens the next screen or starts the search.
 */
using Battlehub.UIControls;
using System;
using System.Collections.Generic;//List<>
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Battlehub.Utils;
using UIControls;
using UnityEngine.EventSystems;
using UnityEngine.iOS;
using System.Linq;
using AlmostEngine.Screenshot;


//This script manages the search panel editor.  It sets the panel layout based on it's current values and on instruction from the server.  It sends values to server as editor's values change.
//NOTE:: This script uses the class [network_panel_manager], which is an abstract class.  This script Overrides all the functions of [network_panel_manager], which are used to communicate with the server.  If this script needs to communicate with the server, it must override the appropriate function.

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Panel manager for the third search-setup page. The base NetworkedPanelManager calls its
    /// overrides to talk to the server and to refresh the editors.
    /// </summary>
    public class _3DLPSearchSetupPg3PanelManager : NetworkedPanelManager
    { //The Main variables being changed by this editor.
        
        /// <summary>
        /// Holds the last parameter object from the server, or a default one. It is reused when
        /// building the outgoing parameter, so fields this panel never edits, such as the option
        /// lists, are sent back unchanged.
        /// </summary>
        SearchSetupPg3PanelParameter panelParameter;
        /// <summary>
        /// Each member's numeric value is the percentage itself, so casting between this enum and
        /// int needs no conversion. For example, _75p is 75.
        /// </summary>
        public enum PercentAgeChartCap
        {
            _10p = 10,
            _20p = 20,
            _30p = 30,
            _40p = 40,
            _50p = 50,
            _60p = 60,
            _70p = 70,
            _75p = 75,
            _80p = 80,
            _85p = 85,
            _90p = 90,
            _95p = 95,
            _100p = 100
        };


        /// <summary>
        /// Getter creates a default parameter whenever the field is null. Because of this, a null
        /// assignment is replaced by a fresh default on the next read, and callers never see null.
        /// </summary>
        SearchSetupPg3PanelParameter PanelParameter
        {
            get 
            {
                if(panelParameter == null)
                    panelParameter = new SearchSetupPg3PanelParameter();
                return panelParameter; 
            }
            set 
            {
                panelParameter = value; 
            }
        }
		
        /// <summary>
        /// Each editor below is paired with a backing field and a property of the same name.
        /// CreateProperties binds the editor to the property, so the UI reads and writes the field
        /// through it.
        /// </summary>
        [Header("Radio Buttons")]
        [SerializeField] BoolEditor m_SearchAllMyCranes;
        bool searchAllMyCranes;
        public bool SearchAllMyCranes
        {
            get
            {
                return searchAllMyCranes;
            }
            set
            {
                searchAllMyCranes = value;
            }
        }
    
        [SerializeField] BoolEditor m_SearchAllCranesOneGroup;
        bool searchAllCranesOneGroup;
        public bool SearchAllCranesOneGroup
        {
            get
            {
                return searchAllCranesOneGroup;
            }
            set
            {
                searchAllCranesOneGroup = value;
            }
        }

        [SerializeField] BoolEditor m_SearchMyCranesSpecificManufacturer;
        bool searchMyCranesSpecificManufacturer;
        public bool SearchMyCranesSpecificManufacturer
        {
            get
            {
                return searchMyCranesSpecificManufacturer;
            }
            set
            {
                searchMyCranesSpecificManufacturer = value;
            }
        }

        [SerializeField] BoolEditor m_SearchAllCranesOneBranch;
        bool searchAllCranesOneBranch;
        public bool SearchAllCranesOneBranch
        {
            get
            {
                return searchAllCranesOneBranch;
            }
            set
            {
                searchAllCranesOneBranch = value;
            }
        }

        [SerializeField] BoolEditor m_SearchSpecificCranes;
        bool searchSpecificCranes;
        public bool SearchSpecificCranes
        {
            get
            {
                return searchSpecificCranes;
            }
            set
            {
                searchSpecificCranes = value;
            }
        }

        /// <summary>
        /// The three dropdown values are option indices into the lists the server sends, not IDs.
        /// The crane group index is offset by one from the server's index (see UpdateMenu and
        /// GetUpdatedParameter).
        /// </summary>
        [SerializeField] DropDownEditor m_CraneGroup;
        int craneGroup;
        public int CraneGroup
        {
            get
            {
                return craneGroup;
            }
            set
            {
                craneGroup = value;
            }
        }

        [SerializeField] DropDownEditor m_CraneMake;
        int craneMake;
        public int CraneMake
        {
            get
            {
                return craneMake;
            }
            set
            {
                craneMake = value;
            }
        }

        [SerializeField] DropDownEditor m_CraneBranch;
        int craneBranch;
        public int CraneBranch
        {
            get
            {
                return craneBranch;
            }
            set
            {
                craneBranch = value;
            }
        }

        /// <summary>
        /// Shown in place of a dropdown when the specific-cranes option is selected.
        /// </summary>
        [SerializeField] GameObject m_IndividualCraneMessage;

        [Header("Search Filters")]
        [SerializeField] LbsTonsFloatEditor m_MinTonnage;
        [SerializeField] LbsTonsFloatEditor m_MaxTonnage;

        float minTonnage;
        public float MinTonnage
        {
            get
            {
                return minTonnage;
            }
            set
            {
                minTonnage = value;
            }
        }

        float maxTonnage;
        public float MaxTonnage
        {
            get
            {
                return maxTonnage;
            }
            set
            {
                maxTonnage = value;
            }
        }


        [SerializeField] BoolEditor m_SearchTeleCranes;
        bool searchTeleCranes;
        public bool SearchTeleCranes
        {
            get
            {
                return searchTeleCranes;
            }
            set
            {
                searchTeleCranes = value;
            }
        }

        [SerializeField] BoolEditor m_SearchLatticeCranes;
        bool searchLatticeCranes;
        public bool SearchLatticeCranes
        {
            get
            {
                return searchLatticeCranes;
            }
            set
            {
                searchLatticeCranes = value;
            }
        }
        
        [SerializeField] BoolEditor m_SearchOnTires;
        bool searchOnTires;
        public bool SearchOnTires
        {
            get
            {
                return searchOnTires;
            }
            set
            {
                searchOnTires = value;
            }
        }

        [SerializeField] BoolEditor m_SearchOnOutriggers;
        bool searchOnOutriggers;
        public bool SearchOnOutriggers
        {
            get
            {
                return searchOnOutriggers;
            }
            set
            {
                searchOnOutriggers = value;
            }
        }

        [SerializeField] BoolEditor m_SearchOnCrawlers;
        bool searchOnCrawlers;
        public bool SearchOnCrawlers
        {
            get
            {
                return searchOnCrawlers;
            }
            set
            {
                searchOnCrawlers = value;
            }
        }

        [SerializeField] BoolEditor m_SearchJib;
        bool searchJib;
        public bool SearchJib
        {
            get
            {
                return searchJib;
            }
            set
            {
                searchJib = value;
            }
        }

        [SerializeField] BoolEditor m_SearchRestrictedRange;
        bool searchRestrictedRange;
        public bool SearchRestrictedRange
        {
            get
            {
                return searchRestrictedRange;
            }
            set
            {
                searchRestrictedRange = value;
            }
        }

        /// <summary>
        /// Edits PercentageChartCapList. Its options come from the PercentAgeChartCap members.
        /// </summary>
        [SerializeField] EnumEditor m_PercentageChartCapList;
        PercentAgeChartCap percentageChartCapList;
        public PercentAgeChartCap PercentageChartCapList
        {
            get
            {
                return percentageChartCapList;
            }
            set
            {
                percentageChartCapList = value;
            }
        }


        [SerializeField] BoolEditor m_FindFirstResult;
        bool findFirstResult;
        public bool FindFirstResult
        {
            get
            {
                return findFirstResult;
            }
            set
            {
                findFirstResult = value;
            }
        }
        
        [SerializeField] BoolEditor m_FindMultipleResults;
        bool findMultipleResults;
        public bool FindMultipleResults
        {
            get
            {
                return findMultipleResults;
            }
            set
            {
                findMultipleResults = value;
            }
        }

        [Header("Loading")]
        GameObject LoadingPanel;
        
        


        /////////////////////////////////////////////////// NOW THE property binds ////////////////////////////////////
        
        public override void CreateProperties()
        {
            // Each call pairs an editor with a property found from the lambda, a localization key
            // and a fallback label. The base properties are created first.
            base.CreateProperties();
            //Radio Buttons
            BHPropertyUtil.CreateProperty(m_SearchAllMyCranes, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchAllMyCranes), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchAllMyCranes", "All my cranes");
            BHPropertyUtil.CreateProperty(m_SearchAllCranesOneGroup, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchAllCranesOneGroup), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchAllCranesOneGroup", "All cranes in one of my crane groups");
            BHPropertyUtil.CreateProperty(m_SearchMyCranesSpecificManufacturer, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchMyCranesSpecificManufacturer), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchMyCranesSpecificManufacturer", "All cranes from a specific manufacturer");
            BHPropertyUtil.CreateProperty(m_SearchAllCranesOneBranch, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchAllCranesOneBranch), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchAllCranesOneBranch", "All cranes in one of my iCraneTrax branches");
            BHPropertyUtil.CreateProperty(m_SearchSpecificCranes, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchSpecificCranes), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchSpecificCranes", "Specific cranes");
            BHPropertyUtil.CreateProperty(m_CraneGroup, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.CraneGroup), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_CraneGroup", "Crane Group");
            BHPropertyUtil.CreateProperty(m_CraneMake, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.CraneMake), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_CraneMake", "Crane Make");
            BHPropertyUtil.CreateProperty(m_CraneBranch, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.CraneBranch), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_CraneBranch", "Branch");

            //Search Filters
            BHPropertyUtil.CreateProperty(m_MinTonnage, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.MinTonnage), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_MinTonnage", "Minimum Tonnage:");
            BHPropertyUtil.CreateProperty(m_MaxTonnage, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.MaxTonnage), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_MaxTonnage", "Maximum Tonnage:");
            BHPropertyUtil.CreateProperty(m_SearchTeleCranes, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchTeleCranes), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchTeleCranes", "Search Telescopic cranes");
            BHPropertyUtil.CreateProperty(m_SearchLatticeCranes, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchLatticeCranes), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchLatticeCranes", "Search Lattice cranes");
            BHPropertyUtil.CreateProperty(m_SearchOnTires, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchOnTires), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchOnTires", "Search charts On Tires");
            BHPropertyUtil.CreateProperty(m_SearchOnOutriggers, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchOnOutriggers), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchOnOutriggers", "Search charts On Outriggers");
            BHPropertyUtil.CreateProperty(m_SearchOnCrawlers, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchOnCrawlers), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchOnCrawlers", "Search charts On Crawlers");
            BHPropertyUtil.CreateProperty(m_SearchJib, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchJib), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchJib", "Search Jib charts");
            BHPropertyUtil.CreateProperty(m_SearchRestrictedRange, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.SearchRestrictedRange), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_SearchRestrictedRange", "Search restricted range charts");
            BHPropertyUtil.CreateProperty(m_PercentageChartCapList, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.PercentageChartCapList), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_PercentageChartCapList", "% of Chart Cap:");
            BHPropertyUtil.CreateProperty(m_FindFirstResult, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.FindFirstResult), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_FindFirstResult", "Find first results for each crane");
            BHPropertyUtil.CreateProperty(m_FindMultipleResults, this, Strong.PropertyInfo((_3DLPSearchSetupPg3PanelManager x) => x.FindMultipleResults), m_localization, "ID_RTEditor_3DLPSearchSetupPg3PanelManager_FindMultipleResults", "Find multiple results per crane");
        }
        
        // Used for initialization
        public override void Init()
        {
            // Order matters here: properties are bound before the listeners are attached to the
            // same editors. The panel is cleared and a server update is requested last, so the
            // server's values arrive into editors that are already bound.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        // Called when the object is destroyed - Clean up
        public override void OnDestroy()
        {
        }

        // Apply settings from that we got from the server
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // Throws InvalidCastException if given another parameter type. A null argument leaves
            // the getter to create a default parameter, so the reads below still succeed.
            PanelParameter = (SearchSetupPg3PanelParameter)_abstractParameter;
            
            SearchAllMyCranes = PanelParameter.allMyCranes;
            SearchAllCranesOneGroup = PanelParameter.allMyCranesInOneCraneGroup;
            SearchMyCranesSpecificManufacturer = PanelParameter.allCranesFromManufacturer;
            SearchAllCranesOneBranch = PanelParameter.allCranesICraneTexBranch;
            SearchSpecificCranes = PanelParameter.specificCranes;
            // Each dropdown or message is shown only when its own radio option is true. If the
            // server marks more than one option true, more than one dropdown can be visible.
            m_CraneGroup.gameObject.SetActive(SearchAllCranesOneGroup);
            m_CraneMake.gameObject.SetActive(SearchMyCranesSpecificManufacturer);
            m_CraneBranch.gameObject.SetActive(SearchAllCranesOneBranch);
            m_IndividualCraneMessage.gameObject.SetActive(SearchSpecificCranes);

            // An option list may be missing from the server data. In that case the dropdown keeps
            // its current options and selection.
            if (PanelParameter.craneGroups != null)
            {
                m_CraneGroup.UpdateOptions(PanelParameter.craneGroups.listText);
                // The server's group index is one higher than the dropdown index. For example, a
                // server selectedIndex of 3 selects dropdown option 2. Make and branch use the
                // server index unchanged.
                m_CraneGroup.LinkedSetInputField(PanelParameter.craneGroups.selectedIndex - 1);
            }

            if (PanelParameter.craneMakes != null)
            {
                m_CraneMake.UpdateOptions(PanelParameter.craneMakes.listText);
                m_CraneMake.LinkedSetInputField(PanelParameter.craneMakes.selectedIndex);                
            }
            
            if (PanelParameter.craneBranches != null)
            {
                m_CraneBranch.UpdateOptions(PanelParameter.craneBranches.listText);
                m_CraneBranch.LinkedSetInputField(PanelParameter.craneBranches.selectedIndex);
            }

            MinTonnage = PanelParameter.minTonnage;
            MaxTonnage = PanelParameter.maxTonnage;
            SearchTeleCranes = PanelParameter.searchTelescopicCranes;
            SearchLatticeCranes = PanelParameter.searchLatticeCranes;
            SearchOnTires = PanelParameter.searchChartsOnTires;
            SearchOnOutriggers = PanelParameter.searchChartsOnOutriggers;
            SearchOnCrawlers = PanelParameter.searchChartsOnCrawlers;
            SearchJib = PanelParameter.searchJibCharts;
            SearchRestrictedRange = PanelParameter.searchRestrictedRangeCharts;
            
            // A server value that matches no member, such as 65, still casts to the enum, but as
            // an unnamed value.
            PercentageChartCapList = (PercentAgeChartCap)PanelParameter.percentOfChartCap;
            
            FindFirstResult = PanelParameter.findFirstResultForEachCrane;
            FindMultipleResults = PanelParameter.findMultipleResultsPerCrane;
            
            
        }
        
        // Build a Parameter so that we can send it to the server
        public override AbstractParameter GetUpdatedParameter()
        {
            // Writes into the same object that UpdateMenu stored. On a first send before any
            // server data, this is the lazily created default.
            PanelParameter.allMyCranes = SearchAllMyCranes;
            PanelParameter.allMyCranesInOneCraneGroup = SearchAllCranesOneGroup;
            PanelParameter.allCranesFromManufacturer = SearchMyCranesSpecificManufacturer;
            PanelParameter.allCranesICraneTexBranch = SearchAllCranesOneBranch;
            PanelParameter.specificCranes = SearchSpecificCranes;

            // Selections are written only for lists that exist. Without a list from the server,
            // the chosen index has nowhere to go and is dropped.
            if (PanelParameter.craneMakes != null)
                PanelParameter.craneMakes.selectedIndex = CraneMake;
            // Reverses the shift from UpdateMenu. For example, dropdown option 2 is sent back as
            // 3.
            if (PanelParameter.craneGroups != null)
                PanelParameter.craneGroups.selectedIndex = CraneGroup + 1;
            if (PanelParameter.craneBranches != null)
                PanelParameter.craneBranches.selectedIndex = CraneBranch;

            PanelParameter.minTonnage = MinTonnage;
            PanelParameter.maxTonnage = MaxTonnage;
            PanelParameter.searchTelescopicCranes = SearchTeleCranes;
            PanelParameter.searchLatticeCranes = SearchLatticeCranes;
            PanelParameter.searchChartsOnTires = SearchOnTires;
            PanelParameter.searchChartsOnOutriggers = SearchOnOutriggers;
            PanelParameter.searchChartsOnCrawlers = SearchOnCrawlers;
            PanelParameter.searchJibCharts = SearchJib;
            PanelParameter.searchRestrictedRangeCharts = SearchRestrictedRange;

            // Sends the percentage as an int. For example, _90p becomes 90.
            PanelParameter.percentOfChartCap = (int)PercentageChartCapList;

            PanelParameter.findFirstResultForEachCrane = FindFirstResult;
            PanelParameter.findMultipleResultsPerCrane = FindMultipleResults;

            // Returns the stored object itself, not a copy, so later edits to these fields also
            // change what PanelParameter holds.
            return PanelParameter;
        }



        ////////////////////// BELOW THIS ARE SEND AND RECIEVE FUNCTIONS THAT OVERRIDE network_panel_manager.  THEY HANDLE THE INTERACTION WITH THE SERVER AND THE SPECIFIC LOCATIONS THE SCRIPT NEEDS TO SEND. //////////
        
        // This function returns the URI. If this returns an empty string, the obect will check every other URI generated from other functions below
        // This way we don't have to build all URIs just to see which one of the X amount of functions contains the command
        public override string GetURI()
        {
            return URILibrary.SearchSetupPg3();
        }

        // Return the command of this object - This is used to find a uri, starting with "/UIType/Panels" + "CommandSelf()" - Change Command to whatever you like
        public override string GetCommandName()
        {
            return "SearchSetupPg3";
        }


        /// <summary>
        /// Entry point for starting the search. The overlap test runs every time, before any
        /// settings are sent.
        /// </summary>
        public void StartSearch()
        {
            // When an overlap is found, the dialog's "Do Search" button runs DoSearch, so the user
            // can still go ahead. Closing the dialog sends nothing.
            if (LoadOrRiggingIntersects())
                DialogPopUp.CreateNew("The load or rigging is intersecting with another object. The search may not find any results.", "Warning")
                    .AddButton(DoSearch, "Do Search", true)
                    .AddClose("Close")
                    .HideDoNotShow();
            else
                DoSearch();
        }

        void DoSearch()
        {
            // Searching specific cranes needs another screen before a search can start. Every
            // other option starts the search directly.
            if (SearchSpecificCranes)
            {
                // The next step is handed to SendServerUpdates as a callback rather than called
                // here.
                SendServerUpdates(MoveToNextFullScreen);
            }
            else
            {
                SendServerUpdates(SendSearchStartToServer);
            }
        }

        void SendSearchStartToServer()
        {
            // The loading panel is looked up on the same object as SearchProgressManager. If
            // either is missing from the scene, the calls below throw NullReferenceException.
            SearchProgressManager searchProgressManager = FindObjectOfType<SearchProgressManager>();
            LoadingPanel loadingPanel = searchProgressManager.GetComponent<LoadingPanel>();
            // Opens the loading panel with a "Cancel" button. It is made interactable and set to
            // block raycasts so it can take clicks while the search runs.
            loadingPanel.OpenLoadingPanel("Doing Search", true, "Cancel");
            loadingPanel.SetInteractable(true);
            loadingPanel.SetBlocksRayCast(true);
            // Starts the search through the progress manager once the loading panel is showing.
            searchProgressManager.SearchStart();
        }
        
        // This clears the input fields in the editor - Nothing is sent to server
        public override void ClearPanel()
        {
            base.ClearPanel();
        }
        
        // This Feeds the editor with the correct data - Nothing is sent to server
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        // This updates the editors if they are active - Nothing is sent to server
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }
        
        // This updates the editor values - Nothing is sent to server
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }
        
        // This listens to the certain editors for changes on EndEdit - EndEdit then triggers the SetProperty() function
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // The helper differs by editor type: toggle, enum or dropdown field, and input field.
            // Only the five radio-button handlers do any work. The rest of the handlers are empty.
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchAllMyCranes.transform, SetSearchAllMyCranes);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchAllCranesOneGroup.transform, SetSearchAllCranesOneGroup);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchMyCranesSpecificManufacturer.transform, SetSearchMyCranesSpecificManufacturer);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchAllCranesOneBranch.transform, SetSearchAllCranesOneBranch);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchSpecificCranes.transform, SetSearchSpecificCranes);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_CraneGroup.transform, SetCraneGroup);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_CraneMake.transform, SetCraneMake);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_CraneBranch.transform, SetCraneBranch);
            BHPropertyUtil.OnEndEditListenerToIF(m_MinTonnage.transform, SetMinTonnage);
            BHPropertyUtil.OnEndEditListenerToIF(m_MaxTonnage.transform, SetMaxTonnage);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchTeleCranes.transform, SetSearchTeleCranes);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchLatticeCranes.transform, SetSearchLatticeCranes);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchOnTires.transform, SetSearchOnTires);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchOnOutriggers.transform, SetSearchOnOutriggers);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchOnCrawlers.transform, SetSearchOnCrawlers);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchJib.transform, SetSearchJib);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SearchRestrictedRange.transform, SetSearchRestrictedRange);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_PercentageChartCapList.transform, SetPercentageChartCapList);
            BHPropertyUtil.OnEndEditListenerToToggle(m_FindFirstResult.transform, SetFindFirstResult);
            BHPropertyUtil.OnEndEditListenerToToggle(m_FindMultipleResults.transform, SetFindMultipleResults);
        }
        

        void SetSearchAllMyCranes()
        {
            // Hides all crane dropdowns and the message. "All my cranes" needs no extra input.
            ToggleOffCraneDropDowns();
        }

        void SetSearchAllCranesOneGroup()
        {
            // Everything is hidden first, then only the matching control is shown again. This
            // keeps at most one visible after a click, even if an older option's control was open.
            ToggleOffCraneDropDowns();
            m_CraneGroup.gameObject.SetActive(SearchAllCranesOneGroup);
        }

        void SetSearchMyCranesSpecificManufacturer()
        {
            ToggleOffCraneDropDowns();
            m_CraneMake.gameObject.SetActive(SearchMyCranesSpecificManufacturer);
        }

        void SetSearchAllCranesOneBranch()
        {
            ToggleOffCraneDropDowns();
            m_CraneBranch.gameObject.SetActive(SearchAllCranesOneBranch);
        }

        void SetSearchSpecificCranes()
        {
            ToggleOffCraneDropDowns();
            m_IndividualCraneMessage.gameObject.SetActive(SearchSpecificCranes);
        }

        /// <summary>
        /// Shared by all five radio handlers. It hides the three dropdowns and the specific-cranes
        /// message together.
        /// </summary>
        void ToggleOffCraneDropDowns()
        {
            m_CraneGroup.gameObject.SetActive(false);
            m_CraneMake.gameObject.SetActive(false);
            m_CraneBranch.gameObject.SetActive(false);
            m_IndividualCraneMessage.gameObject.SetActive(false);
        }

        void SetCraneGroup()
        {

        }

        void SetCraneMake()
        {

        }

        void SetCraneBranch()
        {

        }

        void SetMinTonnage()
        {

        }

        void SetMaxTonnage()
        {

        }

        void SetSearchTeleCranes()
        {

        }

        void SetSearchLatticeCranes()
        {

        }

        void SetSearchOnTires()
        {

        }

        void SetSearchOnOutriggers()
        {

        }

        void SetSearchOnCrawlers()
        {

        }

        void SetSearchJib()
        {

        }

        void SetSearchRestrictedRange()
        {

        }

        void SetPercentageChartCapList()
        {

        }

        void SetFindFirstResult()
        {

        }

        void SetFindMultipleResults()
        {

        }

        public void LaunchCraneSearchTutorial()
        {
            // Opens the crane-search tutorial page on the host returned by
            // URILibrary.GetRemoteHost, using the system's default handler.
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }

        /////// Check load to make sure search is valid

        bool LoadOrRiggingIntersects()
        {
            // Short-circuits: the rigging test runs only when no load overlap was found.
            return IsLoadIntersectingAnObject() || IsRiggingIntersectingAnObject();
        }

        bool IsRiggingIntersectingAnObject()
        {
            Debug.LogError("We didn't check rigging intersections. We probably should.");
            return false;
        }

        bool IsLoadIntersectingAnObject()
        {
            // Crane indices run from 0 to the count minus one. The count is recomputed on each
            // pass through the loop, and cranes with no load are skipped.
            for (int i = 0; i < GetCraneCount(); i++)
            {
                GameObject load = GetLoad(i);
                if (load != null)
                {
                    // The load is briefly moved to the origin with no rotation. This way the
                    // renderers' world-space bounds measure its unrotated size, not an
                    // axis-aligned box grown by its rotation.
                    Vector3 originalPosition = load.transform.position;
                    Quaternion originalRotation = load.transform.rotation;
                    load.transform.position = Vector3.zero;
                    load.transform.rotation = Quaternion.identity;
                    // A new Bounds starts at the origin with zero size, and each renderer's bounds
                    // are merged into it.
                    Bounds loadBounds = new Bounds();
                    foreach (MeshRenderer meshRenderer in load.GetComponentsInChildren<MeshRenderer>())
                    {
                        loadBounds.Encapsulate(meshRenderer.bounds);
                    }
                    // The position and rotation are restored before the physics query, so the
                    // load's real placement is used and the scene is left as it was.
                    load.transform.position = originalPosition;
                    load.transform.rotation = originalRotation;
                    // The box is centred on the load's pivot position, uses the measured
                    // half-extents and is turned by the load's own rotation.
                    Collider[] overlappingColliders = Physics.OverlapBox(originalPosition, loadBounds.extents, originalRotation);
                    // The crane's rigging object is looked up for the same index i. It is used to
                    // leave out rigging colliders below.
                    Transform rigging = Utilities.GetLevelObjOnCrane(i, CraneLevel.RIGGING).transform;
                    foreach (Collider coll in overlappingColliders)
                    {
                        // Skips colliders whose parent is the load or the rigging, or whose
                        // grandparent is the rigging. Only these levels of the hierarchy are
                        // checked.
                        if (coll.transform.parent != load.transform && coll.transform.parent != rigging &&
                            (coll.transform.parent == null || coll.transform.parent.parent != rigging))
                        {
                            // Also skips colliders whose parent carries a Description reading
                            // "Crane Search Parameters". The out variable d is reused by the next
                            // check.
                            if (coll.transform.parent == null || !coll.transform.parent.TryGetComponent(out Description d) ||
                                (d.description != "Crane Search Parameters"))
                            {
                                // Last, skips a collider whose own Description reads "Crane Search
                                // Parameters". Any collider that passes all three filters counts
                                // as an overlap and ends the search at once.
                                if (!coll.transform.TryGetComponent(out d) ||
                                    (d.description != "Crane Search Parameters"))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        int GetCraneCount()
        {
            int numberOfCranes = 0;
            // Only direct children of the first Jobsite found are counted. The method throws if
            // the scene has no Jobsite.
            foreach (Transform c in FindObjectOfType<Jobsite>().transform)
            {
                // A child counts as a crane if its name contains an upper-case "C" (the match is
                // case-sensitive) or if it has the crane-data component.
                if (c.name.Contains("C") ||
                    c.GetComponent<GalraTix.LVCraneData>())
                {
                    numberOfCranes++;
                }
            }
            return numberOfCranes;
        }
        
        GameObject GetLoad(int craneID)
        {
            // Scans every Description in the scene on each call, so the cost grows with the scene
            // and is repeated for each crane.
            Description[] descriptions = FindObjectsOfType<Description>();
            for (int i = 0; i < descriptions.Length; i++)
            {
                // A match needs the description "Load", the same crane index as craneID, and a
                // parent with no Description. The last rule picks the top-level load object, not a
                // part inside it.
                if (descriptions[i].description == "Load" && Utilities.FindCraneParent(descriptions[i].transform) == craneID &&
                    descriptions[i].transform.parent.GetComponent<Description>() == null)
                {
                    return descriptions[i].gameObject;
                }
            }
            // Null means this crane has no load. IsLoadIntersectingAnObject skips that crane.
            return null;
        }
    }
}
