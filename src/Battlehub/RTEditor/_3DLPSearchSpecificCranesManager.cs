/*
 * Drives a crane-picking search dialog whose state is one SearchChooseCraneParameter, received
 * from the server and sent back to it. UpdateMenu rebuilds toggle lists for makes, models and
 * cranes to search from that parameter. Picking a make posts the parameter to a make endpoint, and
 * the reply repopulates only the model list. The add and remove methods move model toggles into
 * the cranes-to-search container and mirror their RadioButtonModel in parameter.cranesToSearch;
 * each such change then re-evaluates the warnings and the Next button. When filter.visible is
 * false, the make and search sections are hidden and Next depends on model selection alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor {

    /// <summary>
    /// Handles the specific cranes for the search.
    /// </summary>
    public class _3DLPSearchSpecificCranesManager : NetworkedPanelManager {

        // Private Variables --
        private SearchChooseCraneParameter panelParameter;

        // Lists --
        private List<ToggleSelect> craneMakeList = new List<ToggleSelect>();
        /// <summary>
        /// Toggles instantiated into craneModelContainer, one per entry of the parameter's
        /// craneModelList, rebuilt on every menu update and make reply.
        /// </summary>
        private List<ToggleSelect> craneModelList = new List<ToggleSelect>();
        /// <summary>
        /// Toggles shown in selectedCraneContainer, kept alongside PanelParameter.cranesToSearch;
        /// when the filter is visible, its Count alone decides the Next button and the search
        /// warning.
        /// </summary>
        private List<ToggleSelect> cranesToSearchList = new List<ToggleSelect>();

        // Properties --
        /// <summary>
        /// The parameter data from the server.
        /// </summary>
        private SearchChooseCraneParameter PanelParameter {
            // Creates an empty parameter on first read, so the toggle and warning logic gets
            // defaults instead of null before the server has replied.
            get {
                if ( panelParameter == null) {
                    panelParameter = new SearchChooseCraneParameter();
                }
                
                return panelParameter;
            }
            set {
                panelParameter = value;
            }
        }


        // Serialized Fields --
        [Header("Stuff and Things")]
        [SerializeField] private ToggleSelect togglePrefab;
        [SerializeField] private GameObject craneMakeHeader;
        [SerializeField] private GameObject craneMakeParent;
        [SerializeField] private GameObject cranesToSearchHeader;
        [SerializeField] private GameObject cranesToSearchParent;
        [SerializeField] private Transform craneMakeContainer;
        [SerializeField] private Transform craneModelContainer;
        [SerializeField] private Transform selectedCraneContainer;
        [SerializeField] private GameObject craneModelSelectionWarning;
        [SerializeField] private GameObject cranesToSearchSelectionWarning;

        [Header("Buttons")]
        [SerializeField] private Button addSelectedCranesButton;
        [SerializeField] private Button addAllCranesButton;
        [SerializeField] private GameObject cranesToSearchButtons;
        [SerializeField] private Button nextButton;
        [SerializeField] private GameObject craneModelButtons;

        [Header("Toggle Controls")]
        [SerializeField] private ToggleGroup craneMakeToggleGroup;

        // Overrides --
        public override void InitInspectors() {
            base.InitInspectors();
        }

        /// <summary>
        /// Creates the properties for the panel.
        /// </summary>
        public override void CreateProperties() {

        }

        public override void Init() {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        public override void OnDestroy() {
            
        }

        /// <summary>
        /// Overrided: Clears the panel down to an empty state
        /// </summary>
        public override void ClearPanel() {
            base.ClearPanel();

        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay) {
            base.UpdatePanel(_objectDataDisplay);

        }

        public override void UpdateActiveEditors() {
            base.UpdateActiveEditors();

        }

        public override void UpdateEditorValues(bool bTransformOnly = false) {
            base.UpdateEditorValues(bTransformOnly);

        }

        public override void SetupInputFieldListeners() {
            base.SetupInputFieldListeners();

        }

        /// <summary>
        /// The cast throws InvalidCastException for any other parameter type. Makes are rebuilt
        /// only when the filter is visible, while models and cranes to search are always rebuilt;
        /// colors are applied last so the new toggles pick them up.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter) {
            PanelParameter = (SearchChooseCraneParameter)_abstractParameter;

            if(PanelParameter.filter.visible) {
                PopulateCraneMakes(PanelParameter);
            }

            PopulateCraneModels(PanelParameter);
            PopulateCranesToSelect(PanelParameter);

            craneMakeParent.gameObject.SetActive(PanelParameter.filter.visible);
            craneMakeHeader.gameObject.SetActive(PanelParameter.filter.visible);
            cranesToSearchParent.gameObject.SetActive(PanelParameter.filter.visible);
            cranesToSearchHeader.gameObject.SetActive(PanelParameter.filter.visible);
            craneModelButtons.SetActive(PanelParameter.filter.visible);
            ToggleWarningMessages();
            ToggleNextButton();

            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();
        }

        private void PopulateCraneMakes(SearchChooseCraneParameter parameter) {

            // Old make toggles are destroyed first so that repeated updates do not stack
            // duplicates in the container.
            Utilities.DestroyObjectsInList(craneMakeList);

            for( int i = 0; i < parameter.craneMakeList.listText.Count; i++) {
                ToggleSelect newToggle = Instantiate(togglePrefab, craneMakeContainer);
                newToggle.gameObject.name = parameter.craneMakeList.listText[i];

                // The label is copied into a local so each lambda captures its own string;
                // capturing listText[i] would read the shared loop variable i after the loop ends.
                var label = parameter.craneMakeList.listText[i];

                // The shared toggle group keeps only one make on at a time; the callback receives
                // the new on/off state.
                newToggle.InitializeToggle(label, (x) => MakeSelected(label, x), craneMakeToggleGroup);
                craneMakeList.Add(newToggle);
            }
        }


        /// <summary>
        /// Attaches all the crane models to the dialog.
        /// </summary>
        /// <param name="parameter"></param>
        private void PopulateCraneModels(SearchChooseCraneParameter parameter) {
            Utilities.DestroyObjectsInList(craneModelList);

            foreach ( var craneModel in parameter.craneModelList) {
                var newCrane = Instantiate(togglePrefab, craneModelContainer);
                newCrane.gameObject.name = craneModel.name;
                // In C# 5 and later the foreach variable is fresh per iteration, so each closure
                // updates its own model; no toggle group is passed, so models toggle
                // independently.
                newCrane.InitializeToggle(craneModel, () => { ToggleCrane(craneModel, newCrane); }, null);
                craneModelList.Add(newCrane);
            }

            // Both add buttons are hidden when there are no models, and their interactable flags
            // come from the server's parameter.
            addSelectedCranesButton.gameObject.SetActive(PanelParameter.craneModelList.Count > 0);
            addSelectedCranesButton.interactable = PanelParameter.addSelectedButton.interactable;
            addAllCranesButton.gameObject.SetActive(PanelParameter.craneModelList.Count > 0);
            addAllCranesButton.interactable = PanelParameter.addAllButton.interactable;
        }

        /// <summary>
        /// Attaches all the cranes to search to the dialog.
        /// </summary>
        /// <param name="parameter"></param>
        private void PopulateCranesToSelect(SearchChooseCraneParameter parameter) {
            Utilities.DestroyObjectsInList(cranesToSearchList);

            foreach ( var craneModel in parameter.cranesToSearch) {

                // Null entries and entries with empty names get no toggle. For example, three
                // entries with one null yield two toggles, so cranesToSearchList.Count can be
                // lower than cranesToSearch.Count.
                if( craneModel != null && !string.IsNullOrEmpty( craneModel.name) ) {
                    var newCrane = Instantiate(togglePrefab, selectedCraneContainer);
                    newCrane.InitializeToggle(craneModel, () => { ToggleCrane(craneModel, newCrane); }, null);
                    cranesToSearchList.Add(newCrane);
                }
                
            }
        }

        /// <summary>
        /// Copies the toggle's state into the shared model, so the next GetUpdatedParameter sends
        /// it to the server.
        /// </summary>
        private void ToggleCrane(BackendUIModel.RadioButtonModel radioButtonModel, ToggleSelect toggleSelect) {
            radioButtonModel.selected = toggleSelect.selected;
            ToggleWarningMessages();
            ToggleNextButton();
        }

        /// <summary>
        /// With the filter visible, two queued cranes enable Next even if none is ticked; with it
        /// hidden, Next is enabled only when at least one model is selected.
        /// </summary>
        private void ToggleNextButton() {
            bool toggle = false;

            if(PanelParameter.filter.visible) {
                toggle = cranesToSearchList.Count > 0;
            }
            else {
                toggle = AreSomeSelected(PanelParameter.craneModelList);
            }

            nextButton.interactable = toggle;
        }

        /// <summary>
        /// In filter mode the model warning is always hidden and the search warning shows only for
        /// an empty queue; otherwise both follow the selected flags of the parameter's lists.
        /// </summary>
        private void ToggleWarningMessages() {

            if(PanelParameter.filter.visible) {
                craneModelSelectionWarning.gameObject.SetActive(false);
                cranesToSearchSelectionWarning.gameObject.SetActive(cranesToSearchList.Count == 0);
                return;
            }

            craneModelSelectionWarning.gameObject.SetActive(!AreSomeSelected(PanelParameter.craneModelList));
            cranesToSearchSelectionWarning.gameObject.SetActive(!AreSomeSelected(PanelParameter.cranesToSearch));
        }

        /// <summary>
        /// Off events are ignored, because a ToggleGroup also reports the previously selected
        /// toggle turning off; only the newly chosen make posts to the server.
        /// </summary>
        private void MakeSelected(string selectedText, bool isOn) {
            if(!isOn) {
                return;
            }

            PanelParameter.craneMakeList.selectedText = selectedText;
            SelectCraneMake();

        }
        
        /// <summary>
        /// Returns false for an empty list and stops at the first selected model.
        /// </summary>
        private bool AreSomeSelected( List <BackendUIModel.RadioButtonModel> list) {

            foreach(var model in list ) {
                if(model.selected) {
                    return true;
                }
            }

            return false;
        }

        public override string GetURI() {
            return URILibrary.SearchChooseCrane();
        }

        public override string GetCommandName() {
            return "SearchChooseCraneCommand";
        }

        /// <summary>
        /// overridded
        /// </summary>
        /// <returns></returns>
        public override AbstractParameter GetUpdatedParameter() {
            // Returns the live parameter instance, so later edits by this panel change what was
            // handed out.
            Debug.Log("Updating parameter");
            return PanelParameter;
        }

        private void SelectCraneMake() {
            // Posts to the make endpoint rather than GetURI(), and routes the reply to
            // ReceiveProgressData instead of UpdateMenu.
            IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(URILibrary.SearchChooseMake(), GetUpdatedParameter(), ReceiveProgressData);
        }

        /// <summary>
        /// Receives the crane models from the server.
        /// </summary>
        /// <param name="aParams"></param>
        private void ReceiveProgressData(string aParams) {
            // The whole parameter is replaced by the reply, but only the model toggles are
            // rebuilt; the make toggles and the queued cranes stay as they were.
            PanelParameter = LitJson.JsonMapper.ToObject<SearchChooseCraneParameter>(aParams);
            PopulateCraneModels(PanelParameter);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();

        }

        /// <summary>
        /// Adds all the cranes to the cranes to search container.
        /// </summary>
        public void AddAllCranes() {
            // Skips models whose label is already queued. For example, with models A, B and C and
            // B already queued, clones of A and C are added and the queue grows from 1 to 3.
            foreach(var craneModelToggle in craneModelList) {

                if (ListContainsByLabel(cranesToSearchList, craneModelToggle.label) ) {
                    continue;
                }

                // The clone is placed in the search container and deselected so it can be marked
                // for removal on its own; the source model is marked selected and recorded in the
                // parameter.
                var newCrane = Instantiate(craneModelToggle, selectedCraneContainer);
                newCrane.selected = false;
                cranesToSearchList.Add(newCrane);

                craneModelToggle.radioButtonModel.selected = true;
                PanelParameter.cranesToSearch.Add(craneModelToggle.radioButtonModel);
            }
            cranesToSearchButtons.gameObject.SetActive(PanelParameter.cranesToSearch.Count > 0);
            ToggleWarningMessages();
            ToggleNextButton();

        }


        /// <summary>
        /// Adds selected cranes to the cranes to search container.
        /// </summary>
        public void AddSelectedCranes() {
            foreach (var craneModelToggle in craneModelList) {
                // Only ticked models whose label is not yet queued are added.
                if (ListContainsByLabel(cranesToSearchList, craneModelToggle.label) || !craneModelToggle.selected) {
                    continue;
                }

                var newCrane = Instantiate(craneModelToggle, selectedCraneContainer);
                newCrane.selected = false;
                cranesToSearchList.Add(newCrane);

                craneModelToggle.radioButtonModel.selected = true;
                PanelParameter.cranesToSearch.Add(craneModelToggle.radioButtonModel);
            }
            cranesToSearchButtons.gameObject.SetActive(PanelParameter.cranesToSearch.Count > 0);
            ToggleWarningMessages();
            ToggleNextButton();
        }

        /// <summary>
        /// A linear scan using exact string equality on labels.
        /// </summary>
        private bool ListContainsByLabel(List<ToggleSelect> toggleList, string label) {

            foreach(var toggle in toggleList ) {
                if(toggle.label == label) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes all Cranes
        /// </summary>
        public void RemoveAllCranes() {
            // The toggles, the list and the parameter's list are all emptied together so they stay
            // in step.
            Utilities.DestroyObjectsInList(cranesToSearchList);
            cranesToSearchList.Clear();
            PanelParameter.cranesToSearch.Clear();
            cranesToSearchButtons.gameObject.SetActive(false);
            ToggleWarningMessages();
            ToggleNextButton();
         }

        /// <summary>
        /// Removes the selected cranes
        /// </summary>
        public void RemoveSelectedCranes() {

            // A copy is edited, because removing from cranesToSearchList inside its own foreach
            // would throw InvalidOperationException.
            var tempList = new List<ToggleSelect>(cranesToSearchList);

            foreach ( var craneModel in cranesToSearchList ) {
                if ( craneModel != null && craneModel.selected) {
                    tempList.Remove(craneModel);
                    var removedModel = craneModel.radioButtonModel;
                    // Removes parameter entries matching by reference or by name, so every queued
                    // entry sharing that name goes at once.
                    PanelParameter.cranesToSearch.RemoveAll(m => m == removedModel || (m != null && removedModel != null && m.name == removedModel.name));
                    Destroy(craneModel.gameObject);
                }
            }
            cranesToSearchList = tempList;

            cranesToSearchButtons.gameObject.SetActive(PanelParameter.cranesToSearch.Count > 0);
            ToggleWarningMessages();
            ToggleNextButton();
        }

        /// <summary>
        /// Starts the search by sending the informaiton back to the server.
        /// </summary>
        public void StartSearch() {
            // SendSearchStartToServer is passed to SendServerUpdates as its callback.
            SendServerUpdates(SendSearchStartToServer);

        }

        /// <summary>
        /// Sends the search start request to the server so we can go to the search progress manager.
        /// </summary>
        private void SendSearchStartToServer() {
            // Requires a SearchProgressManager with a LoadingPanel component in the scene; the
            // loading panel is opened and made to block input before the search starts.
            var searchProgressPanel = FindObjectOfType<SearchProgressManager>();
            var loadingPanel = searchProgressPanel.GetComponent<LoadingPanel>();
            loadingPanel.OpenLoadingPanel("Doing Search", true, "Cancel");
            loadingPanel.SetInteractable(true);
            loadingPanel.SetBlocksRayCast(true);
            searchProgressPanel.SearchStart();
        }




    }
}
