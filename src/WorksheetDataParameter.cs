/*
 * Data for the printable lift worksheets. It holds a crane drop-down, text markers for job, crane,
 * lift, configuration, mat and rigging differences, and print and delete button states. String
 * fields cover the main, load chart, mat calc, rigging list, personnel, hazards and signature
 * sheets.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class WorksheetDataParameter : AbstractParameter
{
    public DropDownListModel craneList = new DropDownListModel();
    /// <summary>
    /// Each section has its own difference marker, and all six are created empty so none starts
    /// null.
    /// </summary>
    public TextModel jobInfoIsDifferent = new TextModel();
    public TextModel craneInfoIsDifferent = new TextModel();
    public TextModel liftInfoIsDifferent = new TextModel();
    public TextModel craneConfigIsDifferent = new TextModel();
    public TextModel matInfoIsDifferent = new TextModel();
    public TextModel riggingListIsDifferent = new TextModel();
    public bool printLinkEnabled;
    public bool deleteButtonEnabled;

    //For the main worksheet
    public string workSheetName;
    /// <summary>
    /// Worksheet values are strings even when numeric, such as radius or capacity, so they hold
    /// display text rather than numbers.
    /// </summary>
    public string documentHeader;
    public string title;
    public string project;
    public string description;
    public string jobsiteAddress;
    public string customer;
    public string wsDate;
    public string jobNumber;
    public string poContractNumber;
    public string manufacturer;
    public string model;
    public string serial;
    public string craneRating;
    public string inspectionDate;
    public string radius;
    public string capacityAtRadius;
    public string capacityAtPick;
    public string capacityAtSet;
    public string craneCarrier;
    public string counterWeight;
    public string mainBoomLength;
    public string boomSections;
    public string boomAngle;
    public string jib;
    public string jibOffset;
    public string jibAngleFromGround;
    public string overallHeight;
    public string partsOfLine;
    public string lineSize;
    public string capOfLineAtParts;

    //For the Load Chart worksheet
    public string craneLoadLabel;
    public string craneLoad;
    public string craneLoadWC;

    //For the Mat Calc worksheet
    public string matMaterial;
    public string gbpUnderMat;
    public string matBendStress;
    public string matShearStress;

    //For the rigging list worksheet
    public string riggingList;

    //For the Personnel and Precautions Worksheet
    public string craneOperator;
    public string signalPerson;
    public string commMethod;

    //Work hazards - questions
    public string plQ01;
    /// <summary>
    /// Question fields plQ01 to plQ15 pair by number with answer fields plA01 to plA15 below.
    /// </summary>
    public string plQ02;
    public string plQ03;
    public string plQ04;
    public string plQ05;
    public string plQ06;
    public string plQ07;
    public string plQ08;
    public string plQ09;
    public string plQ10;
    public string plQ11;
    public string plQ12;
    public string plQ13;
    public string plQ14;
    public string plQ15;

    //Work hazards - Answers
    public string plA01;
    public string plA02;
    public string plA03;
    public string plA04;
    public string plA05;
    public string plA06;
    public string plA07;
    public string plA08;
    public string plA09;
    public string plA10;
    public string plA11;
    public string plA12;
    public string plA13;
    public string plA14;
    public string plA15;

    //For the Signatures Worksheet
    public string considerations;

    //who is going to sign the worksheet
    public string sig1;
    /// <summary>
    /// There are four signer slots, sig1 to sig4, each a plain string.
    /// </summary>
    public string sig2;
    public string sig3;
    public string sig4;
}
