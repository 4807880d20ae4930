/*
 * Lets the user build an explicit list of crane models to search, kept in a server-owned
 * parameter. When the filter is visible, one toggle per manufacturer is created; choosing one
 * posts the parameter to a separate endpoint and rebinds the model list from the reply. Add and
 * remove buttons copy entries by name between the model list and the to-search list. Each change
 * recalculates the warnings and whether Next is enabled. Because all edits write straight into
 * PanelParameter, GetUpdatedParameter simply returns it, and Next sends it before starting the
 * search.
 */
using System.Collections;
using System.Collections.Generic;
using Battlehub.RTEditor;
using LitJson;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using RadioButtonModel = BackendUIModel.RadioButtonModel;

namespace NovaEditors
{
    public class _3DLPSearchSpecificCranesManager : NetworkedPanelManager
    {
        TextField[] textFields;

        #region member variables

        /// <summary>
        /// Lazily creates an empty parameter so reads before the first server reply do not hit
        /// null.
        /// </summary>
        private SearchChooseCraneParameter PanelParameter
        {
            get
            {
                return panelParameter ?? (panelParameter = new SearchChooseCraneParameter());
            }
            set
            {
                panelParameter = value;
            }
        }
        private SearchChooseCraneParameter panelParameter;
        #endregion

        #region Unity LifeCycle
        private void Awake()
        {
            // Binders and the manufacturer ToggleGroup are set up in Awake, not OnEnable, so they
            // are added once per instance rather than on every enable.
            CraneModels.AddDataBinder<RadioButtonModel, ToggleSelectVisuals>(PopulateCraneModels);
            CranesModelsToSearch.AddDataBinder<RadioButtonModel, ToggleSelectVisuals>(PopulateCranesToSearch);
            manufacturerToggleGroup = FilterSection.gameObject.AddComponent<ToggleGroup>();
        }

        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            //Subscribe the updating functions to events
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            SearchChooseCraneCommand.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();

            //Request a menu update upon drawing the component
            RequestServerUpdate();

            // These handlers are anonymous lambdas and cannot be removed with -=. OnDisable clears
            // them with RemoveAllClickListeners instead.
            AddAllCranesButton.Clicked += () => AddCranes(false);
            AddSelectedCranesButton.Clicked += () => AddCranes(true);
            RemoveAllCranesButton.Clicked += RemoveAllCranes;
            RemoveSelectedCranesButton.Clicked += RemoveSelectedCranes;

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
            SearchChooseCraneCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            AddAllCranesButton.RemoveAllClickListeners();
            AddSelectedCranesButton.RemoveAllClickListeners();
            RemoveAllCranesButton.RemoveAllClickListeners();
            RemoveSelectedCranesButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }
        #endregion

        #region Panel Manager Overrides and Helper Methods

        #region Editors
        //Menu sub-sections
        [Header("Menu Sub Sections")]
        [SerializeField]
        Transform FilterSection;
        [SerializeField]
        Transform CranesSection;
        [SerializeField]
        Transform CranesToSearchSection;

        [Header("Lists")]
        [SerializeField] Transform Manufacturer;
        [SerializeField] Toggle togglePrefab;
        private ToggleGroup manufacturerToggleGroup;
        [SerializeField] ListView CraneModels;
        [SerializeField] ListView CranesModelsToSearch;

        [Header("Warnings")]
        [SerializeField]
        GameObject craneModelSelectionWarning;
        [SerializeField]
        GameObject cranesToSearchSelectionWarning;

        [Header("Buttons")]
        [SerializeField]
        private Button AddAllCranesButton;
        [SerializeField]
        private Button AddSelectedCranesButton;
        [SerializeField]
        private Button RemoveAllCranesButton;
        [SerializeField]
        private Button RemoveSelectedCranesButton;

        [Header("Navigation Buttons")]
        [SerializeField]
        private Button BackButton;
        [SerializeField]
        private Button NextButton;

        /// <summary>
        /// Left empty, but still called from OnEnable and OnDisable. This panel wires its inputs
        /// through list binders and manufacturer toggles instead.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
        }

        public void RemoveInputFieldListeners()
        {
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (SearchChooseCraneParameter)_abstractParameter;

            // Manufacturer toggles are rebuilt only when the filter is visible. The group is
            // emptied and old children destroyed first, so repeated updates do not pile up toggles
            // or leave stale ones in the group.
            if (PanelParameter.filter.visible)
            {
                manufacturerToggleGroup.ClearAllToggles();
                foreach (Transform oldToggle in Manufacturer) Destroy(oldToggle.gameObject);
                PopulateManufacturer(PanelParameter.craneMakeList.listText);
            }

            // Both lists are rebound on every update. Binding resets each item's selected flag to
            // false, so any earlier selection is dropped.
            CraneModels.SetDataSource(PanelParameter.craneModelList);
            CranesModelsToSearch.SetDataSource(PanelParameter.cranesToSearch);

            // All three sections share the filter.visible flag. With the filter hidden, the whole
            // crane selection area is hidden along with it.
            FilterSection.gameObject.SetActive(PanelParameter.filter.visible);
            CranesSection.gameObject.SetActive(PanelParameter.filter.visible);
            CranesToSearchSection.gameObject.SetActive(PanelParameter.filter.visible);

            ToggleWarningMessages();
            ToggleNextButton();
            HideFieldVisuals();
        }

        /// <summary>
        /// Each toggle's closure captures its own manufacturer string. RemoveAllListeners on a
        /// fresh instance clears listeners that came with the prefab before the panel's own handler
        /// is added.
        /// </summary>
        private void PopulateManufacturer(List<string> manufacturers)
        {
            foreach (var manufacturer in manufacturers)
            {
                var toggle = Instantiate(togglePrefab, Manufacturer.transform);
                toggle.GetComponentInChildren<Nova.TextBlock>().Text = manufacturer;
                toggle.RemoveAllListeners();
                toggle.Toggled += (t, b) => MakeSelected(manufacturer, b);
                manufacturerToggleGroup.AddToggle(toggle);
            }

            Manufacturer.transform.GetComponent<UIBlock>().CalculateLayout();
        }

        /// <summary>
        /// A bound target can be bound again for another item, so listeners from earlier binds are
        /// removed before adding one for the current model. Both the visual toggle and the model's
        /// selected flag start at false.
        /// </summary>
        private void PopulateCraneModels(Nova.Data.OnBind<global::BackendUIModel.RadioButtonModel> evt, ToggleSelectVisuals target, int index)
        {
            target.Label.Text = evt.UserData.name;
            target.toggle.ToggledOn = false;
            evt.UserData.selected = false;
            target.toggle.RemoveAllListeners();
            target.toggle.Toggled += (t, b) => ToggleCrane(evt.UserData, b);
        }

        /// <summary>
        /// Same binding as PopulateCraneModels, applied to the to-search list. Selections in the
        /// two lists are held on separate model objects.
        /// </summary>
        private void PopulateCranesToSearch(Nova.Data.OnBind<global::BackendUIModel.RadioButtonModel> evt, ToggleSelectVisuals target, int index)
        {
            target.Label.Text = evt.UserData.name;
            target.toggle.ToggledOn = false;
            evt.UserData.selected = false;
            target.toggle.RemoveAllListeners();
            target.toggle.Toggled += (t, b) => ToggleCrane(evt.UserData, b);
        }

        /// <summary>
        /// Writes the flag into the bound model itself. The warnings and the Next button are then
        /// recalculated from the lists.
        /// </summary>
        private void ToggleCrane(RadioButtonModel radioButtonModel, bool selected)
        {
            radioButtonModel.selected = selected;
            ToggleWarningMessages();
            ToggleNextButton();
        }

        private void MakeSelected(string selectedText, bool isOn)
        {
            // Only a toggle turning on sends a request; switch-off events are ignored.
            if (isOn == false) return;

            PanelParameter.craneMakeList.selectedText = selectedText;
            SelectCraneMake();
        }

        private void SelectCraneMake()
        {
            // Posts the full current parameter, with the chosen make in selectedText, to the make
            // endpoint. The reply is handled in ReceiveProgressData.
            IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(URILibrary.SearchChooseMake(),
                this.GetUpdatedParameter(), ReceiveProgressData);
        }

        private void ReceiveProgressData(string aParams)
        {
            // The reply fully replaces PanelParameter via LitJson. Only the model list is rebound
            // here, and neither the warnings nor the Next button are recalculated.
            PanelParameter = JsonMapper.ToObject<SearchChooseCraneParameter>(aParams);
            this.CraneModels.SetDataSource(PanelParameter.craneModelList);
        }

        private void ToggleNextButton()
        {
            var show = false;

            // With the filter visible, Next requires at least one entry in cranesToSearch, so one
            // added crane enables it. Otherwise at least one model must be ticked in
            // craneModelList.
            if (PanelParameter.filter.visible)
            {
                show = PanelParameter.cranesToSearch.Count > 0;
            }
            else
            {
                show = AreSomeSelected(PanelParameter.craneModelList);
            }

            NextButton.Interactable = show;
        }

        private void ToggleWarningMessages()
        {
            // Follows the same split as ToggleNextButton. With the filter visible, only the
            // to-search warning can show, and only when that list is empty. Otherwise each warning
            // shows while nothing is ticked in its own list.
            if (PanelParameter.filter.visible)
            {
                craneModelSelectionWarning.gameObject.SetActive(false);
                cranesToSearchSelectionWarning.gameObject.SetActive(PanelParameter.cranesToSearch.Count == 0);
            }
            else
            {
                craneModelSelectionWarning.gameObject.SetActive(!AreSomeSelected(PanelParameter.craneModelList));
                cranesToSearchSelectionWarning.gameObject.SetActive(!AreSomeSelected(PanelParameter.cranesToSearch));
            }
        }

        /// <summary>
        /// Returns true at the first selected entry; an empty list gives false.
        /// </summary>
        private bool AreSomeSelected(List<RadioButtonModel> list)
        {
            foreach (var radioButtonModel in list)
            {
                if (radioButtonModel.selected) return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns URI string to post requests to
        /// </summary>
        /// <returns></returns>
        public override string GetURI()
        {
            return URILibrary.SearchChooseCrane();
        }

        /// <summary>
        /// Returns command name typically for error messages
        /// </summary>
        /// <returns></returns>
        public override string GetCommandName()
        {
            return "SearchChooseCraneCommand";
        }

        /// <summary>
        /// This method takes the fields in the menu and updates the parameter.
        /// </summary>
        /// <returns></returns>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Returns the cached object unchanged, because toggles and the add and remove buttons
            // already edit it in place.
            return PanelParameter;
        }
        #endregion

        /// <summary>
        /// This method is used to hide the focus visuals from the input field
        /// It is triggered after the menu is updated.
        /// </summary>
        private void HideFieldVisuals()
        {
            foreach (TextField field in textFields)
            {
                field.HideAllVisuals();
            }
        }

        /// <summary>
        /// Names already in the to-search list are skipped, so an add never creates duplicates. For
        /// example, with models A (ticked) and B, and A already listed, adding selected cranes adds
        /// nothing, while adding all cranes adds only B.
        /// </summary>
        public void AddCranes(bool addOnlySelected = false)
        {
            var CraneModelsList = CraneModels.GetDataSource<RadioButtonModel>();
            var CranesModelsToSearchList = CranesModelsToSearch.GetDataSource<RadioButtonModel>();
            
            foreach (var VARIABLE in CraneModelsList)
            {
                if (ListContainsByLabel(CranesModelsToSearchList, VARIABLE.name) == false)
                {
                    if (VARIABLE.selected && addOnlySelected)
                    {
                        // Adds a copy of the model, so its selected flag is not shared by both lists.
                        PanelParameter.cranesToSearch.Add(JsonMapper.ToObject<RadioButtonModel>(JsonMapper.ToJson(VARIABLE)));
                    }
                    else if (addOnlySelected == false)
                    {
                        PanelParameter.cranesToSearch.Add(JsonMapper.ToObject<RadioButtonModel>(JsonMapper.ToJson(VARIABLE)));
                    }
                }
            }

            // After adding, the remove buttons are shown only if the to-search list has at least
            // one entry.
            CranesModelsToSearch.SetDataSource(PanelParameter.cranesToSearch);
            RemoveAllCranesButton.gameObject.SetActive( PanelParameter.cranesToSearch.Count > 0);
            RemoveSelectedCranesButton.gameObject.SetActive( PanelParameter.cranesToSearch.Count > 0);
            ToggleWarningMessages();
            ToggleNextButton();
        }

        /// <summary>
        /// Membership is decided by name alone, so two models with the same name count as the same
        /// crane.
        /// </summary>
        private bool ListContainsByLabel(IList<RadioButtonModel> toggleList, string label)
        {
            foreach (var radioButtonModel in toggleList)
            {
                if (radioButtonModel.name == label)
                {
                    return true;
                }
            }

            return false;
        }
        
        public void RemoveAllCranes()
        {
            PanelParameter.cranesToSearch.Clear();
            CranesModelsToSearch.SetDataSource(PanelParameter.cranesToSearch);
            RemoveSelectedCranesButton.gameObject.SetActive(false);
            RemoveAllCranesButton.gameObject.SetActive(false);
            ToggleWarningMessages();
            ToggleNextButton();
        }

        public void RemoveSelectedCranes()
        {
            var CranesModelsToSearchList = CranesModelsToSearch.GetDataSource<RadioButtonModel>();

            // Walks backwards so that removing an item does not shift the indexes still to be
            // visited. The same name is also removed from PanelParameter's list, in case it is a
            // different list instance.
            for (int i = CranesModelsToSearchList.Count - 1; i >= 0; i--)
            {
                if (CranesModelsToSearchList[i].selected)
                {
                    var crane = CranesModelsToSearchList[i];
                    CranesModelsToSearchList.Remove(crane);
                    PanelParameter.cranesToSearch.RemoveAll(m => m.name == crane.name);
                }
            }

            // Rebinds PanelParameter's list, from which the selected cranes were also removed.
            CranesModelsToSearch.SetDataSource(PanelParameter.cranesToSearch);
            RemoveSelectedCranesButton.gameObject.SetActive( PanelParameter.cranesToSearch.Count > 0);
            RemoveAllCranesButton.gameObject.SetActive( PanelParameter.cranesToSearch.Count > 0);
            ToggleWarningMessages();
            ToggleNextButton();
        }

        public void StartSearch()
        {
            // The current parameter is sent first, and the search starts only through the
            // callback.
            SendServerUpdates(SearchProgressManager.SearchStart);
        }
        #endregion
    }
}
