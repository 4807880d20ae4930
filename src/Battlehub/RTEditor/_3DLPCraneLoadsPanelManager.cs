/*
 * Shows the crane-loads panel and mirrors a CraneLoadParameter into Unity UI in both directions.
 * Init binds the editors to this class's properties, registers end-edit listeners and asks for a
 * server update. UpdateMenu takes an incoming parameter and picks either the manufacturer-charts
 * section or the crane and user-defined weight sections. It then rebuilds the weight rows, result
 * labels, indicator and result image. GetUpdatedParameter goes the other way, copying toggle,
 * dropdown, field and row values back into that same parameter object. PanelParameter and the two
 * row lists are the shared state, and row order must match the order of the parameter's lists.
 */
using UnityEngine;
using UnityEngine.UI;
using Solderen.IXTELIXLibrary;
using Battlehub.Utils;
using TMPro;
using System.Collections.Generic;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// A NetworkedPanelManager whose abstract parameter hooks carry CraneLoadParameter instances;
    /// GetURI and GetCommandName give the endpoint and command name.
    /// </summary>
    public class _3DLPCraneLoadsPanelManager : NetworkedPanelManager
    {
        [Header("Stuff and Things")]
        [SerializeField] GameObject craneWeightEditorPrefab = null;
        [SerializeField] Transform craneWeightContainer = null;
        [SerializeField] GameObject userDefinedWeightEditorPrefab = null;
        [SerializeField] Transform userDefinedWeightContainer = null;

        [Header("Sections")]
        [SerializeField] GameObject crawlerDimensionSection = null;
        [SerializeField] GameObject craneWeightsSection = null;
        [SerializeField] GameObject userDefinedWeightsSection = null;
        [SerializeField] GameObject manufacturerChartsSection = null;
    
        [Header("Warnings & Messages")]
        [SerializeField] GameObject bearingWarning = null;
        [SerializeField] TextMeshProUGUI craneBearingLengthText = null;
        [SerializeField] GameObject noCraneWeightsMessage = null;
        [SerializeField] GameObject ignoreWeightsNote = null;

        [Header("Results")]
        [SerializeField] GameObject resultImage = null;
        [SerializeField] TextMeshProUGUI resultA = null;
        [SerializeField] TextMeshProUGUI resultB = null;
        [SerializeField] TextMeshProUGUI resultC = null;
        [SerializeField] TextMeshProUGUI resultD = null;
        [SerializeField] TextMeshProUGUI resultF = null;
        [SerializeField] TextMeshProUGUI result1 = null;
        [SerializeField] TextMeshProUGUI result2 = null;
        [SerializeField] TextMeshProUGUI maxLoad = null;
        [SerializeField] RectTransform criticalAngleIndicator = null;

        [SerializeField] GameObject printLink = null;
        [SerializeField] GameObject calculationsLink = null;
        
        #region Panel Parameters Model
            /// <summary>
            /// Holds the parameter last received in UpdateMenu; GetUpdatedParameter edits and
            /// returns this same object.
            /// </summary>
            CraneLoadParameter panelParameter = new CraneLoadParameter();
            CraneLoadParameter PanelParameter
            {
                // Never returns null: if the setter was given null, for example when UpdateMenu
                // receives a null argument, the next read replaces it with a default
                // CraneLoadParameter.
                get
                {
                    if (panelParameter == null)
                        panelParameter = new CraneLoadParameter();
                    return panelParameter;
                }
                set { panelParameter = value; }
            }
        #endregion

        #region Editor stuff
            /// <summary>
            /// Each editor field is paired with a backing field and a public property below;
            /// CreateProperties binds the editor to that property through its PropertyInfo.
            /// </summary>
            [Header("Editors")]
            [SerializeField] BoolEditor m_ManufacturerCharts = null;
            bool manufacturerCharts = false;
            [SerializeField] BoolEditor m_CraneWeights = null;
            bool craneWeights = false;
            [SerializeField] DropDownEditor m_Crawlers = null;
            int crawlers = 0;
            [SerializeField] DropDownEditor m_GroundSurface = null;
            int groundSurface = 0;
            [SerializeField] FeetMetersFloatEditor m_TrackWidth = null;
            float trackWidth = 0;
            [SerializeField] FeetMetersFloatEditor m_MaxBearingLengthTrack = null;
            float maxBearingLengthTrack = 0;
            [SerializeField] FeetMetersFloatEditor m_LiftRadius = null;
            float liftRadius = 0;
            [SerializeField] LbsTonsFloatEditor m_LoadWeight = null;
            float loadWeight = 0;
            [SerializeField] AngleFloatEditor m_SwingAngle = null;
            float swingAngle = 0;

            public int Crawlers { get { return crawlers; } set { crawlers = value; } }
            public int GroundSurface { get { return groundSurface; } set { groundSurface = value; } }
            public bool ManufacturerCharts { get { return manufacturerCharts; } set { manufacturerCharts = value; } }
            public bool CraneWeights { get { return craneWeights; } set { craneWeights = value; } }
            public float TrackWidth { get { return trackWidth; } set { trackWidth = value; } }
            public float MaxBearingLengthTrack { get { return maxBearingLengthTrack; } set { maxBearingLengthTrack = value; } }
            public float LiftRadius { get { return liftRadius; } set { liftRadius = value; } }
            public float LoadWeight { get { return loadWeight; } set { loadWeight = value; } }
            public float SwingAngle { get { return swingAngle; } set { swingAngle = value; } }
        #endregion
        
        /// <summary>
        /// One entry per instantiated crane weight row; the last entry is always the read-only Net
        /// Load Weight row added after the loop in PopulateCraneWeights.
        /// </summary>
        List<InputValueWithToggle> craneWeightList = new List<InputValueWithToggle>();
        /// <summary>
        /// One editor per element of PanelParameter.userDefinedWeights, in the same order, so index
        /// i in both refers to the same weight.
        /// </summary>
        List<UserDefinedWeights> userDefinedWeightList = new List<UserDefinedWeights>();


        #region Unity Lifecycle Callbacks
            /// <summary>
            /// Use this to initialize attributes for all editors.
            /// </summary>
            public override void CreateProperties()
            {
                // Base setup runs first; each call below binds one editor to a property through a
                // strongly typed PropertyInfo, with a localization key and fallback label text.
                base.CreateProperties();

                BHPropertyUtil.CreateProperty(m_ManufacturerCharts, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.ManufacturerCharts), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_ManufacturerCharts", "Manufacturer Charts:");
                BHPropertyUtil.CreateProperty(m_CraneWeights, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.CraneWeights), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_CraneWeights", "Crane Weights:");
                BHPropertyUtil.CreateProperty(m_Crawlers, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.Crawlers), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_Crawlers", "Crawlers:");
                BHPropertyUtil.CreateProperty(m_GroundSurface, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.GroundSurface), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_GroundSurface", "Ground Surface:");
                BHPropertyUtil.CreateProperty(m_TrackWidth, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.TrackWidth), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_TrackWidth", "Track Width:");
                BHPropertyUtil.CreateProperty(m_MaxBearingLengthTrack, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.MaxBearingLengthTrack), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_MaxBearingLengthTrack", "Max Bearing Length of Track:");
                BHPropertyUtil.CreateProperty(m_LiftRadius, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.LiftRadius), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_LiftRadius", "Lift Radius:");
                BHPropertyUtil.CreateProperty(m_LoadWeight, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.LoadWeight), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_LoadWeight", "Load Weight:");
                BHPropertyUtil.CreateProperty(m_SwingAngle, this, Strong.PropertyInfo((_3DLPCraneLoadsPanelManager x) => x.SwingAngle), m_localization, 
                    "ID_RTEditor_3DLPCraneLoadsPanelManager_SwingAngle", "Swing Angle:");
                
            }

            public override void Init()
            {
                base.Init();
                // Marks the CraneLoads entry as selected in the LP menu dialog.
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("CraneLoads");
                // Properties are created before SetupInputFieldListeners attaches callbacks to the
                // same editors, and the panel is cleared before RequestServerUpdate asks for fresh
                // data.
                CreateProperties();
                SetupInputFieldListeners();
                ClearPanel();
                RequestServerUpdate();
                // Track width gets LockInputFields on end-edit, in addition to the SetTrackWidth
                // listener registered in SetupInputFieldListeners.
                m_TrackWidth.OnEndEditAction += LockInputFields;
            }
            
        #endregion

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

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // A direct cast: an argument of another AbstractParameter type throws
            // InvalidCastException, while null passes and the PanelParameter getter then
            // substitutes a default instance.
            PanelParameter = (CraneLoadParameter)_abstractParameter;
            m_ManufacturerCharts.interactable = PanelParameter.manufacturerChartsToggle.interactable;
            m_CraneWeights.interactable = PanelParameter.craneWeightsToggle.interactable;
            ManufacturerCharts = PanelParameter.manufacturerChartsToggle.value;
            // CraneWeights is always set to the opposite of the manufacturer charts value, so
            // locally exactly one of the two modes is on, whatever the server's crane weights
            // toggle holds.
            CraneWeights = !PanelParameter.manufacturerChartsToggle.value;

            // When chartsVisible is true, only the charts section shows and radius, load weight
            // and swing angle are loaded. When false, the two weight sections show and those three
            // properties keep their previous values.
            if(PanelParameter.chartsVisible)
            {
                craneWeightsSection.SetActive(false);
                userDefinedWeightsSection.SetActive(false);
                manufacturerChartsSection.SetActive(true);

                LiftRadius = PanelParameter.liftRadius;
                LoadWeight = PanelParameter.loadWeight;
                SwingAngle = PanelParameter.swingAngle;
            }

            else
            {
                craneWeightsSection.SetActive(true);
                userDefinedWeightsSection.SetActive(true);
                manufacturerChartsSection.SetActive(false);
            }
            noCraneWeightsMessage.gameObject.SetActive(PanelParameter.noCraneWeightVisible);
            ignoreWeightsNote.gameObject.SetActive(PanelParameter.ignoreWeightsNoteVisible);
            // Every populate step reads PanelParameter, which is why it is assigned at the top
            // before any of them run.
            PopulateCrawlerDimensions();
            PopulateCraneWeights();
            PopulateUserDefinedWeights();
            GetResultsImage();
            PopulateResults();
            
            printLink.SetActive(PanelParameter.printCraneWeightsVisible);
            calculationsLink.SetActive(PanelParameter.printCalcsVisible);
            // Runs after all rows are instantiated, so colors are applied once the new editor
            // objects exist.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();
        }

        /// <summary>
        /// For result1, result2 and maxLoad, the visible flag toggles the text's parent object, so
        /// the whole row hides. For resultF, only the text object itself is toggled.
        /// </summary>
        void PopulateResults()
        {
            resultA.text = PanelParameter.resultsALabel.text;
            resultB.text = PanelParameter.resultsBLabel.text;
            resultC.text = PanelParameter.resultsCLabel.text;
            resultD.text = PanelParameter.resultsDLabel.text;
            resultF.text = PanelParameter.resultsFLabel.text;
            resultF.gameObject.SetActive(PanelParameter.resultsFLabel.visible);

            result1.text = PanelParameter.results1Label.text;
            result1.transform.parent.gameObject.SetActive(PanelParameter.results1Label.visible);

            result2.text = PanelParameter.results2Label.text;
            result2.transform.parent.gameObject.SetActive(PanelParameter.results2Label.visible);

            maxLoad.text = PanelParameter.maxLabel.text;
            maxLoad.transform.parent.gameObject.SetActive(PanelParameter.maxLabel.visible);

            // Rotate the indicator
            Vector3 vector = Vector3.zero;
            // 57.29578 is 180/π, so criticalAngle is converted from radians to degrees, and the
            // minus sign turns positive angles clockwise about Z. For example, 0.5 gives a Z
            // rotation of about -28.65 degrees.
            vector.z = -57.29578f * PanelParameter.criticalAngle;
            // This sets the world rotation, so the parents' rotation is replaced rather than added
            // to.
            criticalAngleIndicator.rotation = Quaternion.Euler(vector); 
            // The indicator shares the max load label's visibility flag.
            criticalAngleIndicator.gameObject.SetActive(PanelParameter.maxLabel.visible);           
        }

        void GetResultsImage()
        {
            // A null or empty backImageURL leaves the current image as it is rather than clearing
            // it.
            if (string.IsNullOrEmpty(PanelParameter.backImageURL))
                return;

            string url = URILibrary.CraneLoadsResultsImage(PanelParameter.backImageURL);
            // The result image GameObject's name is what identifies the target passed to
            // WebCallsUtil.AddTexture.
            WebCallsUtil.AddTexture(resultImage.name, url);
        }

        void PopulateCrawlerDimensions()
        {
            crawlerDimensionSection.SetActive(PanelParameter.crawlerDimsVisible);

            // With the crawler track panel, dimensions come from the two dropdowns and both
            // lengths are read-only; without it, both lengths are typed in. GetUpdatedParameter
            // branches on the same flag when choosing what to send back.
            if(PanelParameter.crawlerTrackPanelVisible)
            {
                m_Crawlers.gameObject.SetActive(true);
                m_Crawlers.UpdateOptions(PanelParameter.crawlerTrackDimensions.listText);
                // The server's selected index is applied after the options list is replaced, so it
                // indexes the new options.
                m_Crawlers.LinkedSetInputField(PanelParameter.crawlerTrackDimensions.selectedIndex);

                m_GroundSurface.gameObject.SetActive(true);
                m_GroundSurface.UpdateOptions(PanelParameter.groundSurfaceType.listText);
                m_GroundSurface.LinkedSetInputField(PanelParameter.groundSurfaceType.selectedIndex);

                m_TrackWidth.Interactable = false;
                m_MaxBearingLengthTrack.Interactable = false;
            }
            
            else
            {
                m_Crawlers.gameObject.SetActive(false);
                m_GroundSurface.gameObject.SetActive(false);
                m_TrackWidth.Interactable = true;
                m_MaxBearingLengthTrack.Interactable = true;
            }
            
            bearingWarning.SetActive(PanelParameter.craneBearingLength.visible);
            // The warning text comes from the bearing length entry's name, not a numeric value.
            craneBearingLengthText.text = PanelParameter.craneBearingLength.name;
            // Rounded to two decimals for display, so 3.14159 becomes 3.14. When the fields are
            // editable, the rounded value is what GetUpdatedParameter writes back.
            TrackWidth = Round(PanelParameter.trackWidth.value, 2);
            MaxBearingLengthTrack = Round(PanelParameter.trackLength.value, 2);
        }

        /// <summary>
        /// Scales by 10^digits, rounds to an integer and scales back: 2.346 with 2 digits gives
        /// 234.6, then 235, then 2.35. Mathf.RoundToInt rounds exact halves to the even integer, so
        /// 2.125 gives 212.5, then 212, then 2.12.
        /// </summary>
        float Round(float value, int digits)
        {
            return Mathf.RoundToInt(value * Mathf.Pow(10, digits)) / Mathf.Pow(10, digits);
        }

        void PopulateCraneWeights()
        {
            // Old rows are destroyed and the list emptied first, so repeated UpdateMenu calls
            // don't stack rows.
            Utilities.DestroyObjectsInList(craneWeightList);
            craneWeightList.Clear();

            foreach(BackendUIModel.ToggleValueModel weightData in PanelParameter.craneWeights.valueList)
            {
                InputValueWithToggle weightEditor = Instantiate(craneWeightEditorPrefab, craneWeightContainer).GetComponent<InputValueWithToggle>();
                weightEditor.Label = weightData.name;
                weightEditor.Value = weightData.numericValue.ToString();
                weightEditor.IsOn = weightData.isOn;
                weightEditor.ValueInteractable = weightData.interactable;
                // The toggle is always enabled, while editing the value follows each entry's
                // interactable flag.
                weightEditor.ToggleInteractable = true;
                craneWeightList.Add(weightEditor);
            }

            // An extra row from the same prefab shows netLoadWeight with toggle and value both
            // disabled. Being added last, its index is craneWeightList.Count - 1.
            InputValueWithToggle netLoadWeigthEditor = Instantiate(craneWeightEditorPrefab, craneWeightContainer).GetComponent<InputValueWithToggle>();
            netLoadWeigthEditor.Label = "Net Load Weight";
            netLoadWeigthEditor.Value = PanelParameter.netLoadWeight.ToString();
            craneWeightList.Add(netLoadWeigthEditor);
            // Moves the ignore-weights note after all the rows just instantiated under its parent.
            ignoreWeightsNote.transform.SetAsLastSibling();
            netLoadWeigthEditor.ValueInteractable = false;
            netLoadWeigthEditor.ToggleInteractable = false;
        }

        void PopulateUserDefinedWeights()
        {
            Utilities.DestroyObjectsInList(userDefinedWeightList);
            userDefinedWeightList.Clear();

            foreach (BackendUIModel.UserDefinedWeightModel weightData in PanelParameter.userDefinedWeights)
            {
                UserDefinedWeights userDefinedWeightsEditor = 
                    Instantiate(userDefinedWeightEditorPrefab, userDefinedWeightContainer).GetComponent<UserDefinedWeights>();
                userDefinedWeightsEditor.Description = weightData.description;
                userDefinedWeightsEditor.Weight = weightData.weight;
                // Level options are set before Level is assigned, so the level is applied against
                // the current level list.
                userDefinedWeightsEditor.SetLevelOptions(PanelParameter.levelList.listValues);
                userDefinedWeightsEditor.Level = weightData.level;
                userDefinedWeightsEditor.COGX = weightData.cogx;
                userDefinedWeightsEditor.COGY = weightData.cogy;
                userDefinedWeightsEditor.COGZ = weightData.cogz;
                userDefinedWeightList.Add(userDefinedWeightsEditor);
                // Initialize runs after all values are set and gives each row
                // SendUpdatesAtEndOfFrame as its callback.
                userDefinedWeightsEditor.Initialize(SendUpdatesAtEndOfFrame);
            }
        }

        public override string GetURI()
        {
            return URILibrary.CraneLoads();
        }

        public override string GetCommandName()
        {
            return "CraneLoadCommand";
        }

        /// <summary>
        /// Writes the UI state into the PanelParameter instance last received and returns that same
        /// instance; no copy is made.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Mirrors PopulateCrawlerDimensions: dropdown indices are sent when the crawler panel
            // is shown, otherwise the typed track length and width.
            if(PanelParameter.crawlerTrackPanelVisible)
            {
                PanelParameter.crawlerTrackDimensions.selectedIndex = Crawlers;
                PanelParameter.groundSurfaceType.selectedIndex = GroundSurface;
            }
            else
            {
                PanelParameter.trackLength.value = MaxBearingLengthTrack;
                PanelParameter.trackWidth.value = TrackWidth;
            }
            
            // Count - 1 skips the trailing Net Load Weight row, and row i maps to valueList[i]
            // because rows were created in valueList order. With an empty list, the bound is -1
            // and the loop doesn't run.
            for(int i = 0; i < craneWeightList.Count - 1; i++)
            {
                PanelParameter.craneWeights.valueList[i].isOn = craneWeightList[i].IsOn;
            }

            // Indexes userDefinedWeights by row position, which lines up while PanelParameter is
            // the object the rows were built from.
            for(int i = 0; i < userDefinedWeightList.Count; i++)
            {
                PanelParameter.userDefinedWeights[i].description = userDefinedWeightList[i].Description;
                PanelParameter.userDefinedWeights[i].weight = userDefinedWeightList[i].Weight;
                PanelParameter.userDefinedWeights[i].level = userDefinedWeightList[i].Level;
                PanelParameter.userDefinedWeights[i].cogx = userDefinedWeightList[i].COGX;
                PanelParameter.userDefinedWeights[i].cogy = userDefinedWeightList[i].COGY;
                PanelParameter.userDefinedWeights[i].cogz = userDefinedWeightList[i].COGZ;
            }

            // Chart inputs are written only in charts mode; otherwise the parameter keeps its
            // stored radius, load and angle.
            if(PanelParameter.chartsVisible)
            {
                PanelParameter.liftRadius = LiftRadius;
                PanelParameter.loadWeight = LoadWeight;
                PanelParameter.swingAngle = SwingAngle;
            }

            return PanelParameter;
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.UpdateLabels();
            
            // Toggles, dropdowns and input fields each use the BHPropertyUtil helper for their
            // editor type to attach an end-edit callback.
            BHPropertyUtil.OnEndEditListenerToToggle(m_ManufacturerCharts.transform, SetManufacturerCharts);
            BHPropertyUtil.OnEndEditListenerToToggle(m_CraneWeights.transform, SetCraneWeights);
            
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Crawlers.transform, SetCrawlers);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_GroundSurface.transform, SetGroundSurface);
            BHPropertyUtil.OnEndEditListenerToIF(m_TrackWidth.transform, SetTrackWidth);
            BHPropertyUtil.OnEndEditListenerToIF(m_MaxBearingLengthTrack.transform, SetMaxBearingLengthTrack);
            BHPropertyUtil.OnEndEditListenerToIF(m_LiftRadius.transform, SetLiftRadius);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadWeight.transform, SetLoadWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SwingAngle.transform, SetSwingAngle);
            
        }

        private void SetGroundSurface()
        {
        }

        private void SetCrawlers()
        {
        }

        private void SetSwingAngle()
        {

        }

        private void SetLoadWeight()
        {

        }

        private void SetLiftRadius()
        {

        }

        private void SetManufacturerCharts()
        {

        }

        private void SetCraneWeights()
        {

        }

        private void SetTrackWidth()
        {

        }

        private void SetMaxBearingLengthTrack()
        {

        }

        /// <summary>
        /// Application.OpenURL passes each address to the platform's default handler, usually the
        /// browser.
        /// </summary>
        public void LaunchCraneLoadsTutorial()
        {
            Application.OpenURL(FilesLibrary.Tutorials.CraneLoadsTutorial());
        }

        public void LaunchPrintFriendlyPage()
        {
            Application.OpenURL(FilesLibrary.Tutorials.PrintFriendlyPage());
        }

        public void LaunchCraneLoads()
        {
            // Opens the crane loads print page address; the "with calculations" variant below
            // opens a separate address.
            Application.OpenURL(URILibrary.OpenCraneLoadsPrintPage());
        }

        public void LaunchCraneLoadsWithCalculations()
        {
            Application.OpenURL(URILibrary.OpenCraneLoadWithCalculations());
        }
    }
}
