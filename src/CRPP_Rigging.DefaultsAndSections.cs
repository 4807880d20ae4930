/*
 * Holds the rigging setup's default state for the load, hook, tilt-up point, chokes, wraps and
 * snatch blocks, along with the rig enums. It also has helpers that read load variables, send
 * fixed or load-derived parameter sets to the scene manager's command line, and write and read
 * rigging legs as marker-based text. SaveRiggingLegs rebuilds a three-leg hook, sling and load
 * chain and writes it under "^^^ RiggingLeg_n" headers. It then writes custom legs, sized to the
 * number of objects across the active hook rigging layers. When reading, GetSectionKeyword turns a
 * "^^^ NAME_n" header into an upper-case keyword and a zero-based index. The Load…Section methods
 * hand the shared line array and cursor to an object's LoadFromFile and report whether it stopped
 * on a marker line.
 */
using System;
using System.Text;
using UnityEngine;
using AlmostEngine.Screenshot;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using _03_Scripts.CodeConverters;
using Rigging;

public partial class CRPP_Rigging
{

    #region Enums

    public enum UserDimensionType
    {
        None,
        LegHeight,
        LegLength,
        SlingAngle
    }

    #endregion Enums

    #region Setting Defaults

    public bool IsDistanceZAligned {get;set;} = true;

    private Color SlingColor = new Color(50f, 50f, 50f);
    public int PartsOfLine {get;set;} = 1;

    /// <summary>
    /// These defaults match the literals FillRiggingHookParams sends, but that method does not read
    /// these properties, so changing them here does not change what it sends.
    /// </summary>
    public float HeadacheBallY {get;set;} = 2f;
    public float HeadacheBallRadius {get;set;} = 1.25f;
    /// <summary>
    /// LoadLoadSection replaces this with a component added to the controller's ActiveLoad object;
    /// GetStringVar, FindCutouts and FillRiggingLoadParams read whatever object is here when they
    /// are called.
    /// </summary>
    public CRPP_BaseObject Load {get;set;} = new CRPP_BaseObject();
    public bool LoadRotatesWithBoom {get;set;} = true;
    private CRPP_Vector LoadCurPickPoint = new CRPP_Vector();
    private CRPP_Vector LoadCurCOG = new CRPP_Vector();
    private CRPP_Vector _LoadCOG = new CRPP_Vector(0, 0, 0);

    private CRPP_Vector _Offset = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _LoadLocation = new CRPP_Vector(0, 0, 0);

    public CRPP_Rigging.TiltUpPointType TiltUpPoint {get;set;} = CRPP_Rigging.TiltUpPointType.Back;

    public string RigWeightLabel1 {get;set;} = "Rigging";
    public string RigWeightLabel2 {get;set;} = "Rigging";
    public string RigWeightLabel3 {get;set;} = "Rigging";
    public string RigWeightLabel4 {get;set;} = "Rigging";
    public string RigWeightLabel5 {get;set;} = "Rigging";

    /// <summary>
    /// The choke, wrap and snatch-block points all start at the origin; the snatch fields come in
    /// three Top/Mid pairs.
    /// </summary>
    private CRPP_Vector _ChokePoint = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _WrapTop = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _WrapMid = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _WrapBot = new CRPP_Vector(0, 0, 0);

    private CRPP_Vector _SnatchTop = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _SnatchMid = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _Snatch2Top = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _Snatch2Mid = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _Snatch3Top = new CRPP_Vector(0, 0, 0);
    private CRPP_Vector _Snatch3Mid = new CRPP_Vector(0, 0, 0);

    private CRPP_Vector _LoadOffset = new CRPP_Vector(0, 0, 0);

    /// <summary>
    /// 1.5707964 is π/2 in single precision.
    /// </summary>
    public float Slant {get;set;} = 1.5707964f;
    public CRPP_Matrix LoadMatrix {get;set;} = new CRPP_Matrix();

    #region Load Movement

    /// <summary>
    /// Written as a fraction of 100, so it starts at 1.
    /// </summary>
    public float LoadPercentage {get;set;} = 100f / 100f;

    #endregion Load Movement

    #region Warnings

    public string WarningMessage {get;set;} = "";

    #endregion Warnings

    private float PrevHoistLineLength {get;set;} = -1f;

    #endregion Setting Defaults

    #region StructType

    public struct RigDimType
    {
        public string Type;
        public float Val, SlingAngle;
        public CRPP_Vector V1, V2;
        public float Offset;
        public float YOffset;
    }

    #endregion StructType

    #region Enums

    /// <summary>
    /// Values are explicit and not in declaration order (TwoSlings is 1, FourSlings 2,
    /// TwoSpreadersFourSnatchBlocksX 34), so any int-to-enum conversion depends on these numbers
    /// rather than on position; None is -1 and Custom is 100.
    /// </summary>
    public enum RigType
    {
        None = -1,
        OneSling = 0,
        FourSlings = 2,
        TwoSlings = 1,
        ThreeSlings = 5,
        OneSpreader = 3,
        OneSpreaderTwoSlings = 4,
        TwoSpreaders = 6,
        ThreeSpreaders = 7,
        ThreeSpreadersInline = 8,
        ThreeSpreadersInline2 = 9,
        ThreeSpreaders2 = 10,
        TwoSpreaders2 = 11,
        SingleBasket = 12,
        DoubleBasket = 13,
        OneSpreaderDoubleBasket = 14,
        SingleChoker = 15,
        DoubleChoker = 16,
        OneSpreaderDoubleChoker = 17,
        OneSnatchBlockZ = 18,
        TwoSnatchBlocksZ = 19,
        OneSpreaderTwoSnatchBlocksZ = 20,
        OneSnatchBlockX = 21,
        TwoSnatchBlocksX = 22,
        OneSpreaderTwoSnatchBlocksX = 23,
        TwoSpreadersFourSnatchBlocksX = 34,
        OneSpreaderFourSnatchBlocksX = 24,
        ThreeSpreadersTwoSnatchBlocksX = 25,
        ThreeSpreadersFourSnatchBlocksX = 26,
        OneSpreaderSixSnatchBlocksX = 27,
        ThreeSpreadersSixSnatchBlocksX = 28,
        ThreeSnatchBlocksX = 29,
        SixSnatchBlocksX = 30,
        OneSpreaderSixSnatchBlocksX2 = 31,
        ThreeSpreadersSixSnatchBlocksX2 = 32,
        ThreeSpreadersTwelveSnatchBlocksX = 33,
        Custom = 100
    }

    /// <summary>
    /// Values are implicit: 0 for Center through 8 for Edge4, in the listed order. Back, the
    /// TiltUpPoint default, is 7.
    /// </summary>
    public enum TiltUpPointType
    {
        Center,
        Top,
        Edge1,
        Front,
        Edge2,
        Bottom,
        Edge3,
        Back,
        Edge4
    }

    #endregion Enums

    #region Procedures

    /// <summary>
    /// Returns the variable's ToString text, or an empty string when GetVariable gives null, so
    /// callers never receive null.
    /// </summary>
    private string GetStringVar(string _varName)
    {
        object v = Load.GetVariable(_varName);
        if (v != null)
        {
            return v.ToString();
        }

        return "";
    }

    private CrppObj_TiltUpPanel.CutoutType[] FindCutouts()
    {
        // The as cast yields null both when the variable is missing and when it holds some other
        // type, so callers must handle a null result.
        CrppObj_TiltUpPanel.CutoutType[] cutouts = Load.GetVariable("Cutout") as CrppObj_TiltUpPanel.CutoutType[];
        if (cutouts != null)
        {
            return cutouts;
        }

        return null;
    }


    private void FillRiggingLoadParams()
    {
        AddRiggingLoadParameter param = new AddRiggingLoadParameter();
        // Shape is the load's type name with "Crpp", "_", "Prim" and "Obj" removed in that order.
        // For example, "CrppObj_TiltUpPanel" becomes "Obj_TiltUpPanel", then "ObjTiltUpPanel",
        // then "TiltUpPanel". The replacements are case-sensitive.
        param.Shape = Load.GetType().ToString().Replace("Crpp", "").Replace("_", "").Replace("Prim", "").Replace("Obj", "");
        param.Name = Load.Name;
        param.Description = Load.Description;
        // ToHtmlStringRGB gives six hex digits with no leading # and no alpha, so the load's
        // transparency is not sent.
        param.Color = ColorUtility.ToHtmlStringRGB(Load.Color);
        param.LoadWeight = LoadWeight;
        param.LoadRotation = LoadRotation;
        param.LoadAngle = LoadAngle;
        param.X = Load.X;
        param.Y = Load.Y;
        param.Z = Load.Z;
        param.LoadCOGX = LoadCOG.X;
        param.LoadCOGY = LoadCOG.Y;
        param.LoadCOGZ = LoadCOG.Z;

        // Every shape field is requested by name whatever the load's shape, so fields a shape
        // lacks get whatever GetFloatVar returns for a missing variable.
        param.Length = GetFloatVar("Length");
        param.Width = GetFloatVar("Width");
        param.Depth = GetFloatVar("Depth");
        param.Rotation = GetFloatVar("Rotation");
        param.Angle = GetFloatVar("Angle");
        param.BaseWidth = GetFloatVar("BaseWidth");
        param.BaseDepth = GetFloatVar("BaseDepth");
        param.TopWidth = GetFloatVar("TopWidth");
        param.TopDepth = GetFloatVar("TopDepth");
        // Filename is the one text field; it goes through GetStringVar, so a missing value arrives
        // as an empty string.
        param.Filename = GetStringVar("Filename");
        param.Size = GetFloatVar("Size");
        param.Radius = GetFloatVar("Radius");
        param.CurCutout = GetFloatVar("CurCutout");

        // The filled set goes to the scene manager singleton's command-line input; nothing from it
        // is kept on this object.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddRiggingLoad(param);
    }

    private void FillRiggingSpreaderParams()
    {
        // Sends a spreader bar built only from fixed literals, not from any leg or load state.
        AddSpreaderbarParameter param = new AddSpreaderbarParameter();
        param.Name = "SpreaderbarTestName";
        param.Color = "";
        param.X = 5;
        param.Y = 5;
        param.Z = 5;
        param.Rotation = 0;
        param.Angle = 0;

        // Sizes and hole spacings go through ToMeters, while position, angles and lug counts are
        // sent as written.
        param.Length = 8.ToMeters();
        param.Width = .5f.ToMeters();
        param.Depth = 1.ToMeters();
        param.UpperLugCount = 2;
        param.LowerLugCount = 2;
        param.UpperHoleSpacing = 7.ToMeters();
        param.LowerHoleSpacing = 7.ToMeters();
        param.UpperHoleFromTop = .25f.ToMeters();
        param.LowerHoleFromBottom = .25f.ToMeters();
        param.MirrorX = false;
        param.MirrorZ = false;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSpreaderbar(param);
    }

    private void FillRiggingSnatchblockParams()
    {
        // Also fixed literals, but unlike the spreader, size and diameter are not passed through
        // ToMeters.
        AddSnatchblockParameter param = new AddSnatchblockParameter();
        param.Name = "SnatchblockTestName";
        param.Color = "#011000";
        param.Size = 1.5f;
        param.Diameter = 1;
        param.Rotation = 0;
        param.Angle = 0;
        param.Tilt = 0;
        param.X = 5;
        param.Y = 0;
        param.Z = 5;
        param.MirrorX = false;
        param.MirrorZ = false;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSnatchblock(param);
    }

    private void FillRiggingHookParams()
    {
        AddHookParameter param = new AddHookParameter();
        param.PartsOfLine = 1;
        param.HeadacheBallRadius = 1.25f;
        param.HeadacheBallY = 2;
        param.HookWeight = 10;
        param.BlockWeight = 11;
        param.LoadLineWeight = 15;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddHook(param);
    }

    private void FillRiggingSlignParams()
    {
        // A single fixed sling from (5, 1, 5) to (5, 5, 8.5); no leg data is used.
        AddSlingParameter param = new AddSlingParameter();
        param.X = 5;
        param.Y = 1;
        param.Z = 5;
        param.X2 = 5;
        param.Y2 = 5;
        param.Z2 = 8.5f;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSling(param);
    }

    #endregion

    #region LoadAndSave

    private void SaveRiggingLegs(ref StringBuilder SB, ref string strLead)
    {
        long I;

        foreach (CRPP_RiggingLeg RigLeg in Leg)
        {
            // Leg holds one slot past NumLegs (see ReDimLeg), left empty.
            if (RigLeg == null) continue;
            // CustomLeg must be non-null here because its Length is read; the array grows by one
            // for each non-empty leg.
            Array.Resize(ref CustomLeg, CustomLeg.Length + 1);
            // Only Angle is carried over, into a leg from the parameterless constructor, which has
            // no prefab or rigging objects.
            CustomLeg[CustomLeg.Length - 1] = new CRPP_RiggingLeg { Angle = RigLeg.Angle };
        }

        // NumLegs is forced to 3 and the first three Leg slots are overwritten, so Leg must
        // already have at least three slots. Each constructor call instantiates and registers a
        // new prefab, so every save adds three.
        NumLegs = 3;
        long M = NumLegs;
        Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1);
        Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1);
        // A fresh sling's upper and lower parts all have Exists false, so SetPrimaryObjectSize
        // subtracts 0 and the sling's primary size becomes Leg1Length in full.
        Leg[1].SetPrimaryObjectSize(Leg1Length);
        Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 1, 1);
        for (I = 0; I <= M - 1; I++)
        {
            // Headers are numbered from 1 ("^^^ RiggingLeg_1" to "_3"), matching
            // GetSectionKeyword, which subtracts 1 to get the slot. Each leg body is indented one
            // space more than strLead.
            SB.AppendLine(strLead + "^^^ RiggingLeg_" + (I + 1).ToString());
            Leg[I].Save(ref SB, strLead + " ");
        }

        // J counts objects across every active hook rigging layer; for example, layers holding 3
        // and 2 objects give J = 5.
        long J = 0;
        foreach (Rigging.RiggingLayer LayerHeader in IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHookRiggingList)
        {
            J += LayerHeader.LayerObjects.Count;
        }

        // The legs made above are kept; slots past them are saved as empty legs.
        Array.Resize(ref CustomLeg, (int)J);
        long sh = CustomLeg.Length;
        // Writing starts at index 1, so with J = 5 the headers run from CustomRiggingLeg_2 to _5
        // and CustomLeg[0] is not written. Passing true lets Save add the custom primary object
        // subsection.
        for (I = 1; I <= sh - 1; I++)
        {
            SB.AppendLine(strLead + "^^^ CustomRiggingLeg_" + (I + 1).ToString());
            (CustomLeg[I] ?? new CRPP_RiggingLeg()).Save(ref SB, strLead + " ", true);
        }
    }

    private bool LoadCustomLegSection(int CurSectionIndex, out string S, ref string[] sLines, ref int LineNumber)
    {
        // Resize sets the length to exactly this index plus one, growing or cutting the array.
        // Custom leg sections must therefore arrive in increasing index order, or higher slots
        // loaded earlier are dropped.
        Array.Resize(ref CustomLeg, CurSectionIndex + 1);
        CustomLeg[CurSectionIndex] = new CRPP_RiggingLeg();
        S = CustomLeg[CurSectionIndex].LoadFromFile(ref sLines, ref LineNumber);
        // S is the marker line that stopped LoadFromFile; an empty S means the input ran out or
        // reading failed, which gives false.
        if (!string.IsNullOrEmpty(S))
        {
            return true;
        }

        return false;
    }

    private bool LoadLegSection(int CurSectionIndex, out string S, ref string[] sLines, ref int LineNumber)
    {
        // Unlike custom legs, this loads into the leg already in the slot, so Leg[CurSectionIndex]
        // must exist before the call.
        S = Leg[CurSectionIndex].LoadFromFile(ref sLines, ref LineNumber);
        if (!string.IsNullOrEmpty(S))
        {
            return true;
        }

        return false;
    }

    private bool LoadLoadSection(out string S, ref string sVar, ref string sVal, ref string[] sLines, ref int LineNumber)
    {
        if (IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveLoad == null)
        {
            // An empty GameObject is created to hold the load when the controller has none yet.
            IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveLoad = new GameObject();
        }

        // Each call adds another CRPP_BaseObject component to the active load object.
        Load = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveLoad.AddComponent<CRPP_BaseObject>();

        // The line right after the load section header must give the shape type as a var=val pair;
        // its value is what SetObjectType receives.
        LineNumber += 1;
        S = sLines[LineNumber].Trim();
        Crpp_Helper.GetVarAndVal(S, ref sVar, ref sVal);

        // Load is a property and cannot be passed by ref. It goes through a local that
        // SetObjectType may replace with a shape-specific object, and is then stored back.
        CRPP_BaseObject LoadObject = Load;
        Shapes.SetObjectType(ref LoadObject, sVal, null, 0);
        Load = LoadObject;

        S = Load.LoadFromFile(ref sLines, ref LineNumber);
        if (!string.IsNullOrEmpty(S))
        {
            return true;
        }

        return false;
    }

    internal static string GetSectionKeyword(string S, ref int CurSectionIndex)
    {
        // Example: "^^^ RiggingLeg_3" becomes "RIGGINGLEG_3". The first underscore is at position
        // 10, so CurSectionIndex becomes 3 - 1 = 2 and the keyword returned is "RIGGINGLEG".
        string sSect = S.Substring(S.IndexOf("^^^") + 3).Trim().ToUpper();
        int UnderscoreIndex = sSect.IndexOf("_");
        if (UnderscoreIndex > 0)
        {
            // The text after the underscore must parse as an integer, or Convert.ToInt32 throws.
            // With no underscore past the first character, CurSectionIndex keeps its incoming
            // value.
            CurSectionIndex = System.Convert.ToInt32(sSect.Substring(UnderscoreIndex + 1)) - 1;
            sSect = _03_Scripts.CodeConverters.StringExtensions.Left(sSect, UnderscoreIndex);
        }

        return sSect;
    }

    // === Keyword
    internal static bool IsEndMarker(string S, ref string RV)
    {
        // Only the first three characters are compared; RV gets the whole line on a match and
        // keeps its old value otherwise.
        if (_03_Scripts.CodeConverters.StringExtensions.Left(S, 3) == "===")
        {
            RV = S;
            return true;
        }

        return false;
    }

    // *** Keyword
    internal static bool IsSectionMarker(string S, ref string RV)
    {
        // Same test as IsEndMarker, for the "***" prefix.
        if (_03_Scripts.CodeConverters.StringExtensions.Left(S, 3) == "***")
        {
            RV = S;
            return true;
        }

        return false;
    }

    #endregion
}
