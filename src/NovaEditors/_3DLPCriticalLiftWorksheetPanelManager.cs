/*
 * Drives a full-screen critical lift worksheet panel. It mirrors a server-held worksheet record
 * into dozens of string editors, a crane dropdown and a rigging table, and it writes the user's
 * edits back. Control starts in Awake, which shows the worksheet picker and asks the server for
 * worksheet names. Choosing a name posts its index, and the WorksheetDataCommand reply reaches
 * UpdateMenu, which fills every editor from one WorksheetDataParameter and swaps the picker for
 * the worksheet view. Edits go the other way through SendUpdatesAtEndOfFrame and
 * GetUpdatedParameter, which copy the editors back into that same shared parameter instance. Reset
 * buttons post numbered reset requests, and the hideErrors flag keeps section mismatch warnings
 * hidden from a crane change until the following reset post completes.
 */
using System;
using System.Collections.Generic;
using TalraRix.Scripts.CommsUtility;
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.Networking;

namespace NovaEditors
{
    /// <summary>
    /// Each editable field appears in four places that must stay in step: SetupInputFieldListeners,
    /// RemoveInputFieldListeners, UpdateMenu and GetUpdatedParameter. A field left out of
    /// GetUpdatedParameter still shows server values, but its edits never reach PanelParameter. A
    /// field left out of UpdateMenu keeps whatever it showed before a new worksheet loaded.
    /// </summary>
    public class _3DLPCriticalLiftWorksheetPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Holds every TextField under this panel, inactive ones included, gathered again on each
        /// OnEnable. HideFieldVisuals walks this array, so it is null until the panel has been
        /// enabled once.
        /// </summary>
        NovaSamples.UIControls.TextField[] textFields;
        WorksheetDataParameter panelParameter;
        
        /// <summary>
        /// Creates an empty WorksheetDataParameter on first read, so reads never see null, even
        /// right after a null was assigned. UpdateMenu replaces it with the server's instance, and
        /// GetUpdatedParameter writes into whichever instance is current, so both directions share
        /// one object.
        /// </summary>
        WorksheetDataParameter PanelParameter { get => panelParameter ?? (panelParameter = new WorksheetDataParameter()); set => panelParameter = value; }

        #region Menu Sections
        /// <summary>
        /// Only the selection and worksheet sections are switched in code. The picker is shown
        /// while no worksheet is loaded, and UpdateMenu swaps to the worksheet view once data
        /// arrives; deleting a worksheet swaps back.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField] Transform WorksheetsSelectionSection;
        [SerializeField] Transform WorksheetSection;

        [SerializeField] Transform OptionsSection;
        [SerializeField] Transform JobInformationSection;
        [SerializeField] Transform CraneInformationSection;
        [SerializeField] Transform CraneConfigurationSection;
        [SerializeField] Transform BoomSection;
        [SerializeField] Transform LiftInformationSection;
        [SerializeField] Transform MatInformationSection;
        [SerializeField] Transform RiggingListSection;
        #endregion
        
        #region Menu Properties
        /// <summary>
        /// The first option is the placeholder inserted by UpdateWorksheetNames. Because of that,
        /// indices here run one ahead of the server's worksheet indices.
        /// </summary>
        [Header("WorkSheet Selection")]
        [SerializeField] DropDownEditor WorksheetSelection;
        
        [Header("Options")]
        [SerializeField] StringEditor WorksheetLabel;
        /// <summary>
        /// A change here does not go through SendUpdatesAtEndOfFrame. UpdateCraneSelection sends
        /// the fields and then requests a full reset.
        /// </summary>
        [SerializeField] DropDownEditor Crane;
        /// <summary>
        /// This flag is true from a crane change until the completion callback of the next
        /// ResetWorksheet post. While it is true, UpdateMenu hides every section's mismatch message
        /// and its reset button.
        /// </summary>
        bool hideErrors;
        
        [Header("Job Information")]
        [SerializeField] StringEditor DocumentHeader;
        [SerializeField] StringEditor Title;
        [SerializeField] StringEditor Project;
        [SerializeField] StringEditor Description;
        [SerializeField] StringEditor JobsiteAddress;
        [SerializeField] StringEditor Customer;
        [SerializeField] StringEditor Date;
        [SerializeField] StringEditor JobNumber;
        [SerializeField] StringEditor POAndContractNumber;
        
        [Header("Crane Information")]
        [SerializeField] StringEditor Manufacturer;
        [SerializeField] StringEditor Model;
        [SerializeField] StringEditor SerialNumber;
        [SerializeField] StringEditor Rating;
        [SerializeField] StringEditor InspectionDate;
        
        [Header("Crane Configuration")]
        [SerializeField] StringEditor CraneCarrier;
        [SerializeField] StringEditor Counterweight;
        [SerializeField] StringEditor MainBoom;
        [SerializeField] StringEditor BoomSections;
        [SerializeField] StringEditor BoomAngle;
        [SerializeField] StringEditor Jib;
        [SerializeField] StringEditor JibOffset;
        [SerializeField] StringEditor JibAngleFromGround;
        [SerializeField] StringEditor OverallHeight;
        [SerializeField] StringEditor PartsOfLine;
        [SerializeField] StringEditor LineSize;
        [SerializeField] StringEditor CapacityOfLineAtParts;
        [SerializeField] StringEditor CraneLoadLabel;
        [SerializeField] StringEditor CraneLoad;
        [SerializeField] StringEditor CraneLoadWorstCase;
        
        [Header("Lift Information")]
        [SerializeField] StringEditor CraneRadius;
        [SerializeField] StringEditor CraneCapacityAtRadius;
        [SerializeField] StringEditor CapacityAtPickPoint;
        [SerializeField] StringEditor CapacityAtSetPoint;
        
        [Header("Mat Information")]
        [SerializeField] StringEditor MatMaterial;
        [SerializeField] StringEditor GroundBearingPressureUnderMat;
        [SerializeField] StringEditor MatBendingStress;
        [SerializeField] StringEditor MatShearStress;
        
        [Header("Rigging List")]
        [SerializeField] Nova.ListView RiggingList;

        /// <summary>
        /// PLQ1 to PLQ15 and PLA1 to PLA15 map to plQ01 to plQ15 and plA01 to plA15 in the
        /// parameter. The names here are unpadded and the parameter's are zero-padded, which
        /// matters when searching for a field.
        /// </summary>
        [Header("Worksheet")]
        [SerializeField] StringEditor PLQ1;
        [SerializeField] StringEditor PLQ2;
        [SerializeField] StringEditor PLQ3;
        [SerializeField] StringEditor PLQ4;
        [SerializeField] StringEditor PLQ5;
        [SerializeField] StringEditor PLQ6;
        [SerializeField] StringEditor PLQ7;
        [SerializeField] StringEditor PLQ8;
        [SerializeField] StringEditor PLQ9;
        [SerializeField] StringEditor PLQ10;
        [SerializeField] StringEditor PLQ11;
        [SerializeField] StringEditor PLQ12;
        [SerializeField] StringEditor PLQ13;
        [SerializeField] StringEditor PLQ14;
        [SerializeField] StringEditor PLQ15;
        [SerializeField] StringEditor CraneOperatorAnswer;
        [SerializeField] StringEditor SignalPersonAnswer;
        [SerializeField] StringEditor CommunicationMethodAnswer;
        [SerializeField] StringEditor PLA1;
        [SerializeField] StringEditor PLA2;
        [SerializeField] StringEditor PLA3;
        [SerializeField] StringEditor PLA4;
        [SerializeField] StringEditor PLA5;
        [SerializeField] StringEditor PLA6;
        [SerializeField] StringEditor PLA7;
        [SerializeField] StringEditor PLA8;
        [SerializeField] StringEditor PLA9;
        [SerializeField] StringEditor PLA10;
        [SerializeField] StringEditor PLA11;
        [SerializeField] StringEditor PLA12;
        [SerializeField] StringEditor PLA13;
        [SerializeField] StringEditor PLA14;
        [SerializeField] StringEditor PLA15;
        [SerializeField] StringEditor OtherConsiderations;
        [SerializeField] StringEditor Sig1;
        [SerializeField] StringEditor Sig2;
        [SerializeField] StringEditor Sig3;
        [SerializeField] StringEditor Sig4;
        #endregion
        
        #region Menu Buttons
        /// <summary>
        /// Every reset button except ResetAllFieldsToDefaultButton is shown only when its section
        /// differs from the lift plan; UpdateMenu sets that visibility.
        /// </summary>
        [Header("Menu Buttons")]
        [SerializeField] NovaSamples.UIControls.Button CreateANewWorksheetButton;
        [SerializeField] NovaSamples.UIControls.Button PrintWorksheetButton;
        [SerializeField] NovaSamples.UIControls.Button DeleteThisWorksheetButton;
        [SerializeField] NovaSamples.UIControls.Button ResetAllFieldsToDefaultButton;
        [SerializeField] NovaSamples.UIControls.Button ResetJobInfo;
        [SerializeField] NovaSamples.UIControls.Button ResetCraneInfo;
        [SerializeField] NovaSamples.UIControls.Button ResetCraneConfig;
        [SerializeField] NovaSamples.UIControls.Button ResetLiftInfo;
        [SerializeField] NovaSamples.UIControls.Button ResetMatInfo;
        [SerializeField] NovaSamples.UIControls.Button ResetRiggingList;
        [SerializeField] NovaSamples.UIControls.Button CloseButton;
        #endregion
        
        #region Message Text
        /// <summary>
        /// Each message is paired with the reset button of the same section. Both are toggled by
        /// the same condition in UpdateMenu.
        /// </summary>
        [Header("Messages")]
        [SerializeField] Nova.TextBlock jobInfoMessage;
        [SerializeField] Nova.TextBlock craneInfoMessage;
        [SerializeField] Nova.TextBlock liftInfoMessage;
        [SerializeField] Nova.TextBlock craneConfigMessage;
        [SerializeField] Nova.TextBlock matInfoMessage;
        [SerializeField] Nova.TextBlock riggingListInfoMessage;
        
        #endregion

        #region AWAKE, ONENABLE, ONDISABLE
        /// <summary>
        /// Registers the rigging row binder before any data source can be set, so the first
        /// SetDataSource in UpdateMenu already has PopulateRiggingChart to build rows. It then
        /// shows the picker and asks for the worksheet names, so the panel opens on the selection
        /// list.
        /// </summary>
        void Awake()
        {
            RiggingList.AddDataBinder<List<string>, TableRowVisuals>(PopulateRiggingChart);
            WorksheetSection.gameObject.SetActive(false);
            WorksheetsSelectionSection.gameObject.SetActive(true);
            RequestWorkSheetNames();
        }
        
        void OnEnable()
        {
            // Passing true includes inactive children, so fields inside the hidden worksheet
            // section are collected while only the picker is showing.
            textFields = GetComponentsInChildren<NovaSamples.UIControls.TextField>(true);
            // Each raise of CommLineOut.PostToServerComplete, and of the top/bottom bar's
            // NetworkPanelManagerUpdate, makes this panel call RequestServerUpdate.
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            // WorksheetDataCommand replies fill the editors and CurrentWorksheetCommand replies
            // refill the picker. A ResetWorksheetCommand change triggers a fresh fetch so reset
            // values reach the editors.
            WorksheetDataCommand.OnSettingsChanged += UpdateMenu;
            CurrentWorksheetCommand.OnSettingsChanged += UpdateWorksheetNames;
            ResetWorksheetCommand.OnSettingsChanged += RequestServerUpdate;
            SetupInputFieldListeners();
            // Button handlers are added with +=. OnDisable clears them with
            // RemoveAllClickListeners instead of a matching -=.
            CreateANewWorksheetButton.Clicked += CreateANewWorksheetButtonListener;
            PrintWorksheetButton.Clicked += PrintWorksheetButtonListener;
            DeleteThisWorksheetButton.Clicked += DeleteThisWorksheetButtonListener;
            ResetAllFieldsToDefaultButton.Clicked += ResetAllFieldsToDefaultButtonListener;
            ResetJobInfo.Clicked += ResetJobInfoListener;
            ResetCraneInfo.Clicked += ResetCraneInfoListener;
            ResetCraneConfig.Clicked += ResetCraneConfigListener;
            ResetLiftInfo.Clicked += ResetLiftInfoListener;
            ResetMatInfo.Clicked += ResetMatInfoListener;
            ResetRiggingList.Clicked += ResetRiggingListListener;
            CloseButton.Clicked += Close;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

        }
        
        /// <summary>
        /// Mirrors OnEnable so that a disable and enable cycle leaves one handler per event.
        /// Without these removals, each re-enable would add another copy of every handler, and each
        /// event would run them all.
        /// </summary>
        void OnDisable()
        {
            WorksheetDataCommand.OnSettingsChanged -= UpdateMenu;
            CurrentWorksheetCommand.OnSettingsChanged -= UpdateWorksheetNames;
            ResetWorksheetCommand.OnSettingsChanged -= RequestServerUpdate;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            CreateANewWorksheetButton.RemoveAllClickListeners();
            PrintWorksheetButton.RemoveAllClickListeners();
            DeleteThisWorksheetButton.RemoveAllClickListeners();
            ResetAllFieldsToDefaultButton.RemoveAllClickListeners();
            ResetJobInfo.RemoveAllClickListeners();
            ResetCraneInfo.RemoveAllClickListeners();
            ResetCraneConfig.RemoveAllClickListeners();
            ResetLiftInfo.RemoveAllClickListeners();
            ResetMatInfo.RemoveAllClickListeners();
            ResetRiggingList.RemoveAllClickListeners();
            CloseButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }
        #endregion
        
        #region LISTENERS

        /// <summary>
        /// Every string editor routes to SendUpdatesAtEndOfFrame. Only the worksheet picker and the
        /// crane dropdown get their own handlers: picking a worksheet must post an index, and
        /// changing the crane must end in a reset.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // The picker uses OnValueChanged, whose handler receives an (index, text) tuple,
            // rather than the ValueChanged event the other editors use.
            WorksheetSelection.OnValueChanged += SetCurrentWorksheetIndex;
            WorksheetLabel.ValueChanged += SendUpdatesAtEndOfFrame;
            Crane.ValueChanged += UpdateCraneSelection;
            
            DocumentHeader.ValueChanged += SendUpdatesAtEndOfFrame;
            Title.ValueChanged += SendUpdatesAtEndOfFrame;
            Project.ValueChanged += SendUpdatesAtEndOfFrame;
            Description.ValueChanged += SendUpdatesAtEndOfFrame;
            JobsiteAddress.ValueChanged += SendUpdatesAtEndOfFrame;
            Customer.ValueChanged += SendUpdatesAtEndOfFrame;
            Date.ValueChanged += SendUpdatesAtEndOfFrame;
            JobNumber.ValueChanged += SendUpdatesAtEndOfFrame;
            POAndContractNumber.ValueChanged += SendUpdatesAtEndOfFrame;
            Manufacturer.ValueChanged += SendUpdatesAtEndOfFrame;
            Model.ValueChanged += SendUpdatesAtEndOfFrame;
            SerialNumber.ValueChanged += SendUpdatesAtEndOfFrame;
            Rating.ValueChanged += SendUpdatesAtEndOfFrame;
            InspectionDate.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneCarrier.ValueChanged += SendUpdatesAtEndOfFrame;
            Counterweight.ValueChanged += SendUpdatesAtEndOfFrame;
            MainBoom.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomSections.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            Jib.ValueChanged += SendUpdatesAtEndOfFrame;
            JibOffset.ValueChanged += SendUpdatesAtEndOfFrame;
            JibAngleFromGround.ValueChanged += SendUpdatesAtEndOfFrame;
            OverallHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            PartsOfLine.ValueChanged += SendUpdatesAtEndOfFrame;
            LineSize.ValueChanged += SendUpdatesAtEndOfFrame;
            CapacityOfLineAtParts.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneLoadLabel.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneLoad.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneLoadWorstCase.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneRadius.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneCapacityAtRadius.ValueChanged += SendUpdatesAtEndOfFrame;
            CapacityAtPickPoint.ValueChanged += SendUpdatesAtEndOfFrame;
            CapacityAtSetPoint.ValueChanged += SendUpdatesAtEndOfFrame;
            MatMaterial.ValueChanged += SendUpdatesAtEndOfFrame;
            GroundBearingPressureUnderMat.ValueChanged += SendUpdatesAtEndOfFrame;
            MatBendingStress.ValueChanged += SendUpdatesAtEndOfFrame;
            MatShearStress.ValueChanged += SendUpdatesAtEndOfFrame;
            
            PLQ1.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ2.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ3.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ4.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ5.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ6.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ7.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ8.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ9.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ10.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ11.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ12.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ13.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ14.ValueChanged += SendUpdatesAtEndOfFrame;
            PLQ15.ValueChanged += SendUpdatesAtEndOfFrame;
            CraneOperatorAnswer.ValueChanged += SendUpdatesAtEndOfFrame;
            SignalPersonAnswer.ValueChanged += SendUpdatesAtEndOfFrame;
            CommunicationMethodAnswer.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA1.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA2.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA3.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA4.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA5.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA6.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA7.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA8.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA9.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA10.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA11.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA12.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA13.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA14.ValueChanged += SendUpdatesAtEndOfFrame;
            PLA15.ValueChanged += SendUpdatesAtEndOfFrame;
            OtherConsiderations.ValueChanged += SendUpdatesAtEndOfFrame;
            Sig1.ValueChanged += SendUpdatesAtEndOfFrame;
            Sig2.ValueChanged += SendUpdatesAtEndOfFrame;
            Sig3.ValueChanged += SendUpdatesAtEndOfFrame;
            Sig4.ValueChanged += SendUpdatesAtEndOfFrame;
        }
        
        /// <summary>
        /// This method must remove exactly what SetupInputFieldListeners adds. A field added there
        /// but not here keeps its handler after OnDisable and gains another on each re-enable.
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            WorksheetSelection.OnValueChanged -= SetCurrentWorksheetIndex;
            WorksheetLabel.ValueChanged -= SendUpdatesAtEndOfFrame;
            Crane.ValueChanged -= UpdateCraneSelection;
            DocumentHeader.ValueChanged -= SendUpdatesAtEndOfFrame;
            Title.ValueChanged -= SendUpdatesAtEndOfFrame;
            Project.ValueChanged -= SendUpdatesAtEndOfFrame;
            Description.ValueChanged -= SendUpdatesAtEndOfFrame;
            JobsiteAddress.ValueChanged -= SendUpdatesAtEndOfFrame;
            Customer.ValueChanged -= SendUpdatesAtEndOfFrame;
            Date.ValueChanged -= SendUpdatesAtEndOfFrame;
            JobNumber.ValueChanged -= SendUpdatesAtEndOfFrame;
            POAndContractNumber.ValueChanged -= SendUpdatesAtEndOfFrame;
            Manufacturer.ValueChanged -= SendUpdatesAtEndOfFrame;
            Model.ValueChanged -= SendUpdatesAtEndOfFrame;
            SerialNumber.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rating.ValueChanged -= SendUpdatesAtEndOfFrame;
            InspectionDate.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneCarrier.ValueChanged -= SendUpdatesAtEndOfFrame;
            Counterweight.ValueChanged -= SendUpdatesAtEndOfFrame;
            MainBoom.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomSections.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            Jib.ValueChanged -= SendUpdatesAtEndOfFrame;
            JibOffset.ValueChanged -= SendUpdatesAtEndOfFrame;
            JibAngleFromGround.ValueChanged -= SendUpdatesAtEndOfFrame;
            OverallHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            PartsOfLine.ValueChanged -= SendUpdatesAtEndOfFrame;
            LineSize.ValueChanged -= SendUpdatesAtEndOfFrame;
            CapacityOfLineAtParts.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneLoadLabel.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneLoad.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneLoadWorstCase.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneCapacityAtRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
            CapacityAtPickPoint.ValueChanged -= SendUpdatesAtEndOfFrame;
            CapacityAtSetPoint.ValueChanged -= SendUpdatesAtEndOfFrame;
            MatMaterial.ValueChanged -= SendUpdatesAtEndOfFrame;
            GroundBearingPressureUnderMat.ValueChanged -= SendUpdatesAtEndOfFrame;
            MatBendingStress.ValueChanged -= SendUpdatesAtEndOfFrame;
            MatShearStress.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ1.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ2.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ3.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ4.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ5.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ6.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ7.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ8.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ9.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ10.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ11.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ12.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ13.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ14.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLQ15.ValueChanged -= SendUpdatesAtEndOfFrame;
            CraneOperatorAnswer.ValueChanged -= SendUpdatesAtEndOfFrame;
            SignalPersonAnswer.ValueChanged -= SendUpdatesAtEndOfFrame;
            CommunicationMethodAnswer.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA1.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA2.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA3.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA4.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA5.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA6.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA7.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA8.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA9.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA10.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA11.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA12.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA13.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA14.ValueChanged -= SendUpdatesAtEndOfFrame;
            PLA15.ValueChanged -= SendUpdatesAtEndOfFrame;
            OtherConsiderations.ValueChanged -= SendUpdatesAtEndOfFrame;
            Sig1.ValueChanged -= SendUpdatesAtEndOfFrame;
            Sig2.ValueChanged -= SendUpdatesAtEndOfFrame;
            Sig3.ValueChanged -= SendUpdatesAtEndOfFrame;
            Sig4.ValueChanged -= SendUpdatesAtEndOfFrame;
        }
        #endregion
        
        #region UPDATE MENU
        /// <summary>
        /// Receives the server's worksheet record through WorksheetDataCommand. It replaces
        /// PanelParameter, shows the worksheet view, writes every field, sets the mismatch
        /// warnings, rebuilds the rigging table and finally hides field visuals.
        /// GetUpdatedParameter later reads back from this same instance.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException if any other parameter type arrives here. A
            // null argument passes the cast, but the next read of PanelParameter then creates a
            // fresh empty instance.
            PanelParameter = (WorksheetDataParameter) _abstractParameter;
            WorksheetSection.gameObject.SetActive(true);
            WorksheetsSelectionSection.gameObject.SetActive(false);
            
            // The option list is set before the selected index, so the index refers to the new
            // crane list rather than the previous one.
            Crane.SetOptions(PanelParameter.craneList.listText);
            Crane.SetValue(PanelParameter.craneList.selectedIndex);
            WorksheetLabel.SetValue(PanelParameter.workSheetName, false);
            
            DocumentHeader.SetValue(PanelParameter.documentHeader, false);
            Title.SetValue(PanelParameter.title, false);
            Project.SetValue(PanelParameter.project, false);
            Description.SetValue(PanelParameter.description, false);
            JobsiteAddress.SetValue(PanelParameter.jobsiteAddress, false);
            Customer.SetValue(PanelParameter.customer, false);
            Date.SetValue(PanelParameter.wsDate, false);
            JobNumber.SetValue(PanelParameter.jobNumber, false);
            POAndContractNumber.SetValue(PanelParameter.poContractNumber, false);
            
            Manufacturer.SetValue(PanelParameter.manufacturer, false);
            Model.SetValue(PanelParameter.model, false);
            SerialNumber.SetValue(PanelParameter.serial, false);
            Rating.SetValue(PanelParameter.craneRating, false);
            InspectionDate.SetValue(PanelParameter.inspectionDate, false);
            
            CraneRadius.SetValue(PanelParameter.radius, false);
            CraneCapacityAtRadius.SetValue(PanelParameter.capacityAtRadius, false);
            CapacityAtPickPoint.SetValue(PanelParameter.capacityAtPick, false);
            CapacityAtSetPoint.SetValue(PanelParameter.capacityAtSet, false);
            
            CraneCarrier.SetValue(PanelParameter.craneCarrier, false);
            Counterweight.SetValue(PanelParameter.counterWeight, false);
            MainBoom.SetValue(PanelParameter.mainBoomLength, false);
            BoomSections.SetValue(PanelParameter.boomSections, false);
            BoomAngle.SetValue(PanelParameter.boomAngle, false);
            Jib.SetValue(PanelParameter.jib, false);
            JibOffset.SetValue(PanelParameter.jibOffset, false);
            JibAngleFromGround.SetValue(PanelParameter.jibAngleFromGround, false);
            OverallHeight.SetValue(PanelParameter.overallHeight, false);
            PartsOfLine.SetValue(PanelParameter.partsOfLine, false);
            LineSize.SetValue(PanelParameter.lineSize, false);
            CapacityOfLineAtParts.SetValue(PanelParameter.capOfLineAtParts, false);
            CraneLoadLabel.SetValue(PanelParameter.craneLoadLabel, false);
            CraneLoad.SetValue(PanelParameter.craneLoad, false);
            CraneLoadWorstCase.SetValue(PanelParameter.craneLoadWC, false);
            
            MatMaterial.SetValue(PanelParameter.matMaterial, false);
            GroundBearingPressureUnderMat.SetValue(PanelParameter.gbpUnderMat, false);
            MatBendingStress.SetValue(PanelParameter.matBendStress, false);
            MatShearStress.SetValue(PanelParameter.matShearStress, false);
            
            CraneOperatorAnswer.SetValue(PanelParameter.craneOperator, false);
            SignalPersonAnswer.SetValue(PanelParameter.signalPerson, false);
            CommunicationMethodAnswer.SetValue(PanelParameter.commMethod, false);
            PLQ1.SetValue(PanelParameter.plQ01, false);
            PLQ2.SetValue(PanelParameter.plQ02, false);
            PLQ3.SetValue(PanelParameter.plQ03, false);
            PLQ4.SetValue(PanelParameter.plQ04, false);
            PLQ5.SetValue(PanelParameter.plQ05, false);
            PLQ6.SetValue(PanelParameter.plQ06, false);
            PLQ7.SetValue(PanelParameter.plQ07, false);
            PLQ8.SetValue(PanelParameter.plQ08, false);
            PLQ9.SetValue(PanelParameter.plQ09, false);
            PLQ10.SetValue(PanelParameter.plQ10, false);
            PLQ11.SetValue(PanelParameter.plQ11, false);
            PLQ12.SetValue(PanelParameter.plQ12, false);
            PLQ13.SetValue(PanelParameter.plQ13, false);
            PLQ14.SetValue(PanelParameter.plQ14, false);
            PLQ15.SetValue(PanelParameter.plQ15, false);
            PLA1.SetValue(PanelParameter.plA01, false);
            PLA2.SetValue(PanelParameter.plA02, false);
            PLA3.SetValue(PanelParameter.plA03, false);
            PLA4.SetValue(PanelParameter.plA04, false);
            PLA5.SetValue(PanelParameter.plA05, false);
            PLA6.SetValue(PanelParameter.plA06, false);
            PLA7.SetValue(PanelParameter.plA07, false);
            PLA8.SetValue(PanelParameter.plA08, false);
            PLA9.SetValue(PanelParameter.plA09, false);
            PLA10.SetValue(PanelParameter.plA10, false);
            PLA11.SetValue(PanelParameter.plA11, false);
            PLA12.SetValue(PanelParameter.plA12, false);
            PLA13.SetValue(PanelParameter.plA13, false);
            PLA14.SetValue(PanelParameter.plA14, false);
            PLA15.SetValue(PanelParameter.plA15, false);
            OtherConsiderations.SetValue(PanelParameter.considerations, false);
            Sig1.SetValue(PanelParameter.sig1, false);
            Sig2.SetValue(PanelParameter.sig2, false);
            Sig3.SetValue(PanelParameter.sig3, false);
            Sig4.SetValue(PanelParameter.sig4, false);

            // Each section's reset button and message share one condition: the server flagged the
            // section as different, and no crane change is waiting on its reset. After a crane
            // change, hideErrors stays true until the reset post returns, so all six warnings stay
            // hidden until then.
            ResetJobInfo.gameObject.SetActive(PanelParameter.jobInfoIsDifferent.visible && !hideErrors);
            jobInfoMessage.gameObject.SetActive(PanelParameter.jobInfoIsDifferent.visible && !hideErrors);
            
            ResetCraneInfo.gameObject.SetActive(PanelParameter.craneInfoIsDifferent.visible && !hideErrors);
            craneInfoMessage.gameObject.SetActive(PanelParameter.craneInfoIsDifferent.visible && !hideErrors);
            
            ResetLiftInfo.gameObject.SetActive(PanelParameter.liftInfoIsDifferent.visible && !hideErrors);
            liftInfoMessage.gameObject.SetActive(PanelParameter.liftInfoIsDifferent.visible && !hideErrors);
            
            ResetCraneConfig.gameObject.SetActive(PanelParameter.craneConfigIsDifferent.visible && !hideErrors);
            craneConfigMessage.gameObject.SetActive(PanelParameter.craneConfigIsDifferent.visible && !hideErrors);
            
            ResetMatInfo.gameObject.SetActive(PanelParameter.matInfoIsDifferent.visible && !hideErrors);
            matInfoMessage.gameObject.SetActive(PanelParameter.matInfoIsDifferent.visible && !hideErrors);
            
            ResetRiggingList.gameObject.SetActive(PanelParameter.riggingListIsDifferent.visible && !hideErrors);
            riggingListInfoMessage.gameObject.SetActive(PanelParameter.riggingListIsDifferent.visible && !hideErrors);
            
            // The texts are set even while hidden, so each message is already current when its
            // flag turns on. The <br> and <indent=10%> rich-text tags put the server's detail text
            // on an indented second line.
            jobInfoMessage.Text            = "Job info does not match the current lift plan... <br><indent=10%>" + PanelParameter.jobInfoIsDifferent.text;
            craneInfoMessage.Text          = "Crane info not does match the current lift plan... <br><indent=10%>" + PanelParameter.craneInfoIsDifferent.text;
            liftInfoMessage.Text           = "Lift info not does match the current lift plan... <br><indent=10%>" + PanelParameter.liftInfoIsDifferent.text;
            craneConfigMessage.Text        = "Crane configuration does not match the current lift plan... <br><indent=10%>" + PanelParameter.craneConfigIsDifferent.text;
            matInfoMessage.Text            = "Mat info does not match the current lift plan... <br><indent=10%>" + PanelParameter.matInfoIsDifferent.text;
            riggingListInfoMessage.Text    = "Rigging list info does not match the current lift plan... <br><indent=10%>" + PanelParameter.riggingListIsDifferent.text;
            
            // The rigging list arrives as one HTML-like table string. ParseTable turns it into one
            // list of cell strings per row, or null when the string is null or empty, and that
            // null goes straight to SetDataSource.
            List<List<string>> list = ParseTable(PanelParameter.riggingList,"</tr>","<td","</td>");

            // The list view is refreshed before the new rows are assigned as its data source.
            RiggingList.Refresh();
            RiggingList.SetDataSource(list);
            // This runs last, after every editor holds its new value, over the TextFields gathered
            // in OnEnable.
            HideFieldVisuals();
        }
        
        /// <summary>
        /// This is the row binder registered in Awake. evt.UserData is one parsed row. Entries are
        /// cleared first, so a visual bound to an earlier row keeps none of its old cells. Each
        /// cell gets the row index, so all cells of row 2 receive 2.
        /// </summary>
        private void PopulateRiggingChart(Nova.Data.OnBind<List<string>> evt, TableRowVisuals target, int index)
        {
            target.ClearEntries();
            foreach(string s in evt.UserData)
            {
                target.AddEntry(s, index);
            }
        }
        
        /// <summary>
        /// Worked example:
        /// "&lt;tr&gt;&lt;td&gt;A&lt;/td&gt;&lt;td&gt;B&lt;/td&gt;&lt;/tr&gt;&lt;tr&gt;&lt;td&gt;C&lt;/td&gt;&lt;/tr&gt;"
        /// splits into "&lt;tr&gt;&lt;td&gt;A", "&lt;td&gt;B", "&lt;/tr&gt;&lt;tr&gt;&lt;td&gt;C"
        /// and "&lt;/tr&gt;". That gives rows [A, B], [C] and a final empty row created by the
        /// closing "&lt;/tr&gt;". Header cells written with &lt;th&gt; are skipped, because only
        /// pieces containing cellStart add a value.
        /// </summary>
        private List<List<string>> ParseTable(string tableData, string rowEnding = "</tr>", string cellStart = "<td", string cellEnding = "</td>")
        {
            if(string.IsNullOrEmpty(tableData))
            {
                // Returning null here, rather than an empty table, means the caller's data source
                // becomes null for an empty rigging list.
                return null;
            }
            
            List<List<string>> table = new List<List<string>>();
            
            string[] rows = new string[0];
            // Splitting on the cell ending leaves each piece as whatever came before one closing
            // tag: any row markup, then the opening cell tag and its text. RemoveEmptyEntries
            // drops the empty piece after a trailing "</td>".
            rows = tableData.Split(new []{cellEnding},StringSplitOptions.RemoveEmptyEntries);
            for(int i = 0; i< rows.Length; i++)
            {
                // Trimming strips whitespace around each piece, so cell values lose leading and
                // trailing spaces, and line breaks between tags do not produce separate pieces.
                rows[i] = rows[i].Trim();
            }
            List<string> rowValues = new List<string>();
            // A first row exists before any row ending is seen, so the cells ahead of the first
            // "</tr>" land in it.
            table.Add(rowValues);
            foreach(string t in rows)
            {
                // The row check runs before the cell check. A piece such as "</tr><tr><td>C"
                // therefore starts a new row and puts C into that new row, not the old one.
                if(t.Contains(rowEnding))
                {
                    rowValues = new List<string>();
                    table.Add(rowValues);
                }

                if(t.Contains(cellStart))
                {
                    // The text after the last '>' is taken as the cell value, which also skips
                    // attributes such as "<td class=x>". A value that itself contains '>' keeps
                    // only the part after its last '>'.
                    int nameStartPosition = t.LastIndexOf('>');
                    rowValues.Add(t.Substring(nameStartPosition + 1));
                }
            }
            // Every row ending adds a row, so a table closed with "</tr>" always ends with one
            // empty row, which the list view shows as a blank row.
            return table;
        }

        #endregion



        #region OVERWRITE ABSTRACT METHODS

        /// <summary>
        /// Pairs this panel with the worksheet data endpoint from URILibrary.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.WorksheetData();
        }
        
        public override string GetCommandName()
        {
            // This name matches the WorksheetDataCommand type whose OnSettingsChanged event feeds
            // UpdateMenu. CreateANewWorksheetButtonListener passes the same name for its reply.
            return "WorksheetDataCommand";
        }
        
        /// <summary>
        /// Updates the panel parameters with the values of the input fields
        /// </summary>
        /// <returns>The panel parameters for this panel</returns> 
        public override AbstractParameter GetUpdatedParameter()
        {
            // Item1 of the dropdown value is the selected index. Only that index is written back:
            // the crane option list, the six mismatch flags and riggingList keep the values from
            // the last UpdateMenu.
            PanelParameter.craneList.selectedIndex = Crane.GetValue().Item1;
            PanelParameter.workSheetName = WorksheetLabel.GetValue();
            
            PanelParameter.documentHeader = DocumentHeader.GetValue();
            PanelParameter.title = Title.GetValue();
            PanelParameter.project = Project.GetValue();
            PanelParameter.description = Description.GetValue();
            PanelParameter.jobsiteAddress = JobsiteAddress.GetValue();
            PanelParameter.customer = Customer.GetValue();
            PanelParameter.wsDate = Date.GetValue();
            PanelParameter.jobNumber = JobNumber.GetValue();
            PanelParameter.poContractNumber = POAndContractNumber.GetValue();
            
            PanelParameter.manufacturer = Manufacturer.GetValue();
            PanelParameter.model = Model.GetValue();
            PanelParameter.serial = SerialNumber.GetValue();
            PanelParameter.craneRating = Rating.GetValue();
            PanelParameter.inspectionDate = InspectionDate.GetValue();
            
            PanelParameter.radius = CraneRadius.GetValue();
            PanelParameter.capacityAtRadius = CraneCapacityAtRadius.GetValue();
            PanelParameter.capacityAtPick = CapacityAtPickPoint.GetValue();
            PanelParameter.capacityAtSet = CapacityAtSetPoint.GetValue();
            
            PanelParameter.craneCarrier = CraneCarrier.GetValue();
            PanelParameter.counterWeight = Counterweight.GetValue();
            PanelParameter.mainBoomLength = MainBoom.GetValue();
            PanelParameter.boomSections = BoomSections.GetValue();
            PanelParameter.boomAngle = BoomAngle.GetValue();
            PanelParameter.jib = Jib.GetValue();
            PanelParameter.jibOffset = JibOffset.GetValue();
            PanelParameter.jibAngleFromGround = JibAngleFromGround.GetValue();
            PanelParameter.overallHeight = OverallHeight.GetValue();
            PanelParameter.partsOfLine = PartsOfLine.GetValue();
            PanelParameter.lineSize = LineSize.GetValue();
            PanelParameter.capOfLineAtParts = CapacityOfLineAtParts.GetValue();
            PanelParameter.craneLoadLabel = CraneLoadLabel.GetValue();
            PanelParameter.craneLoad = CraneLoad.GetValue();
            PanelParameter.craneLoadWC = CraneLoadWorstCase.GetValue();
            
            PanelParameter.matMaterial = MatMaterial.GetValue();
            PanelParameter.gbpUnderMat = GroundBearingPressureUnderMat.GetValue();
            PanelParameter.matBendStress = MatBendingStress.GetValue();
            PanelParameter.matShearStress = MatShearStress.GetValue();
            
            PanelParameter.craneOperator = CraneOperatorAnswer.GetValue();
            PanelParameter.signalPerson = SignalPersonAnswer.GetValue();
            PanelParameter.commMethod = CommunicationMethodAnswer.GetValue();
            PanelParameter.plQ01 = PLQ1.GetValue();
            PanelParameter.plQ02 = PLQ2.GetValue();
            PanelParameter.plQ03 = PLQ3.GetValue();
            PanelParameter.plQ04 = PLQ4.GetValue();
            PanelParameter.plQ05 = PLQ5.GetValue();
            PanelParameter.plQ06 = PLQ6.GetValue();
            PanelParameter.plQ07 = PLQ7.GetValue();
            PanelParameter.plQ08 = PLQ8.GetValue();
            PanelParameter.plQ09 = PLQ9.GetValue();
            PanelParameter.plQ10 = PLQ10.GetValue();
            PanelParameter.plQ11 = PLQ11.GetValue();
            PanelParameter.plQ12 = PLQ12.GetValue();
            PanelParameter.plQ13 = PLQ13.GetValue();
            PanelParameter.plQ14 = PLQ14.GetValue();
            PanelParameter.plQ15 = PLQ15.GetValue();
            PanelParameter.plA01 = PLA1.GetValue();
            PanelParameter.plA02 = PLA2.GetValue();
            PanelParameter.plA03 = PLA3.GetValue();
            PanelParameter.plA04 = PLA4.GetValue();
            PanelParameter.plA05 = PLA5.GetValue();
            PanelParameter.plA06 = PLA6.GetValue();
            PanelParameter.plA07 = PLA7.GetValue();
            PanelParameter.plA08 = PLA8.GetValue();
            PanelParameter.plA09 = PLA9.GetValue();
            PanelParameter.plA10 = PLA10.GetValue();
            PanelParameter.plA11 = PLA11.GetValue();
            PanelParameter.plA12 = PLA12.GetValue();
            PanelParameter.plA13 = PLA13.GetValue();
            PanelParameter.plA14 = PLA14.GetValue();
            PanelParameter.plA15 = PLA15.GetValue();
            PanelParameter.considerations = OtherConsiderations.GetValue();
            PanelParameter.sig1 = Sig1.GetValue();
            PanelParameter.sig2 = Sig2.GetValue();
            PanelParameter.sig3 = Sig3.GetValue();
            PanelParameter.sig4 = Sig4.GetValue();
            
            // The returned object is the shared instance, not a copy. Later edits to the editors,
            // once read back, also change what an earlier caller was given.
            return PanelParameter;
        }
        #endregion

        /// <summary>
        /// Sets hideErrors, then sends the current fields through SendServerUpdates with
        /// ResetAllFieldsToDefaultButtonListener as its callback. The full reset, code 0, is
        /// therefore posted after the send, and that post's completion clears hideErrors again.
        /// </summary>
        private void UpdateCraneSelection()
        {
            hideErrors = true;
            SendServerUpdates(ResetAllFieldsToDefaultButtonListener);
        }
        
        /// <summary>
        /// Throws NullReferenceException if called before OnEnable has filled textFields. Through
        /// UpdateMenu it normally runs from an event subscribed in OnEnable, so the array is set by
        /// then.
        /// </summary>
        private void HideFieldVisuals()
        {
            foreach(NovaSamples.UIControls.TextField t in textFields)
            {
                t.HideAllVisuals();
            }
        }
        
        /// <summary>
        /// The codes used by this panel's buttons are 0 for all fields, 1 job info, 2 crane info, 3
        /// lift info, 4 crane configuration, 5 mat info and 6 rigging list. The completion callback
        /// clears hideErrors, ending the suppression started in UpdateCraneSelection.
        /// </summary>
        public void ResetWorksheet(int reset)
        {
            ResetWorksheetParameter parameters = new ResetWorksheetParameter{ reset = reset };
            CommLineOut.Instance.PostMenuToServer(URILibrary.ResetWorksheet(), parameters, () => hideErrors = false);
        }
        
        public void UpdateWorksheetNames(CurrentWorksheetParameter parameter)
        {
            // The server's names are copied into a new list, so inserting the placeholder leaves
            // parameter.worksheetNames unchanged. A null worksheetNames makes the List constructor
            // throw ArgumentNullException.
            List<string> names = new List<string>( parameter.worksheetNames );
            names.Insert(0, "Select Worksheet");
            WorksheetSelection.SetOptions(names);
        }
        
        void SetCurrentWorksheetIndex((int, string) tuple)
        {
            CurrentWorksheetParameter parameter = new CurrentWorksheetParameter();
            // Subtracting 1 undoes the placeholder offset: dropdown index 3 is the third name and
            // is posted as 2, while selecting the placeholder at index 0 posts -1.
            parameter.currentWorksheetIndex = tuple.Item1 - 1;
            // Once the post completes, RequestServerUpdate runs, so the chosen worksheet's data
            // follows the index change instead of racing it.
            CommLineOut.Instance.PostMenuToServer(URILibrary.CurrentWorksheet(), parameter, RequestServerUpdate);
        }

        #region Button Listeners
        public void CreateANewWorksheetButtonListener()
        {
            // Asks the server to create a worksheet and tags the reply with WorksheetDataCommand,
            // the same command name an ordinary data fetch uses.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.CreateWorksheet(), GetCommandName());
            
        }
        
        public void PrintWorksheetButtonListener()
        {
            // Opening the print page is the completion callback of SendServerUpdates, so the
            // browser opens only after the current field values have been sent.
            SendServerUpdates(() => Application.OpenURL(URILibrary.OpenCriticalLiftWorkSheetPrintPage()));
            
        }
        
        public void DeleteThisWorksheetButtonListener()
        {
            // Switches back to the picker before the delete request. The worksheet view is
            // therefore gone even while the request is still in flight.
            WorksheetSection.gameObject.SetActive(false);
            WorksheetsSelectionSection.gameObject.SetActive(true);
            // An empty command name is passed for the delete reply. RequestWorkSheetNames runs as
            // the callback, so the picker's name list is refreshed once the delete call returns.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.DeleteCurrentWorksheet(), "", RequestWorkSheetNames);
        }
        
        private void RequestWorkSheetNames()
        {
            // The command name matches CurrentWorksheetCommand, whose OnSettingsChanged event
            // feeds UpdateWorksheetNames. This runs from Awake and after a delete.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.CurrentWorksheet(), "CurrentWorksheetCommand");
        }
        
        public void ResetAllFieldsToDefaultButtonListener()
        {
            // This is also the callback of UpdateCraneSelection, so a crane change ends in this
            // full reset as well as a click on the button.
            ResetWorksheet(0);
        }
        
        public void ResetJobInfoListener()
        {
            ResetWorksheet(1);
        }
        
        public void ResetCraneInfoListener()
        {
            ResetWorksheet(2);
        }
        
        public void ResetCraneConfigListener()
        {
            // Crane configuration uses code 4 and lift info uses code 3, the reverse of the order
            // in which these two listeners appear.
            ResetWorksheet(4);
        }
        
        public void ResetLiftInfoListener()
        {
            ResetWorksheet(3);
        }
        
        public void ResetMatInfoListener()
        {
            ResetWorksheet(5);
        }
        
        public void ResetRiggingListListener()
        {
            ResetWorksheet(6);
        }
        
        /// <summary>
        /// Closing is delegated to LPMenuDialogNova on the scene manager's instance. This method
        /// neither deactivates this object nor unsubscribes anything itself.
        /// </summary>
        public void Close()
        {
            IXTELIXSceneManager.Instance.LPMenuDialogNova.CloseFullScreenMenu();
        }
        
        #endregion
    }
}
