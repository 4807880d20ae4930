/*
 * Shows a networked Unity panel for checking crane mat sizing and keeps its controls in sync with
 * a parameter object exchanged with a server. When enabled, it caches the text fields, subscribes
 * to server and toolbar events, fills the fixed dropdown lists and asks the server for the current
 * state. Server replies arrive through UpdateMenu, which copies the parameter into the controls
 * (SetValues), then applies show, hide and lock flags (SetVisibility), then clears field
 * highlighting. User edits call inherited send handlers, and GetUpdatedParameter copies the
 * controls back into the same parameter object (GetValues) when the panel state is returned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NovaSamples.UIControls;
using Nova;

namespace NovaEditors
{
    /// <summary>
    /// Relies on its base class for the networking: this class supplies the URI, the command name
    /// and the parameter mapping, and calls the inherited RequestServerUpdate, SendServerUpdates
    /// and SendUpdatesAtEndOfFrame.
    /// </summary>
    public class _3DLPCraneMatsPanelManager : Battlehub.RTEditor.NetworkedPanelManager
    {
        /// <summary>
        /// Filled once per OnEnable with every TextField under this object, including inactive
        /// ones. HideFieldVisuals iterates it, so UpdateMenu expects OnEnable to have run first.
        /// </summary>
        TextField[] textFields;

        //Parameters are saved to this class, so we don't have to save each individual field
        private CraneMatMenuParameter craneMatMenuParameter;
        /// <summary>
        /// The getter creates a default parameter on first read, so reads never see null. If
        /// UpdateMenu stores null, the next read silently replaces it with a fresh default object
        /// instead of failing.
        /// </summary>
        public CraneMatMenuParameter CraneMatMenuParameter { get => craneMatMenuParameter ?? (craneMatMenuParameter = new CraneMatMenuParameter()); set => craneMatMenuParameter = value; }

        #region section transforms
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform ConfigurationGroup;
        [SerializeField] private Transform MaterialSizeGroup;
        [SerializeField] private Transform MaterialGroup;
        /// <summary>
        /// SetVisibility shows or hides OutriggerLoadGroup and CrawlerLoadGroup as whole sections,
        /// using the server's group flags.
        /// </summary>
        [SerializeField] private Transform OutriggerLoadGroup;
        [SerializeField] private Transform CrawlerLoadGroup;
        [SerializeField] private Transform ResultsGroup;
        [SerializeField] private Transform PrintGroup;
        #endregion

        #region MatSize
        [Header("Mat Size")]

        [SerializeField] private BoolEditor UseCraneMats;
        [SerializeField] private DropDownEditor Configuration;
        [SerializeField] private NumberEditor MatLength;
        [SerializeField] private NumberEditor MatWidth;
        [SerializeField] private NumberEditor TimberWidth;
        [SerializeField] private NumberEditor TimberDepth;
        /// <summary>
        /// Display-only text taken straight from the server's litTimbersText; no listener sends it
        /// back.
        /// </summary>
        [SerializeField] private Nova.TextBlock TimbersInEachMat;

        /// <summary>
        /// Options are the numbers 1 to 5 and 1 to 50, set in OnEnable. GetValues sends the option
        /// text (Item2), not the index, so index 0 sends "1".
        /// </summary>
        [SerializeField] private DropDownEditor NumMattingLayers;
        [SerializeField] private DropDownEditor NumSideBySideMats;

        [SerializeField] private NumberEditor BendingStrength;
        [SerializeField] private NumberEditor ShearStrength;
        [SerializeField] private StringEditor MaterialLabel;
        #endregion

        #region Materials
        [Header("Material Drop Downs")]

        [SerializeField] private DropDownEditor SelectMaterialDropDown;
        [SerializeField] private DropDownEditor WoodMatDropDown;
        [SerializeField] private DropDownEditor DICADropDown;
        [SerializeField] private DropDownEditor BigFootDropDown;
        [SerializeField] private DropDownEditor AxionDropDown;
        [SerializeField] private DropDownEditor AllErectionDropDown;

        /// <summary>
        /// Both notices are toggled in SetVisibility. MatStrengthDisclaimer uses the same condition
        /// as the P result field, so the two always appear together.
        /// </summary>
        [SerializeField] Nova.TextBlock MatStrengthDisclaimer;
        [SerializeField] Nova.TextBlock UnAuthorizedUseOfMaterial;
        #endregion

        #region OutriggerLoad

        [Header("Outrigger Load")]

        [SerializeField] private BoolEditor UseCraneLoads1;
        [SerializeField] private NumberEditor OutriggerLoad;

        /// <summary>
        /// The transition pad flag and sizes are sent back in GetValues. TransitionMaterial is sent
        /// as its index text, so "Wood" gives "0" and "Steel" gives "1".
        /// </summary>
        [SerializeField] private BoolEditor UseTransitionPad;
        [SerializeField] private NumberEditor TransitionPadLength;
        [SerializeField] private NumberEditor TransitionPadWidth;
        [SerializeField] private DropDownEditor TransitionMaterial;

        #endregion

        #region CrawlerLoad

        [Header("Crawler Load")]

        [SerializeField] private BoolEditor UseCraneLoads2;
        [SerializeField] private NumberEditor ToeLoad;
        [SerializeField] private NumberEditor HeelLoad;
        [SerializeField] private NumberEditor BearingLengthOfTrack;
        [SerializeField] private NumberEditor TrackWidth;

        #endregion

        #region Results

        [Header("Calculations")]

        [SerializeField] private NumberEditor EffectiveMatLength;
        [SerializeField] private NumberEditor EffectiveMatWidth;
        [SerializeField] private NumberEditor GBPBelowMat;
        [SerializeField] private NumberEditor SteelBeamBendingStrength;
        [SerializeField] private NumberEditor SteelBeamBendingStress;
        [SerializeField] private NumberEditor MatCapacity;
        /// <summary>
        /// The labels of P and P2 are replaced from server text on every update, so the inspector
        /// label is only shown before the first reply.
        /// </summary>
        [SerializeField] private NumberEditor P;
        [SerializeField] private NumberEditor P2;
        [SerializeField] private NumberEditor BendingStress;
        [SerializeField] private NumberEditor HorizontalShearStress;
        [SerializeField] private NumberEditor SteelBeamSheerStrength;
        [SerializeField] private NumberEditor SteelBeamSheerStress;
        [SerializeField] private NumberEditor CrushRating;
        [SerializeField] private NumberEditor PressureIntoMat;
        [SerializeField] private StringEditor NotesForPrintout;

        #endregion

        #region Messages

        [Header("Messages")]

        [SerializeField] private TextBlock OnTiresText;
        [SerializeField] private TextBlock BearingLength;
        [SerializeField] private TextBlock CalcError;
        [SerializeField] private TextBlock ResultNotOK;
        [SerializeField] private TextBlock ResultOK;
        [SerializeField] private TextBlock ResultWarning;

        /// <summary>
        /// The top and bottom messages combine several server flags with OR, so an OK and a Not OK
        /// message can both be visible at once.
        /// </summary>
        [SerializeField] private TextBlock TopOkMessage;
        [SerializeField] private TextBlock TopNotOkMessage;
        [SerializeField] private TextBlock BottomOkMessage;
        [SerializeField] private TextBlock BottomNotOkMessage;

        #endregion

        #region Buttons

        [Header("Buttons")]

        [SerializeField] NovaSamples.UIControls.Button PrintButton;

        #endregion



        /// <summary>
        /// Sets up the panel each time it becomes active. OnDisable undoes every subscription made
        /// here, and the two must stay paired: a += without its matching -= would call the handler
        /// twice after the panel is enabled a second time.
        /// </summary>
        private void OnEnable()
        {
            // Passing true includes inactive children, so fields in currently hidden sections are
            // also reset by HideFieldVisuals.
            textFields = GetComponentsInChildren<TextField>(true);
            // The first and third events lead to a fresh server request; SettingsChanged carries
            // the server's reply into UpdateMenu.
            CommLineOut.PostToServerComplete += RequestServerUpdate; //listen for response from server
            CraneMatMenuCommand.SettingsChanged += UpdateMenu; //listen for response from server
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate; //request update from server when toggling back and forth between 2D and 3D

            // User-edit listeners are attached before the first server request, so later
            // programmatic updates from SetValues go through controls that are already listening.
            SetupInputFieldListeners();
            // Asks the server for the current configuration, so the panel shows saved values
            // instead of the inspector defaults.
            RequestServerUpdate(); //get the server configuration on when the panel is opened

            // Setup DropDown options
            NumMattingLayers.SetOptions(Enumerable.Range(1, 5).ToList<int>());
            // Enumerable.Range(1, 50) produces 1 through 50, so option index i holds the text of i
            // + 1; for example, index 3 shows "4".
            NumSideBySideMats.SetOptions(Enumerable.Range(1, 50).ToList<int>());
            // The order matters: GetValues stores the selected index as text, so "Wood" sends "0"
            // and "Steel" sends "1".
            TransitionMaterial.SetOptions(new List<string> { "Wood", "Steel" });

            // The sub-material lists are fixed and are built once per enable. Their selected
            // index, not their text, is what GetValues stores.
            WoodMatDropDown.SetOptions(GetWoodMaterialOptions());
            DICADropDown.SetOptions(GetDICAMaterialOptions());
            BigFootDropDown.SetOptions(GetBigFootMaterialOptions());
            AxionDropDown.SetOptions(GetAxionMaterialOptions());
            AllErectionDropDown.SetOptions(GetAllErectionMaterialOptions());

            // The print page opens outside the panel and does not send any unsent edits first.
            PrintButton.Clicked += OpenPrintPage;
        }

        /// <summary>
        /// Mirrors OnEnable so that a disabled panel no longer reacts to server replies or toolbar
        /// toggles.
        /// </summary>
        private void OnDisable()
        {
            CraneMatMenuCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
            PrintButton.Clicked -= OpenPrintPage;
        }

        /// <summary>
        /// Attaches one change handler to every user-editable control. Every control except the
        /// material type dropdown uses the inherited SendUpdatesAtEndOfFrame; the material type
        /// uses SetMaterialType so it can switch sub-dropdowns first.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            UseCraneMats.ValueChanged += SendUpdatesAtEndOfFrame;
            Configuration.ValueChanged += SendUpdatesAtEndOfFrame;
            MatLength.ValueChanged += SendUpdatesAtEndOfFrame;
            MatWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            TimberWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            TimberDepth.ValueChanged += SendUpdatesAtEndOfFrame;
            NumMattingLayers.ValueChanged += SendUpdatesAtEndOfFrame;
            NumSideBySideMats.ValueChanged += SendUpdatesAtEndOfFrame;
            BendingStrength.ValueChanged += SendUpdatesAtEndOfFrame;
            ShearStrength.ValueChanged += SendUpdatesAtEndOfFrame;
            MaterialLabel.ValueChanged += SendUpdatesAtEndOfFrame;
            // Uses OnValueChanged with an (index, text) tuple, unlike the ValueChanged events
            // around it; RemoveInputFieldListeners must detach the same event.
            SelectMaterialDropDown.OnValueChanged += SetMaterialType;
            WoodMatDropDown.ValueChanged += SendUpdatesAtEndOfFrame;
            DICADropDown.ValueChanged += SendUpdatesAtEndOfFrame;
            BigFootDropDown.ValueChanged += SendUpdatesAtEndOfFrame;
            AxionDropDown.ValueChanged += SendUpdatesAtEndOfFrame;
            AllErectionDropDown.ValueChanged += SendUpdatesAtEndOfFrame;
            UseCraneLoads1.ValueChanged += SendUpdatesAtEndOfFrame;
            OutriggerLoad.ValueChanged += SendUpdatesAtEndOfFrame;
            UseTransitionPad.ValueChanged += SendUpdatesAtEndOfFrame;
            TransitionPadLength.ValueChanged += SendUpdatesAtEndOfFrame;
            TransitionPadWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            TransitionMaterial.ValueChanged += SendUpdatesAtEndOfFrame;
            UseCraneLoads2.ValueChanged += SendUpdatesAtEndOfFrame;
            ToeLoad.ValueChanged += SendUpdatesAtEndOfFrame;
            HeelLoad.ValueChanged += SendUpdatesAtEndOfFrame;
            BearingLengthOfTrack.ValueChanged += SendUpdatesAtEndOfFrame;
            TrackWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            // Result fields are hooked as well, so a change to them also triggers an update even
            // though GetValues does not read them.
            EffectiveMatLength.ValueChanged += SendUpdatesAtEndOfFrame;
            EffectiveMatWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            GBPBelowMat.ValueChanged += SendUpdatesAtEndOfFrame;
            BendingStress.ValueChanged += SendUpdatesAtEndOfFrame;
            HorizontalShearStress.ValueChanged += SendUpdatesAtEndOfFrame;
            NotesForPrintout.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Must list exactly the handlers added in SetupInputFieldListeners; any subscription
        /// missing here survives OnDisable and runs again next time.
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            UseCraneMats.ValueChanged -= SendUpdatesAtEndOfFrame;
            Configuration.ValueChanged -= SendUpdatesAtEndOfFrame;
            MatLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            MatWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            TimberWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            TimberDepth.ValueChanged -= SendUpdatesAtEndOfFrame;
            NumMattingLayers.ValueChanged -= SendUpdatesAtEndOfFrame;
            NumSideBySideMats.ValueChanged -= SendUpdatesAtEndOfFrame;
            BendingStrength.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShearStrength.ValueChanged -= SendUpdatesAtEndOfFrame;
            MaterialLabel.ValueChanged -= SendUpdatesAtEndOfFrame;
            SelectMaterialDropDown.OnValueChanged -= SetMaterialType;
            WoodMatDropDown.ValueChanged -= SendUpdatesAtEndOfFrame;
            DICADropDown.ValueChanged -= SendUpdatesAtEndOfFrame;
            BigFootDropDown.ValueChanged -= SendUpdatesAtEndOfFrame;
            AxionDropDown.ValueChanged -= SendUpdatesAtEndOfFrame;
            AllErectionDropDown.ValueChanged -= SendUpdatesAtEndOfFrame;
            UseCraneLoads1.ValueChanged -= SendUpdatesAtEndOfFrame;
            OutriggerLoad.ValueChanged -= SendUpdatesAtEndOfFrame;
            UseTransitionPad.ValueChanged -= SendUpdatesAtEndOfFrame;
            TransitionPadLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            TransitionPadWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            TransitionMaterial.ValueChanged -= SendUpdatesAtEndOfFrame;
            UseCraneLoads2.ValueChanged -= SendUpdatesAtEndOfFrame;
            ToeLoad.ValueChanged -= SendUpdatesAtEndOfFrame;
            HeelLoad.ValueChanged -= SendUpdatesAtEndOfFrame;
            BearingLengthOfTrack.ValueChanged -= SendUpdatesAtEndOfFrame;
            TrackWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            EffectiveMatLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            EffectiveMatWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            GBPBelowMat.ValueChanged -= SendUpdatesAtEndOfFrame;
            BendingStress.ValueChanged -= SendUpdatesAtEndOfFrame;
            HorizontalShearStress.ValueChanged -= SendUpdatesAtEndOfFrame;
            NotesForPrintout.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Entry point for server replies. The order is fixed: values first, then visibility, which
        /// reads flags from the newly stored parameter, then clearing the leftover field
        /// highlights.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // An explicit cast, so a parameter of any other type throws InvalidCastException here
            // before any control is touched.
            CraneMatMenuParameter = (CraneMatMenuParameter)_abstractParameter;
            SetValues();
            SetVisibility();
            // Runs last so that highlights cannot return from controls updated earlier in this
            // method.
            HideFieldVisuals(); // Removes border color from number fields
        }

        // Gets called when the material DropDown changes it's value (needed for showing/hiding other drop downs)
        private void SetMaterialType((int, string) values)
        {
            // Index order follows GetMaterialTypeOptions: 1 shows the wood list and 3 to 6 show
            // the other lists. Index 0 ("Select...") and 2 ("Steel") hide them all, because steel
            // has no sub-list.
            int idx = values.Item1;
            WoodMatDropDown.gameObject.SetActive(idx == 1);
            DICADropDown.gameObject.SetActive(idx == 3);
            BigFootDropDown.gameObject.SetActive(idx == 4);
            AxionDropDown.gameObject.SetActive(idx == 5);
            AllErectionDropDown.gameObject.SetActive(idx == 6);

            // The type is stored as index text, for example "2" for Steel; GetValues does not
            // write this field, so this handler is its only writer here.
            CraneMatMenuParameter.lstMaterialTypeSelectedValue = idx.ToString();

            // If the user selects steel material then update Crane Mat Sizes
            if (idx == 2)
                SendServerUpdates();
        }

        /// <summary>
        /// Sets values from the value object
        /// </summary>
        private void SetValues()
        {
            // Server values are pushed into the controls. The controls already have listeners
            // attached, so SetValue calls here may raise their change events.
            UseCraneMats.SetValue(CraneMatMenuParameter.chkUseMatChecked);
            Configuration.gameObject.SetActive(true);
            // Configuration is re-shown and its options are rebuilt from the server's lstConfig
            // list on every update.
            Configuration.SetOptions(CraneMatMenuParameter.lstConfig);
            // The server value is converted to an index. If TrySetValue rejects it, for example
            // because the list is shorter than that index, the first option is chosen instead.
            int configIndex = GetMatConfigIndex(CraneMatMenuParameter.lstConfigSelectedValue);
            if (!Configuration.TrySetValue(configIndex))
                Configuration.SetValue(0);

            // Each numeric parameter is cast to float for its NumberEditor.
            MatLength.SetValue((float)CraneMatMenuParameter.ucMatLengthValue);
            MatWidth.SetValue((float)CraneMatMenuParameter.ucMatWidthValue);
            TimberDepth.SetValue((float)CraneMatMenuParameter.ucTimberDepthValue);
            TimberWidth.SetValue((float)CraneMatMenuParameter.ucTimberWidthValue);
            TimbersInEachMat.Text = CraneMatMenuParameter.litTimbersText;

            // The server value is tried as the selection; if it does not match an option, the
            // first entry ("1") is used as the fallback.
            if (!NumMattingLayers.TrySetValue(CraneMatMenuParameter.lstNumLayersSelectedValue))
                NumMattingLayers.SetValue(0);
            if (!NumSideBySideMats.TrySetValue(CraneMatMenuParameter.lstQtyMatsSelectedValue))
                NumSideBySideMats.SetValue(0);

            BendingStrength.SetValue((float)CraneMatMenuParameter.ucBendingValue);
            ShearStrength.SetValue((float)CraneMatMenuParameter.ucShearValue);
            MaterialLabel.SetValue(CraneMatMenuParameter.txtMaterialText);

            // Read before SetOptions rebuilds the list, so sub-dropdown visibility follows the
            // type the user already had selected, not the server's lstMaterialTypeSelectedValue.
            int currentSelectedValue = SelectMaterialDropDown.GetValue().Item1;
            // The option list is rebuilt because its last entry depends on the authorization flag
            // in the new parameter.
            SelectMaterialDropDown.SetOptions(GetMaterialTypeOptions());

            // Uses the same index mapping as SetMaterialType, so the two must be changed together.
            WoodMatDropDown.gameObject.SetActive(currentSelectedValue == 1);
            DICADropDown.gameObject.SetActive(currentSelectedValue == 3);
            BigFootDropDown.gameObject.SetActive(currentSelectedValue == 4);
            AxionDropDown.gameObject.SetActive(currentSelectedValue == 5);
            AllErectionDropDown.gameObject.SetActive(currentSelectedValue == 6);

            // Clear drop down selections
            WoodMatDropDown.SetValue(0);
            // Every server reply resets all sub-material selections to "Select...", so a chosen
            // sub-material is not kept across updates.
            DICADropDown.SetValue(0);
            BigFootDropDown.SetValue(0);
            AxionDropDown.SetValue(0);
            AllErectionDropDown.SetValue(0);

            // The loads checkboxes are set here; SetVisibility then uses the same flags to lock
            // the matching input fields.
            UseCraneLoads1.SetValue(CraneMatMenuParameter.chkUseCraneLoads1);
            OutriggerLoad.SetValue((float)CraneMatMenuParameter.ucOutriggerLoadValue);
            UseTransitionPad.SetValue(CraneMatMenuParameter.chkHasTransitionChecked);
            TransitionPadLength.SetValue((float)CraneMatMenuParameter.ucTransLengthValue);
            TransitionPadWidth.SetValue((float)CraneMatMenuParameter.ucTransWidthValue);

            UseCraneLoads2.SetValue(CraneMatMenuParameter.chkUseCraneLoads2);
            ToeLoad.SetValue((float)CraneMatMenuParameter.ucToeLoadValue);
            HeelLoad.SetValue((float)CraneMatMenuParameter.ucHeelLoadValue);
            BearingLengthOfTrack.SetValue((float)CraneMatMenuParameter.ucBearingLengthValue);
            BearingLength.Text = CraneMatMenuParameter.litCrnBearingLengthText;
            TrackWidth.SetValue((float)CraneMatMenuParameter.ucTrackWidthValue);
            EffectiveMatLength.SetValue((float)CraneMatMenuParameter.ucEffMatLValue);
            EffectiveMatWidth.SetValue((float)CraneMatMenuParameter.ucEffMatWValue);
            GBPBelowMat.SetValue((float)CraneMatMenuParameter.ucGBPValue);
            SteelBeamBendingStrength.SetValue((float)CraneMatMenuParameter.ucSteelBeamBendingStrengthValue);
            SteelBeamBendingStress.SetValue((float)CraneMatMenuParameter.ucSteelBeamBendingStressValue);
            BendingStress.SetValue((float)CraneMatMenuParameter.ucBendingStressValue);
            MatCapacity.SetValue((float)CraneMatMenuParameter.ucMatCapacityValue);
            // Error text is set even when it is hidden; SetVisibility shows it only if
            // litCalcErrorVisible is true.
            CalcError.Text = CraneMatMenuParameter.litCalcErrorText;
            P.SetValue((float)CraneMatMenuParameter.ucPValue);
            // The label text comes from the server, so the same P field can show differently named
            // results.
            P.SetLabel(CraneMatMenuParameter.litPLabelText);
            P2.SetValue((float)CraneMatMenuParameter.ucP2Value);
            P2.SetLabel(CraneMatMenuParameter.litPLabel2Text);
            HorizontalShearStress.SetValue((float)CraneMatMenuParameter.ucShearStressValue);
            SteelBeamSheerStrength.SetValue((float)CraneMatMenuParameter.ucSteelBeamShearStrengthValue);
            SteelBeamSheerStress.SetValue((float)CraneMatMenuParameter.ucSteelBeamShearStressValue);
            CrushRating.SetValue((float)CraneMatMenuParameter.ucCrushRatingValue);
            PressureIntoMat.SetValue((float)CraneMatMenuParameter.ucPressureIntoMatValue);

            // A null notes value is shown as an empty field rather than being passed to SetValue.
            if (CraneMatMenuParameter.txtNotesText != null)
                NotesForPrintout.SetValue(CraneMatMenuParameter.txtNotesText.ToString());
            else
                NotesForPrintout.SetValue(string.Empty);
        }


        /// <summary>
        /// Sets visibility of panels based on the value object
        /// </summary>
        private void SetVisibility()
        {
            // Applies the server's flags. Visible flags drive SetActive, enabled flags drive
            // Interactable, and some fields depend on combined flags.
            OnTiresText.gameObject.SetActive(CraneMatMenuParameter.litOnTiresVisible);

            // These mat size fields stay visible but can be locked by the server, for example when
            // a preset material fixes the size.
            MatLength.Interactable = CraneMatMenuParameter.ucMatLengthEnabled;
            MatWidth.Interactable = CraneMatMenuParameter.ucMatWidthEnabled;
            TimberDepth.SetLabel(CraneMatMenuParameter.litTimberDepthText);
            TimberDepth.Interactable = CraneMatMenuParameter.ucTimberDepthEnabled;
            TimberWidth.gameObject.SetActive(CraneMatMenuParameter.phTimberWidthVisible);
            BendingStrength.gameObject.SetActive(CraneMatMenuParameter.phBendingAndShearVisible);
            ShearStrength.gameObject.SetActive(CraneMatMenuParameter.phBendingAndShearVisible);
            ShearStrength.Interactable = CraneMatMenuParameter.ucShearEnabled;
            // Shown only when neither custom nor steel beam results are shown and the timber width
            // row is visible. Example: custom results on gives hidden, whatever the other two
            // flags are.
            MatStrengthDisclaimer.gameObject.SetActive(!CraneMatMenuParameter.phCustomMatResultsVisible && craneMatMenuParameter.phTimberWidthVisible && !CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            UnAuthorizedUseOfMaterial.gameObject.SetActive(CraneMatMenuParameter.phMatMaterialNotAuthorizedVisible);

            OutriggerLoadGroup.gameObject.SetActive(CraneMatMenuParameter.grpOutriggerLoadVisible);
            // The input is locked whenever the crane loads checkbox is on, so typed and
            // crane-supplied loads cannot both be edited.
            OutriggerLoad.Interactable = !CraneMatMenuParameter.chkUseCraneLoads1;

            CrawlerLoadGroup.gameObject.SetActive(CraneMatMenuParameter.grpCrawlerLoadVisible);
            // All four crawler inputs follow the same single checkbox, so they lock and unlock
            // together.
            ToeLoad.Interactable = !CraneMatMenuParameter.chkUseCraneLoads2;
            HeelLoad.Interactable = !CraneMatMenuParameter.chkUseCraneLoads2;
            BearingLengthOfTrack.Interactable = !CraneMatMenuParameter.chkUseCraneLoads2;
            TrackWidth.Interactable = !CraneMatMenuParameter.chkUseCraneLoads2;

            // Example: bending OK true and capacity Not OK true gives topOk true and topNotOk
            // true, so both top messages show at once.
            bool topOk = CraneMatMenuParameter.litBendingOKVisible || CraneMatMenuParameter.litMatCapcityOKVisible;
            bool topNotOk = CraneMatMenuParameter.litBendingNotOKVisible || CraneMatMenuParameter.litMatCapcityNotOKVisible;
            TopOkMessage.gameObject.SetActive(topOk);
            TopNotOkMessage.gameObject.SetActive(topNotOk);

            // The bottom pair works the same way over four checks: shear, crush rating, steel beam
            // bending and steel beam shear.
            bool bottomOk = CraneMatMenuParameter.litShearOKVisible || CraneMatMenuParameter.litCrushRatingOKVisible || CraneMatMenuParameter.litSteelBeamBendingOkVisible || CraneMatMenuParameter.litSteelBeamShearOkVisible;
            bool bottomNotOk = CraneMatMenuParameter.litShearNotOKVisible || CraneMatMenuParameter.litCrushRatingNotOKVisible || CraneMatMenuParameter.litSteelBeamBendingNotOkVisible || CraneMatMenuParameter.litSteelBeamShearNotOkVisible;
            BottomOkMessage.gameObject.SetActive(bottomOk);
            BottomNotOkMessage.gameObject.SetActive(bottomNotOk);

            // Each overall result message follows its own flag with no exclusion between them, so
            // the server decides which combination appears.
            ResultNotOK.gameObject.SetActive(CraneMatMenuParameter.litResultBadVisible);
            ResultOK.gameObject.SetActive(CraneMatMenuParameter.litResultOKVisible);
            CalcError.gameObject.SetActive(CraneMatMenuParameter.litCalcErrorVisible);
            ResultWarning.gameObject.SetActive(CraneMatMenuParameter.litResultWarningVisible);

            // Both effective size fields share one flag, and the four steel beam fields share
            // phSteelBeamMatResultsVisible.
            EffectiveMatLength.gameObject.SetActive(CraneMatMenuParameter.phEffectiveMatSizeVisible);
            EffectiveMatWidth.gameObject.SetActive(CraneMatMenuParameter.phEffectiveMatSizeVisible);
            SteelBeamBendingStrength.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            SteelBeamBendingStress.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            SteelBeamSheerStrength.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            SteelBeamSheerStress.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            BendingStress.gameObject.SetActive(CraneMatMenuParameter.phBendingAndShearVisible);
            HorizontalShearStress.gameObject.SetActive(CraneMatMenuParameter.phBendingAndShearVisible);

            // P and P2 exclude each other when timber width is visible: custom results on shows P2
            // and hides P, while custom off with steel beam off shows P.
            P.gameObject.SetActive(!CraneMatMenuParameter.phCustomMatResultsVisible && craneMatMenuParameter.phTimberWidthVisible && !CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            // Crush rating, pressure and capacity appear only together with P2, under the custom
            // results flag.
            P2.gameObject.SetActive(CraneMatMenuParameter.phCustomMatResultsVisible);
            CrushRating.gameObject.SetActive(CraneMatMenuParameter.phCustomMatResultsVisible);
            PressureIntoMat.gameObject.SetActive(CraneMatMenuParameter.phCustomMatResultsVisible);
            MatCapacity.gameObject.SetActive(CraneMatMenuParameter.phCustomMatResultsVisible);
            SteelBeamSheerStrength.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
            SteelBeamSheerStress.gameObject.SetActive(CraneMatMenuParameter.phSteelBeamMatResultsVisible);
        }

        /// <summary>
        /// Supplies the server endpoint that the inherited networking uses for this panel.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.CraneMatsURI();
        }

        /// <summary>
        /// The command name string must match what the receiving side expects; a rename here would
        /// break the match.
        /// </summary>
        public override string GetCommandName()
        {
            return "CreateMatsMenuCommand";
        }

        /// <summary>
        /// Invoked when returning to 2D / BottomBar. Sends updated panel values to server.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Set the parameters to the state of the menu / inputfields
            GetValues();

            // return updated parameters: called from BottomNetworkPanelClose() (as a delegate to NetworkPanelCommand(CommandName, Delegate))
            return CraneMatMenuParameter;
        }

        /// <summary>
        /// Gets the panel data from current panel configuration (if updating server)
        /// </summary>
        private void GetValues()
        {
            // Copies the controls into the shared parameter object, overwriting what the last
            // server reply stored.
            CraneMatMenuParameter.chkUseMatChecked = UseCraneMats.GetValue(); ;
            CraneMatMenuParameter.chkUseCraneLoads1 = UseCraneLoads1.GetValue();
            CraneMatMenuParameter.chkUseCraneLoads2 = UseCraneLoads2.GetValue();
            // Converts the configuration label back to its code through GetMatConfigValue.
            CraneMatMenuParameter.lstConfigSelectedValue = GetMatConfigValue();

            // Material DropDowns
            CraneMatMenuParameter.lstMaterial_WoodSelectedIndex = WoodMatDropDown.GetValue().Item1;
            // Sub-materials are stored by index, so the order of entries in each option list
            // decides which material the index stands for. Entry 0 is "Select...".
            CraneMatMenuParameter.lstMaterial_DICASelectedIndex = DICADropDown.GetValue().Item1;
            CraneMatMenuParameter.lstMaterial_BigfootSelectedIndex = BigFootDropDown.GetValue().Item1;
            CraneMatMenuParameter.lstMaterial_AxionSelectedIndex = AxionDropDown.GetValue().Item1;
            CraneMatMenuParameter.lstMaterial_AllErectionSelectedIndex = AllErectionDropDown.GetValue().Item1;

            // The text of the chosen option is stored, for example "3" for three layers.
            CraneMatMenuParameter.lstNumLayersSelectedValue = NumMattingLayers.GetValue().Item2;
            CraneMatMenuParameter.lstQtyMatsSelectedValue = NumSideBySideMats.GetValue().Item2;

            CraneMatMenuParameter.ucBearingLengthValue = BearingLengthOfTrack.GetValue();
            CraneMatMenuParameter.ucHeelLoadValue = HeelLoad.GetValue();
            CraneMatMenuParameter.ucMatLengthValue = MatLength.GetValue();
            CraneMatMenuParameter.ucMatWidthValue = MatWidth.GetValue();
            CraneMatMenuParameter.ucOutriggerLoadValue = OutriggerLoad.GetValue();
            CraneMatMenuParameter.ucBendingValue = BendingStrength.GetValue();
            CraneMatMenuParameter.ucShearValue = ShearStrength.GetValue();
            CraneMatMenuParameter.ucTimberDepthValue = TimberDepth.GetValue();
            CraneMatMenuParameter.ucTimberWidthValue = TimberWidth.GetValue();
            CraneMatMenuParameter.ucToeLoadValue = ToeLoad.GetValue();
            CraneMatMenuParameter.ucTrackWidthValue = TrackWidth.GetValue();
            CraneMatMenuParameter.chkHasTransitionChecked = UseTransitionPad.GetValue();
            CraneMatMenuParameter.ucTransLengthValue = TransitionPadLength.GetValue();
            CraneMatMenuParameter.ucTransWidthValue = TransitionPadWidth.GetValue();

            // The index is stored as text, matching the order set in OnEnable: 0 for Wood, 1 for
            // Steel.
            CraneMatMenuParameter.lstTransitionMatSelectedValue = TransitionMaterial.GetValue().Item1.ToString();
            // The notes text is copied as returned by the editor; SetValues handles null on the
            // way in.
            CraneMatMenuParameter.txtNotesText = NotesForPrintout.GetValue();
        }

        /// <summary>
        /// Gets the mat configuration value from the dropdown index
        /// </summary>
        /// <remarks>
        ///  Need to do this due to the nature of the dropdown values and selectedValue variables on the backend
        /// </remarks>
        private string GetMatConfigValue()
        {
            // Labels with or without spaces give the same code, for example "Two Mats" and
            // "TwoMats" both give "2". Any other label, including an empty one, gives "0".
            switch (Configuration.GetValue().Item2)
            {
                case "Four Mats":
                    return "1";
                case "Two Mats":
                    return "2";
                case "One Mat":
                    return "3";
                case "FourMats":
                    return "1";
                case "TwoMats":
                    return "2";
                case "OneMat":
                    return "3";
                default:
                    return "0";
            }
        }
        /// <summary>
        /// Gets the Configuration index from the mat configuration value
        /// </summary>
        /// <remarks>
        ///  Need to do this due to the nature of the dropdown values and selectedValue variables on the backend
        /// </remarks>
        private int GetMatConfigIndex(string configValue)
        {
            // Reverse direction for SetValues: "3" gives index 1 and every other value gives index
            // 0. SetValues falls back to 0 if the index is rejected.
            switch (configValue)
            {
                case "1":
                    return 0;
                case "2":
                    return 0;
                case "3":
                    return 1;
                default:
                    return 0;
            }
        }

        // The color of the number fields stays set from the last time they were used, so we turn off all visuals
        private void HideFieldVisuals()
        {
            // Every cached field is reset, including those in hidden sections, because the list
            // was gathered with inactive children included.
            foreach (TextField t in textFields)
                t.HideAllVisuals();
        }

        /// <summary>
        /// Gets a list of options for Material Type Drop Down (depends on if mat is authorized)
        /// </summary>
        private List<string> GetMaterialTypeOptions()
        {
            // The position of each entry is the index that SetMaterialType, SetValues and the
            // stored type value rely on: 0 Select, 1 Wood, 2 Steel, 3 to 5 the branded lists, and
            // 6 last.
            var options = new List<string>();
            options.Add("Select...");
            options.Add("Wood");
            options.Add("Steel");
            options.Add("DICA");
            options.Add("Bigfoot");
            options.Add("Axion");
            // The index 6 entry is added only when the not-authorized flag is off. Without it the
            // list ends at index 5, so the sub-dropdown shown for index 6 cannot be reached.
            if (!CraneMatMenuParameter.phMatMaterialNotAuthorizedVisible)
            {
                options.Add("All Erection");
            }
            return options;

        }

        /// <summary>
        /// The trailing numbers on these entries match their dropdown index, which GetValues stores
        /// as lstMaterial_WoodSelectedIndex. Inserting or reordering an entry changes what every
        /// later index refers to.
        /// </summary>
        private List<string> GetWoodMaterialOptions()
        {
            var options = new List<string>();
            options.Add("Select...");
            // Index 0 is "Select...", so real entries start at 1, as the trailing comments count.
            options.Add("Oak");  // 1
            options.Add("Alder, Red"); //2
            options.Add("Ash, Black"); //3
            options.Add("Ash, Blue"); //4
            options.Add("Ash, Green"); //5
            options.Add("Ash, Oregon"); //6
            options.Add("Ash, White"); //7
            options.Add("Aspen, Bigtooth"); //8
            options.Add("Aspen, Quaking"); // 9
            options.Add("Baldcypress"); //10
            options.Add("Basswood"); //11
            options.Add("Beech, American"); //12
            options.Add("Birch, Paper"); //13
            options.Add("Birch, Sweet"); //14
            options.Add("Birch, Yellow"); //15
            options.Add("Butternut"); //16
            options.Add("Cedar, Alaska"); //17
            options.Add("Cedar, Atlantic White"); //18
            options.Add("Cedar, Incense"); //19
            options.Add("Cedar, Northern White"); //20
            options.Add("Cedar, Port-Orford"); //21
            options.Add("Cedar, Western Redcedar"); // 22
            options.Add("Cherry, Black"); //23
            options.Add("Chestnut, American"); //24
            options.Add("Cottonwood, Balsam Poplar"); //25
            options.Add("Cottonwood, Black"); //26
            options.Add("Douglas-fir, Coast"); // 27
            options.Add("Douglas-fir, Interior West"); // 28
            options.Add("Douglas-fir, Interior North"); //29
            options.Add("Douglas-fir, Interior South"); //30
            options.Add("Elm, Eastern"); //31
            options.Add("Elm, American"); // 32
            options.Add("Elm, Rock"); // 33
            options.Add("Elm, Slippery"); // 34
            options.Add("Fir, Balsam"); //35
            options.Add("Fir, California Red"); // 36
            options.Add("Fir, Grand"); // 37
            options.Add("Fir, Noble"); // 38
            options.Add("Fir, Pacific silver"); // 39
            options.Add("Fir, Subalpine"); // 40
            options.Add("Fir, White"); //41
            options.Add("Hackberry"); // 42
            options.Add("Hemlock, Eastern"); //43
            options.Add("Hemlock, Mountain"); //44
            options.Add("Hemlock, Western"); //45
            options.Add("Hickory, Pecan"); //46
            options.Add("Hickory, Mockernut"); //47
            options.Add("Hickory, Pignut"); //48
            options.Add("Hickory, Shagbark"); //49
            options.Add("Hickory, Shellbark"); //50
            options.Add("Honeylocust"); //51
            options.Add("Larch, western"); //52
            options.Add("Locust, Black"); //53
            options.Add("Magnolia,Cucumbertree"); //54
            options.Add("Magnolia, Southern"); //55
            options.Add("Maple, Bigleaf"); //56
            options.Add("Maple, Black"); //57
            options.Add("Maple, Red"); //58
            options.Add("Maple, Silver"); // 59
            options.Add("Maple, Sugar"); //60
            options.Add("Mora"); //61
            options.Add("Oak"); //62
            options.Add("Oak, Black"); //63
            options.Add("Oak, Bur"); //64
            options.Add("Oak, Cherrybark"); //65
            options.Add("Oak, Chestnut"); //66
            options.Add("Oak, Laurel"); // 67
            options.Add("Oak, Live"); //68
            options.Add("Oak, Northern Red"); //69
            options.Add("Oak, Overcup"); //70
            options.Add("Oak, Pin"); // 71
            options.Add("Oak, Post"); //72
            options.Add("Oak, Scarlet"); // 73
            options.Add("Oak, Southern Red"); // 74
            options.Add("Oak, Swamp Chestnut"); // 75
            options.Add("Oak, Swamp White"); //76
            options.Add("Oak, Water"); // 77
            options.Add("Oak, White"); //78
            options.Add("Oak, Willow"); //79
            options.Add("Pine, Eastern white"); //80
            options.Add("Pine, Jack"); // 81
            options.Add("Pine, Loblolly"); // 82
            options.Add("Pine, Lodgepole"); // 83
            options.Add("Pine, Longleaf"); //84
            options.Add("Pine, Pitch"); // 85
            options.Add("Pine, Pond"); //86
            options.Add("Pine, Ponderosa"); // 87
            options.Add("Pine, Red"); //88
            options.Add("Pine, Shortleaf"); //89
            options.Add("Pine, Slash"); //90
            options.Add("Pine, Spruce"); // 91
            options.Add("Pine, Sugar"); //92
            options.Add("Pine, Virginia"); //93
            options.Add("Pine, Western white"); //94
            options.Add("Poplar, Yellow"); // 95
            options.Add("Redwood, Old-growth"); //96
            options.Add("Redwood, Young-growth"); // 97
            options.Add("Sassafras"); //98
            options.Add("Spruce, Black"); // 99
            options.Add("Spruce, Engelmann"); //100
            options.Add("Spruce, Red"); //101
            options.Add("Spruce, Sitka"); //102
            options.Add("Spruce, White"); //103
            // The same index rule holds for entries that are not wood; this one is stored as index
            // 104.
            options.Add("Steel"); // 104
            options.Add("Sweetgum"); //105
            options.Add("Sycamore, American"); // 106
            options.Add("Tamarack"); //107
            options.Add("Tupelo, Black"); // 108
            options.Add("Tupelo, Water"); //109
            options.Add("Walnut, Black"); //110
            return options;
        }

        /// <summary>
        /// A fixed product list; its order defines the index stored as
        /// lstMaterial_DICASelectedIndex, with 0 meaning nothing selected.
        /// </summary>
        private List<string> GetDICAMaterialOptions()
        {
            var options = new List<string>();
            options.Add("Select...");
            options.Add("DICA FiberMax FM6x5x4-MD");
            options.Add("DICA FiberMax FM5x4x6");
            options.Add("DICA FiberMax FM6x4x6");
            options.Add("DICA FiberMax FM6x5x6");
            options.Add("DICA FiberMax FM6x6x6");
            options.Add("DICA FiberMax FM7x5x6");
            options.Add("DICA FiberMax FM6x5x6-HD");
            options.Add("DICA FiberMax FM7x5x6-HD");
            options.Add("DICA FiberMax FM8x5x6-HD");
            options.Add("DICA FiberMax FM5x5x10");
            options.Add("DICA FiberMax FM8x5x10");
            options.Add("DICA FiberMax FM8x6x10");
            options.Add("DICA FiberMax FM9x6x10");
            options.Add("DICA FiberMax FM9x6x12");
            options.Add("DICA FiberMax FM10.5x7.5x12");
            options.Add("DICA SafetyTech D1818");
            options.Add("DICA SafetyTech D2224");
            options.Add("DICA SafetyTech D2424");
            options.Add("DICA SafetyTech D3030");
            options.Add("DICA SafetyTech DC2020-1.5-A");
            options.Add("DICA SafetyTech DC2020-1.5-L");
            options.Add("DICA SafetyTech DC2424-1.5");
            options.Add("DICA SafetyTech D1515-2");
            options.Add("DICA SafetyTech D1818-2");
            options.Add("DICA SafetyTech D2424-2");
            options.Add("DICA SafetyTech D3030-2");
            options.Add("DICA SafetyTech D3636-2");
            options.Add("DICA SafetyTech D4242-2");
            options.Add("DICA SafetyTech D4848-2");
            options.Add("DICA SafetyTech DR30-2");
            options.Add("DICA SafetyTech DR36-2");
            options.Add("DICA SafetyTech DR42-2");
            options.Add("DICA SafetyTech DR48-2");
            options.Add("DICA SafetyTech DR60-2");
            options.Add("DICA SafetyTech D2424-2-CR");
            options.Add("DICA SafetyTech D3030-2-CR");
            options.Add("DICA SafetyTech D3636-2-CR");
            options.Add("DICA SafetyTech D1818-3");
            options.Add("DICA SafetyTech D2424-3");
            options.Add("DICA SafetyTech DR36-3");
            options.Add("DICA SafetyTech DR42-3");
            options.Add("DICA SafetyTech DR48-3");
            options.Add("DICA SafetyTech DR48-4");
            options.Add("DICA SafetyTech DR60-3");
            options.Add("DICA SafetyTech DR60-4");

            return options;
        }

        /// <summary>
        /// Same rule as the other lists: the order defines lstMaterial_BigfootSelectedIndex. Each
        /// entry contains an escaped double quote for the inch mark.
        /// </summary>
        private List<string> GetBigFootMaterialOptions()
        {

            var options = new List<string>();
            options.Add("Select...");
            options.Add("Bigfoot 1\"; Ultra Pad P121210");
            options.Add("Bigfoot 1\"; Ultra Pad P151510");
            options.Add("Bigfoot 1\"; Ultra Pad P122410");
            options.Add("Bigfoot 1\"; Ultra Pad P181810");
            options.Add("Bigfoot 1\"; Ultra Pad P142810");
            options.Add("Bigfoot 1\"; Ultra Pad P182410");
            options.Add("Bigfoot 1\"; Ultra Pad P222410");
            options.Add("Bigfoot 1\"; Ultra Pad P242410");
            options.Add("Bigfoot 1\"; Ultra Pad P244810");
            options.Add("Bigfoot 1\"; Ultra Pad P303010");
            options.Add("Bigfoot 1\"; Ultra Pad P363610");
            options.Add("Bigfoot 1\"; Ultra Pad P484810");
            options.Add("Bigfoot 1\"; Ultra Pad PR2410");
            options.Add("Bigfoot 1\"; Ultra Pad PR3010");
            options.Add("Bigfoot 1\"; Ultra Pad PR3610");
            options.Add("Bigfoot 1\"; Ultra Pad PR4810");
            options.Add("Bigfoot 1.5\"; Ultra Pad P121215");
            options.Add("Bigfoot 1.5\"; Ultra Pad P151515");
            options.Add("Bigfoot 1.5\"; Ultra Pad P181815");
            options.Add("Bigfoot 1.5\"; Ultra Pad P242415");
            options.Add("Bigfoot 1.5\"; Ultra Pad P303015");
            options.Add("Bigfoot 1.5\"; Ultra Pad P363615");
            options.Add("Bigfoot 1.5\"; Ultra Pad P484815");
            options.Add("Bigfoot 1.5\"; Ultra Pad PR3015");
            options.Add("Bigfoot 1.5\"; Ultra Pad PR3615");
            options.Add("Bigfoot 1.5\"; Ultra Pad PR4815");
            options.Add("Bigfoot 2\"; Ultra Pad P121220");
            options.Add("Bigfoot 2\"; Ultra Pad P122420");
            options.Add("Bigfoot 2\"; Ultra Pad P141420");
            options.Add("Bigfoot 2\"; Ultra Pad P151520");
            options.Add("Bigfoot 2\"; Ultra Pad P181820");
            options.Add("Bigfoot 2\"; Ultra Pad P222420");
            options.Add("Bigfoot 2\"; Ultra Pad P242420");
            options.Add("Bigfoot 2\"; Ultra Pad P303020");
            options.Add("Bigfoot 2\"; Ultra Pad P363620");
            options.Add("Bigfoot 2\"; Ultra Pad P124820");
            options.Add("Bigfoot 2\"; Ultra Pad P184820");
            options.Add("Bigfoot 2\"; Ultra Pad P424220");
            options.Add("Bigfoot 2\"; Ultra Pad P484820");
            options.Add("Bigfoot 2\"; Ultra Pad P606020");
            options.Add("Bigfoot 2\"; Ultra Pad PR2420");
            options.Add("Bigfoot 2\"; Ultra Pad PR3020");
            options.Add("Bigfoot 2\"; Ultra Pad PR3620");
            options.Add("Bigfoot 2\"; Ultra Pad PR4220");
            options.Add("Bigfoot 2\"; Ultra Pad PR4820");
            options.Add("Bigfoot 2\"; Ultra Pad PR6020");
            options.Add("Bigfoot 2.5\"; Ultra Pad P181825");
            options.Add("Bigfoot 2.5\"; Ultra Pad P242425");
            options.Add("Bigfoot 2.5\"; Ultra Pad P303025");
            options.Add("Bigfoot 2.5\"; Ultra Pad P363625");
            options.Add("Bigfoot 2.5\"; Ultra Pad P484825");
            options.Add("Bigfoot 2.5\"; Ultra Pad PR3025");
            options.Add("Bigfoot 2.5\"; Ultra Pad PR3625");
            options.Add("Bigfoot 2.5\"; Ultra Pad PR4825");
            options.Add("Bigfoot 3\"; Ultra Pad P181830");
            options.Add("Bigfoot 3\"; Ultra Pad P242430");
            options.Add("Bigfoot 3\"; Ultra Pad P303030");
            options.Add("Bigfoot 3\"; Ultra Pad P363630");
            options.Add("Bigfoot 3\"; Ultra Pad P484830");
            options.Add("Bigfoot 3\"; Ultra Pad P606030");
            options.Add("Bigfoot 3\"; Ultra Pad PR3030");
            options.Add("Bigfoot 3\"; Ultra Pad PR3630");
            options.Add("Bigfoot 3\"; Ultra Pad PR4230");
            options.Add("Bigfoot 3\"; Ultra Pad PR4830");
            options.Add("Bigfoot 3\"; Ultra Pad PR6030");
            options.Add("Bigfoot 4\"; Ultra Pad P242440");
            options.Add("Bigfoot 4\"; Ultra Pad PR4840");
            options.Add("Bigfoot 4\"; Ultra Pad PR6040");

            return options;
        }

        /// <summary>
        /// Index 0 is the placeholder, so the three products map to indices 1 to 3 in
        /// lstMaterial_AxionSelectedIndex.
        /// </summary>
        private List<string> GetAxionMaterialOptions()
        {
            var options = new List<string>();
            options.Add("Select...");
            options.Add("Axion Struxure Heavy Duty Mat");
            options.Add("Axion Struxure 1/4-inch Steel-Reinforced Heavy Duty Mat");
            options.Add("Axion Struxure 1/2-inch Steel-Reinforced Heavy Duty Mat");
            return options;
        }
        /// <summary>
        /// Four products map to indices 1 to 4 in lstMaterial_AllErectionSelectedIndex. This
        /// dropdown is reachable only when the type list includes its entry.
        /// </summary>
        private List<string> GetAllErectionMaterialOptions()
        {
            var options = new List<string>();
            options.Add("Select...");
            options.Add("All Erection 4x4 Steel Beam Mat");
            options.Add("All Erection 6x6 Steel Beam Mat");
            options.Add("All Erection 8x8 Steel Beam Mat");
            options.Add("All Erection 8x10 Steel Beam Mat");
            return options;
        }

        /// <summary>
        /// Handler for PrintButton; it only opens the print address and does not gather or send the
        /// panel's values.
        /// </summary>
        private void OpenPrintPage()
        {
            // Application.OpenURL hands the address to the operating system, which usually opens
            // it in the default browser outside the app.
            Application.OpenURL(URILibrary.OpenCraneMatPrintPage());
        }
    }
}
