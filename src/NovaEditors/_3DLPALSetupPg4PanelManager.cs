/*
 * Drives a Unity settings panel that shows one page of lift rigging data, received from a server
 * and sent back to it. When the panel is enabled it collects its text fields, subscribes to the
 * server, settings and button events, and asks for fresh data. UpdateMenu receives a parameter
 * object and keeps it as PanelParameter. It fills every editor and shows or hides sections from
 * the names in riggingInfoList, then reorders and relabels those sections. Each editor change ends
 * in SendUpdatesAtEndOfFrame, and GetUpdatedParameter writes the editor values back into that same
 * object. OnDisable removes what OnEnable added, and both send the same rigging-dimensions request
 * to CommLineOut.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTEditor;
using UnityEngine;
using NovaSamples.UIControls;
using Nova;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = NovaSamples.UIControls.Button;

namespace NovaEditors {
    public class _3DLPALSetupPg4PanelManager : NetworkedPanelManager {
        /// <summary>
        /// Supplies the option list for the SetTo dropdown through
        /// SetOptions&lt;RiggingOffsetLocation&gt;. SetSetTo and the SetLoad handlers treat
        /// dropdown index 0 as "no preset chosen", and any other index as a chosen preset.
        /// </summary>
        public enum RiggingOffsetLocation {
            Not_Set = 0,
            Top_Center,
            Top_Front,
            Top_Back,
            Top_Right,
            Top_Left,
            Bottom_Center,
            Bottom_Front,
            Bottom_Back,
            Bottom_Right,
            Bottom_Left
        }

        /// <summary>
        /// Holds every TextField under this panel, including inactive ones, and is refilled on each
        /// OnEnable. HideFieldVisuals walks this array, so it is null until the panel has been
        /// enabled once.
        /// </summary>
        private TextField[] textFields;

        /// <summary>
        /// Backing field for PanelParameter. UpdateMenu replaces it with the object it receives,
        /// and GetUpdatedParameter then changes and returns that same object.
        /// </summary>
        private AdvancedLiftSetupPg4Parameter panelParameter;

        /// <summary>
        /// Creates an empty parameter on first read. This lets GetUpdatedParameter run before any
        /// server data arrives, with no null reference.
        /// </summary>
        private AdvancedLiftSetupPg4Parameter PanelParameter {
            get { return panelParameter ??= new AdvancedLiftSetupPg4Parameter(); }
            set => panelParameter = value;
        }

        private AppSettingsParameter appSettingParameter;
        private AppSettingsParameter AppSettingsParameter {
            get { return appSettingParameter ??= new AppSettingsParameter(); }
            set => appSettingParameter = value;
        }

        /// <summary>
        /// ChokerDimesionText gets text only when UpdateMenu sees showChokerWarning set. When the
        /// warning is off, the old text stays but its section is hidden.
        /// </summary>
        [Header("Choker and Baskets")]
        [SerializeField] private TextBlock ChokerDimesionText;
        
        [Header("Other bits")]
        [SerializeField] private GameObject SlingTensionMessage;
        /// <summary>
        /// UpdateMenu renames these labels to match which sections are visible. Each rename is made
        /// in one direction only and is not set back in this class.
        /// </summary>
        [SerializeField] private LabelEditor UpperSlingsLabel, MiddleSlingsLabel, Spreader1Label, UpperSnatchLabel;
        [SerializeField] private Transform DimensionsContainer;

        /// <summary>
        /// UpdateSectionVisibility switches the rigging sections on and off from the parameter's
        /// rigging names. UpdateMenu then moves some of them with SetSiblingIndex, so their order
        /// in the scene can change while the panel runs.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform HoistLineSection;
        [SerializeField] private Transform UpperSlingsSection;
        [SerializeField] private Transform UpperSpreaderBarSection;
        [SerializeField] private Transform UpperSnatchBlocksSection;
        [SerializeField] private Transform MiddleSlingSection;
        [SerializeField] private Transform LowerSpreaderBarSection;
        [SerializeField] private Transform LowerSlingsSection;
        [SerializeField] private Transform PickPointsSection;
        [SerializeField] private Transform LowerSnatchBlocksSection;
        [SerializeField] private Transform RiggingOffsetsSection;
        [SerializeField] private Transform RiggingWeightsSection;
        [SerializeField] private Transform SlingTensionSection;
        [SerializeField] private Transform BasketHitchDimensionsSection;
        [SerializeField] private Transform ChokerHitchDimensionsSection;
        [SerializeField] private Transform OptionsSection, NavigationButtons;

        /// <summary>
        /// PartsOfLine lists the strings "1" to "24", so dropdown index i means i + 1 parts of
        /// line. UpdateMenu subtracts one when loading the value and GetUpdatedParameter adds it
        /// back.
        /// </summary>
        [Header("Hoist Line")]
        [SerializeField] private DropDownEditor PartsOfLine;
        [SerializeField] private NumberEditor HeadacheRadius, HeadacheY;

        [Header("Upper Slings")]
        [SerializeField] private NumberEditor UpperLegLength;
        [SerializeField] private NumberEditor UpperLegHeight;
        [SerializeField] private NumberEditor UpperSlingAngle;
        [SerializeField] private NumberEditor UpperSlingWraps;
        [SerializeField] private NumberEditor UpperSlingChokeAngle;

        [Header("Upper Spreader Bar")]
        [SerializeField] private NumberEditor UpperLength;
        [SerializeField] private NumberEditor UpperWidth, UpperHeight, UpperDistBetweenUpperHoles, UpperDistBetweenLowerHoles, UpperYDistToUpperHoles, UpperYDistToLowerHoles;

        [Header("Upper Snatch Blocks")]
        [SerializeField] private NumberEditor UpperSize;
        [SerializeField] private NumberEditor UpperDiameter;
      
        [Header("Middle Sling")]
        [SerializeField] private NumberEditor MiddleLegLength;
        [SerializeField] private NumberEditor MiddleLegHeight;
        [SerializeField] private NumberEditor MiddleSlingAngle;

        [Header("Lower Spreader Bar")]
        [SerializeField] private NumberEditor LowerLength;
        [SerializeField] private NumberEditor LowerWidth, LowerHeight, LowerDistBetweenUpperHoles, LowerDistBetweenLowerHoles, LowerYDistToUpperHoles, LowerYDistToLowerHoles;

        [Header("Lower Slings")]
        [SerializeField] private NumberEditor LowerLegLength;
        [SerializeField] private NumberEditor LowerLegHeight, LowerSlingAngle;

        /// <summary>
        /// The pick point editors and the three distance editors below both show the same rigging
        /// values. Which set stays visible depends on the pick points section.
        /// </summary>
        [Header("Pick Points")]
        [SerializeField] private NumberEditor PickPoint1;
        [SerializeField] private NumberEditor PickPoint2, PickPoint3;
      
        /// <summary>
        /// The Lower* editors take the first snatch block values when riggingType is 28 and the
        /// second snatch block values otherwise. The Upper* editors are the other way round.
        /// </summary>
        [Header("Lower Snatch Blocks")]
        [SerializeField] private NumberEditor LowerSize;
        [SerializeField] private NumberEditor LowerDiameter, DistBetweenInnerPickPoints, DistToOuterPickPoints, ZDistBetweenPickPoints;

        /// <summary>
        /// Picking a SetTo entry and typing into X, Y or Z affect each other through loadingOffset.
        /// The value of each of these editors goes to riggingOffset, offsetX, offsetY, offsetZ or
        /// rotation.
        /// </summary>
        [Header("Rigging Offsets")]
        [SerializeField] private DropDownEditor SetTo;
        [SerializeField] private NumberEditor X, Y, Z, Rotation;
        /// <summary>
        /// True from the moment a nonzero SetTo entry is chosen until the next UpdateMenu. While it
        /// is true, edits to X, Y or Z do not reset SetTo to 0.
        /// </summary>
        private bool loadingOffset = false;

        [Header("Rigging Weights")]
        [SerializeField] private NumberEditor LoadLine;
        [SerializeField] private NumberEditor Block, Hook, Rigging, Rigging1, Rigging2, Rigging3, Rigging4, Rigging5;
        /// <summary>
        /// Each name pairs with the weight editor of the same number. Both are stored on the same
        /// rigWeightN entry: the editor number goes to .value and the name to .name.
        /// </summary>
        [Header("Rigging Weight Names")]
        [SerializeField] private StringEditor RiggingWeightName1, RiggingWeightName2, RiggingWeightName3, RiggingWeightName4, RiggingWeightName5;

        /// <summary>
        /// SupportedLegs takes its options and selected index straight from supportLegsList. Only
        /// the selected index is written back.
        /// </summary>
        [Header("Sling Tension")]
        [SerializeField] private DropDownEditor SupportedLegs;
        [SerializeField] private NumberEditor UpperSlingTension, MiddleSlingTension, LowerSlingTension;

        [Header("Menu Buttons")]
        [SerializeField] private Button RiggingOffsetTutorialButton;
        [SerializeField] private Button SelectDiffRiggingTypeButton;
        [SerializeField] private Button CustomRiggingButton;
        [SerializeField] private Button BackButton, NextButton;

        /// <summary>
        /// textFields is filled first so that the HideFieldVisuals call at the end of UpdateMenu
        /// has an array to walk. The editor listeners are attached before RequestServerUpdate, so
        /// data that arrives from that request meets fully wired editors.
        /// </summary>
        void OnEnable() {
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            AdvancedLiftSetupPg4Command.SettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            RequestServerUpdate();
            RiggingOffsetTutorialButton.Clicked += RiggingOffsetTutorialButtonListener;
            SelectDiffRiggingTypeButton.Clicked += SelectDiffRiggingTypeButtonListener;
            CustomRiggingButton.Clicked += CustomRiggingButtonListener;
            // These button subscriptions are undone in OnDisable with RemoveAllClickListeners,
            // which drops every Clicked handler on these buttons and not just the ones added here.
            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
            // OnDisable sends this same request again, so each enable and disable pair sends it
            // twice.
            ToggleRiggingDimensions();
        }

        /// <summary>
        /// Mirrors OnEnable so that the next OnEnable does not stack a second copy of each handler.
        /// The one exception is the button handlers, which are cleared in bulk.
        /// </summary>
        void OnDisable() {
            AdvancedLiftSetupPg4Command.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            RiggingOffsetTutorialButton.RemoveAllClickListeners();
            SelectDiffRiggingTypeButton.RemoveAllClickListeners();
            CustomRiggingButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
            ToggleRiggingDimensions();
        }

        // Subscribe to all the events that will post updates back to the server
        public override void SetupInputFieldListeners() {
            // Runs on every OnEnable, so each line here needs a matching removal in
            // RemoveInputFieldListeners. Without it, a handler would fire once more after each
            // re-enable.
            PartsOfLine.ValueChanged += SendUpdatesAtEndOfFrame;
            HeadacheRadius.ValueChanged += SendUpdatesAtEndOfFrame;
            HeadacheY.ValueChanged += SendUpdatesAtEndOfFrame;

            UpperLegLength.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperLegHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperSlingAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperSlingWraps.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperSlingChokeAngle.ValueChanged += SendUpdatesAtEndOfFrame;

            UpperLength.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperHeight.ValueChanged += SendUpdatesAtEndOfFrame; 
            UpperDistBetweenUpperHoles.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperDistBetweenLowerHoles.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperYDistToUpperHoles.ValueChanged += SendUpdatesAtEndOfFrame; 
            UpperYDistToLowerHoles.ValueChanged += SendUpdatesAtEndOfFrame;

            UpperSize.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperDiameter.ValueChanged += SendUpdatesAtEndOfFrame;
          
            MiddleLegLength.ValueChanged += SendUpdatesAtEndOfFrame;
            MiddleLegHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            MiddleSlingAngle.ValueChanged += SendUpdatesAtEndOfFrame;

            LowerLength.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerDistBetweenUpperHoles.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerDistBetweenLowerHoles.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerYDistToUpperHoles.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerYDistToLowerHoles.ValueChanged += SendUpdatesAtEndOfFrame;

            LowerLegLength.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerLegHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerSlingAngle.ValueChanged += SendUpdatesAtEndOfFrame;

            PickPoint1.ValueChanged += SendUpdatesAtEndOfFrame;
            PickPoint2.ValueChanged += SendUpdatesAtEndOfFrame;
            PickPoint3.ValueChanged += SendUpdatesAtEndOfFrame;

            LowerSize.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerDiameter.ValueChanged += SendUpdatesAtEndOfFrame;
            DistBetweenInnerPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;
            DistToOuterPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;
            ZDistBetweenPickPoints.ValueChanged += SendUpdatesAtEndOfFrame;

            // SetTo and the X, Y and Z editors go through wrapper methods that update SetTo or
            // loadingOffset before sending. Rotation sends directly and does not reset SetTo.
            SetTo.ValueChanged += SetSetTo;
            X.ValueChanged += SetLoadX;
            Y.ValueChanged += SetLoadY;
            Z.ValueChanged += SetLoadZ;
            Rotation.ValueChanged += SendUpdatesAtEndOfFrame;

            LoadLine.ValueChanged += SendUpdatesAtEndOfFrame;
            Block.ValueChanged += SendUpdatesAtEndOfFrame;
            Hook.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging1.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging2.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging3.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging4.ValueChanged += SendUpdatesAtEndOfFrame;
            Rigging5.ValueChanged += SendUpdatesAtEndOfFrame;

            RiggingWeightName1.ValueChanged += SendUpdatesAtEndOfFrame;
            RiggingWeightName2.ValueChanged += SendUpdatesAtEndOfFrame;
            RiggingWeightName3.ValueChanged += SendUpdatesAtEndOfFrame;
            RiggingWeightName4.ValueChanged += SendUpdatesAtEndOfFrame;
            RiggingWeightName5.ValueChanged += SendUpdatesAtEndOfFrame;

            SupportedLegs.ValueChanged += SendUpdatesAtEndOfFrame;
            UpperSlingTension.ValueChanged += SendUpdatesAtEndOfFrame;
            MiddleSlingTension.ValueChanged += SendUpdatesAtEndOfFrame;
            LowerSlingTension.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // Remove all the event listeners added in SetupInputFieldListeners()
        public void RemoveInputFieldListeners() {
            // Must match SetupInputFieldListeners line for line, with the same handler for each
            // editor. Removing a delegate that is not subscribed does nothing, so this is harmless
            // when run twice.
            PartsOfLine.ValueChanged -= SendUpdatesAtEndOfFrame;
            HeadacheRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
            HeadacheY.ValueChanged -= SendUpdatesAtEndOfFrame;

            UpperLegLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperLegHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperSlingAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperSlingWraps.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperSlingChokeAngle.ValueChanged -= SendUpdatesAtEndOfFrame;

            UpperLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperHeight.ValueChanged -= SendUpdatesAtEndOfFrame; 
            UpperDistBetweenUpperHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperDistBetweenLowerHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperYDistToUpperHoles.ValueChanged -= SendUpdatesAtEndOfFrame; 
            UpperYDistToLowerHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            
            UpperSize.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperDiameter.ValueChanged -= SendUpdatesAtEndOfFrame;
            
            MiddleLegLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            MiddleLegHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            MiddleSlingAngle.ValueChanged -= SendUpdatesAtEndOfFrame;

            LowerLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerDistBetweenUpperHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerDistBetweenLowerHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerYDistToUpperHoles.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerYDistToLowerHoles.ValueChanged -= SendUpdatesAtEndOfFrame;

            LowerLegLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerLegHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerSlingAngle.ValueChanged -= SendUpdatesAtEndOfFrame;

            PickPoint1.ValueChanged -= SendUpdatesAtEndOfFrame;
            PickPoint2.ValueChanged -= SendUpdatesAtEndOfFrame;
            PickPoint3.ValueChanged -= SendUpdatesAtEndOfFrame;
          
            LowerSize.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerDiameter.ValueChanged -= SendUpdatesAtEndOfFrame;
            DistBetweenInnerPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
            DistToOuterPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;
            ZDistBetweenPickPoints.ValueChanged -= SendUpdatesAtEndOfFrame;

            SetTo.ValueChanged -= SetSetTo;
            X.ValueChanged -= SetLoadX;
            Y.ValueChanged -= SetLoadY;
            Z.ValueChanged -= SetLoadZ;
            Rotation.ValueChanged -= SendUpdatesAtEndOfFrame;

            LoadLine.ValueChanged -= SendUpdatesAtEndOfFrame;
            Block.ValueChanged -= SendUpdatesAtEndOfFrame;
            Hook.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging1.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging2.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging3.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging4.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rigging5.ValueChanged -= SendUpdatesAtEndOfFrame;

            RiggingWeightName1.ValueChanged -= SendUpdatesAtEndOfFrame;
            RiggingWeightName2.ValueChanged -= SendUpdatesAtEndOfFrame;
            RiggingWeightName3.ValueChanged -= SendUpdatesAtEndOfFrame;
            RiggingWeightName4.ValueChanged -= SendUpdatesAtEndOfFrame;
            RiggingWeightName5.ValueChanged -= SendUpdatesAtEndOfFrame;

            SupportedLegs.ValueChanged -= SendUpdatesAtEndOfFrame;
            UpperSlingTension.ValueChanged -= SendUpdatesAtEndOfFrame;
            MiddleSlingTension.ValueChanged -= SendUpdatesAtEndOfFrame;
            LowerSlingTension.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the received parameter is of any other type.
        /// Order matters below: sections must be shown or hidden before the relabelling and
        /// reordering code reads activeInHierarchy.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter) {
            PanelParameter = (AdvancedLiftSetupPg4Parameter) _abstractParameter;

            PartsOfLine.SetOptions(GetPartsOfLine());
            // Shifts the stored count to a zero-based index. For example, partsOfLine.value 4
            // selects index 3, whose option text is "4".
            PartsOfLine.SetValue(PanelParameter.partsOfLine.value - 1);
            HeadacheRadius.SetValue(PanelParameter.headacheR.value, false);
            HeadacheY.SetValue(PanelParameter.headacheY.value, false);

            // Rebuilds the SetTo options on every update. The offset values are then loaded and
            // loadingOffset is cleared, so the next manual X, Y or Z edit is treated as a custom
            // offset and resets SetTo to 0.
            SetTo.SetOptions<RiggingOffsetLocation>(true);
            X.SetValue(PanelParameter.offsetX.value, false);
            Y.SetValue(PanelParameter.offsetY.value, false);
            Z.SetValue(PanelParameter.offsetZ.value, false);
            Rotation.SetValue(PanelParameter.rotation.value, false);
            loadingOffset = false;

            LoadLine.SetValue(PanelParameter.loadLineWeight.value, false);
            Block.SetValue(PanelParameter.blockWeight.value, false);
            Hook.SetValue(PanelParameter.hookWeight.value, false);
            Rigging.SetValue(PanelParameter.riggingWeight.value, false);
            Rigging1.SetValue(PanelParameter.rigWeight1.value, false);
            Rigging2.SetValue(PanelParameter.rigWeight2.value, false);
            Rigging3.SetValue(PanelParameter.rigWeight3.value, false);
            Rigging4.SetValue(PanelParameter.rigWeight4.value, false);
            Rigging5.SetValue(PanelParameter.rigWeight5.value, false);

            // The weight names come from the same rigWeight entries as the weight values above.
            RiggingWeightName1.SetValue(PanelParameter.rigWeight1.name, false);
            RiggingWeightName2.SetValue(PanelParameter.rigWeight2.name, false);
            RiggingWeightName3.SetValue(PanelParameter.rigWeight3.name, false);
            RiggingWeightName4.SetValue(PanelParameter.rigWeight4.name, false);
            RiggingWeightName5.SetValue(PanelParameter.rigWeight5.name, false);

            SupportedLegs.SetOptions(PanelParameter.supportLegsList.listValues);
            SupportedLegs.SetValue(PanelParameter.supportLegsList.selectedIndex);
            UpperSlingTension.SetValue(PanelParameter.tension1.value, false);
            // The upper and middle tension labels are renamed from the server names, while
            // LowerSlingTension keeps its own label. UpperSlingTension is never hidden here, but
            // the other two follow the visible flags.
            UpperSlingTension.Label.Text = PanelParameter.tension1.name;
            MiddleSlingTension.gameObject.SetActive(PanelParameter.tension2.visible);
            MiddleSlingTension.SetValue(PanelParameter.tension2.value, false);
            MiddleSlingTension.Label.Text = PanelParameter.tension2.name;
            LowerSlingTension.gameObject.SetActive(PanelParameter.tension3.visible);
            LowerSlingTension.SetValue(PanelParameter.tension3.value, false);

            // Both hitch sections are driven only by the server warning flags and not by
            // UpdateSectionVisibility.
            ChokerHitchDimensionsSection.gameObject.SetActive(PanelParameter.showChokerWarning);
            if (PanelParameter.showChokerWarning)
                ChokerDimesionText.Text = PanelParameter.showChoker.text;
            BasketHitchDimensionsSection.gameObject.SetActive(PanelParameter.showBasketWarning);

            // UpdateSectionVisibility has to run before AssignOtherValues. AssignOtherValues
            // checks MiddleSlingSection.activeInHierarchy to decide where the Wraps and ChokeAngle
            // editors are placed.
            UpdateSectionVisibility();
            AssignOtherValues(PanelParameter);

            // Reads the editors that AssignOtherValues just filled. An editor with no matching
            // rigging name keeps whatever value it held before. For example, 0, 0 and 0 for the
            // Leg3 angle, height and length rename the middle slings to "Lower Slings".
            if (LowerSlingAngle.GetValue() == 0 && LowerLegHeight.GetValue() == 0 && LowerLegLength.GetValue() == 0)
                MiddleSlingsLabel.SetLabel("Lower Slings");
            else MiddleSlingsLabel.SetLabel("Middle Slings");

            // activeInHierarchy is false for every section while the panel itself is inactive.
            // These checks therefore give the intended result only when UpdateMenu runs on a shown
            // panel.
            if (!MiddleSlingSection.gameObject.activeInHierarchy && !LowerSlingsSection.gameObject.activeInHierarchy)
                UpperSlingsLabel.SetLabel("Slings");

            // Moves the upper snatch blocks section right after the lowest visible spreader or
            // sling section. For example, if LowerSpreaderBarSection has sibling index 5,
            // UpperSnatchBlocksSection moves to index 6 and the later siblings shift down by one.
            if (!LowerSpreaderBarSection.gameObject.activeInHierarchy) {
                Spreader1Label.SetLabel("Spreader Bar");
                if (MiddleSlingSection.gameObject.activeInHierarchy)
                    UpperSnatchBlocksSection.transform.SetSiblingIndex(MiddleSlingSection.transform.GetSiblingIndex() + 1);
            } else {
                 UpperSnatchBlocksSection.transform.SetSiblingIndex(LowerSpreaderBarSection.transform.GetSiblingIndex() + 1);
            }
            
            // Puts the pick points section after the lower slings if they are shown, or else after
            // the middle sling. If neither is shown, the section keeps its current position.
            if (LowerSlingsSection.gameObject.activeInHierarchy)
                PickPointsSection.transform.SetSiblingIndex(LowerSlingsSection.transform.GetSiblingIndex() + 1);
            else if (!LowerSlingsSection.gameObject.activeInHierarchy && MiddleSlingSection.gameObject.activeInHierarchy)
                PickPointsSection.transform.SetSiblingIndex(MiddleSlingSection.transform.GetSiblingIndex() + 1);

            // When the pick points section is hidden, its values are shown instead by the distance
            // editors in the lower snatch blocks section. DistToOuterPickPoints stays as it is for
            // rigging type 28.
            if (!PickPointsSection.gameObject.activeInHierarchy) {
                DistBetweenInnerPickPoints.gameObject.SetActive(true);
                ZDistBetweenPickPoints.gameObject.SetActive(true);

                if (PanelParameter.riggingType != 28)
                    DistToOuterPickPoints.gameObject.SetActive(true);
            }

            if (!LowerSlingsSection.gameObject.activeInHierarchy) UpperSnatchLabel.SetLabel("Snatch Block");

            // Shows the message only when all three tensions are exactly 0. For example, tensions
            // of 0, 0 and 0.5 hide it.
            SlingTensionMessage.SetActive(PanelParameter.tension1.value == 0 && PanelParameter.tension2.value == 0 && PanelParameter.tension3.value == 0);
            
            // Runs last, after all SetValue calls, so the text field visuals are hidden for the
            // final state of the panel.
            HideFieldVisuals();
        }

        #region Update Menu
        /// <summary>
        /// First turns off eight rigging sections, then turns on each one that has at least one of
        /// its names in riggingInfoList. Unknown names are ignored. With an empty list, all eight
        /// stay hidden. It uses activeSelf rather than activeInHierarchy, so the result does not
        /// depend on whether the panel is currently shown.
        /// </summary>
        private void UpdateSectionVisibility() {
            UpperSlingsSection.gameObject.SetActive(false);
            MiddleSlingSection.gameObject.SetActive(false);
            LowerSlingsSection.gameObject.SetActive(false);
            UpperSnatchBlocksSection.gameObject.SetActive(false);
            LowerSnatchBlocksSection.gameObject.SetActive(false);
            UpperSpreaderBarSection.gameObject.SetActive(false);
            LowerSpreaderBarSection.gameObject.SetActive(false);
            PickPointsSection.gameObject.SetActive(false);

            foreach (var param in PanelParameter.riggingInfoList) {
                switch (param.name) {
                    case "Leg1Length":
                    case "Leg1Height":
                    case "Leg1Angle":
                        UpperSlingsSection.gameObject.SetActive(true);
                        break;
                    case "SpreaderLength":
                    case "SpreaderWidth":
                    case "SpreaderDepth":
                    case "SpreaderUpperHoleSpacing":
                    case "SpreaderLowerHoleSpacing":
                    case "SpreaderUpperHoleY":
                    case "SpreaderLowerHoleY":
                        UpperSpreaderBarSection.gameObject.SetActive(true);
                        break;
                    case "Leg2Length":
                    case "Leg2Height":
                    case "Leg2Angle":
                        MiddleSlingSection.gameObject.SetActive(true);
                        break;
                    case "Spreader2Length":
                    case "Spreader2Width":
                    case "Spreader2Depth":
                    case "Spreader2UpperHoleSpacing":
                    case "Spreader2LowerHoleSpacing":
                    case "Spreader2UpperHoleY":
                    case "Spreader2LowerHoleY":
                        LowerSpreaderBarSection.gameObject.SetActive(true);
                        break;
                    case "Leg3Length":
                    case "Leg3Height":
                    case "Leg3Angle":
                        LowerSlingsSection.gameObject.SetActive(true);
                        break;
                    case "PickPointX":
                    case "PickPointZ2":
                    case "PickPointX2":
                    case "PickPointZ":
                        PickPointsSection.gameObject.SetActive(true);
                        break;
                    case "SnatchBlockSize":
                    case "SnatchBlockDiameter":
                        UpperSnatchBlocksSection.gameObject.SetActive(true);
                        break;
                    case "SnatchBlock2Size":
                    case "SnatchBlock2Diameter":
                        LowerSnatchBlocksSection.gameObject.SetActive(true);
                        break;
                }
            }

            // These four rigging types always hide the pick points section, even when pick point
            // names were found in the list above.
            if (PanelParameter.riggingType == 33 || PanelParameter.riggingType == 28 || PanelParameter.riggingType == 32 ||
                PanelParameter.riggingType == 34) {
                PickPointsSection.gameObject.SetActive(false);
            }

            // Hides the three distance editors when the pick points section is shown, so each pick
            // point value appears in only one place. AssignOtherValues, which runs next, can still
            // switch some of them back on.
            if (PickPointsSection.gameObject.activeSelf) {
                DistBetweenInnerPickPoints.gameObject.SetActive(false);
                DistToOuterPickPoints.gameObject.SetActive(false);
                ZDistBetweenPickPoints.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps each rigging entry by name onto its editor, and first replaces the entry's value
        /// with value.Round(2) on the shared parameter. Height, angle, hole and pick point editors
        /// are switched on here when their name is present. Length, width and depth editors keep
        /// their own active state. When a name appears twice, the later entry in the list wins.
        /// </summary>
        private void AssignOtherValues(AdvancedLiftSetupPg4Parameter parameter) {
            foreach (var param in parameter.riggingInfoList) {
                param.value = param.value.Round(2);
                switch (param.name) {
                    case "Leg1Length":
                        UpperLegLength.SetValue(param.value, false);
                        break;
                    case "Leg1Height":
                        UpperLegHeight.gameObject.SetActive(true);
                        UpperLegHeight.SetValue(param.value, false);
                        break;
                    case "Leg1Angle":
                        UpperSlingAngle.gameObject.SetActive(true);
                        UpperSlingAngle.SetValue(param.value, false);
                        break;
                    case "SpreaderLength":
                        UpperLength.SetValue(param.value, false);
                        break;
                    case "SpreaderWidth":
                        UpperWidth.SetValue(param.value, false);
                        break;
                    case "SpreaderDepth":
                        UpperHeight.SetValue(param.value, false);
                        break;
                    case "SpreaderUpperHoleSpacing":
                        UpperDistBetweenUpperHoles.gameObject.SetActive(true);
                        UpperDistBetweenUpperHoles.SetValue(param.value, false);
                        break;
                    case "SpreaderLowerHoleSpacing":
                        UpperDistBetweenLowerHoles.gameObject.SetActive(true);
                        UpperDistBetweenLowerHoles.SetValue(param.value, false);
                        break;
                    case "SpreaderUpperHoleY":
                        UpperYDistToUpperHoles.gameObject.SetActive(true);
                        UpperYDistToUpperHoles.SetValue(param.value, false);
                        break;
                    case "SpreaderLowerHoleY":
                        UpperYDistToLowerHoles.gameObject.SetActive(true);
                        UpperYDistToLowerHoles.SetValue(param.value, false);
                        break;
                    case "Leg2Length":
                        MiddleLegLength.SetValue(param.value, false);
                        break;
                    case "Leg2Height":
                        MiddleLegHeight.gameObject.SetActive(true);
                        MiddleLegHeight.SetValue(param.value, false);
                        break;
                    case "Leg2Angle":
                        MiddleSlingAngle.gameObject.SetActive(true);
                        MiddleSlingAngle.SetValue(param.value, false);
                        break;
                    case "Spreader2Length":
                        LowerLength.SetValue(param.value, false);
                        break;
                    case "Spreader2Width":
                        LowerWidth.SetValue(param.value, false);
                        break;
                    case "Spreader2Depth":
                        LowerHeight.SetValue(param.value, false);
                        break;
                    case "Spreader2UpperHoleSpacing":
                        LowerDistBetweenUpperHoles.gameObject.SetActive(true);
                        LowerDistBetweenUpperHoles.SetValue(param.value, false);
                        break;
                    case "Spreader2LowerHoleSpacing":
                        LowerDistBetweenLowerHoles.gameObject.SetActive(true);
                        LowerDistBetweenLowerHoles.SetValue(param.value, false);
                        break;
                    case "Spreader2UpperHoleY":
                        LowerYDistToUpperHoles.gameObject.SetActive(true);
                        LowerYDistToUpperHoles.SetValue(param.value, false);
                        break;
                    case "Spreader2LowerHoleY":
                        LowerYDistToLowerHoles.gameObject.SetActive(true);
                        LowerYDistToLowerHoles.SetValue(param.value, false);
                        break;
                    case "Leg3Length":
                        LowerLegLength.SetValue(param.value, false);
                        break;
                    case "Leg3Height":
                        LowerLegHeight.gameObject.SetActive(true);
                        LowerLegHeight.SetValue(param.value, false);
                        break;
                    case "Leg3Angle":
                        LowerSlingAngle.gameObject.SetActive(true);
                        LowerSlingAngle.SetValue(param.value, false);
                        break;
                    case "Wraps":
                        // The cast to int truncates, so a wraps value of 2.9 shows as 2.
                        UpperSlingWraps.SetValue((int) param.value, false);
                        UpperSlingWraps.gameObject.SetActive(true);
                        // Moves the wraps editor into the middle sling section when that section
                        // is visible, and otherwise into the upper slings section. This relies on
                        // UpdateSectionVisibility having run before.
                        if (MiddleSlingSection.gameObject.activeInHierarchy)
                            UpperSlingWraps.transform.SetParent(MiddleSlingSection);
                        else
                            UpperSlingWraps.transform.SetParent(UpperSlingsSection);

                        break;
                    case "ChokeAngle":
                        UpperSlingChokeAngle.SetValue(param.value, false);
                        UpperSlingChokeAngle.gameObject.SetActive(true);
                        if (MiddleSlingSection.gameObject.activeInHierarchy)
                            UpperSlingChokeAngle.transform.SetParent(MiddleSlingSection);
                        else
                            UpperSlingChokeAngle.transform.SetParent(UpperSlingsSection);

                        break;
                    // PickPointX and PickPointZ2 share both editors. If both names are present,
                    // whichever comes later in riggingInfoList sets the final value and label.
                    case "PickPointX":
                    case "PickPointZ2":
                        PickPoint1.gameObject.SetActive(true);
                        PickPoint1.SetValue(param.value, false);
                        // The label text comes from the server description, shortened by
                        // EditPickPointLabel.
                        PickPoint1.Label.Text = EditPickPointLabel(param.description);
                        DistBetweenInnerPickPoints.gameObject.SetActive(true);
                        DistBetweenInnerPickPoints.SetValue(param.value, false);
                        DistBetweenInnerPickPoints.Label.Text = EditPickPointLabel(param.description);
                        break;
                    case "PickPointX2":
                        PickPoint2.gameObject.SetActive(true);
                        PickPoint2.SetValue(param.value, false);
                        PickPoint2.Label.Text = EditPickPointLabel(param.description);
                        DistToOuterPickPoints.gameObject.SetActive(true);
                        DistToOuterPickPoints.SetValue(param.value, false);
                        DistToOuterPickPoints.Label.Text = EditPickPointLabel(param.description);
                        break;
                    case "PickPointZ":
                        PickPoint3.gameObject.SetActive(true);
                        PickPoint3.SetValue(param.value, false);
                        PickPoint3.Label.Text = EditPickPointLabel(param.description);
                        ZDistBetweenPickPoints.gameObject.SetActive(true);
                        ZDistBetweenPickPoints.SetValue(param.value, false);
                        ZDistBetweenPickPoints.Label.Text = EditPickPointLabel(param.description);
                        break;
                    // For rigging type 28 the first snatch block values go to the Lower editors
                    // and the second snatch block values to the Upper editors. UpdateOtherValues
                    // applies the same swap, so the value returns under the same name. For
                    // example, a type 28 SnatchBlockSize of 3 shows in LowerSize and is read back
                    // from LowerSize.
                    case "SnatchBlockSize":
                        if (parameter.riggingType == 28) {
                            LowerSize.SetValue(param.value, false);
                        }
                        else {
                            UpperSize.SetValue(param.value, false);
                        }

                        break;
                    case "SnatchBlockDiameter":
                        if (parameter.riggingType == 28) {
                            LowerDiameter.SetValue(param.value, false);
                        }
                        else {
                            UpperDiameter.SetValue(param.value, false);
                        }

                        break;
                    case "SnatchBlock2Size":
                        if (parameter.riggingType == 28) {
                            UpperSize.SetValue(param.value, false);
                        }
                        else {
                            LowerSize.SetValue(param.value, false);
                        }

                        break;
                    case "SnatchBlock2Diameter":
                        if (parameter.riggingType == 28){
                            UpperDiameter.SetValue(param.value, false);
                        }
                        else{
                            LowerDiameter.SetValue(param.value, false);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Strips descriptive words out of a server description to make a short label. Replacing
        /// "&lt;br/&gt;" first lets the later patterns match across the break. For example,
        /// "Distance to&lt;br/&gt;Outer Pick Point" becomes "Distance to Outer Pick Point" and then
        /// "Outer Pick Point". A null description throws NullReferenceException.
        /// </summary>
        private string EditPickPointLabel(string incomingLabel) {
            return incomingLabel.Replace("<br/>", " ").Replace(" between Pick Points", "").Replace("Distance to ", "").Replace("Distance between ", "");
        }

        /// <summary>
        /// Produces 24 entries, "1" to "24", because the loop stops before 25. This bounds the
        /// parts-of-line values the dropdown can offer.
        /// </summary>
        private List<string> GetPartsOfLine() {
            var tmp = new List<string>();
            for (int i = 1; i < 25; i++)
                tmp.Add(i.ToString());
            return tmp;
        }

        public override string GetURI() {
            return URILibrary.AdvancedLiftSetupPg4();
        }

        /// <summary>
        /// UpdateMenu is subscribed to AdvancedLiftSetupPg4Command.SettingsChanged, and
        /// ToggleRiggingDimensions sends this same name with its request.
        /// </summary>
        public override string GetCommandName() {
            return "AdvancedLiftSetupPg4Command";
        }
        #endregion

        #region Update Parameters
        // Copy the editor values back into the parameter
        public override AbstractParameter GetUpdatedParameter() {
            // Reverses the shift from UpdateMenu. For example, selected index 3 is stored as 4.
            PanelParameter.partsOfLine.value = PartsOfLine.GetValue().Item1 + 1;
            PanelParameter.headacheR.value = HeadacheRadius.GetValue();
            PanelParameter.headacheY.value = HeadacheY.GetValue();

            // Unlike partsOfLine, the SetTo index is stored as it is, so 0 means that no preset
            // was chosen.
            PanelParameter.riggingOffset = SetTo.GetValue().Item1;
            PanelParameter.offsetX.value = X.GetValue();
            PanelParameter.offsetY.value = Y.GetValue();
            PanelParameter.offsetZ.value = Z.GetValue();
            PanelParameter.rotation.value = Rotation.GetValue();

            PanelParameter.loadLineWeight.value = LoadLine.GetValue();
            PanelParameter.blockWeight.value = Block.GetValue();
            PanelParameter.hookWeight.value = Hook.GetValue();
            PanelParameter.riggingWeight.value = Rigging.GetValue();
            PanelParameter.rigWeight1.value = Rigging1.GetValue();
            PanelParameter.rigWeight2.value = Rigging2.GetValue();
            PanelParameter.rigWeight3.value = Rigging3.GetValue();
            PanelParameter.rigWeight4.value = Rigging4.GetValue();
            PanelParameter.rigWeight5.value = Rigging5.GetValue();

            PanelParameter.rigWeight1.name = RiggingWeightName1.GetValue();
            PanelParameter.rigWeight2.name = RiggingWeightName2.GetValue();
            PanelParameter.rigWeight3.name = RiggingWeightName3.GetValue();
            PanelParameter.rigWeight4.name = RiggingWeightName4.GetValue();
            PanelParameter.rigWeight5.name = RiggingWeightName5.GetValue();

            PanelParameter.supportLegsList.selectedIndex = SupportedLegs.GetValue().Item1;
            PanelParameter.tension1.value = UpperSlingTension.GetValue();
            PanelParameter.tension2.value = MiddleSlingTension.GetValue();
            PanelParameter.tension3.value = LowerSlingTension.GetValue();

            // Runs after the fixed fields so that the rigging entries in riggingInfoList are
            // updated within the same call.
            UpdateOtherValues(PanelParameter);

            // Returns the same object that UpdateMenu received, changed in place, or the lazily
            // created empty one if no data has arrived yet.
            return PanelParameter;
        }

        /// <summary>
        /// Rounds each entry to two places and then overwrites the value with its editor's reading
        /// if the name is recognised. An entry with an unknown name only gets rounded. For a
        /// recognised entry, the stored value is the editor's reading without that rounding.
        /// </summary>
        private void UpdateOtherValues(AdvancedLiftSetupPg4Parameter parameter) {
            foreach (var param in parameter.riggingInfoList) {
                param.value = param.value.Round(2);
                switch (param.name) {
                    case "Leg1Length":
                        param.value = UpperLegLength.GetValue();
                        break;
                    case "Leg1Height":
                        param.value = UpperLegHeight.GetValue();
                        break;
                    case "Leg1Angle":
                        param.value = UpperSlingAngle.GetValue();
                        break;
                    case "SpreaderLength":
                        param.value = UpperLength.GetValue();
                        break;
                    case "SpreaderWidth":
                        param.value = UpperWidth.GetValue();
                        break;
                    case "SpreaderDepth":
                        param.value = UpperHeight.GetValue();
                        break;
                    case "SpreaderUpperHoleSpacing":
                        param.value = UpperDistBetweenUpperHoles.GetValue();
                        break;
                    case "SpreaderLowerHoleSpacing":
                        param.value = UpperDistBetweenLowerHoles.GetValue();
                        break;
                    case "SpreaderUpperHoleY":
                        param.value = UpperYDistToUpperHoles.GetValue();
                        break;
                    case "SpreaderLowerHoleY":
                        param.value = UpperYDistToLowerHoles.GetValue();
                        break;
                    case "Leg2Length":
                        param.value = MiddleLegLength.GetValue();
                        break;
                    case "Leg2Height":
                        param.value = MiddleLegHeight.GetValue();
                        break;
                    case "Leg2Angle":
                        param.value = MiddleSlingAngle.GetValue();
                        break;
                    case "Spreader2Length":
                        param.value = LowerLength.GetValue();
                        break;
                    case "Spreader2Width":
                        param.value = LowerWidth.GetValue();
                        break;
                    case "Spreader2Depth":
                        param.value = LowerHeight.GetValue();
                        break;
                    case "Spreader2UpperHoleSpacing":
                        param.value = LowerDistBetweenUpperHoles.GetValue();
                        break;
                    case "Spreader2LowerHoleSpacing":
                        param.value = LowerDistBetweenLowerHoles.GetValue();
                        break;
                    case "Spreader2UpperHoleY":
                        param.value = LowerYDistToUpperHoles.GetValue();
                        break;
                    case "Spreader2LowerHoleY":
                        param.value = LowerYDistToLowerHoles.GetValue();
                        break;
                    case "Leg3Length":
                        param.value = LowerLegLength.GetValue();
                        break;
                    case "Leg3Height":
                        param.value = LowerLegHeight.GetValue();
                        break;
                    case "Leg3Angle":
                        param.value = LowerSlingAngle.GetValue();
                        break;
                    case "Wraps":
                        param.value = UpperSlingWraps.GetValue();
                        break;
                    case "ChokeAngle":
                        param.value = UpperSlingChokeAngle.GetValue();
                        break;
                    case "PickPointX":
                    case "PickPointZ2":
                        // Uses activeInHierarchy, so a hidden editor leaves the rounded value in
                        // place. When both editors are visible, the distance editor is read second
                        // and wins.
                        if (PickPoint1.gameObject.activeInHierarchy)
                            param.value = PickPoint1.GetValue();
                        if (DistBetweenInnerPickPoints.gameObject.activeInHierarchy)
                            param.value = DistBetweenInnerPickPoints.GetValue();
                        break;
                    case "PickPointZ":
                        if (PickPoint3.gameObject.activeInHierarchy)
                            param.value = PickPoint3.GetValue();
                        if (ZDistBetweenPickPoints.gameObject.activeInHierarchy)
                            param.value = ZDistBetweenPickPoints.GetValue();
                        break;
                    case "PickPointX2":
                        if (PickPoint2.gameObject.activeInHierarchy)
                            param.value = PickPoint2.GetValue();
                        if (DistToOuterPickPoints.gameObject.activeInHierarchy)
                            param.value = DistToOuterPickPoints.GetValue();
                        break;
                    case "SnatchBlockSize":
                        // Mirrors the rigging type 28 swap in AssignOtherValues: first block names
                        // read the Lower editors and second block names read the Upper editors.
                        if (parameter.riggingType == 28) {
                            param.value = LowerSize.GetValue();
                        }
                        else {
                            param.value = UpperSize.GetValue();
                        }

                        break;
                    case "SnatchBlockDiameter":
                        if (parameter.riggingType == 28) {
                            param.value = LowerDiameter.GetValue();
                        }
                        else {
                            param.value = UpperDiameter.GetValue();
                        }

                        break;
                    case "SnatchBlock2Size":
                        if (parameter.riggingType == 28) {
                            param.value = UpperSize.GetValue();
                        }
                        else {
                            param.value = LowerSize.GetValue();
                        }

                        break;
                    case "SnatchBlock2Diameter":
                        if (parameter.riggingType == 28){
                            param.value = UpperDiameter.GetValue();
                        }
                        else{
                            param.value = LowerDiameter.GetValue();
                        }

                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Requires OnEnable to have filled textFields. If it runs before the panel has ever been
        /// enabled, walking the null array throws NullReferenceException.
        /// </summary>
        private void HideFieldVisuals() {
            foreach (var textField in textFields) {
                textField.HideAllVisuals();
            }
        }

        private void ToggleRiggingDimensions() {
            // Goes through the IXTELIXSingleton<CommLineOut> instance with this panel's command
            // name and a null third argument. It is called from both OnEnable and OnDisable.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ToggleShowRiggingDimensions(), GetCommandName(), null);
        }

        /// <summary>
        /// A nonzero selection sets loadingOffset, so X, Y or Z changes that follow keep the chosen
        /// preset. Choosing index 0 does not clear the flag; only UpdateMenu clears it.
        /// </summary>
        private void SetSetTo() {
            if (SetTo.GetValue().Item1 != 0)
                loadingOffset = true;
            
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// A manual X change while no preset is loading sets SetTo back to index 0 and then sends
        /// the update. For example, with loadingOffset false, typing into X resets SetTo to 0.
        /// </summary>
        private void SetLoadX() {
            if (!loadingOffset) {
                SetTo.SetValue(0);
            }

            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same rule as SetLoadX, applied to the Y editor.
        /// </summary>
        private void SetLoadY() {
            if (!loadingOffset) {
                SetTo.SetValue(0);
            }

            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same rule as SetLoadX, applied to the Z editor.
        /// </summary>
        private void SetLoadZ() {
            if (!loadingOffset) {
                SetTo.SetValue(0);
            }

            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Opens a fixed tutorial page through Application.OpenURL. Nothing from the panel is sent
        /// along with it.
        /// </summary>
        public void RiggingOffsetTutorialButtonListener()
        {
            Application.OpenURL($"http://localhost:59513/Tutorials/tutRiggingOffset.aspx");
        }

        /// <summary>
        /// Does the same as the Back button: it returns to PreviousPanel through LoadMenu.
        /// </summary>
        public void SelectDiffRiggingTypeButtonListener()
        {
            PreviousPanel.LoadMenu();
        }

        public void CustomRiggingButtonListener()
        {
            Application.OpenURL($"");
        }
    }
}
