/*
 * Keeps a crane-loads panel in step with a CraneLoadParameter that arrives through UpdateMenu. On
 * enable it subscribes to server-post completion, settings-changed and top-bar events, hooks every
 * input's change to SendUpdatesAtEndOfFrame, and calls RequestServerUpdate. UpdateMenu stores the
 * parameter and writes its values into toggles, dropdowns, number fields, two list views and the
 * result labels. GetUpdatedParameter does the reverse: it copies the current control values back
 * into that same stored instance and returns it. Flags on the parameter decide which sections are
 * shown, and reading back follows the same flags.
 */
using UnityEngine;
using NovaSamples.UIControls;
using Nova;
using System.Collections.Generic;
using Battlehub.RTEditor;
using static Nova.Data;
using UnityEngine.Events;

namespace NovaEditors
{
    /// <summary>
    /// Networked panel for crane loads: it supplies the URI and command name, wires the inputs,
    /// fills the panel from the parameter and packs the edits back into it.
    /// </summary>
    public class _3DLPCraneLoadsPanelManager : NetworkedPanelManager
    {
        #region variables
        //Sections
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform CalculationMethodSection;
        [SerializeField] private Transform CrawlerDimensionsSection;
        [SerializeField] private Transform ManufacturerDimensionsSection;
        [SerializeField] private Transform CraneWeightsSection;
        [SerializeField] private Transform UserDefinedWeightsSection;
        [SerializeField] private Transform ResultsSection;
        //CalculationMethodSection
        [Header("Calculation Method")]
        [SerializeField] private BoolEditor ManufacturerCharts;
        [SerializeField] private BoolEditor CraneWeights;
        //CrawlerDimensionsSection
        [Header("Crawler Dimensions")]
        [SerializeField] private DropDownEditor Crawlers;
        [SerializeField] private DropDownEditor GroundSurface;
        [SerializeField] private NumberEditor TrackWidth;
        [SerializeField] private NumberEditor MaxBearingLengthTrack;
        //ManufacturerCharts
        [Header("")]
        [SerializeField] private NumberEditor LiftRadius;
        [SerializeField] private NumberEditor LoadWeight;
        [SerializeField] private NumberEditor SwingAngle;
        //Misc Menu Buttons
        [Header("Menu Buttons")]
        [SerializeField] private NovaSamples.UIControls.Button CraneLoadsTutorialButton;
        [SerializeField] private NovaSamples.UIControls.Button PrintFriendlyPageButton;
        [SerializeField] private NovaSamples.UIControls.Button CalculationsButton;
        [Header("Messages")]
        [SerializeField] private Nova.TextBlock noCraneWeightsMessage;
        [SerializeField] private Nova.TextBlock ignoreWeightsNote;
        [SerializeField] private Nova.TextBlock warningMessage;
        [Header("Results")]
        [SerializeField] private Nova.TextBlock ResultA;
        [SerializeField] private Nova.TextBlock ResultB;
        [SerializeField] private Nova.TextBlock ResultC;
        [SerializeField] private Nova.TextBlock ResultD;
        [SerializeField] private Nova.TextBlock ResultF;
        [SerializeField] private Nova.TextBlock Result1;
        [SerializeField] private Nova.TextBlock Result2;
        [SerializeField] private Transform CriticalAngleRotator;
        [SerializeField] private Nova.TextBlock MaxLoad;
        [SerializeField] private UIBlock2D ResultImage;
        //Bearing Warning
        [Header("Misc")]
        [SerializeField] Nova.TextBlock BearingWarning;
        //Crane Weights
        [Header("Crane Weights")]
        [SerializeField] private ListView craneWeightContainer;
        [Header("User Defined Weights")]
        [SerializeField] private ListView userDefinedWeightContainer;

        /// <summary>
        /// Backing field for PanelParameter; it stays null until UpdateMenu assigns it or the
        /// getter first creates a default.
        /// </summary>
        private CraneLoadParameter panelParameter = null;


        //internal vars
        TextField[] textFields;

        #endregion

        #region Get Set Functions
        /// <summary>
        /// Lazily creates an empty CraneLoadParameter, so code that runs before the first
        /// UpdateMenu reads a default object rather than null.
        /// </summary>
        private CraneLoadParameter PanelParameter { 
            get 
            { 
                if(panelParameter == null)
                {
                    panelParameter = new CraneLoadParameter();
                }
                return panelParameter; 
            } 
            set 
            { 
                panelParameter = value; 
            }
        }

        #endregion
        #region unity functions
        private void Awake()
        {
            // Two binders with different model types; this bind overload of PopulateCraneWeights
            // is separate from the parameterless one that sets the data source.
            craneWeightContainer.AddDataBinder<BackendUIModel.ToggleValueModel, ToggleNumberVisual>(PopulateCraneWeights);
            userDefinedWeightContainer.AddDataBinder<BackendUIModel.UserDefinedWeightModel, UserDefinedWeights>(PopulateUserDefinedWeigts);
        }

        private void OnEnable()
        {
           // Passing true also collects TextFields under inactive children, so fields in hidden
           // sections are included.
           textFields = GetComponentsInChildren<TextField>(true);

            CommLineOut.PostToServerComplete += RequestServerUpdate;

            CraneLoadCommand.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();

            // The subscriptions above are already in place before this first request, so
            // UpdateMenu is hooked by the time SettingsChanged can fire.
            RequestServerUpdate();

            // Buttons use += here, but OnDisable clears them with RemoveAllClickListeners, which
            // also drops any other handlers on these buttons.
            CraneLoadsTutorialButton.Clicked += CraneLoadsTutorialButtonListener;

            PrintFriendlyPageButton.Clicked += PrintFriendlyPageButtonListener;
            CalculationsButton.Clicked += CalculationsListener;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        /// <summary>
        /// Mirrors OnEnable so repeated enable and disable cycles do not stack duplicate handlers
        /// on the static events.
        /// </summary>
        private void OnDisable()
        {
            CraneLoadCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            CraneLoadsTutorialButton.RemoveAllClickListeners();
            PrintFriendlyPageButton.RemoveAllClickListeners();
            CalculationsButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }
        #endregion

        #region input listeners
        /// <summary>
        /// All nine editors share one handler, so any edit takes the same update path; an editor
        /// added here must also be removed in RemoveInputFieldListeners.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            ManufacturerCharts.ValueChanged += SendUpdatesAtEndOfFrame;

            CraneWeights.ValueChanged += SendUpdatesAtEndOfFrame;

            Crawlers.ValueChanged += SendUpdatesAtEndOfFrame;

            GroundSurface.ValueChanged += SendUpdatesAtEndOfFrame;

            TrackWidth.ValueChanged += SendUpdatesAtEndOfFrame;

            MaxBearingLengthTrack.ValueChanged += SendUpdatesAtEndOfFrame;

            LiftRadius.ValueChanged += SendUpdatesAtEndOfFrame;

            LoadWeight.ValueChanged += SendUpdatesAtEndOfFrame;

            SwingAngle.ValueChanged += SendUpdatesAtEndOfFrame;

        }

        /// <summary>
        /// Must list exactly the editors from SetupInputFieldListeners, or handlers build up each
        /// time the panel is re-enabled.
        /// </summary>
        public void RemoveInputFieldListeners()
        {

            ManufacturerCharts.ValueChanged -= SendUpdatesAtEndOfFrame;

            CraneWeights.ValueChanged -= SendUpdatesAtEndOfFrame;

            Crawlers.ValueChanged -= SendUpdatesAtEndOfFrame;

            GroundSurface.ValueChanged -= SendUpdatesAtEndOfFrame;

            TrackWidth.ValueChanged -= SendUpdatesAtEndOfFrame;

            MaxBearingLengthTrack.ValueChanged -= SendUpdatesAtEndOfFrame;

            LiftRadius.ValueChanged -= SendUpdatesAtEndOfFrame;

            LoadWeight.ValueChanged -= SendUpdatesAtEndOfFrame;

            SwingAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
        }
        #endregion

        #region Menu Input Functions

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // A direct cast, so a parameter of any other AbstractParameter type throws
            // InvalidCastException here.
            PanelParameter = (CraneLoadParameter)_abstractParameter;

            ManufacturerCharts.Interactable = PanelParameter.manufacturerChartsToggle.interactable;
            CraneWeights.Interactable = PanelParameter.craneWeightsToggle.interactable;


            // The two method toggles are set as a pair: CraneWeights always gets the inverse of
            // manufacturerChartsToggle.value, and craneWeightsToggle.value is never read.
            ManufacturerCharts.SetValue(PanelParameter.manufacturerChartsToggle.value);
            CraneWeights.SetValue(!PanelParameter.manufacturerChartsToggle.value);

            // chartsVisible, not the toggle value, chooses between the manufacturer-chart inputs
            // and the two weight lists.
            if (PanelParameter.chartsVisible)
            {
                CraneWeightsSection.gameObject.SetActive(false);
                UserDefinedWeightsSection.gameObject.SetActive(false);
                ManufacturerDimensionsSection.gameObject.SetActive(true);

                LiftRadius.SetValue(PanelParameter.liftRadius, false);
                LoadWeight.SetValue(PanelParameter.loadWeight, false);
                SwingAngle.SetValue(PanelParameter.swingAngle, false);
            }
            else
            {
                CraneWeightsSection.gameObject.SetActive(true);
                UserDefinedWeightsSection.gameObject.SetActive(true);
                ManufacturerDimensionsSection.gameObject.SetActive(false);
            }

            noCraneWeightsMessage.gameObject.SetActive(PanelParameter.noCraneWeightVisible);
            ignoreWeightsNote.gameObject.SetActive(PanelParameter.ignoreWeightsNoteVisible);

            warningMessage.Text = PanelParameter.message;


            // The populate steps may create new list item visuals, so the TextField array is
            // collected again afterwards.
            PopulateCrawlerDimensions();
            PopulateCraneWeights();
            PopulateUserDefinedWeights();
            GetResultsImage();
            PopulateResults();

            PrintFriendlyPageButton.gameObject.SetActive(PanelParameter.printCraneWeightsVisible);
            CalculationsButton.gameObject.SetActive(PanelParameter.printCalcsVisible);

            textFields = GetComponentsInChildren<TextField>(true);

            // Runs after the re-collection, so newly bound list rows are included.
            HideFieldVisuals();



        }


        private void PopulateResults()
        {
            ResultA.Text = PanelParameter.resultsALabel.text;
            ResultB.Text = PanelParameter.resultsBLabel.text;
            ResultC.Text = PanelParameter.resultsCLabel.text;
            ResultD.Text = PanelParameter.resultsDLabel.text;
            ResultF.Text = PanelParameter.resultsFLabel.text;
            // F is the only one of the first five result labels whose visibility is driven by the
            // parameter.
            ResultF.gameObject.SetActive(PanelParameter.resultsFLabel.visible);


            Result1.Text = PanelParameter.results1Label.text;
            // Visibility is set on the label's parent, so the whole row containing the label shows
            // or hides.
            Result1.transform.parent.gameObject.SetActive(PanelParameter.results1Label.visible);

            Result2.Text = PanelParameter.results2Label.text;
            Result2.transform.parent.gameObject.SetActive(PanelParameter.results2Label.visible);

            MaxLoad.Text = PanelParameter.maxLabel.text;
            MaxLoad.transform.parent.gameObject.SetActive(PanelParameter.maxLabel.visible);

            Vector3 temp = Vector3.zero;
            // 57.29578 is 180/π, which converts radians to degrees, and the sign flips the
            // rotation; for example, criticalAngle 0.5 gives z = -28.65°.
            temp.z = -57.29578f * PanelParameter.criticalAngle;
            CriticalAngleRotator.rotation = Quaternion.Euler(temp);
            // The angle indicator shares the max-load label's visibility flag.
            CriticalAngleRotator.gameObject.SetActive(PanelParameter.maxLabel.visible);

        }

        private void GetResultsImage()
        {
            // When backImageURL is null or empty, no request is made and the image keeps whatever
            // texture it had.
            if (!string.IsNullOrEmpty(PanelParameter.backImageURL))
            {
                string url = URILibrary.CraneLoadsResultsImage(PanelParameter.backImageURL);
                WebCallsUtil.AddTexture(ResultImage.name, url, 0);
            }
        }

        private void PopulateCrawlerDimensions()
        {
            // crawlerDimsVisible shows or hides the whole section, while crawlerTrackPanelVisible
            // chooses between dropdown-driven dimensions and hand-typed ones.
            CrawlerDimensionsSection.gameObject.SetActive(PanelParameter.crawlerDimsVisible);
            if (PanelParameter.crawlerTrackPanelVisible)
            {
                Crawlers.gameObject.SetActive(true);
                Crawlers.SetOptions(PanelParameter.crawlerTrackDimensions.listText);
                // Options are set before the index so the selected index refers to the new list.
                Crawlers.SetValue(PanelParameter.crawlerTrackDimensions.selectedIndex);

                GroundSurface.gameObject.SetActive(true);
                GroundSurface.SetOptions(PanelParameter.groundSurfaceType.listText);
                GroundSurface.SetValue(PanelParameter.groundSurfaceType.selectedIndex);

                // These fields are locked whenever the crawler panel is visible and unlocked again
                // when it is hidden.
                TrackWidth.Interactable = false;
                MaxBearingLengthTrack.Interactable = false;
            }
            else
            {
                Crawlers.gameObject.SetActive(false);
                GroundSurface.gameObject.SetActive(false);
                TrackWidth.Interactable = true;
                MaxBearingLengthTrack.Interactable = true;
            }

            // The warning text comes from the bearing-length model's name field.
            BearingWarning.gameObject.SetActive(PanelParameter.craneBearingLength.visible);
            BearingWarning.Text = PanelParameter.craneBearingLength.name;

            // Track values are shown rounded to two decimals, for example 3.14159 becomes 3.14.
            TrackWidth.SetValue(Round(PanelParameter.trackWidth.value,2), false);
            MaxBearingLengthTrack.SetValue(Round(PanelParameter.trackLength.value,2), false);

        }

        /// <summary>
        /// Scales by 10^digits, rounds to the nearest integer and scales back; for 1.23678 with 2
        /// digits: 123.678 becomes 124, which gives 1.24.
        /// </summary>
        float Round(float value, int digits)
        {
            return Mathf.RoundToInt(value * Mathf.Pow(10f, digits)) / Mathf.Pow(10f, digits);
        }

        private void PopulateCraneWeights()
        {
            // Copies the list, so the extra row added below never enters the parameter's own
            // valueList.
            List<BackendUIModel.ToggleValueModel> temp = new List<BackendUIModel.ToggleValueModel>(PanelParameter.craneWeights.valueList);

            // The binder never reads interactable; this row's number field ends up locked because
            // isOn is false.
            BackendUIModel.ToggleValueModel toAdd = new BackendUIModel.ToggleValueModel
            {
                name = "Net Load Weight",
                numericValue = PanelParameter.netLoadWeight,
                isOn = false,
                interactable = false,
            };

            // Appended last, which is why GetUpdatedParameter stops one short of
            // DataSourceItemCount.
            temp.Add(toAdd);

            craneWeightContainer.SetDataSource(temp);
            // Moves the note to the last position among its siblings after the list is refreshed.
            ignoreWeightsNote.transform.SetAsLastSibling();
        }

        private void PopulateCraneWeights(OnBind<BackendUIModel.ToggleValueModel> evt, ToggleNumberVisual target, int index)
        {
            // Clearing first keeps a reused visual from keeping handlers from an earlier bind.
            target.numberEditor.RemoveAllListeners();
            target.toggleEditor.RemoveAllListeners();

            target.numberEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            target.toggleEditor.ValueChanged += SendUpdatesAtEndOfFrame;

            target.label.Text = evt.UserData.name;

            target.numberEditor.SetValue(evt.UserData.numericValue, false);
            target.toggleEditor.SetValue(evt.UserData.isOn);
            target.toggleEditor.Interactable = true;
            // The number field is editable only when the row's toggle was on at bind time.
            target.numberEditor.Interactable = evt.UserData.isOn;

        }

        void PopulateUserDefinedWeights()
        {
            // Unlike crane weights, the parameter's own list is bound directly, so indices match
            // userDefinedWeights one to one.
            userDefinedWeightContainer.SetDataSource(PanelParameter.userDefinedWeights);
        }

        private void PopulateUserDefinedWeigts(OnBind<BackendUIModel.UserDefinedWeightModel> evt, UserDefinedWeights target, int index)
        {
            // Visuals can be re-bound, so listeners are cleared before they are added again.
            target.RemoveAllListeners();
            target.AddListeners();

            // Assigned with = rather than +=, so it replaces any callback from an earlier bind.
            target.OnUpdate = SendUpdatesAtEndOfFrame;

            target.description.SetValue(evt.UserData.description, false);
            target.weight.SetValue(evt.UserData.weight, false);
            // Options are filled from levelList before the stored level index is applied.
            target.level.SetOptions(PanelParameter.levelList.listValues);
            target.level.SetValue(evt.UserData.level);
            target.cogX.SetValue(evt.UserData.cogx, false);
            target.cogY.SetValue(evt.UserData.cogy, false);
            target.cogZ.SetValue(evt.UserData.cogz, false);

        }


        #endregion

        public override string GetURI()
        {
            return URILibrary.CraneLoads();
        }

        public override string GetCommandName()
        {
            return "CraneLoadCommand";
        }

        /// <summary>
        /// Reads back under the same flags UpdateMenu used: either the crawler dropdown indices or
        /// the typed track dimensions, never both, and chart inputs only when charts are visible.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            if (PanelParameter.crawlerTrackPanelVisible)
            {
                // Item1 of the dropdown's value tuple is the selected index.
                PanelParameter.crawlerTrackDimensions.selectedIndex = Crawlers.GetValue().Item1;
                PanelParameter.groundSurfaceType.selectedIndex = GroundSurface.GetValue().Item1;

            }
            else
            {
                PanelParameter.trackLength.value = MaxBearingLengthTrack.GetValue();
                PanelParameter.trackWidth.value = TrackWidth.GetValue();
            }

            if (PanelParameter.chartsVisible)
            {
                PanelParameter.liftRadius = LiftRadius.GetValue();
                PanelParameter.loadWeight = LoadWeight.GetValue();
                PanelParameter.swingAngle = SwingAngle.GetValue();
            }

            // The last row is the appended Net Load Weight entry and is skipped; every earlier
            // index maps straight to valueList[i] because the copy kept the original order.
            for (int i = 0; i < craneWeightContainer.DataSourceItemCount - 1; i++)
            {
                // Rows with no item view come back null and keep their previous values in the
                // parameter.
                craneWeightContainer.TryGetItemView(i, out ItemView item);

                if (item != null)
                {
                    ToggleNumberVisual UI = (ToggleNumberVisual)item.Visuals;
                    PanelParameter.craneWeights.valueList[i].isOn = UI.toggleEditor.GetValue();
                    PanelParameter.craneWeights.valueList[i].numericValue = UI.numberEditor.GetValue();
                }
            }

            // No row is skipped here because this data source is the parameter's list itself, with
            // nothing appended.
            for (int i = 0; i < userDefinedWeightContainer.DataSourceItemCount; i++)
            {
                userDefinedWeightContainer.TryGetItemView(i, out ItemView item);
                if (item != null)
                {
                    UserDefinedWeights UI = (UserDefinedWeights)item.Visuals;

                    PanelParameter.userDefinedWeights[i].description = UI.description.GetValue();
                    PanelParameter.userDefinedWeights[i].weight = UI.weight.GetValue();
                    PanelParameter.userDefinedWeights[i].level = UI.level.GetValue().Item1;
                    PanelParameter.userDefinedWeights[i].cogx = UI.cogX.GetValue();
                    PanelParameter.userDefinedWeights[i].cogy = UI.cogY.GetValue();
                    PanelParameter.userDefinedWeights[i].cogz = UI.cogZ.GetValue();
                }
            }

            // Returns the same instance that UpdateMenu stored, now changed in place.
            return PanelParameter;
        }

        private void HideFieldVisuals()
        {
            // Uses the array from the last collection in OnEnable or UpdateMenu.
            foreach (TextField T in textFields)
            {
                T.HideAllVisuals();
            }
        }

        public void CraneLoadsTutorialButtonListener()
        {
            // The three button listeners hand a URILibrary address to Application.OpenURL, which
            // opens it outside the panel.
            Application.OpenURL(URILibrary.OpenCraneLoadTutorialPage());
        }

        public void PrintFriendlyPageButtonListener()
        {
            Application.OpenURL(URILibrary.OpenCraneLoadsPrintPage());
        }

        public void CalculationsListener()
        {
            Application.OpenURL(URILibrary.OpenCraneLoadWithCalculations());
        }
    }
}
