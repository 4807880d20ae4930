/*
 * Writes a new rigging-design file whose content is a fixed template of key=value lines. Only the
 * plan name varies from save to save. SaveRiggingPlan settles the name, generating one when it is
 * empty, and derives the file name from it. It then opens one UTF-8 writer and hands it through
 * three groups of block writers in file order: opening blocks (account, settings, crane), the
 * rigging block, then end blocks (print options, quick search, search, search results). Each
 * writer only appends lines and returns nothing, so the file layout is set purely by the call
 * order, and PlanName is the only state shared between steps.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Holds only the plan name. Everything else in the saved file is hard-coded in the private writer
/// methods below, so two plans with the same name produce identical files.
/// </summary>
[Serializable]
public class CRPP_RiggingPlan
{
    /// <summary>
    /// Read by SaveRiggingPlan for the file name and by WriteAccountBlock for the Name= line.
    /// SaveRiggingPlan assigns it when it is null or empty, so after a save it is never empty.
    /// </summary>
    public string PlanName { get; set; }

    /// <summary>
    /// Writes the whole plan in one pass: resolve the name, create the file, then call the three
    /// block groups. There is no try/catch, so any exception from opening or writing the file
    /// reaches the caller.
    /// </summary>
    public void SaveRiggingPlan()
    {
        string filename;

        // The generated name is stored back into PlanName rather than a local. That way the Name=
        // line written later agrees with the file name, and a second save reuses it instead of
        // appending another id.
        if (string.IsNullOrEmpty(PlanName))
        {
            PlanName = "DefaultRiggingDesign" + Utilities.AssignNewId();
        }
        // Only spaces become underscores, and the Name= line keeps the original spaces. Example:
        // PlanName "Tower Lift 2" gives the file "Tower_Lift_2.rd" but writes "Name=Tower Lift 2".
        // The path is relative, so the file lands in the process's current working directory.
        filename = $"{PlanName.Replace(' ', '_')}.rd";
        // FileMode.Create truncates an existing file of the same name, so saving twice under one
        // name replaces the earlier file.
        using (FileStream output = new FileStream(filename, FileMode.Create))
        {
            // Encoding.UTF8 makes the writer emit a byte-order mark at the start of the file.
            // Disposing the StreamWriter flushes its buffer and closes the FileStream; the outer
            // using then disposes an already closed stream, which has no further effect.
            using (StreamWriter strmWtr = new StreamWriter(output, Encoding.UTF8))
            {
                // The account lines carry no header of their own, so this group is what places
                // them ahead of the first "***" header. Calling the groups in another order would
                // leave them under a different section.
                WriteOpeningBlocks(strmWtr);
                WriteRiggingBlocks(strmWtr);
                WriteEndBlocks(strmWtr);
            }
        }
    }

    private void WriteOpeningBlocks(StreamWriter w)
    {
        // Account, settings, crane: the account lines come first and headerless, then the two
        // "***" sections.
        WriteAccountBlock(w);
        WriteSettingsBlock(w);
        WriteCraneBlock(w);
    }

    private void WriteAccountBlock(StreamWriter w)
    {
        //
        // Account block
        //
        w.WriteLine("Version=1");
        // The only line in the file built from instance state; every other value in every block is
        // a literal.
        w.WriteLine($"Name={PlanName}");
        w.WriteLine("Description=");
        w.WriteLine("Customer=");
        w.WriteLine("IsPublic=True");
        w.WriteLine("CurPage=");
        w.WriteLine("PrevPage=");
        w.WriteLine("LastFinishedPage=");
        w.WriteLine("LastCraneSearchPage=");
        // CurrentPage and LandingPage are written with the same value, 1400.
        w.WriteLine("CurrentPage=1400");
        w.WriteLine("LandingPage=1400");
        w.WriteLine("DidQuickSearch=False");
        // CurCraneIndex=0 matches the "Crane_0" header written by WriteCraneBlock, and
        // NextCraneKey=2 is one past that crane's UniqueKey=1. Changing the crane block's index or
        // key without these two lines leaves them out of step.
        w.WriteLine("CurCraneIndex=0");
        w.WriteLine("NextCraneKey=2");
        w.WriteLine("SearchCraneMake=");
        w.WriteLine("ChooseCraneMake=");
        w.WriteLine("ChooseCraneMakeAndModel=");
        // Seven comma-separated zeros, the same shape as the Config= line in the crane block. The
        // ChooseCraneConfig_ lines below mirror the crane's Config_ lines one for one, plus
        // TowerHeight, which has no Config_ counterpart.
        w.WriteLine("ChooseCraneConfig=0,0,0,0,0,0,0");
        w.WriteLine("ChooseCraneConfig_CenterPinX=0");
        w.WriteLine("ChooseCraneConfig_CenterPinY=0");
        w.WriteLine("ChooseCraneConfig_CenterPinZ=0");
        w.WriteLine("ChooseCraneConfig_CarrierAngle=0");
        w.WriteLine("ChooseCraneConfig_SwingAngle=0");
        w.WriteLine("ChooseCraneConfig_HookHeight=0");
        w.WriteLine("ChooseCraneConfig_TowerHeight=0");
        w.WriteLine("Jobsite_FirstObjectIsPrimary=True");
        w.WriteLine("Jobsite_CurObjectIndex=0");
        w.WriteLine("CurDimension=0");
        w.WriteLine("viewID=");
        w.WriteLine("viewPassword=");
        w.WriteLine("viewNotes=");
        w.WriteLine("IsMultiCraneLift=False");
        w.WriteLine("NextSnapshotIndex=1");
    }

    private void WriteSettingsBlock(StreamWriter w)
    {
        //
        // Settings block
        //
        w.WriteLine("*** Settings");
        // Section header lines use prefixes: "***" for the blocks here and at the end, "===" for
        // the rigging block, "^^^" for load and leg blocks, and "###" for objects nested inside a
        // leg.
        w.WriteLine("Units=0");
        w.WriteLine("FontSize=2");
        w.WriteLine("FontSize_Unity=10");
        w.WriteLine($"strFontColor=#000000");
        w.WriteLine("ShowAxes=True");
        w.WriteLine("ShowGrid=True");
        w.WriteLine("ShowGridLabels=True");
        w.WriteLine("ShowOriginY=False");
        w.WriteLine("ShowOriginXZ=True");
        w.WriteLine("GridSpacing=0");
        w.WriteLine("DimensionMode=0");
        w.WriteLine("X3dView=0");
        w.WriteLine("TextureBG=False");
        w.WriteLine("Ground=4");
        w.WriteLine("Sky=11");
        w.WriteLine("DrawForOrthoElev=False");
        w.WriteLine("JobsiteZoomOut=False");
        w.WriteLine("OrthoDisplayWidth1=0");
        w.WriteLine("OrthoDisplayWidth2=0");
        w.WriteLine("OrthoDisplayWidth_Rigging1=0");
        w.WriteLine("OrthoDisplayWidth_Rigging2=0");
        w.WriteLine("CraneSetupOptionsSourcePage=0");
        w.WriteLine("SearchSetupSourcePage=0");
        w.WriteLine("ChooseCraneSourcePage=0");
        w.WriteLine("DimensionBackground=True");
        w.WriteLine("ClearanceTextSize2=2");
    }

    private void WriteCraneBlock(StreamWriter w)
    {
        //
        // Crane block
        //

        w.WriteLine("*** Crane_0");
        w.WriteLine("IsLoaded=False");
        // Paired with NextCraneKey=2 in the account block, which is one higher than this key.
        w.WriteLine("UniqueKey=1");
        w.WriteLine("Make=");
        w.WriteLine("Model=");
        w.WriteLine("FileName=");
        w.WriteLine("UseSecondaryLoadChart=False");
        w.WriteLine("LoadChart_ExtraPath=");
        w.WriteLine("LoadChart_FileName=");
        w.WriteLine("LoadChartDescription=");
        w.WriteLine("LoadChart2_ExtraPath=");
        w.WriteLine("LoadChart2_FileName=");
        w.WriteLine("LoadChart2Description=");
        w.WriteLine("Config=0,0,0,0,0,0,0");
        w.WriteLine("Config_CenterPinX=0");
        w.WriteLine("Config_CenterPinY=0");
        w.WriteLine("Config_CenterPinZ=0");
        w.WriteLine("Config_CarrierAngle=0");
        w.WriteLine("Config_SwingAngle=0");
        w.WriteLine("Config_HookHeight=0");
        w.WriteLine("BoomLengthIsIntermediate=False");
        w.WriteLine("OverrideBoomAngle=False");
        w.WriteLine("ShowLiftArc=False");
        w.WriteLine("ShowTailswing=False");
        w.WriteLine("ShowTipArc=False");
        // ShowOriginXZ is True in the settings block but False here. The same key under different
        // headers holds separate values, so an edit has to target the right block.
        w.WriteLine("ShowOriginXZ=False");
        w.WriteLine("ShowOriginY=False");
        w.WriteLine("LiftArcYOffset=0");
        w.WriteLine("TailArcYOffset=0");
        w.WriteLine("TipArcYOffset=0");
        w.WriteLine("LiftMode=0");
        w.WriteLine("ShowCraneSetup=False");
        // Both deductions below are 0 under CapacityPct=100. DeductionLabel1 and DeductionLabel2
        // pair with Deduction1 and Deduction2 by their numeric suffix, and both read "Capacity
        // Deduction".
        w.WriteLine("CapacityPct=100");
        w.WriteLine("StowedJibDeduction=0");
        w.WriteLine("Deduction1=0");
        w.WriteLine("Deduction2=0");
        w.WriteLine("DeductionLabel1=Capacity Deduction");
        w.WriteLine("DeductionLabel2=Capacity Deduction");
        w.WriteLine("PrintCraneInfo=True");
        w.WriteLine("PrintLoadInfo=True");
        w.WriteLine("PrintDetailedRigging=False");
        w.WriteLine("PrintSlingTension=True");
        w.WriteLine("UserColors_BoomSection=0");
        w.WriteLine("UserColors_Carrier=0");
        w.WriteLine("UserColors_Counterweight=0");
        w.WriteLine("UserColors_Crane=0");
        w.WriteLine("UserColors_CraneTrim=0");
        w.WriteLine("UserColors_Lattice=0");
        w.WriteLine("UserColors_Outrigger=0");
        w.WriteLine("UserColors_Upperworks=0");
        w.WriteLine("UserColors_UpperworksTrim=0");
        w.WriteLine("CraneLoadCrawlerMaxL=0");
        w.WriteLine("CraneLoadCrawlerTW=0");
        w.WriteLine("CrawlerTrackIndex=0");
        w.WriteLine("GroundSurface=0");
        w.WriteLine("VpcIsLocked=False");
        w.WriteLine("VpcLockedRadius=0");
    }

    private void WriteRiggingBlocks(StreamWriter w)
    {
        // The middle group writes only the "=== Rigging" block.
        WriteRiggingBlock(w);
    }

    private void WriteRiggingBlock(StreamWriter w)
    {
        //
        // Rigging block
        //
        w.WriteLine("=== Rigging");
        // The same figure, 1000, is written as LoadWeight in the QuickSearchSettings block. The
        // two are separate literals, so changing one leaves the other unchanged.
        w.WriteLine("LoadWeight=1000");
        w.WriteLine("LoadRotation=0");
        w.WriteLine("LoadRotatesWithBoom=True");
        w.WriteLine("LoadAngle=0");
        w.WriteLine("LoadCOGX=0");
        w.WriteLine("LoadCOGY=0");
        w.WriteLine("LoadCOGZ=0");
        w.WriteLine("RiggingRotation=0");
        w.WriteLine("RiggingAngle=0");
        w.WriteLine("OffsetX=0");
        w.WriteLine("OffsetY=0");
        w.WriteLine("OffsetZ=0");
        w.WriteLine("PartsOfLine=1");
        w.WriteLine("HeadacheBallRadius=1.25");
        w.WriteLine("HeadacheBallY=2");
        w.WriteLine("RiggingWeight=0");
        w.WriteLine("HookWeight=0");
        w.WriteLine("BlockWeight=0");
        w.WriteLine("LoadLineWeight=0");
        // RigWeight1 to RigWeight5 pair with RigWeightLabel1 to RigWeightLabel5 by suffix; each
        // weight is 0 and each label is "Rigging".
        w.WriteLine("RigWeight1=0");
        w.WriteLine("RigWeight2=0");
        w.WriteLine("RigWeight3=0");
        w.WriteLine("RigWeight4=0");
        w.WriteLine("RigWeight5=0");
        w.WriteLine("RigWeightLabel1=Rigging");
        w.WriteLine("RigWeightLabel2=Rigging");
        w.WriteLine("RigWeightLabel3=Rigging");
        w.WriteLine("RigWeightLabel4=Rigging");
        w.WriteLine("RigWeightLabel5=Rigging");
        w.WriteLine("Type=0");
        w.WriteLine("LockLoad=False");
        w.WriteLine("LoadLocationX=0");
        w.WriteLine("LoadLocationY=0");
        w.WriteLine("LoadLocationZ=0");
        w.WriteLine("TiltUpLoad=False");
        w.WriteLine("TiltUpPoint=7");
        w.WriteLine("Leg1Length=50");
        w.WriteLine("Leg1Height=50");
        w.WriteLine("Leg1Angle=90");
        w.WriteLine("SupportingLegs=1");
        w.WriteLine("Slant=1.570796");
        w.WriteLine("UserDim1=2");
        w.WriteLine("UserDim2=3");
        w.WriteLine("UserDim3=3");
        w.WriteLine("NumLegs=3");
        w.WriteLine("CurLeg=1");
        w.WriteLine("CurCustomLeg=3");
        w.WriteLine("CustomLegIsSelected=False");
    }

    /// <summary>
    /// A box shape whose Length, Width and Depth of 5 match LoadBoxL, LoadBoxW and LoadBoxD in the
    /// quick-search block.
    /// </summary>
    private void WriteLoad(StreamWriter w)
    {
        //
        // Load block
        //
        w.WriteLine("^^^ Load");
        w.WriteLine("Shape=Box");
        w.WriteLine("Name=");
        w.WriteLine("Exists=True");
        w.WriteLine("Description=Load");
        w.WriteLine("Color=#708090");
        w.WriteLine("X=0");
        w.WriteLine("Y=-2.5");
        w.WriteLine("Z=0");
        w.WriteLine("Level=0");
        w.WriteLine("Length=5");
        w.WriteLine("Width=5");
        w.WriteLine("Depth=5");
        w.WriteLine("Rotation=0");
        w.WriteLine("Angle=0");
    }

    /// <summary>
    /// The "###" line opens a PrimaryObject subsection nested in the leg. Its fields, Exists
    /// through SlingType, are the same set the spreader writer emits for its own PrimaryObject.
    /// </summary>
    private void WriteRiggingLeg(StreamWriter w)
    {
        //
        // Rigging leg block
        //
        w.WriteLine("^^^ RiggingLeg_1");
        w.WriteLine("Type=1");
        w.WriteLine("PrimaryQuantity=1");
        w.WriteLine("UpperQuantity=1");
        w.WriteLine("LowerQuantity=1");
        w.WriteLine("### PrimaryObject");
        w.WriteLine("Exists=True");
        w.WriteLine("ObjType=");
        w.WriteLine("ObjSubType=");
        w.WriteLine("ObjFilename=");
        w.WriteLine("ObjName=");
        w.WriteLine("GraphicFilename=");
        w.WriteLine("Name=Hook");
        w.WriteLine("Size=1");
        w.WriteLine("Width=0");
        w.WriteLine("Weight=0");
        w.WriteLine("Capacity=0");
        w.WriteLine("Flip=False");
        w.WriteLine("Rotate=False");
        w.WriteLine("SlingType=0");
    }

    private void WriteHookLayer(StreamWriter w)
    {
    }

    private void WriteSlingLayer(StreamWriter w)
    {
    }

    /// <summary>
    /// Writes a CustomRiggingLeg_1 section with Type=3, where the plain leg uses Type=1. It adds an
    /// X/Y/Z position the plain leg lacks, then two nested subsections: a PrimaryObject named
    /// "Spreader Bar" and a CustomPrimaryObject carrying the bar's dimensions.
    /// </summary>
    private void WriteSpreaderLayer(StreamWriter w)
    {
        w.WriteLine("^^^ CustomRiggingLeg_1");
        w.WriteLine("Type=3");
        w.WriteLine("PrimaryQuantity=1");
        w.WriteLine("UpperQuantity=1");
        w.WriteLine("LowerQuantity=1");
        w.WriteLine("X=0");
        w.WriteLine("Y=15");
        w.WriteLine("Z=0");
        w.WriteLine("### PrimaryObject");
        w.WriteLine("Exists=True");
        w.WriteLine("ObjType=");
        w.WriteLine("ObjSubType=");
        w.WriteLine("ObjFilename=");
        w.WriteLine("ObjName=");
        w.WriteLine("GraphicFilename=");
        w.WriteLine("Name=Spreader Bar");
        w.WriteLine("Size=1");
        w.WriteLine("Width=0");
        w.WriteLine("Weight=0");
        w.WriteLine("Capacity=0");
        w.WriteLine("Flip=False");
        w.WriteLine("Rotate=False");
        w.WriteLine("SlingType=0");
        // This subsection is written with Exists=False, while the PrimaryObject above it has
        // Exists=True.
        w.WriteLine("### CustomPrimaryObject");
        w.WriteLine("Type=CrppObj_SpreaderBar");
        w.WriteLine("Name=");
        w.WriteLine("Exists=False");
        w.WriteLine("Color=");
        w.WriteLine("X=0");
        w.WriteLine("Y=0");
        w.WriteLine("Z=0");
        w.WriteLine("Level=0");
        w.WriteLine("SpreaderType=0");
        w.WriteLine("Length=8");
        w.WriteLine("Width=0.5");
        w.WriteLine("Depth=1");
        w.WriteLine("UpperHoleSpacing=7");
        w.WriteLine("LowerHoleSpacing=7");
        w.WriteLine("UpperHoleFromTop=0.25");
        w.WriteLine("LowerHoleFromBottom=0.25");
        w.WriteLine("Rotation=0");
        w.WriteLine("Angle=0");
    }

    private void WriteSnatchBlockLayer(StreamWriter w)
    {
    }

    private void WriteEndBlocks(StreamWriter w)
    {
        // Each of these four blocks starts with its own "***" header, and all of them follow the
        // rigging block.
        WritePrintOptions(w);
        WriteQuickSearchSettings(w);
        WriteSearchSettings(w);
        WriteSearchResults(w);
    }

    private void WritePrintOptions(StreamWriter w)
    {
        //
        // Print options block
        //
        w.WriteLine("*** PrintOptions");
        // Description= and Customer= also appear in the headerless account block, so only this
        // block's header tells the two pairs apart.
        w.WriteLine("Layout=0");
        w.WriteLine("Type=0");
        w.WriteLine("Landscape=False");
        w.WriteLine("Show2dScale=False");
        w.WriteLine("ColorBackground=False");
        w.WriteLine("Notes=");
        w.WriteLine("Title=");
        w.WriteLine("Project=");
        w.WriteLine("Description=");
        w.WriteLine("Customer=");
        w.WriteLine("DrawnBy=");
        w.WriteLine("PlanDate=");
    }

    private void WriteQuickSearchSettings(StreamWriter w)
    {
        //
        // QuickSearchSettings block
        //
        w.WriteLine("*** QuickSearchSettings");
        // The front, rear, left and right groups each write an enable flag followed by L, W and H.
        // Rear, left and right also write a distance, and only the front group is enabled. Ob2 to
        // Ob5 carry just H and L.
        w.WriteLine("LoadWeight=1000");
        w.WriteLine("LoadHeight=15");
        w.WriteLine("LoadShape=Box");
        w.WriteLine("LoadBoxL=5");
        w.WriteLine("LoadBoxW=5");
        w.WriteLine("LoadBoxD=5");
        w.WriteLine("LoadCylDepth=5");
        w.WriteLine("LoadCylDiameter=5");
        w.WriteLine("CraneOffCenter=False");
        w.WriteLine("CraneZ=0");
        w.WriteLine("CraneZDirection=Left");
        w.WriteLine("MinLiftRadius=10");
        w.WriteLine("FrontOb=True");
        w.WriteLine("FrontObL=30");
        w.WriteLine("FrontObW=30");
        w.WriteLine("FrontObH=15");
        w.WriteLine("LoadDistance=10");
        w.WriteLine("MinSetupDistance=0");
        w.WriteLine("RearOb=False");
        w.WriteLine("RearObDistance=100");
        w.WriteLine("RearObL=30");
        w.WriteLine("RearObW=30");
        w.WriteLine("RearObH=15");
        w.WriteLine("LeftOb=False");
        w.WriteLine("LeftObDistance=30");
        w.WriteLine("LeftObL=30");
        w.WriteLine("LeftObW=30");
        w.WriteLine("LeftObH=15");
        w.WriteLine("RightOb=False");
        w.WriteLine("RightObDistance=30");
        w.WriteLine("RightObL=30");
        w.WriteLine("RightObW=30");
        w.WriteLine("RightObH=15");
        w.WriteLine("MultiOb=False");
        w.WriteLine("Ob2H=0");
        w.WriteLine("Ob2L=0");
        w.WriteLine("Ob3H=0");
        w.WriteLine("Ob3L=0");
        w.WriteLine("Ob4H=0");
        w.WriteLine("Ob4L=0");
        w.WriteLine("Ob5H=0");
        w.WriteLine("Ob5L=0");
        w.WriteLine("JobsiteType=0");
    }

    private void WriteSearchSettings(StreamWriter w)
    {
        //
        // SearchSettings block
        //
        w.WriteLine("*** SearchSettings");
        // Written in the order X, Z, Y rather than X, Y, Z.
        w.WriteLine("LoadX=0");
        w.WriteLine("LoadZ=0");
        w.WriteLine("LoadY=0");
        w.WriteLine("LoadAtFixedAngle=False");
        w.WriteLine("LoadAngle=0");
        w.WriteLine("LoadPositionHasBeenSet=False");
        // CraneXmax=-10 is greater than CraneXmin=-200, so the pair spans -200 to -10; swapping
        // the literals would invert the range.
        w.WriteLine("CraneXmax=-10");
        w.WriteLine("CraneXmin=-200");
        w.WriteLine("CraneZ=0");
        w.WriteLine("CraneY=0");
        w.WriteLine("MattingDepth=0");
        w.WriteLine("CarrierClearance=5");
        w.WriteLine("BoomClearance=5");
        w.WriteLine("RiggingClearance=5");
        w.WriteLine("HookClearance=5");
        w.WriteLine("SearchType=0");
        w.WriteLine("UseOldSearchMethod=False");
        // MinTonnage and MaxTonnage span 0 to 9999.
        w.WriteLine("MinTonnage=0");
        w.WriteLine("MaxTonnage=9999");
        w.WriteLine("SearchHydraulicCranes=True");
        w.WriteLine("SearchLatticeCranes=True");
        w.WriteLine("SearchOnTires=True");
        w.WriteLine("SearchOnOutriggers=True");
        w.WriteLine("SearchOnCrawlers=True");
        w.WriteLine("SearchJibCharts=True");
        w.WriteLine("SearchRestrictedCharts=True");
        w.WriteLine("ChartDeduction=100");
        w.WriteLine("CranesToSearchOption=0");
        w.WriteLine("CranesToSearchGroup=0");
        w.WriteLine("CranesToSearchMake=");
        w.WriteLine("CranesToSearchBranch=");
    }

    /// <summary>
    /// The last block in the file. After it returns, the using blocks in SaveRiggingPlan flush and
    /// close the file.
    /// </summary>
    private void WriteSearchResults(StreamWriter w)
    {
        //
        // Search results
        //
        w.WriteLine("*** SearchResults");
        w.WriteLine("SearchTime=0");
        w.WriteLine("LoadOrRiggingCollidesWithJobsite=False");
    }
}
