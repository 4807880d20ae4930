using System;
using static UnityStuff;
using UnityEngine;

public class CRPP_Crane
{
    public bool IsLoaded;                   // True =-> Crane was loaded fro a file.
    public int UniqueKey;                   // Integer based unique ID assigned by Studio and recorded with the file data when the crane was added to a Lift Plan. Stored in the CraneForLiftNow UniqueID field.
    public string DataPath;                 // This is the first part of the path to the crane file (E: = Global or user folder).
    public string Make;
    public string Model;
    public string FileName;                 // Just the file name and extension
    public string MakeFromFile;             // The Make and Model that the crane that were loaded at the time. Model can be used to reload the crane by issuing LoadCraneDataFromFile command.
    public string ModelFromFile;
    public bool IsMetric;
    public string DebugNote = "";
    public string BoomConfigLabel;          // 00ft 0.0" Hydraulic Offset 00ft Fixed Offset
    public CRPP_Rigging Rigging;
    public float CarrierStiffness { get; set; } = 1;   // Stiffness factor of the carrier, reduced for deep bearing pads sitting in soft or
    // partially frozen ground. Default is 1 (no reduction).

    public bool UseSecondaryLoadChart;  // Crane has a secondary load chart (such as one for extra counterweights (bogie), and that one is being tracked on the
                                        // calculator form. Usually because they'll be using some or all of them on the current riggup. The reason for this
                                        // is mainly for the Lift Planning aspects, such as a proper review of the crane setup. Study mode simply performs the
                                        // load charting using whatever chart is chosen by the operator in that mode. So in Study mode, the operator just
                                        // chooses the chart on that tab. In Lift Plan mode, you want a specific chart for report consistency and maintaining
                                        // a well documented lift plan review process.
    public bool HasGbpCharts;
    public string LoadChartDescription = "";
    public string LoadChart2Description = "";
    public string[] BoomConfigModes;                    // Boom Configurations (usually LE, SE, SOL, etc)
    public int TowerConfigIndex;                        // Setting this to an index value of 1 or larger means that the user picked a config that came from the crane
                                                        // after boom assembly selection (if there is a color override on that word in the loadchart it will turn red)
                                                        // and TowerSectionQty can provide a more specific description of the config picked by using the same index as the tower config used from the original
                                                        // list of tower configs under BoomConfigLabel that comes from the crane and the tower pieces used with it come from the
                                                        // list under TowerPieces where each item has the same index and the quantity of those pieces used for that config (usually
                                                        // 1 unless it is something like a 30ft stowed tower, etc). Just a way to handle a multi-select that cannot be realized with a simple dropdown list.
    public int[] TowerSectionQty;
    public int CrawlerTrackIndex;                       // Pads extended state for cranes such as Demag
    public string[] SavedGraphicValues;
    public bool BoomLengthIsIntermediate;               // Treat boom lengths as intermediate (as with Manitowoc), so boom lengths are allowed to interpolate (not the default).
    public bool OverrideBoomAngle;                      // Forces the crane to allow the angle to be overridden and uses the angle field value as the angle (not the default behavior).
    public enum CounterweightModes
    {
        Standard,
        VPC,
        VPCMAX
    }

    public CounterweightModes CounterweightMode { get; set; }
    public float VpcRadius { get; set; }

    public float VpcBeamRadius { get; set; }
    public bool VpcIsLocked { get; set; }
    public float VpcLockedRadius { get; set; }
    public float VpcPartialCapacityPercentage { get; set; }
    public float VpcSrSlope { get; set; }
    public float VpcMinRadius { get; set; }
    public float VpcMidRadius { get; set; }
    public float VpcMaxRadius { get; set; }
    public float VpcBeamMinRadius { get; set; }

    public float VpcTargetAddition { get; set; }  // An value we can temporarily override values in the calcs with, extra weight get added to the main counterweight at the target radius just to confirm charting that involves VPC main counterweights works.

    public float FifthOutriggerPreload { get; set; }
    public float FifthOutriggerMaxLoad { get; set; }
    private bool LockLoad;
    public bool ShowCraneSetup;                                                             // Show the default crane setup and load information on the calculator screen mainly for assisting the user.
    public float StowedJibDeduction;
    public float Deduction1, Deduction2;                    // 1000lb or 1000kg from load
    public bool NeverOverwriteBoomConfig { get; set; }
    public bool PrintCraneInfo = true;                      // Show the crane make/model/boomconfig, counterweight/ballast (even if zero) info for the calculator screen mainly for assisting the user.
    public bool PrintLoadInfo = true;                       // Show the load info for the calculator screen mainly for assisting the user.
    public bool PrintDetailedRigging;                       // Overrides the normal print rigging states to print a more detailed sheet.
    public bool PrintSlingTension = true;                   // Print and Calculate the sling tension in the report.
    public System.Text.StringBuilder CraneLoadDetails = new System.Text.StringBuilder();            // Used to print crane load details on reports.
    public bool ShowLiftArc;
    public bool ShowTailswing;
    public bool ShowTipArc;
    public bool ShowOriginY;
    public bool ShowOriginXZ;
    public float LiftArcYOffset;
    public float TailArcYOffset;
    public float TipArcYOffset;

    public float TailswingFromCRN;

    public struct DimensionType
    {
        public float Left;
        public float Right;
        public float Front;
        public float Back;
        public float Top;
        public float Bottom;
    }
    public DimensionType CarrierDimensions;
    public DimensionType SlewingDimensions;
    public DimensionType TrailingCwtDimensions;

    public CRPP_LiftPlan.LiftMode LiftMode;
    public float DesiredLoadAngle;

    private UnityStuff.DirtyFlag Dirty = UnityStuff.DirtyFlag.Create;

    public enum CraneLoadsCalcMethod
    {
        _Default,
        ManufacturerCharts,
        CraneWeights,
    }

    public float CraneLoadCrawlerMaxL;
    public float CraneLoadCrawlerTW;
    public CraneLoadsCalcMethod CraneLoadsCalculationMethod;
    public float MinChartRadius;
    public float CapacityPct = 100;

    public CRPP_Crane()
    {
        try
        {
            Clear();
        }
        catch (System.Exception ex)
        {
#if UNITY_EDITOR
            Debug.Log("CMCrane: Sub New Error: " + ex.Message);
#endif
        }
    }

    public void Clear(bool SaveRigging = false, CRPP_CraneColors DefaultCraneColors = null)
    {
        try
        {
            IsLoaded = false;
            Make = "";
            Model = "";
            BoomLengthIsIntermediate = false;
            OverrideBoomAngle = false;
            BoomConfigLabel = "";
            UseSecondaryLoadChart = false;
            if (!SaveRigging) Rigging = new CRPP_Rigging();
            TowerSectionQty = new int[1];
            BoomConfigModes = new string[1];
            CrawlerTrackIndex = 0;
            SavedGraphicValues = new string[1];

            // Load Calculations
            CraneLoadCrawlerMaxL = 0;
            CraneLoadCrawlerTW = 0;
            CounterweightMode = CounterweightModes.Standard;
            VpcPartialCapacityPercentage = 0;
            VpcSrSlope = 0;
            VpcRadius = 0;
            VpcIsLocked = false;
            VpcLockedRadius = 0;
            VpcBeamRadius = 0;

            CarrierStiffness = 1;

            FifthOutriggerPreload = 0;
            FifthOutriggerMaxLoad = 0;

        }
        catch (System.Exception ex)
        {
#if UNITY_EDITOR
            Debug.Log("CMCrane Clear() Error: " + ex.Message);
#endif
        }
    }

    /// <summary>
    /// Reads attributes from a specified crane file.
    /// </summary>
    /// <param name="strDataPath">
    /// First part of the path to the crane data file, for example ".\Data\"
    /// </param>
    /// <param name="strMake">
    /// Make folder holding the crane data file, for example "Demag" if the
    /// from the path, it would be DataPath & "Demag\Model" needs to exist
    /// for this to work.
    /// </param>
    /// <param name="strModel">
    /// Model folder holding the crane data file, for example "CC2400", if the 
    /// path for this crane is DataPath & "Demag\CC2400" needs to exist for
    /// this to work.
    /// </param>
    /// <param name="strFileName">
    /// Name of the crane file (default is "Defaults.txt")
    /// </param>
    /// <param name="IgnoreFullPath">
    /// Setting this to true means that DataPath will be used as the full path
    /// including the file.
    /// </param>
    public void ReadFromFile(ref CRPP_UserSettings US, string strDataPath = "", string strMake = "", string strModel = "", string strFileName = "", bool IgnoreFullPath = false, bool OnlyLoadGraphics = false, CRPP_CraneColors UserColors = null, bool ClearColorsIfDetailed = false)
    {
        try
        {
            IsLoaded = false;
            var path = "";

            if (!string.IsNullOrEmpty(strDataPath)) DataPath = strDataPath;

            if (!string.IsNullOrEmpty(strMake)) Make = strMake;
            if (!string.IsNullOrEmpty(strModel)) Model = strModel;
            if (!string.IsNullOrEmpty(strFileName)) FileName = strFileName;

            path = DataPath + Make + @"\" + Model + @"\";

            if (IgnoreFullPath) path = DataPath;

            if (System.IO.Directory.Exists(path + "GBP")) HasGbpCharts = true;
            else HasGbpCharts = false;

            var fileFullPath = path + FileName;

            if (System.IO.File.Exists(fileFullPath))
            {
                string[] sLines = System.IO.File.ReadAllLines(fileFullPath);
            }
        }
        catch (System.Exception ex)
        {
#if UNITY_EDITOR
            Debug.Log(ex.Message);
#endif
        }
    }

    /// <summary>
    /// Saves all the loaded variables about the Crane file to a seialize.cmcrane file.
    /// </summary>
    public void Save(ref System.Text.StringBuilder SB, string strLead = "")
    {
        try
        {
            SB.AppendLine(strLead + "IsLoaded=" + IsLoaded.ToString());
            SB.AppendLine(strLead + "UniqueKey=" + UniqueKey.ToString());
            SB.AppendLine(strLead + "Make=" + Make);
            SB.AppendLine(strLead + "Model=" + Model);
            SB.AppendLine(strLead + "FileName=" + FileName);
            SB.AppendLine(strLead + "UseSecondaryLoadChart=" + UseSecondaryLoadChart.ToString());
            SB.AppendLine(strLead + "LoadChart_ExtraPath=");
            SB.AppendLine(strLead + "LoadChart_FileName=");
            SB.AppendLine(strLead + "LoadChartDescription=" + LoadChartDescription);
            SB.AppendLine(strLead + "LoadChart2_ExtraPath=");
            SB.AppendLine(strLead + "LoadChart2_FileName=");
            SB.AppendLine(strLead + "LoadChart2Description=" + LoadChart2Description);
            SB.AppendLine(strLead + "Config=");
            SB.AppendLine(strLead + "Config_CenterPinX=");
            SB.AppendLine(strLead + "Config_CenterPinY=");
            SB.AppendLine(strLead + "Config_CenterPinZ=");
            SB.AppendLine(strLead + "Config_CarrierAngle=");
            SB.AppendLine(strLead + "Config_SwingAngle=");
            SB.AppendLine(strLead + "Config_HookHeight=");
            SB.AppendLine(strLead + "BoomLengthIsIntermediate=" + BoomLengthIsIntermediate.ToString());
            SB.AppendLine(strLead + "OverrideBoomAngle=" + OverrideBoomAngle.ToString());
            SB.AppendLine(strLead + "ShowLiftArc=" + ShowLiftArc.ToString());
            SB.AppendLine(strLead + "ShowTailswing=" + ShowTailswing.ToString());
            SB.AppendLine(strLead + "ShowTipArc=" + ShowTipArc.ToString());
            SB.AppendLine(strLead + "ShowOriginXZ=" + ShowOriginXZ.ToString());
            SB.AppendLine(strLead + "ShowOriginY=" + ShowOriginY.ToString());
            SB.AppendLine(strLead + "LiftArcYOffset=" + LiftArcYOffset.ToString());
            SB.AppendLine(strLead + "TailArcYOffset=" + TailArcYOffset.ToString());
            SB.AppendLine(strLead + "TipArcYOffset=" + TipArcYOffset.ToString());
            SB.AppendLine(strLead + "LiftMode=" + ((int)LiftMode).ToString());
            SB.AppendLine(strLead + "ShowCraneSetup=" + ShowCraneSetup.ToString());
            SB.AppendLine(strLead + "CapacityPct=" + CapacityPct.ToString());
            SB.AppendLine(strLead + "StowedJibDeduction=" + StowedJibDeduction.ToString());
            SB.AppendLine(strLead + "Deduction1=" + Deduction1.ToString());
            SB.AppendLine(strLead + "Deduction2=" + Deduction2.ToString());
            SB.AppendLine(strLead + "DeductionLabel1=");
            SB.AppendLine(strLead + "DeductionLabel2=");
            SB.AppendLine(strLead + "PrintCraneInfo=" + PrintCraneInfo.ToString());
            SB.AppendLine(strLead + "PrintLoadInfo=" + PrintLoadInfo.ToString());
            SB.AppendLine(strLead + "PrintDetailedRigging=" + PrintDetailedRigging.ToString());
            SB.AppendLine(strLead + "PrintSlingTension=" + PrintSlingTension.ToString());
            SB.AppendLine(strLead + "UserColors_BoomSection=");
            SB.AppendLine(strLead + "UserColors_Carrier=");
            SB.AppendLine(strLead + "UserColors_Counterweight=");
            SB.AppendLine(strLead + "UserColors_Crane=");
            SB.AppendLine(strLead + "UserColors_CraneTrim=");
            SB.AppendLine(strLead + "UserColors_Lattice=");
            SB.AppendLine(strLead + "UserColors_Outrigger=");
            SB.AppendLine(strLead + "UserColors_Upperworks=");
            SB.AppendLine(strLead + "UserColors_UpperworksTrim=");
            SB.AppendLine(strLead + "CraneLoadCrawlerMaxL=" + CraneLoadCrawlerMaxL.ToString());
            SB.AppendLine(strLead + "CraneLoadCrawlerTW=" + CraneLoadCrawlerTW.ToString());
            SB.AppendLine(strLead + "CrawlerTrackIndex=" + CrawlerTrackIndex.ToString());
            SB.AppendLine(strLead + "GroundSurface=");
            SB.AppendLine(strLead + "VpcIsLocked=" + VpcIsLocked.ToString());
            SB.AppendLine(strLead + "VpcLockedRadius=" + VpcLockedRadius.ToString());
            SB.AppendLine(strLead + "=== Rigging");
            Rigging.Save(ref SB, strLead + " ");
        }

        catch (System.Exception ex)
        {
#if UNITY_EDITOR
            Debug.Log("CMCrane Save() Error: " + ex.Message);
#endif
        }
    }

    /// <summary>
    /// Loads the crane properties, such as IsLoaded, Make, Model, etc. from a seialize.cmcrane file.
    /// </summary>
    public string LoadFromFile(ref string[] sLines, ref int LineNumber, ref bool AddLiftRadiusDimension, ref bool AddTipHeightDimension, ref bool AddLoadHeightDimension)
    {
        try
        {
            string strTemp;
            string srName = "";
            string srValue = "";
            string LastSection = "";

            while (LineNumber < sLines.Length)
            {
                LineNumber += 1;

                strTemp = sLines[LineNumber].Trim();

                while (true)
                {
                    if (Utils.Left(strTemp, 3) == "***") return strTemp;

                    if (Utils.Left(strTemp, 3) != "===") break;

                    // Section List
                    LastSection = strTemp.Substring(strTemp.IndexOf("===") + 3).Trim().ToUpper();
                    if (LastSection != "RIGGING") break;

                    Rigging = new CRPP_Rigging();
                    if (LockLoad) Rigging.LockLoad = true;
                    strTemp = Rigging.LoadFromFile(ref sLines, ref LineNumber);
                    if (string.IsNullOrEmpty(strTemp)) break;
                }

                //** Crane Properties Section  **//
                if (string.IsNullOrEmpty(LastSection))
                {
                    Crpp_Helper.GetVarAndVal(strTemp, ref srName, ref srValue);
                    switch (srName.ToLower() ?? "")
                    {
                        case "isloaded":
                            IsLoaded = Convert.ToBoolean(srValue);
                            break;
                        case "uniquekey":
                            UniqueKey = (int)Math.Round(CRPPUnits.GetNumericValue(srValue));
                            break;
                        case "make":
                            Make = srValue;
                            break;
                        case "model":
                            Model = srValue;
                            break;
                        case "filename":
                            FileName = srValue;
                            break;
                        case "usesecondaryloadchart":
                            UseSecondaryLoadChart = Convert.ToBoolean(srValue);
                            break;
                        case "loadchartdescription":
                            LoadChartDescription = srValue;
                            break;
                        case "loadchart2description":
                            LoadChart2Description = srValue;
                            break;
                        case "boomlengthisintermediate":
                            BoomLengthIsIntermediate = Convert.ToBoolean(srValue);
                            break;
                        case "overrideboomangle":
                            OverrideBoomAngle = Convert.ToBoolean(srValue);
                            break;
                        case "lockload":
                            LockLoad = Convert.ToBoolean(srValue);
                            break;
                        case "showliftarc":
                            ShowLiftArc = Convert.ToBoolean(srValue);
                            break;
                        case "showtiparc":
                            ShowTipArc = Convert.ToBoolean(srValue);
                            break;
                        case "showtailswing":
                            ShowTailswing = Convert.ToBoolean(srValue);
                            break;
                        case "showoriginxz":
                            ShowOriginXZ = Convert.ToBoolean(srValue);
                            break;
                        case "showoriginy":
                            ShowOriginY = Convert.ToBoolean(srValue);
                            break;
                        case "showliftradius":
                            AddLiftRadiusDimension = true;
                            break;
                        case "showloadheight":
                            AddLoadHeightDimension = true;
                            break;
                        case "showtipheight":
                            AddTipHeightDimension = true;
                            break;
                        case "liftarcyoffset":
                            LiftArcYOffset = Convert.ToSingle(srValue);
                            break;
                        case "tailarcyoffset":
                            TailArcYOffset = Convert.ToSingle(srValue);
                            break;
                        case "tiparcyoffset":
                            TipArcYOffset = Convert.ToSingle(srValue);
                            break;
                        case "liftmode":
                            LiftMode = (CRPP_LiftPlan.LiftMode)Convert.ToInt32(srValue);
                            break;
                        case "showcranesetup":
                            ShowCraneSetup = Convert.ToBoolean(srValue);
                            break;
                        case "capacitypct":
                            CapacityPct = Convert.ToSingle(srValue);
                            break;
                        case "stowedjibdeduction":
                            StowedJibDeduction = Convert.ToSingle(srValue);
                            break;
                        case "deduction1":
                            Deduction1 = Convert.ToSingle(srValue);
                            break;
                        case "deduction2":
                            Deduction2 = Convert.ToSingle(srValue);
                            break;
                        case "printcraneinfo":
                            PrintCraneInfo = Convert.ToBoolean(srValue);
                            break;
                        case "printloadinfo":
                            PrintLoadInfo = Convert.ToBoolean(srValue);
                            break;
                        case "printdetailedrigging":
                            PrintDetailedRigging = Convert.ToBoolean(srValue);
                            break;
                        case "printslingtension":
                            PrintSlingTension = Convert.ToBoolean(srValue);
                            break;
                        case "craneloadcrawlermaxl":
                            CraneLoadCrawlerMaxL = Convert.ToSingle(srValue);
                            break;
                        case "craneloadcrawlertw":
                            CraneLoadCrawlerTW = Convert.ToSingle(srValue);
                            break;
                        case "crawlertrackindex":
                            CrawlerTrackIndex = Convert.ToInt32(srValue);
                            break;
                        case "vpcislocked":
                            VpcIsLocked = Convert.ToBoolean(srValue);
                            break;
                        case "vpclockedradius":
                            VpcLockedRadius = Convert.ToSingle(srValue);
                            break;
                    }
                }
            }

            return "";
        }
        catch (System.Exception ex)
        {
#if UNITY_EDITOR
            Debug.Log("CMCrane LoadFromFile() Error: " + ex.Message);
#endif
            return "";
        }
    }

    public void SetCraneSaveInfo()
    {
    }
}
