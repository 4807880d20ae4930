/*
 * Drives a panel with two states: a list of worksheet buttons built from names the server sends,
 * and a form of editors bound to string properties plus a crane dropdown. Init shows the button
 * list and requests the names, and UpdateWorksheetNames builds one button per name. Clicking a
 * button posts its index and then calls RequestServerUpdate. UpdateMenu takes a
 * WorksheetDataParameter, switches to the form, copies its fields into the properties, shows or
 * hides each section's difference message and reset button, and rebuilds the rigging chart from an
 * HTML table string. End-of-edit listeners call SendUpdatesAtEndOfFrame, and GetUpdatedParameter
 * writes the properties back into the same stored parameter object, so fields the form never edits
 * keep the values last received.
 */
using Battlehub.RTCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Battlehub.RTEditor;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Extends NetworkedPanelManager by overriding its hooks for editor lookup, property creation,
    /// listener setup, data receive (UpdateMenu) and data send (GetUpdatedParameter, GetURI,
    /// GetCommandName). Every editable value is a string, except Crane, which is an int dropdown
    /// index.
    /// </summary>
    public class _3DLPCriticalLiftWorksheetPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Prefab cloned once per worksheet name by UpdateWorksheetNames. Each clone is parented
        /// under workSheetButtonContainer and is tracked in workSheetButtonList so it can be
        /// destroyed on the next rebuild.
        /// </summary>
        [Header("Things")]
        [SerializeField]
        private _3DLPWorksheetButton workSheetButtonPrefab;
        /// <summary>
        /// Parent transform for the worksheet buttons. Instantiate places each new button under it
        /// in creation order, so buttons appear in the same order as the names in the received
        /// list.
        /// </summary>
        [SerializeField]
        private Transform workSheetButtonContainer;
        /// <summary>
        /// Holds the worksheet form. It is switched on and off as an opposite pair with
        /// workSheetButtonSection in every place this class toggles them: UpdateMenu shows the
        /// form, while Init and DeleteCurrentWorkSheet show the button list.
        /// </summary>
        [SerializeField] 
        private GameObject workSheetSection;
        /// <summary>
        /// Holds the worksheet button list. It is visible from Init until the first UpdateMenu, and
        /// again after DeleteCurrentWorkSheet. It is hidden whenever worksheet data arrives.
        /// </summary>
        [SerializeField] 
        private GameObject workSheetButtonSection;
        /// <summary>
        /// GameObjects of the buttons made by the last UpdateWorksheetNames call. They are kept so
        /// the next call can destroy them before it builds a new set.
        /// </summary>
        private List<GameObject> workSheetButtonList = new List<GameObject>();

        /// <summary>
        /// Instantiated once per data row of the rigging table. PopulateRiggingChart calls
        /// GetComponent&lt;LoadChartRow&gt; on each clone and uses the result without a null check,
        /// so the prefab must carry that component.
        /// </summary>
        [Header("Rigging List")]
        [SerializeField]
        private GameObject chartRowPrefab;
        /// <summary>
        /// Fixed header row in the scene that receives the first parsed table row. It is cleared
        /// and refilled on each rebuild rather than destroyed and recreated like the data rows.
        /// </summary>
        [SerializeField]
        private LoadChartRow riggingChartHeader;
        /// <summary>
        /// Parent for the instantiated chart rows; only its transform is used, as the Instantiate
        /// parent.
        /// </summary>
        [SerializeField]
        private GameObject riggingChartContainer;
        /// <summary>
        /// Data-row objects created by the last PopulateRiggingChart call, handed to
        /// Utilities.DestroyObjectsInList at the start of the next call.
        /// </summary>
        private List<GameObject> riggingChartRowObjects = new List<GameObject>();

        /// <summary>
        /// One reset button per worksheet section. UpdateMenu shows each one only while the visible
        /// value of its matching IsDifferent entry is true.
        /// </summary>
        [Header("Reset Buttons")]
        [SerializeField] private GameObject JobInfoResetButton;
        [SerializeField] private GameObject CraneInfoResetButton;
        [SerializeField] private GameObject LiftInfoResetButton;
        [SerializeField] private GameObject CraneConfigResetButton;
        [SerializeField] private GameObject MatInfoResetButton;
        [SerializeField] private GameObject RiggingListInfoResetButton;

        /// <summary>
        /// Message text shown next to each reset button. UpdateMenu toggles it with the same flag
        /// as its button, and sets its text to a fixed prefix followed by the text sent with that
        /// flag.
        /// </summary>
        [Header("Difference Messages")]
        [SerializeField] private TextMeshProUGUI jobInfoMessage;
        [SerializeField] private TextMeshProUGUI craneInfoMessage;
        [SerializeField] private TextMeshProUGUI liftInfoMessage;
        [SerializeField] private TextMeshProUGUI craneConfigMessage;
        [SerializeField] private TextMeshProUGUI matInfoMessage;
        [SerializeField] private TextMeshProUGUI riggingListInfoMessage;

        /// <summary>
        /// Last WorksheetDataParameter received in UpdateMenu. GetUpdatedParameter edits this same
        /// instance in place and returns it, so it acts as the round-trip buffer between receiving
        /// and sending.
        /// </summary>
        private WorksheetDataParameter panelParameter;
        /// <summary>
        /// A read never returns null. If the backing field is null, a new WorksheetDataParameter is
        /// created and stored. Setting null is allowed and only defers that creation to the next
        /// read, which happens if UpdateMenu is handed null.
        /// </summary>
        private WorksheetDataParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                    panelParameter = new WorksheetDataParameter();
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        /// <summary>
        /// From here on, each editable value follows one pattern: a serialized editor reference
        /// m_X, a private backing string and a plain public property X. InitInspectors fills m_X,
        /// CreateProperties binds it to X, UpdateMenu writes X from server data, and
        /// GetUpdatedParameter reads X back.
        /// </summary>
        [Header("So many editors!!!")]
        [SerializeField]
        StringEditor m_WorksheetLabel;
        string worksheetLabel;
        public string WorksheetLabel { 
            get { 
                return this.worksheetLabel; 
            } set { 
                this.worksheetLabel = value;
            } 
        }

        
        /// <summary>
        /// Editor for Crane, fetched in InitInspectors as a DropDownEditor. UpdateMenu refills its
        /// options from craneList.listText and sets its selection directly.
        /// </summary>
        [SerializeField]
        DropDownEditor m_Crane;
        /// <summary>
        /// Selected index of the crane dropdown. UpdateMenu does not assign this property; it sets
        /// the dropdown itself. GetUpdatedParameter copies this value into craneList.selectedIndex,
        /// so it must index into the current listText options.
        /// </summary>
        int crane;
        public int Crane { 
            get { 
                return this.crane; 
            } set { 
                this.crane = value;
            } 
        }

        [SerializeField]
        StringEditor m_DocumentHeader;
        string documentHeader;
        public string DocumentHeader { 
            get { 
                return this.documentHeader; 
            } set { 
                this.documentHeader = value;
            } 
        }

        [SerializeField]
        StringEditor m_Title;
        string title;
        public string Title { 
            get { 
                return this.title; 
            } set { 
                this.title = value;
            } 
        }

        [SerializeField]
        StringEditor m_Project;
        string project;
        public string Project { 
            get { 
                return this.project; 
            } set { 
                this.project = value;
            } 
        }

        [SerializeField]
        StringEditor m_Description;
        string description;
        public string Description { 
            get { 
                return this.description; 
            } set { 
                this.description = value;
            } 
        }

        [SerializeField]
        StringEditor m_JobsiteAddress;
        string jobsiteAddress;
        public string JobsiteAddress { 
            get { 
                return this.jobsiteAddress; 
            } set { 
                this.jobsiteAddress = value;
            } 
        }

        [SerializeField]
        StringEditor m_Customer;
        string customer;
        public string Customer { 
            get { 
                return this.customer; 
            } set { 
                this.customer = value;
            } 
        }

        [SerializeField]
        StringEditor m_Date;
        string date;
        public string Date { 
            get { 
                return this.date; 
            } set { 
                this.date = value;
            } 
        }

        /// <summary>
        /// JobNumber is one of the editors whose lookup key in InitInspectors has a trailing space
        /// after the property name. Its label in CreateProperties uses the same spacing, with a
        /// space before the colon.
        /// </summary>
        [SerializeField]
        StringEditor m_JobNumber;
        string jobNumber;
        public string JobNumber { 
            get { 
                return this.jobNumber; 
            } set { 
                this.jobNumber = value;
            } 
        }

        [SerializeField]
        StringEditor m_POAndContractNumber;
        string pOAndContractNumber;
        public string POAndContractNumber { 
            get { 
                return this.pOAndContractNumber; 
            } set { 
                this.pOAndContractNumber = value;
            } 
        }

        [SerializeField]
        StringEditor m_Manufacturer;
        string manufacturer;
        public string Manufacturer { 
            get { 
                return this.manufacturer; 
            } set { 
                this.manufacturer = value;
            } 
        }

        [SerializeField]
        StringEditor m_Model;
        string model;
        public string Model { 
            get { 
                return this.model; 
            } set { 
                this.model = value;
            } 
        }

        /// <summary>
        /// SerialNumber maps to the parameter field serial in both directions, and it also uses the
        /// trailing-space lookup key.
        /// </summary>
        [SerializeField]
        StringEditor m_SerialNumber;
        string serialNumber;
        public string SerialNumber { 
            get { 
                return this.serialNumber; 
            } set { 
                this.serialNumber = value;
            } 
        }

        /// <summary>
        /// Rating maps to the parameter field craneRating, both in UpdateMenu and in
        /// GetUpdatedParameter.
        /// </summary>
        [SerializeField]
        StringEditor m_Rating;
        string rating;
        public string Rating { 
            get { 
                return this.rating; 
            } set { 
                this.rating = value;
            } 
        }

        /// <summary>
        /// InspectionDate uses the trailing-space lookup key. Like every other field here, it is
        /// held as free text with no date parsing or validation.
        /// </summary>
        [SerializeField]
        StringEditor m_InspectionDate;
        string inspectionDate;
        public string InspectionDate { 
            get { 
                return this.inspectionDate; 
            } set { 
                this.inspectionDate = value;
            } 
        }

        [SerializeField]
        StringEditor m_CraneCarrier;
        string craneCarrier;
        public string CraneCarrier { 
            get { 
                return this.craneCarrier; 
            } set { 
                this.craneCarrier = value;
            } 
        }

        [SerializeField]
        StringEditor m_Counterweight;
        string counterweight;
        public string Counterweight { 
            get { 
                return this.counterweight; 
            } set { 
                this.counterweight = value;
            } 
        }

        /// <summary>
        /// MainBoom maps to mainBoomLength. GetUpdatedParameter reads the backing field mainBoom
        /// instead of this property; the value is the same because the property has no logic of its
        /// own.
        /// </summary>
        [SerializeField]
        StringEditor m_MainBoom;
        string mainBoom;
        public string MainBoom { 
            get { 
                return this.mainBoom; 
            } set { 
                this.mainBoom = value;
            } 
        }

        [SerializeField]
        StringEditor m_BoomSections;
        string boomSections;
        public string BoomSections { 
            get { 
                return this.boomSections; 
            } set { 
                this.boomSections = value;
            } 
        }

        [SerializeField]
        StringEditor m_BoomAngle;
        string boomAngle;
        public string BoomAngle { 
            get { 
                return this.boomAngle; 
            } set { 
                this.boomAngle = value;
            } 
        }

        [SerializeField]
        StringEditor m_Jib;
        string jib;
        public string Jib { 
            get { 
                return this.jib; 
            } set { 
                this.jib = value;
            } 
        }

        [SerializeField]
        StringEditor m_JibOffset;
        string jibOffset;
        public string JibOffset { 
            get { 
                return this.jibOffset; 
            } set { 
                this.jibOffset = value;
            } 
        }

        [SerializeField]
        StringEditor m_JibAngleFromGround;
        string jibAngleFromGround;
        public string JibAngleFromGround { 
            get { 
                return this.jibAngleFromGround; 
            } set { 
                this.jibAngleFromGround = value;
            } 
        }

        [SerializeField]
        StringEditor m_OverallHeight;
        string overallHeight;
        public string OverallHeight { 
            get { 
                return this.overallHeight; 
            } set { 
                this.overallHeight = value;
            } 
        }

        [SerializeField]
        StringEditor m_PartsOfLine;
        string partsOfLine;
        public string PartsOfLine { 
            get { 
                return this.partsOfLine; 
            } set { 
                this.partsOfLine = value;
            } 
        }

        [SerializeField]
        StringEditor m_LineSize;
        string lineSize;
        public string LineSize { 
            get { 
                return this.lineSize; 
            } set { 
                this.lineSize = value;
            } 
        }

        [SerializeField]
        StringEditor m_CapacityOfLineAtParts;
        string capacityOfLineAtParts;
        public string CapacityOfLineAtParts { 
            get { 
                return this.capacityOfLineAtParts; 
            } set { 
                this.capacityOfLineAtParts = value;
            } 
        }

        [SerializeField]
        StringEditor m_CraneLoadLabel;
        string craneLoadLabel;
        public string CraneLoadLabel { 
            get { 
                return this.craneLoadLabel; 
            } set { 
                this.craneLoadLabel = value;
            } 
        }

        /// <summary>
        /// CraneLoad and CraneLoadWorstCase map to craneLoad and craneLoadWC. All three crane-load
        /// values, the label included, are editable strings sent back in GetUpdatedParameter.
        /// </summary>
        [SerializeField]
        StringEditor m_CraneLoad;
        string craneLoad;
        public string CraneLoad { 
            get { 
                return this.craneLoad; 
            } set { 
                this.craneLoad = value;
            } 
        }

        [SerializeField]
        StringEditor m_CraneLoadWorstCase;
        string craneLoadWorstCase;
        public string CraneLoadWorstCase { 
            get { 
                return this.craneLoadWorstCase; 
            } set { 
                this.craneLoadWorstCase = value;
            } 
        }

        /// <summary>
        /// CraneRadius through MatShearStress all use lookup keys with a trailing space in
        /// InitInspectors. CraneRadius maps to the parameter field radius, and
        /// CraneCapacityAtRadius maps to capacityAtRadius.
        /// </summary>
        [SerializeField]
        StringEditor m_CraneRadius;
        string craneRadius;
        public string CraneRadius { 
            get { 
                return this.craneRadius; 
            } set { 
                this.craneRadius = value;
            } 
        }

        [SerializeField]
        StringEditor m_CraneCapacityAtRadius;
        string craneCapacityAtRadius;
        public string CraneCapacityAtRadius { 
            get { 
                return this.craneCapacityAtRadius; 
            } set { 
                this.craneCapacityAtRadius = value;
            } 
        }

        /// <summary>
        /// CapacityAtPickPoint and CapacityAtSetPoint map to capacityAtPick and capacityAtSet.
        /// </summary>
        [SerializeField]
        StringEditor m_CapacityAtPickPoint;
        string capacityAtPickPoint;
        public string CapacityAtPickPoint { 
            get { 
                return this.capacityAtPickPoint; 
            } set { 
                this.capacityAtPickPoint = value;
            } 
        }

        [SerializeField]
        StringEditor m_CapacityAtSetPoint;
        string capacityAtSetPoint;
        public string CapacityAtSetPoint { 
            get { 
                return this.capacityAtSetPoint; 
            } set { 
                this.capacityAtSetPoint = value;
            } 
        }

        [SerializeField]
        StringEditor m_MatMaterial;
        string matMaterial;
        public string MatMaterial { 
            get { 
                return this.matMaterial; 
            } set { 
                this.matMaterial = value;
            } 
        }

        /// <summary>
        /// GroundBearingPressureUnderMat maps to gbpUnderMat. MatBendingStress and MatShearStress
        /// map to matBendStress and matShearStress.
        /// </summary>
        [SerializeField]
        StringEditor m_GroundBearingPressureUnderMat;
        string groundBearingPressureUnderMat;
        public string GroundBearingPressureUnderMat { 
            get { 
                return this.groundBearingPressureUnderMat; 
            } set { 
                this.groundBearingPressureUnderMat = value;
            } 
        }

        [SerializeField]
        StringEditor m_MatBendingStress;
        string matBendingStress;
        public string MatBendingStress { 
            get { 
                return this.matBendingStress; 
            } set { 
                this.matBendingStress = value;
            } 
        }

        [SerializeField]
        StringEditor m_MatShearStress;
        string matShearStress;
        public string MatShearStress { 
            get { 
                return this.matShearStress; 
            } set { 
                this.matShearStress = value;
            } 
        }

        /// <summary>
        /// PLQ1 to PLQ15 map one to one onto the parameter fields plQ01 to plQ15. The parameter
        /// side pads the number to two digits and the property side does not, so PLQ1 pairs with
        /// plQ01 and PLQ10 with plQ10.
        /// </summary>
        [SerializeField]
        StringEditor m_PLQ1;
        string pLQ1;
        public string PLQ1 { 
            get { 
                return this.pLQ1; 
            } set { 
                this.pLQ1 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ2;
        string pLQ2;
        public string PLQ2 { 
            get { 
                return this.pLQ2; 
            } set { 
                this.pLQ2 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ3;
        string pLQ3;
        public string PLQ3 { 
            get { 
                return this.pLQ3; 
            } set { 
                this.pLQ3 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ4;
        string pLQ4;
        public string PLQ4 { 
            get { 
                return this.pLQ4; 
            } set { 
                this.pLQ4 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ5;
        string pLQ5;
        public string PLQ5 { 
            get { 
                return this.pLQ5; 
            } set { 
                this.pLQ5 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ6;
        string pLQ6;
        public string PLQ6 { 
            get { 
                return this.pLQ6; 
            } set { 
                this.pLQ6 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ7;
        string pLQ7;
        public string PLQ7 { 
            get { 
                return this.pLQ7; 
            } set { 
                this.pLQ7 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ8;
        string pLQ8;
        public string PLQ8 { 
            get { 
                return this.pLQ8; 
            } set { 
                this.pLQ8 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ9;
        string pLQ9;
        public string PLQ9 { 
            get { 
                return this.pLQ9; 
            } set { 
                this.pLQ9 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ10;
        string pLQ10;
        public string PLQ10 { 
            get { 
                return this.pLQ10; 
            } set { 
                this.pLQ10 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ11;
        string pLQ11;
        public string PLQ11 { 
            get { 
                return this.pLQ11; 
            } set { 
                this.pLQ11 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ12;
        string pLQ12;
        public string PLQ12 { 
            get { 
                return this.pLQ12; 
            } set { 
                this.pLQ12 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ13;
        string pLQ13;
        public string PLQ13 { 
            get { 
                return this.pLQ13; 
            } set { 
                this.pLQ13 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ14;
        string pLQ14;
        public string PLQ14 { 
            get { 
                return this.pLQ14; 
            } set { 
                this.pLQ14 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLQ15;
        string pLQ15;
        public string PLQ15 { 
            get { 
                return this.pLQ15; 
            } set { 
                this.pLQ15 = value;
            } 
        }

        /// <summary>
        /// The three answer properties map to craneOperator, signalPerson and commMethod in the
        /// parameter.
        /// </summary>
        [SerializeField]
        StringEditor m_CraneOperatorAnswer;
        string craneOperatorAnswer;
        public string CraneOperatorAnswer { 
            get { 
                return this.craneOperatorAnswer; 
            } set { 
                this.craneOperatorAnswer = value;
            } 
        }

        [SerializeField]
        StringEditor m_SignalPersonAnswer;
        string signalPersonAnswer;
        public string SignalPersonAnswer { 
            get { 
                return this.signalPersonAnswer; 
            } set { 
                this.signalPersonAnswer = value;
            } 
        }

        [SerializeField]
        StringEditor m_CommunicationMethodAnswer;
        string communicationMethodAnswer;
        public string CommunicationMethodAnswer { 
            get { 
                return this.communicationMethodAnswer; 
            } set { 
                this.communicationMethodAnswer = value;
            } 
        }

        /// <summary>
        /// PLA1 to PLA15 pair with plA01 to plA15, using the same two-digit padding on the
        /// parameter side as the PLQ block: PLA9 pairs with plA09.
        /// </summary>
        [SerializeField]
        StringEditor m_PLA1;
        string pLA1;
        public string PLA1 { 
            get { 
                return this.pLA1; 
            } set { 
                this.pLA1 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA2;
        string pLA2;
        public string PLA2 { 
            get { 
                return this.pLA2; 
            } set { 
                this.pLA2 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA3;
        string pLA3;
        public string PLA3 { 
            get { 
                return this.pLA3; 
            } set { 
                this.pLA3 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA4;
        string pLA4;
        public string PLA4 { 
            get { 
                return this.pLA4; 
            } set { 
                this.pLA4 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA5;
        string pLA5;
        public string PLA5 { 
            get { 
                return this.pLA5; 
            } set { 
                this.pLA5 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA6;
        string pLA6;
        public string PLA6 { 
            get { 
                return this.pLA6; 
            } set { 
                this.pLA6 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA7;
        string pLA7;
        public string PLA7 { 
            get { 
                return this.pLA7; 
            } set { 
                this.pLA7 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA8;
        string pLA8;
        public string PLA8 { 
            get { 
                return this.pLA8; 
            } set { 
                this.pLA8 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA9;
        string pLA9;
        public string PLA9 { 
            get { 
                return this.pLA9; 
            } set { 
                this.pLA9 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA10;
        string pLA10;
        public string PLA10 { 
            get { 
                return this.pLA10; 
            } set { 
                this.pLA10 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA11;
        string pLA11;
        public string PLA11 { 
            get { 
                return this.pLA11; 
            } set { 
                this.pLA11 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA12;
        string pLA12;
        public string PLA12 { 
            get { 
                return this.pLA12; 
            } set { 
                this.pLA12 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA13;
        string pLA13;
        public string PLA13 { 
            get { 
                return this.pLA13; 
            } set { 
                this.pLA13 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA14;
        string pLA14;
        public string PLA14 { 
            get { 
                return this.pLA14; 
            } set { 
                this.pLA14 = value;
            } 
        }

        [SerializeField]
        StringEditor m_PLA15;
        string pLA15;
        public string PLA15 { 
            get { 
                return this.pLA15; 
            } set { 
                this.pLA15 = value;
            } 
        }

        /// <summary>
        /// OtherConsiderations maps to the parameter field considerations.
        /// </summary>
        [SerializeField]
        StringEditor m_OtherConsiderations;
        string otherConsiderations;
        public string OtherConsiderations { 
            get { 
                return this.otherConsiderations; 
            } set { 
                this.otherConsiderations = value;
            } 
        }

        /// <summary>
        /// Sig1 to Sig4 map to sig1 to sig4 and are shown with the labels "Label 1: " to "Label 4:
        /// " set in CreateProperties.
        /// </summary>
        [SerializeField]
        StringEditor m_Sig1;
        string sig1;
        public string Sig1 { 
            get { 
                return this.sig1; 
            } set { 
                this.sig1 = value;
            } 
        }

        [SerializeField]
        StringEditor m_Sig2;
        string sig2;
        public string Sig2 { 
            get { 
                return this.sig2; 
            } set { 
                this.sig2 = value;
            } 
        }

        [SerializeField]
        StringEditor m_Sig3;
        string sig3;
        public string Sig3 { 
            get { 
                return this.sig3; 
            } set { 
                this.sig3 = value;
            } 
        }

        [SerializeField]
        StringEditor m_Sig4;
        string sig4;
        public string Sig4 { 
            get { 
                return this.sig4; 
            } set { 
                this.sig4 = value;
            } 
        }



        public enum CraneEnums { ITEM1 = 0, ITEM2 = 1, ITEM3 = 2 }

        /// <summary>
        /// Replaces each serialized editor reference with the result of FindPropertyEditor for a
        /// string key, after base.InitInspectors has run. The as cast yields null when the lookup
        /// returns nothing or an editor of another type, and that null overwrites any reference
        /// assigned in the Inspector.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            
            // Most keys are the bare property name, produced with nameof so that renaming a
            // property keeps its key in step.
            m_WorksheetLabel = FindPropertyEditor(nameof(WorksheetLabel)) as StringEditor;
            // Crane is the only editor fetched as a DropDownEditor. A StringEditor under this key
            // would leave m_Crane null, and UpdateMenu would then throw at UpdateOptions.
            m_Crane = FindPropertyEditor(nameof(Crane)) as DropDownEditor;
            m_DocumentHeader = FindPropertyEditor(nameof(DocumentHeader)) as StringEditor;
            m_Title = FindPropertyEditor(nameof(Title)) as StringEditor;
            m_Project = FindPropertyEditor(nameof(Project)) as StringEditor;
            m_Description = FindPropertyEditor(nameof(Description)) as StringEditor;
            m_JobsiteAddress = FindPropertyEditor(nameof(JobsiteAddress)) as StringEditor;
            m_Customer = FindPropertyEditor(nameof(Customer)) as StringEditor;
            m_Date = FindPropertyEditor(nameof(Date)) as StringEditor;
            // This key is the property name followed by one space, for example "JobNumber ". This
            // matches the "Job Number : " label spacing given to this editor in CreateProperties;
            // editors fetched with the bare name have labels without that space.
            m_JobNumber = FindPropertyEditor($"{nameof(JobNumber)} ") as StringEditor;
            m_POAndContractNumber = FindPropertyEditor(nameof(POAndContractNumber)) as StringEditor;
            m_Manufacturer = FindPropertyEditor(nameof(Manufacturer)) as StringEditor;
            m_Model = FindPropertyEditor(nameof(Model)) as StringEditor;
            m_SerialNumber = FindPropertyEditor($"{nameof(SerialNumber)} ") as StringEditor;
            m_Rating = FindPropertyEditor(nameof(Rating)) as StringEditor;
            m_InspectionDate = FindPropertyEditor($"{nameof(InspectionDate)} ") as StringEditor;
            m_CraneCarrier = FindPropertyEditor(nameof(CraneCarrier)) as StringEditor;
            m_Counterweight = FindPropertyEditor(nameof(Counterweight)) as StringEditor;
            m_MainBoom = FindPropertyEditor(nameof(MainBoom)) as StringEditor;
            m_BoomSections = FindPropertyEditor(nameof(BoomSections)) as StringEditor;
            m_BoomAngle = FindPropertyEditor(nameof(BoomAngle)) as StringEditor;
            m_Jib = FindPropertyEditor(nameof(Jib)) as StringEditor;
            m_JibOffset = FindPropertyEditor(nameof(JibOffset)) as StringEditor;
            m_JibAngleFromGround = FindPropertyEditor(nameof(JibAngleFromGround)) as StringEditor;
            m_OverallHeight = FindPropertyEditor(nameof(OverallHeight)) as StringEditor;
            m_PartsOfLine = FindPropertyEditor(nameof(PartsOfLine)) as StringEditor;
            m_LineSize = FindPropertyEditor(nameof(LineSize)) as StringEditor;
            m_CapacityOfLineAtParts = FindPropertyEditor(nameof(CapacityOfLineAtParts)) as StringEditor;
            m_CraneLoadLabel = FindPropertyEditor(nameof(CraneLoadLabel)) as StringEditor;
            m_CraneLoad = FindPropertyEditor(nameof(CraneLoad)) as StringEditor;
            m_CraneLoadWorstCase = FindPropertyEditor(nameof(CraneLoadWorstCase)) as StringEditor;
            // From CraneRadius through MatShearStress, every key carries the same trailing space,
            // matching the " : " form of their labels in CreateProperties. SerialNumber and
            // InspectionDate above follow the same rule.
            m_CraneRadius = FindPropertyEditor($"{nameof(CraneRadius)} ") as StringEditor;
            m_CraneCapacityAtRadius = FindPropertyEditor($"{nameof(CraneCapacityAtRadius)} ") as StringEditor;
            m_CapacityAtPickPoint = FindPropertyEditor($"{nameof(CapacityAtPickPoint)} ") as StringEditor;
            m_CapacityAtSetPoint = FindPropertyEditor($"{nameof(CapacityAtSetPoint)} ") as StringEditor;
            m_MatMaterial = FindPropertyEditor($"{nameof(MatMaterial)} ") as StringEditor;
            m_GroundBearingPressureUnderMat = FindPropertyEditor($"{nameof(GroundBearingPressureUnderMat)} ") as StringEditor;
            m_MatBendingStress = FindPropertyEditor($"{nameof(MatBendingStress)} ") as StringEditor;
            m_MatShearStress = FindPropertyEditor($"{nameof(MatShearStress)} ") as StringEditor;
            // The PLQ, answer, PLA, considerations and Sig editors all use bare names, and their
            // labels end in ": " with no space before the colon.
            m_PLQ1 = FindPropertyEditor(nameof(PLQ1)) as StringEditor;
            m_PLQ2 = FindPropertyEditor(nameof(PLQ2)) as StringEditor;
            m_PLQ3 = FindPropertyEditor(nameof(PLQ3)) as StringEditor;
            m_PLQ4 = FindPropertyEditor(nameof(PLQ4)) as StringEditor;
            m_PLQ5 = FindPropertyEditor(nameof(PLQ5)) as StringEditor;
            m_PLQ6 = FindPropertyEditor(nameof(PLQ6)) as StringEditor;
            m_PLQ7 = FindPropertyEditor(nameof(PLQ7)) as StringEditor;
            m_PLQ8 = FindPropertyEditor(nameof(PLQ8)) as StringEditor;
            m_PLQ9 = FindPropertyEditor(nameof(PLQ9)) as StringEditor;
            m_PLQ10 = FindPropertyEditor(nameof(PLQ10)) as StringEditor;
            m_PLQ11 = FindPropertyEditor(nameof(PLQ11)) as StringEditor;
            m_PLQ12 = FindPropertyEditor(nameof(PLQ12)) as StringEditor;
            m_PLQ13 = FindPropertyEditor(nameof(PLQ13)) as StringEditor;
            m_PLQ14 = FindPropertyEditor(nameof(PLQ14)) as StringEditor;
            m_PLQ15 = FindPropertyEditor(nameof(PLQ15)) as StringEditor;
            m_CraneOperatorAnswer = FindPropertyEditor(nameof(CraneOperatorAnswer)) as StringEditor;
            m_SignalPersonAnswer = FindPropertyEditor(nameof(SignalPersonAnswer)) as StringEditor;
            m_CommunicationMethodAnswer = FindPropertyEditor(nameof(CommunicationMethodAnswer)) as StringEditor;
            m_PLA1 = FindPropertyEditor(nameof(PLA1)) as StringEditor;
            m_PLA2 = FindPropertyEditor(nameof(PLA2)) as StringEditor;
            m_PLA3 = FindPropertyEditor(nameof(PLA3)) as StringEditor;
            m_PLA4 = FindPropertyEditor(nameof(PLA4)) as StringEditor;
            m_PLA5 = FindPropertyEditor(nameof(PLA5)) as StringEditor;
            m_PLA6 = FindPropertyEditor(nameof(PLA6)) as StringEditor;
            m_PLA7 = FindPropertyEditor(nameof(PLA7)) as StringEditor;
            m_PLA8 = FindPropertyEditor(nameof(PLA8)) as StringEditor;
            m_PLA9 = FindPropertyEditor(nameof(PLA9)) as StringEditor;
            m_PLA10 = FindPropertyEditor(nameof(PLA10)) as StringEditor;
            m_PLA11 = FindPropertyEditor(nameof(PLA11)) as StringEditor;
            m_PLA12 = FindPropertyEditor(nameof(PLA12)) as StringEditor;
            m_PLA13 = FindPropertyEditor(nameof(PLA13)) as StringEditor;
            m_PLA14 = FindPropertyEditor(nameof(PLA14)) as StringEditor;
            m_PLA15 = FindPropertyEditor(nameof(PLA15)) as StringEditor;
            m_OtherConsiderations = FindPropertyEditor(nameof(OtherConsiderations)) as StringEditor;
            m_Sig1 = FindPropertyEditor(nameof(Sig1)) as StringEditor;
            m_Sig2 = FindPropertyEditor(nameof(Sig2)) as StringEditor;
            m_Sig3 = FindPropertyEditor(nameof(Sig3)) as StringEditor;
            m_Sig4 = FindPropertyEditor(nameof(Sig4)) as StringEditor;
        }

        /// <summary>
        /// Binds each editor to its property through BHPropertyUtil, passing the editor, this
        /// panel, a PropertyInfo built from a lambda selector, m_localization, an ID string and the
        /// label text. It reads the m_ fields, so it relies on InitInspectors having filled them.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            
            // Every call in this method passes the same ID string; only the editor, the selected
            // property and the final label text differ from row to row.
            BHPropertyUtil.CreateProperty(m_WorksheetLabel, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.WorksheetLabel), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Worksheet Label: ");
            // Crane is bound as an int property, unlike every other row, which binds a string.
            BHPropertyUtil.CreateProperty(m_Crane, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Crane), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane: ");
            BHPropertyUtil.CreateProperty(m_DocumentHeader, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.DocumentHeader), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Document Header: ");
            BHPropertyUtil.CreateProperty(m_Title, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Title), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Title: ");
            BHPropertyUtil.CreateProperty(m_Project, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Project), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Project: ");
            BHPropertyUtil.CreateProperty(m_Description, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Description), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Description: ");
            BHPropertyUtil.CreateProperty(m_JobsiteAddress, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.JobsiteAddress), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Jobsite Address: ");
            BHPropertyUtil.CreateProperty(m_Customer, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Customer), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Customer: ");
            BHPropertyUtil.CreateProperty(m_Date, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Date), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Date: ");
            // The space before the colon in this label matches the trailing space in this editor's
            // lookup key in InitInspectors. The other trailing-space editors below use the same
            // form.
            BHPropertyUtil.CreateProperty(m_JobNumber, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.JobNumber), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Job Number : ");
            BHPropertyUtil.CreateProperty(m_POAndContractNumber, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.POAndContractNumber), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PO And Contract Number: ");
            BHPropertyUtil.CreateProperty(m_Manufacturer, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Manufacturer), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Manufacturer: ");
            BHPropertyUtil.CreateProperty(m_Model, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Model), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Model: ");
            BHPropertyUtil.CreateProperty(m_SerialNumber, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.SerialNumber), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Serial Number : ");
            BHPropertyUtil.CreateProperty(m_Rating, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Rating), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Rating: ");
            BHPropertyUtil.CreateProperty(m_InspectionDate, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.InspectionDate), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Inspection Date : ");
            BHPropertyUtil.CreateProperty(m_CraneCarrier, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneCarrier), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Carrier: ");
            BHPropertyUtil.CreateProperty(m_Counterweight, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Counterweight), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Counterweight: ");
            BHPropertyUtil.CreateProperty(m_MainBoom, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.MainBoom), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Main Boom: ");
            BHPropertyUtil.CreateProperty(m_BoomSections, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.BoomSections), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Boom Sections: ");
            BHPropertyUtil.CreateProperty(m_BoomAngle, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.BoomAngle), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Boom Angle: ");
            BHPropertyUtil.CreateProperty(m_Jib, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Jib), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Jib: ");
            BHPropertyUtil.CreateProperty(m_JibOffset, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.JibOffset), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Jib Offset: ");
            BHPropertyUtil.CreateProperty(m_JibAngleFromGround, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.JibAngleFromGround), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Jib Angle From Ground: ");
            BHPropertyUtil.CreateProperty(m_OverallHeight, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.OverallHeight), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Overall Height: ");
            BHPropertyUtil.CreateProperty(m_PartsOfLine, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PartsOfLine), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Parts Of Line: ");
            BHPropertyUtil.CreateProperty(m_LineSize, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.LineSize), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Line Size: ");
            BHPropertyUtil.CreateProperty(m_CapacityOfLineAtParts, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CapacityOfLineAtParts), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Capacity Of Line At Parts: ");
            BHPropertyUtil.CreateProperty(m_CraneLoadLabel, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneLoadLabel), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Load Label: ");
            BHPropertyUtil.CreateProperty(m_CraneLoad, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneLoad), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Load: ");
            BHPropertyUtil.CreateProperty(m_CraneLoadWorstCase, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneLoadWorstCase), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Load Worst Case: ");
            BHPropertyUtil.CreateProperty(m_CraneRadius, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneRadius), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Radius : ");
            BHPropertyUtil.CreateProperty(m_CraneCapacityAtRadius, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneCapacityAtRadius), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Capacity At Radius : ");
            BHPropertyUtil.CreateProperty(m_CapacityAtPickPoint, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CapacityAtPickPoint), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Capacity At Pick Point : ");
            BHPropertyUtil.CreateProperty(m_CapacityAtSetPoint, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CapacityAtSetPoint), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Capacity At Set Point : ");
            BHPropertyUtil.CreateProperty(m_MatMaterial, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.MatMaterial), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Mat Material : ");
            BHPropertyUtil.CreateProperty(m_GroundBearingPressureUnderMat, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.GroundBearingPressureUnderMat), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Ground Bearing Pressure Under Mat : ");
            BHPropertyUtil.CreateProperty(m_MatBendingStress, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.MatBendingStress), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Mat Bending Stress : ");
            BHPropertyUtil.CreateProperty(m_MatShearStress, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.MatShearStress), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Mat Shear Stress : ");
            // Labels for the PLQ rows are "PL Q" plus the number, as written here, and the PLA
            // rows below use "PL A".
            BHPropertyUtil.CreateProperty(m_PLQ1, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ1), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q1: ");
            BHPropertyUtil.CreateProperty(m_PLQ2, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ2), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q2: ");
            BHPropertyUtil.CreateProperty(m_PLQ3, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ3), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q3: ");
            BHPropertyUtil.CreateProperty(m_PLQ4, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ4), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q4: ");
            BHPropertyUtil.CreateProperty(m_PLQ5, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ5), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q5: ");
            BHPropertyUtil.CreateProperty(m_PLQ6, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ6), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q6: ");
            BHPropertyUtil.CreateProperty(m_PLQ7, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ7), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q7: ");
            BHPropertyUtil.CreateProperty(m_PLQ8, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ8), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q8: ");
            BHPropertyUtil.CreateProperty(m_PLQ9, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ9), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q9: ");
            BHPropertyUtil.CreateProperty(m_PLQ10, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ10), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q10: ");
            BHPropertyUtil.CreateProperty(m_PLQ11, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ11), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q11: ");
            BHPropertyUtil.CreateProperty(m_PLQ12, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ12), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q12: ");
            BHPropertyUtil.CreateProperty(m_PLQ13, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ13), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q13: ");
            BHPropertyUtil.CreateProperty(m_PLQ14, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ14), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q14: ");
            BHPropertyUtil.CreateProperty(m_PLQ15, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLQ15), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL Q15: ");
            BHPropertyUtil.CreateProperty(m_CraneOperatorAnswer, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CraneOperatorAnswer), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Crane Operator Answer: ");
            BHPropertyUtil.CreateProperty(m_SignalPersonAnswer, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.SignalPersonAnswer), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Signal Person Answer: ");
            BHPropertyUtil.CreateProperty(m_CommunicationMethodAnswer, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.CommunicationMethodAnswer), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Communication Method Answer: ");
            BHPropertyUtil.CreateProperty(m_PLA1, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA1), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A1: ");
            BHPropertyUtil.CreateProperty(m_PLA2, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA2), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A2: ");
            BHPropertyUtil.CreateProperty(m_PLA3, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA3), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A3: ");
            BHPropertyUtil.CreateProperty(m_PLA4, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA4), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A4: ");
            BHPropertyUtil.CreateProperty(m_PLA5, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA5), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A5: ");
            BHPropertyUtil.CreateProperty(m_PLA6, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA6), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A6: ");
            BHPropertyUtil.CreateProperty(m_PLA7, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA7), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A7: ");
            BHPropertyUtil.CreateProperty(m_PLA8, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA8), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A8: ");
            BHPropertyUtil.CreateProperty(m_PLA9, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA9), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A9: ");
            BHPropertyUtil.CreateProperty(m_PLA10, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA10), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A10: ");
            BHPropertyUtil.CreateProperty(m_PLA11, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA11), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A11: ");
            BHPropertyUtil.CreateProperty(m_PLA12, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA12), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A12: ");
            BHPropertyUtil.CreateProperty(m_PLA13, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA13), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A13: ");
            BHPropertyUtil.CreateProperty(m_PLA14, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA14), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A14: ");
            BHPropertyUtil.CreateProperty(m_PLA15, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.PLA15), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "PL A15: ");
            BHPropertyUtil.CreateProperty(m_OtherConsiderations, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.OtherConsiderations), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Other Considerations: ");
            // The Sig properties get generic numbered labels rather than labels formed from their
            // names.
            BHPropertyUtil.CreateProperty(m_Sig1, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Sig1), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Label 1: ");
            BHPropertyUtil.CreateProperty(m_Sig2, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Sig2), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Label 2: ");
            BHPropertyUtil.CreateProperty(m_Sig3, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Sig3), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Label 3: ");
            BHPropertyUtil.CreateProperty(m_Sig4, this, BHPropertyUtil.PropertyInfo((_3DLPCriticalLiftWorksheetPanelManager x) => x.Sig4), m_localization,  "ID_RTEditor__3DLPCriticalLiftWorksheetPanelManager__3DLPCriticalLiftWorksheetPanelManager",  "Label 4: ");
        }


        /// <summary>
        /// Builds the bindings, wires the end-of-edit listeners, clears through base.ClearPanel,
        /// and then opens the panel on the worksheet list. Properties are created before listeners
        /// are attached, and the name request is sent last, after the button section is already
        /// active.
        /// </summary>
        public override void Init()
        {
            // The base setup runs before anything in this class reads its editors or sections.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            //Start the panel with a list of worksheet names
            workSheetSection.SetActive(false);
            workSheetButtonSection.SetActive(true);
            // This only sends the request. The buttons appear when UpdateWorksheetNames is later
            // called with the list of names, and until then the button section is shown empty.
            RequestWorkSheetNames();
        }

        /// <summary>
        /// Empty override that does not call base.OnDestroy, so no base teardown runs for this
        /// panel when it is destroyed.
        /// </summary>
        public override void OnDestroy() { }
        /// <summary>
        /// Only forwards to base.ClearPanel. The string properties, the dropdown, the rigging chart
        /// and the button list of this class are not reset here.
        /// </summary>
        public override void ClearPanel()
        {
            //Clear the lift parameters
            base.ClearPanel();
        }

        /// <summary>
        /// Forwards to the base implementation without adding behaviour of its own.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            // Only called on the master client

            base.UpdatePanel(_objectDataDisplay);

        }
        /// <summary>
        /// Forwards to the base implementation without adding behaviour of its own.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
            // Only called on the master client
        }

        /// <summary>
        /// Passes bTransformOnly through unchanged to the base implementation.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            // Only called on the master client
        }

        /// <summary>
        /// Requests the worksheet list from the CurrentWorksheet URI with the command name
        /// "CurrentWorksheetCommand". SetCurrentWorksheetIndex posts to that same URI with a
        /// CurrentWorksheetParameter, the same type that UpdateWorksheetNames receives.
        /// </summary>
        private void RequestWorkSheetNames()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.CurrentWorksheet(), "CurrentWorksheetCommand");
        }

        /// <summary>
        /// Shows the button list before the delete request goes out, so the form is hidden at once.
        /// The callback then requests the names again, so the buttons are rebuilt from the server's
        /// list after the delete.
        /// </summary>
        public void DeleteCurrentWorkSheet()
        {
            workSheetSection.SetActive(false);
            workSheetButtonSection.SetActive(true);

            // The command name is an empty string; the follow-up work is driven only by the
            // callback.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.DeleteCurrentWorksheet(), "", () => { RequestWorkSheetNames(); });
        }

        /// <summary>
        /// Posts the integer as-is in a ResetWorksheetParameter to the ResetWorksheet URI. There is
        /// no range check here, no callback, and no refresh of this panel, so any change shows only
        /// when new worksheet data arrives.
        /// </summary>
        public void ResetWorksheet(int reset)
        {
            ResetWorksheetParameter resetWorksheetParameter = new ResetWorksheetParameter();
            resetWorksheetParameter.reset = reset;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ResetWorksheet(), resetWorksheetParameter);
        }

        // Called to construct buttons from the list of worksheet names
        public void UpdateWorksheetNames(CurrentWorksheetParameter parameter)
        {
            // Buttons from the previous list are destroyed first, so repeated calls replace the
            // list instead of stacking duplicates; an empty list skips the call.
            if (workSheetButtonList.Count > 0)
                Utilities.DestroyObjectsInList(workSheetButtonList);

            // Index i is the position in worksheetNames, and it is the value the button hands
            // back. With names A, B and C, clicking B calls SetCurrentWorksheetIndex(1). An empty
            // list leaves the section with no buttons.
            for (int i=0; i < parameter.worksheetNames.Count; i++)
            {
                // Instantiate with a parent places the clone under the container, in the order the
                // names are listed.
                _3DLPWorksheetButton worksheetButton = Instantiate(workSheetButtonPrefab, workSheetButtonContainer);
                   
                // The method group SetCurrentWorksheetIndex is passed as the click callback,
                // together with the name and its index.
                worksheetButton.IntializeButton(parameter.worksheetNames[i], i, SetCurrentWorksheetIndex);
                // The GameObject is stored rather than the component, to match what
                // Utilities.DestroyObjectsInList receives on the next rebuild.
                workSheetButtonList.Add(worksheetButton.gameObject);
            }
        }

        /// <summary>
        /// Wraps the chosen index in a new CurrentWorksheetParameter and posts it.
        /// RequestServerUpdate runs from the post's callback, so the data request follows the
        /// selection post instead of racing it.
        /// </summary>
        private void SetCurrentWorksheetIndex(int index)
        {
            CurrentWorksheetParameter parameter = new CurrentWorksheetParameter();
            parameter.currentWorksheetIndex = index;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.CurrentWorksheet(), parameter, () => { RequestServerUpdate(); });
        }

        /// <summary>
        /// The cast is direct, so a parameter of any other type throws InvalidCastException before
        /// any UI changes. A null argument is stored, then replaced with a fresh
        /// WorksheetDataParameter on the next PanelParameter read, which is the line below.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            #region DATA RECEIVE
            // Store the panelParameter
            PanelParameter = (WorksheetDataParameter)_abstractParameter;

            // Any worksheet data that arrives switches the panel from the button list to the form,
            // whichever path requested it.
            workSheetSection.SetActive(true);
            workSheetButtonSection.SetActive(false);

            // Options are replaced before the selection is set, so selectedIndex is applied
            // against the new list. With options [X, Y, Z] and selectedIndex 2, Z is shown.
            m_Crane.UpdateOptions(PanelParameter.craneList.listText);
            m_Crane.LinkedSetInputField(PanelParameter.craneList.selectedIndex);

            // Some names differ between the two sides: workSheetName becomes WorksheetLabel,
            // wsDate becomes Date, poContractNumber becomes POAndContractNumber, and
            // capOfLineAtParts becomes CapacityOfLineAtParts. GetUpdatedParameter uses the same
            // pairs in reverse, so a new field needs a line in both places.
            WorksheetLabel = PanelParameter.workSheetName;
            DocumentHeader = PanelParameter.documentHeader;
            Title = PanelParameter.title;
            Project = PanelParameter.project;
            Description = PanelParameter.description;
            JobsiteAddress = PanelParameter.jobsiteAddress;
            Customer = PanelParameter.customer;
            Date = PanelParameter.wsDate;
            JobNumber = PanelParameter.jobNumber;
            POAndContractNumber = PanelParameter.poContractNumber;
            Manufacturer = PanelParameter.manufacturer;
            Model = PanelParameter.model;
            SerialNumber = PanelParameter.serial;
            Rating = PanelParameter.craneRating;
            InspectionDate = PanelParameter.inspectionDate;
            // The radius and capacity block is assigned earlier here than it is declared in the
            // class. Each assignment is independent, so this order has no effect.
            CraneRadius = PanelParameter.radius;
            CraneCapacityAtRadius = PanelParameter.capacityAtRadius;
            CapacityAtPickPoint = PanelParameter.capacityAtPick;
            CapacityAtSetPoint = PanelParameter.capacityAtSet;
            CraneCarrier = PanelParameter.craneCarrier;
            Counterweight = PanelParameter.counterWeight;
            MainBoom = PanelParameter.mainBoomLength;
            BoomSections = PanelParameter.boomSections;
            BoomAngle = PanelParameter.boomAngle;
            Jib = PanelParameter.jib;
            JibOffset = PanelParameter.jibOffset;
            JibAngleFromGround = PanelParameter.jibAngleFromGround;
            OverallHeight = PanelParameter.overallHeight;
            PartsOfLine = PanelParameter.partsOfLine;
            LineSize = PanelParameter.lineSize;
            CapacityOfLineAtParts = PanelParameter.capOfLineAtParts;
            CraneLoadLabel = PanelParameter.craneLoadLabel;
            CraneLoad = PanelParameter.craneLoad;
            CraneLoadWorstCase = PanelParameter.craneLoadWC;
            MatMaterial = PanelParameter.matMaterial;
            GroundBearingPressureUnderMat = PanelParameter.gbpUnderMat;
            MatBendingStress = PanelParameter.matBendStress;
            MatShearStress = PanelParameter.matShearStress;
            // The answers are assigned before the PLQ block here, while GetUpdatedParameter writes
            // them in the same relative order.
            CraneOperatorAnswer = PanelParameter.craneOperator;
            SignalPersonAnswer = PanelParameter.signalPerson;
            CommunicationMethodAnswer = PanelParameter.commMethod;
            // Each PLQ property takes its two-digit parameter field; plQ01 feeds PLQ1, and so on
            // through plQ15 feeding PLQ15.
            PLQ1 = PanelParameter.plQ01;
            PLQ2 = PanelParameter.plQ02;
            PLQ3 = PanelParameter.plQ03;
            PLQ4 = PanelParameter.plQ04;
            PLQ5 = PanelParameter.plQ05;
            PLQ6 = PanelParameter.plQ06;
            PLQ7 = PanelParameter.plQ07;
            PLQ8 = PanelParameter.plQ08;
            PLQ9 = PanelParameter.plQ09;
            PLQ10 = PanelParameter.plQ10;
            PLQ11 = PanelParameter.plQ11;
            PLQ12 = PanelParameter.plQ12;
            PLQ13 = PanelParameter.plQ13;
            PLQ14 = PanelParameter.plQ14;
            PLQ15 = PanelParameter.plQ15;
            // The PLA block follows the same padding rule as PLQ, so plA01 feeds PLA1.
            PLA1 = PanelParameter.plA01;
            PLA2 = PanelParameter.plA02;
            PLA3 = PanelParameter.plA03;
            PLA4 = PanelParameter.plA04;
            PLA5 = PanelParameter.plA05;
            PLA6 = PanelParameter.plA06;
            PLA7 = PanelParameter.plA07;
            PLA8 = PanelParameter.plA08;
            PLA9 = PanelParameter.plA09;
            PLA10 = PanelParameter.plA10;
            PLA11 = PanelParameter.plA11;
            PLA12 = PanelParameter.plA12;
            PLA13 = PanelParameter.plA13;
            PLA14 = PanelParameter.plA14;
            PLA15 = PanelParameter.plA15;
            OtherConsiderations = PanelParameter.considerations;
            // The four Sig values are copied straight across, so sig1 feeds Sig1 and sig4 feeds
            // Sig4.
            Sig1 = PanelParameter.sig1;
            Sig2 = PanelParameter.sig2;
            Sig3 = PanelParameter.sig3;
            Sig4 = PanelParameter.sig4;

            // Check for the boolean values and update display accordingly
            JobInfoResetButton.SetActive(PanelParameter.jobInfoIsDifferent.visible);
            // Each section's reset button and message read the same visible flag, so they always
            // appear and disappear together.
            jobInfoMessage.gameObject.SetActive(PanelParameter.jobInfoIsDifferent.visible);
            CraneInfoResetButton.SetActive(PanelParameter.craneInfoIsDifferent.visible);
            craneInfoMessage.gameObject.SetActive(PanelParameter.craneInfoIsDifferent.visible);
            LiftInfoResetButton.SetActive(PanelParameter.liftInfoIsDifferent.visible);
            liftInfoMessage.gameObject.SetActive(PanelParameter.liftInfoIsDifferent.visible);
            CraneConfigResetButton.SetActive(PanelParameter.craneConfigIsDifferent.visible);
            craneConfigMessage.gameObject.SetActive(PanelParameter.craneConfigIsDifferent.visible);
            MatInfoResetButton.SetActive(PanelParameter.matInfoIsDifferent.visible);
            matInfoMessage.gameObject.SetActive(PanelParameter.matInfoIsDifferent.visible);
            RiggingListInfoResetButton.SetActive(PanelParameter.riggingListIsDifferent.visible);
            riggingListInfoMessage.gameObject.SetActive(PanelParameter.riggingListIsDifferent.visible);

            // Update the message fields
            jobInfoMessage.text = "Job info does match the current lift plan... <br><indent=10%>" + PanelParameter.jobInfoIsDifferent.text;
            // Each message is a fixed prefix, a TextMeshPro <br> line break and an <indent=10%>
            // tag, followed by the server's text, so the server detail shows on an indented second
            // line. The text is assigned whether or not the message is visible.
            craneInfoMessage.text =  "Crane info does match the current lift plan... <br><indent=10%>" + PanelParameter.craneInfoIsDifferent.text;
            liftInfoMessage.text = "Lift info does match the current lift plan... <br><indent=10%>" + PanelParameter.liftInfoIsDifferent.text;
            craneConfigMessage.text = "Crane configuration does match the current lift plan... <br><indent=10%>" + PanelParameter.craneConfigIsDifferent.text;
            matInfoMessage.text = "Mat info does match the current lift plan... <br><indent=10%>" + PanelParameter.matInfoIsDifferent.text;
            riggingListInfoMessage.text = "Rigging list info does match the current lift plan... <br><indent=10%>" + PanelParameter.riggingListIsDifferent.text;


            // The chart is rebuilt on every UpdateMenu call from the riggingList HTML string; the
            // format it accepts is described at ParseTable.
            PopulateRiggingChart(PanelParameter.riggingList);

            #endregion

        }

        /// <summary>
        /// Endpoint for this panel's worksheet data, taken from URILibrary.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.WorksheetData();
        }

        /// <summary>
        /// Same command name that CreateNewWorksheet passes when it requests a new worksheet.
        /// </summary>
        public override string GetCommandName()
        {
            return "WorksheetDataCommand";
        }
        /// <summary>
        /// Writes every property back into the stored PanelParameter and returns that same object,
        /// not a copy. Fields the form never edits, such as riggingList, craneList.listText and the
        /// IsDifferent entries, go back as received in the last UpdateMenu. Called before any
        /// UpdateMenu, it fills a newly made WorksheetDataParameter.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Crane is the only value written into a nested object. craneList is dereferenced
            // here, so it must be non-null in the stored parameter.
            PanelParameter.craneList.selectedIndex = Crane;

            PanelParameter.workSheetName = WorksheetLabel;
            PanelParameter.documentHeader = DocumentHeader;
            PanelParameter.title = Title;
            PanelParameter.project = Project;
            PanelParameter.description = Description;
            PanelParameter.jobsiteAddress = JobsiteAddress;
            PanelParameter.customer = Customer;
            PanelParameter.wsDate = Date;
            PanelParameter.jobNumber = JobNumber;
            PanelParameter.poContractNumber = POAndContractNumber;
            PanelParameter.manufacturer = Manufacturer;
            PanelParameter.model = Model;
            PanelParameter.serial = SerialNumber;
            PanelParameter.craneRating = Rating;
            PanelParameter.inspectionDate = InspectionDate;
            PanelParameter.radius = CraneRadius;
            PanelParameter.capacityAtRadius = CraneCapacityAtRadius;
            PanelParameter.capacityAtPick = CapacityAtPickPoint;
            PanelParameter.capacityAtSet = CapacityAtSetPoint;
            PanelParameter.craneCarrier = CraneCarrier;
            PanelParameter.counterWeight = Counterweight;
            // The backing field is read directly, giving the same value as MainBoom.
            PanelParameter.mainBoomLength = mainBoom;
            PanelParameter.boomSections = BoomSections;
            PanelParameter.boomAngle = BoomAngle;
            PanelParameter.jib = Jib;
            PanelParameter.jibOffset = JibOffset;
            PanelParameter.jibAngleFromGround = JibAngleFromGround;
            PanelParameter.overallHeight = OverallHeight;
            PanelParameter.partsOfLine = PartsOfLine;
            PanelParameter.lineSize = LineSize;
            PanelParameter.capOfLineAtParts = CapacityOfLineAtParts;
            PanelParameter.craneLoadLabel = CraneLoadLabel;
            PanelParameter.craneLoad = CraneLoad;
            PanelParameter.craneLoadWC = CraneLoadWorstCase;
            PanelParameter.matMaterial = MatMaterial;
            PanelParameter.gbpUnderMat = GroundBearingPressureUnderMat;
            PanelParameter.matBendStress = MatBendingStress;
            PanelParameter.matShearStress = MatShearStress;
            PanelParameter.craneOperator = CraneOperatorAnswer;
            PanelParameter.signalPerson = SignalPersonAnswer;
            PanelParameter.commMethod = CommunicationMethodAnswer;
            // Reverse of the mapping in UpdateMenu: PLQ1 goes to plQ01.
            PanelParameter.plQ01 = PLQ1;
            PanelParameter.plQ02 = PLQ2;
            PanelParameter.plQ03 = PLQ3;
            PanelParameter.plQ04 = PLQ4;
            PanelParameter.plQ05 = PLQ5;
            PanelParameter.plQ06 = PLQ6;
            PanelParameter.plQ07 = PLQ7;
            PanelParameter.plQ08 = PLQ8;
            PanelParameter.plQ09 = PLQ9;
            PanelParameter.plQ10 = PLQ10;
            PanelParameter.plQ11 = PLQ11;
            PanelParameter.plQ12 = PLQ12;
            PanelParameter.plQ13 = PLQ13;
            PanelParameter.plQ14 = PLQ14;
            PanelParameter.plQ15 = PLQ15;
            // PLA values go back to their two-digit fields, so PLA1 goes to plA01.
            PanelParameter.plA01 = PLA1;
            PanelParameter.plA02 = PLA2;
            PanelParameter.plA03 = PLA3;
            PanelParameter.plA04 = PLA4;
            PanelParameter.plA05 = PLA5;
            PanelParameter.plA06 = PLA6;
            PanelParameter.plA07 = PLA7;
            PanelParameter.plA08 = PLA8;
            PanelParameter.plA09 = PLA9;
            PanelParameter.plA10 = PLA10;
            PanelParameter.plA11 = PLA11;
            PanelParameter.plA12 = PLA12;
            PanelParameter.plA13 = PLA13;
            PanelParameter.plA14 = PLA14;
            PanelParameter.plA15 = PLA15;
            PanelParameter.considerations = OtherConsiderations;
            PanelParameter.sig1 = Sig1;
            PanelParameter.sig2 = Sig2;
            PanelParameter.sig3 = Sig3;
            PanelParameter.sig4 = Sig4;

            // Callers receive the live instance, so later edits through the properties change it
            // again on the next call.
            return PanelParameter;
        }


        /// <summary>
        /// Row 0 of the parsed table fills the header, and rows from index 1 become chart rows
        /// until the first row that is missing, empty or has an empty first cell. ParseTable always
        /// returns at least one row, so parsedTable[0] exists even for an empty string: the header
        /// gets no entries and no rows are built.
        /// </summary>
        private void PopulateRiggingChart(string data)
        {
            // A null data string makes the Split inside ParseTable throw NullReferenceException
            // before any UI is touched.
            List<List<string>> parsedTable = ParseTable(data);

            // The previous data rows are destroyed before new ones are built. The header row is a
            // scene object and is only cleared below.
            Utilities.DestroyObjectsInList(riggingChartRowObjects);

            // The header is cleared and refilled, so it always shows exactly the cells of the
            // first parsed row.
            riggingChartHeader.ClearEntries();
            foreach (string item in parsedTable[0])
            {
                // Header entries are added with row index 0 and true, while data rows pass their
                // own index and false.
                riggingChartHeader.AddEntry(item, 0, true);
            }
            // Traced example: the string shown at ParseTable parses to [A, B], [1, 2], []. Row 1
            // becomes one chart row with cells 1 and 2, and the trailing empty row at index 2 ends
            // the loop.
            for (int i = 1; i < parsedTable.Count; i++)
            {
                List<string> rowData = parsedTable[i];
                // The loop stops at the first blank row rather than skipping it, so rows after a
                // gap are never shown. A row whose first cell parsed to "" also ends the loop,
                // even if later cells have text.
                if (rowData == null || rowData.Count == 0 || String.IsNullOrEmpty(rowData[0]))
                {
                    // Stop adding rows if we cross an empty row
                    break;
                }

                // Each data row is a fresh prefab clone under the container, created in the order
                // of the parsed rows.
                GameObject chartRowObject = Instantiate(chartRowPrefab, riggingChartContainer.transform);

                //Get refrences to sub data from the game object
                LoadChartRow chartRow = chartRowObject.GetComponent<LoadChartRow>();
                // SetRowColor receives the data row number, which starts at 1 for the first row
                // after the header.
                chartRow.SetRowColor(i);
                foreach (string item in parsedTable[i])
                {
                    // Every cell of the row is added, including empty cells after the first one.
                    chartRow.AddEntry(item, i, false);
                }

                // Tracking the clone lets the next call destroy it.
                riggingChartRowObjects.Add(chartRowObject);
            }

            // Adjust UI
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RTEAppearance.ApplyColors();
        }

        /// <summary>
        /// Splits an HTML table string into rows of cell text without a parser. The string is cut
        /// at each cellEnding, the pieces are trimmed, a piece containing rowEnding starts a new
        /// row, and a piece containing cellStart contributes the text after its last '&gt;'. The
        /// tag strings are parameters, but this class only ever calls it with the defaults.
        /// </summary>
        private List<List<string>> ParseTable(string tableData, 
            string rowEnding= "</tr>", string cellStart="<td", string cellEnding = "</td>")
        {
            // Outer list of rows; each inner list holds one row's cell texts in order.
            List<List<string>> twoDimensionalArray = new List<List<string>>();

            // The empty array is replaced at once by the result of Split.
            string[] contents = new string[0];
            // RemoveEmptyEntries drops only zero-length pieces. A piece of only whitespace
            // survives the split, trims to "", and is then ignored because it contains neither
            // tag.
            contents = tableData.Split(new string[] { cellEnding }, System.StringSplitOptions.RemoveEmptyEntries);

            // Trimming removes whitespace on both ends of the whole piece. Space right after a
            // cell's '>' is therefore kept: "<td> 5" yields " 5".
            for (int j = 0; j < contents.Length; j++)
            {
                // For each element
                contents[j] = contents[j].Trim();
            }

            // The first row exists before the loop, so cells that appear before any rowEnding land
            // in row 0 and the result is never empty.
            List<string> currentList = new List<string>();
            twoDimensionalArray.Add(currentList);

            // Example input: "<tr><td>A</td><td>B</td></tr><tr><td>1</td><td>2</td></tr>". Split
            // gives "<tr><td>A", "<td>B", "</tr><tr><td>1", "<td>2" and "</tr>", which become rows
            // [A, B], [1, 2] and a final empty row.
            foreach (string element in contents)
            {
                // The row check runs before the cell check. A piece like "</tr><tr><td>1" first
                // opens a new row, then puts 1 into it rather than into the row that just closed.
                if(element.Contains(rowEnding))
                {
                    currentList = new List<string>();
                    twoDimensionalArray.Add(currentList);
                }
                
                // Pieces without cellStart add nothing. This includes a lone "</tr>", which leaves
                // the empty last row seen in the example, and header cells written with <th.
                if (element.Contains(cellStart))
                {
                    // We're at one of the first cells of data
                    int endCell = element.LastIndexOf('>');
                    // Taking the text after the last '>' drops attributes and nested opening tags:
                    // "<td class=x><b>12" yields "12". A nested closing tag would leave ""
                    // instead, since nothing follows its '>'.
                    currentList.Add(element.Substring(endCell + 1));
                }
            }

            return twoDimensionalArray;
        }

        /// <summary>
        /// Hooks each editor's end-of-edit event to SendUpdatesAtEndOfFrame after the base
        /// listeners are set. Each line dereferences an m_ field through .transform, so a null
        /// editor throws here and stops the remaining hooks. m_WorksheetLabel is the one editor not
        /// hooked in this method.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // Crane uses the enum-field variant of the helper because its editor is a dropdown;
            // every other editor uses the input-field variant.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Crane.transform, SendUpdatesAtEndOfFrame, false);
            // Each string editor from DocumentHeader to Sig4 is hooked in the same order as it is
            // declared, each with the same callback and the same false argument.
            BHPropertyUtil.OnEndEditListenerToIF(m_DocumentHeader.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Title.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Project.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Description.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_JobsiteAddress.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Customer.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Date.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_JobNumber.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_POAndContractNumber.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Manufacturer.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Model.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SerialNumber.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Rating.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_InspectionDate.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneCarrier.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Counterweight.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_MainBoom.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_BoomSections.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_BoomAngle.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Jib.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_JibOffset.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_JibAngleFromGround.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_OverallHeight.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PartsOfLine.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_LineSize.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CapacityOfLineAtParts.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneLoadLabel.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneLoad.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneLoadWorstCase.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneRadius.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneCapacityAtRadius.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CapacityAtPickPoint.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CapacityAtSetPoint.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_MatMaterial.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_GroundBearingPressureUnderMat.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_MatBendingStress.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_MatShearStress.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ1.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ2.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ3.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ4.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ5.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ6.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ7.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ8.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ9.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ10.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ11.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ12.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ13.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ14.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLQ15.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CraneOperatorAnswer.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SignalPersonAnswer.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CommunicationMethodAnswer.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA1.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA2.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA3.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA4.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA5.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA6.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA7.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA8.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA9.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA10.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA11.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA12.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA13.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA14.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PLA15.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_OtherConsiderations.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Sig1.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Sig2.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Sig3.transform, SendUpdatesAtEndOfFrame, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Sig4.transform, SendUpdatesAtEndOfFrame, false);
        }

        #region BUTTON LISTENERS
        /// <summary>
        /// Requests creation at the CreateWorksheet URI and tags the request with GetCommandName(),
        /// the same command name used for regular worksheet data, instead of a command of its own.
        /// </summary>
        public void CreateNewWorksheet()
        {
            // Note: We don't want to destroy the menu editors as they control x;
            // Recreation here is much less efficient..

            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.CreateWorksheet(), GetCommandName());
        }
        /// <summary>
        /// Sends the current edits first and opens the print page only from the callback of
        /// SendServerUpdates. The page is therefore requested after the send, and the URL comes
        /// from URILibrary.
        /// </summary>
        public void PrintWorkSheet()
        {
            SendServerUpdates(() => { Application.OpenURL(URILibrary.OpenCriticalLiftWorkSheetPrintPage()); });
        }
        #endregion
    }
}
