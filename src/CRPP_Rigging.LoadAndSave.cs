/*
 * Writes a rigging setup out as "Label=value" text lines and rebuilds it from such lines.
 * WriteLoadParameters writes every load and hardware value. FillPreEngineeredParameters writes
 * leg, spreader, snatch-block and wrap geometry but skips zeros. GetAndSetVarByString is the one
 * reader that maps each label back to its field, ignoring case. LoadFromFile walks a shared line
 * array through a cursor passed by reference: it applies plain lines that come before any "^^^"
 * section header, passes sections to their loaders, and stops at an end or section marker. In the
 * rigging designer sub-app it then feeds the loaded state to the rigging factory, the pick point
 * manager and the scene command line, which rebuild the hardware.
 */
using _03_Scripts.CodeConverters;
using Rigging;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using static CRPP_Rigging;

public partial class CRPP_Rigging
{
    /// <summary>
    /// Every key here is written even when its value is zero, so a reload always overwrites these
    /// fields. Numbers are formatted by ToString with the current culture, and GetAndSetVarByString
    /// reads them back with Convert, which also uses the current culture. Each label matches a case
    /// in GetAndSetVarByString once it is lowercased. For example, "LoadCOGX=1.5" sets LoadCOG.X to
    /// 1.5.
    /// </summary>
    private void WriteLoadParameters(StringBuilder SB, string strLead)
    {
        /// Okay, so strLead are the individual characters in front of the label that tell it
        /// where in the file we are
        /// LOAD,RIGGING,CRPPPRIM,OBJ,OPT
        SB.AppendLine(strLead + "LoadWeight=" + this.LoadWeight.ToString());
        SB.AppendLine(strLead + "LoadRotation=" + this.LoadRotation.ToString());
        SB.AppendLine(strLead + "LoadRotatesWithBoom=" + this.LoadRotatesWithBoom.ToString());
        SB.AppendLine(strLead + "LoadAngle=" + this.LoadAngle.ToString());
        // Each vector is split into one line per component, with X, Y and Z suffixes. The reader
        // assigns each component on its own, so a file that lacks one component leaves that
        // component at its current value.
        SB.AppendLine(strLead + "LoadCOGX=" + this.LoadCOG.X.ToString());
        SB.AppendLine(strLead + "LoadCOGY=" + this.LoadCOG.Y.ToString());
        SB.AppendLine(strLead + "LoadCOGZ=" + this.LoadCOG.Z.ToString());
        SB.AppendLine(strLead + "RiggingRotation=" + this.RiggingRotation.ToString());
        SB.AppendLine(strLead + "RiggingAngle=" + this.RiggingAngle.ToString());
        SB.AppendLine(strLead + "OffsetX=" + this.Offset.X.ToString());
        SB.AppendLine(strLead + "OffsetY=" + this.Offset.Y.ToString());
        SB.AppendLine(strLead + "OffsetZ=" + this.Offset.Z.ToString());

        // PartsOfLine is read back with Convert.ToInt32, so its text must be a whole number for
        // the load to succeed.
        SB.AppendLine(strLead + "PartsOfLine=" + this.PartsOfLine.ToString());
        SB.AppendLine(strLead + "HeadacheBallRadius=" + this.HeadacheBallRadius.ToString());
        SB.AppendLine(strLead + "HeadacheBallY=" + this.HeadacheBallY.ToString());
        SB.AppendLine(strLead + "RiggingWeight=" + this.RiggingWeight.ToString());
        SB.AppendLine(strLead + "HookWeight=" + this.HookWeight.ToString());
        SB.AppendLine(strLead + "BlockWeight=" + this.BlockWeight.ToString());
        SB.AppendLine(strLead + "LoadLineWeight=" + this.LoadLineWeight.ToString());
        SB.AppendLine(strLead + "RigWeight1=" + this.RigWeight1.ToString());
        SB.AppendLine(strLead + "RigWeight2=" + this.RigWeight2.ToString());
        SB.AppendLine(strLead + "RigWeight3=" + this.RigWeight3.ToString());
        SB.AppendLine(strLead + "RigWeight4=" + this.RigWeight4.ToString());
        SB.AppendLine(strLead + "RigWeight5=" + this.RigWeight5.ToString());
        // Labels are written as plain text after "=". On load, the reader stores sVal unchanged
        // both on this object and on the RiggingController.
        SB.AppendLine(strLead + "RigWeightLabel1=" + this.RigWeightLabel1);
        SB.AppendLine(strLead + "RigWeightLabel2=" + this.RigWeightLabel2);
        SB.AppendLine(strLead + "RigWeightLabel3=" + this.RigWeightLabel3);
        SB.AppendLine(strLead + "RigWeightLabel4=" + this.RigWeightLabel4);
        SB.AppendLine(strLead + "RigWeightLabel5=" + this.RigWeightLabel5);
        // Enums are written as their integer value and cast back from Convert.ToInt32 on load. The
        // cast accepts any integer, including one that has no named member.
        SB.AppendLine(strLead + "Type=" + ((int)this.Type).ToString());
        // bool.ToString writes "True" or "False", and Convert.ToBoolean parses either one back on
        // load.
        SB.AppendLine(strLead + "LockLoad=" + this.LockLoad.ToString());
        SB.AppendLine(strLead + "LoadLocationX=" + this.LoadLocation.X.ToString());
        SB.AppendLine(strLead + "LoadLocationY=" + this.LoadLocation.Y.ToString());
        SB.AppendLine(strLead + "LoadLocationZ=" + this.LoadLocation.Z.ToString());
        SB.AppendLine(strLead + "TiltUpLoad=" + this.TiltUpLoad.ToString());
        SB.AppendLine(strLead + "TiltUpPoint=" + ((int)this.TiltUpPoint).ToString());
    }

    /// <summary>
    /// Geometry goes through WriteValueIfNotZero, so entries whose value is zero are left out of
    /// the file. On reload, those fields keep whatever they held before loading; they are not reset
    /// to zero. The trailing Slant, UserDim, NumLegs, CurLeg, CurCustomLeg and CustomLegIsSelected
    /// lines are written unconditionally.
    /// </summary>
    private void FillPreEngineeredParameters(ref StringBuilder SB, string strLead)
    {
        this.WriteValueIfNotZero(ref SB, strLead + "Leg1Length", this.Leg1Length);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg1Height", this.Leg1Height);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg1Angle", this.Leg1Angle);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg1Dist", this.Leg1Dist);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg2Length", this.Leg2Length);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg2Height", this.Leg2Height);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg2Angle", this.Leg2Angle);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg2Dist", this.Leg2Dist);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg3Length", this.Leg3Length);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg3Height", this.Leg3Height);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg3Angle", this.Leg3Angle);
        this.WriteValueIfNotZero(ref SB, strLead + "Leg3Dist", this.Leg3Dist);
        this.WriteValueIfNotZero(ref SB, strLead + "PickPointX", this.PickPointX);
        this.WriteValueIfNotZero(ref SB, strLead + "PickPointZ", this.PickPointZ);
        this.WriteValueIfNotZero(ref SB, strLead + "PickPointX2", this.PickPointX2);
        this.WriteValueIfNotZero(ref SB, strLead + "PickPointZ2", this.PickPointZ2);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderDepth", this.SpreaderDepth);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderLength", this.SpreaderLength);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderWidth", this.SpreaderWidth);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderUpperHoleSpacing", this.SpreaderUpperHoleSpacing);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderLowerHoleSpacing", this.SpreaderLowerHoleSpacing);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderUpperHoleY", this.SpreaderUpperHoleY);
        this.WriteValueIfNotZero(ref SB, strLead + "SpreaderLowerHoleY", this.SpreaderLowerHoleY);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2Depth", this.Spreader2Depth);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2Length", this.Spreader2Length);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2Width", this.Spreader2Width);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2UpperHoleSpacing", this.Spreader2UpperHoleSpacing);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2LowerHoleSpacing", this.Spreader2LowerHoleSpacing);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2UpperHoleY", this.Spreader2UpperHoleY);
        this.WriteValueIfNotZero(ref SB, strLead + "Spreader2LowerHoleY", this.Spreader2LowerHoleY);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchBlockSize", this.SnatchBlockSize);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchBlockDiameter", this.SnatchBlockDiameter);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchBlock2Size", this.SnatchBlock2Size);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchBlock2Diameter", this.SnatchBlock2Diameter);
        // Wraps, SupportingLegs and the LoadBoundingShape enum are integers widened to float for
        // the zero test. Their value is written as the float's text (for example, 3 becomes "3"),
        // and the reader parses that text with Convert.ToInt32.
        this.WriteValueIfNotZero(ref SB, strLead + "Wraps", this.Wraps);
        this.WriteValueIfNotZero(ref SB, strLead + "ChokeAngle", this.ChokeAngle);
        this.WriteValueIfNotZero(ref SB, strLead + "LoadBoundingShape", (int)this.LoadBoundingShape);
        this.WriteValueIfNotZero(ref SB, strLead + "ChokePointX", this.ChokePoint.X);
        this.WriteValueIfNotZero(ref SB, strLead + "ChokePointY", this.ChokePoint.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "ChokePointZ", this.ChokePoint.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapTopX", this.WrapTop.X);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapTopY", this.WrapTop.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapTopZ", this.WrapTop.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapMidX", this.WrapMid.X);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapMidY", this.WrapMid.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapMidZ", this.WrapMid.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapBotX", this.WrapBot.X);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapBotY", this.WrapBot.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "WrapBotZ", this.WrapBot.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "EffectiveLegLength", this.EffectiveLegLength);
        this.WriteValueIfNotZero(ref SB, strLead + "EffectiveLegHeight", this.EffectiveLegHeight);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchHeight", this.SnatchHeight);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2Height", this.Snatch2Height);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3Height", this.Snatch3Height);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchTopX", this.SnatchTop.X);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchTopY", this.SnatchTop.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchTopZ", this.SnatchTop.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchMidX", this.SnatchMid.X);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchMidY", this.SnatchMid.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "SnatchMidZ", this.SnatchMid.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2TopX", this.Snatch2Top.X);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2TopY", this.Snatch2Top.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2TopZ", this.Snatch2Top.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2MidX", this.Snatch2Mid.X);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2MidY", this.Snatch2Mid.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch2MidZ", this.Snatch2Mid.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3TopX", this.Snatch3Top.X);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3TopY", this.Snatch3Top.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3TopZ", this.Snatch3Top.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3MidX", this.Snatch3Mid.X);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3MidY", this.Snatch3Mid.Y);
        this.WriteValueIfNotZero(ref SB, strLead + "Snatch3MidZ", this.Snatch3Mid.Z);
        this.WriteValueIfNotZero(ref SB, strLead + "SupportingLegs", this.SupportingLegs);
        // Unlike the entries above, these lines are always written, even when their value is zero.
        SB.AppendLine(strLead + "Slant=" + this.Slant.ToString());
        SB.AppendLine(strLead + "UserDim1=" + ((int)this.UserDim1).ToString());
        SB.AppendLine(strLead + "UserDim2=" + ((int)this.UserDim2).ToString());
        SB.AppendLine(strLead + "UserDim3=" + ((int)this.UserDim3).ToString());
        // NumLegs must come before CurLeg in the output. Reading "NumLegs" calls
        // InitializeSlingLegs, and reading "CurLeg" raises a 0 to 1 only when NumLegs is already
        // positive. Example: NumLegs=2 followed by CurLeg=0 loads CurLeg as 1. In the reverse
        // order, CurLeg stays 0 if NumLegs was still 0 when it was read.
        SB.AppendLine(strLead + "NumLegs=" + this.NumLegs.ToString());
        SB.AppendLine(strLead + "CurLeg=" + this.CurLeg.ToString());
        SB.AppendLine(strLead + "CurCustomLeg=" + this.CurCustomLeg.ToString());
        SB.AppendLine(strLead + "CustomLegIsSelected=" + this.CustomLegIsSelected.ToString());
    }

    /// <summary>
    /// Appends "Label=Value" only when the value is nonzero. Because the test is Value != 0,
    /// negative zero is also skipped, while NaN compares unequal to zero and is written. Any
    /// exception from the append is swallowed, so a failed write just leaves that entry out.
    /// </summary>
    private void WriteValueIfNotZero(ref StringBuilder SB, string Label, float Value)
    {
        try
        {
            if (Value != 0)
            {
                SB.AppendLine(Label + "=" + Value.ToString());
            }
        }
        catch (Exception)
        {
            //We don't care about failing here first of all
        }
    }

    /// <summary>
    /// Reads key/value lines starting at the line after LineNumber. LineNumber is the caller's
    /// cursor and is left on the last line read, so the caller can resume parsing from there. The
    /// return value is whatever IsEndMarker or IsSectionMarker stored in strRetVal when parsing
    /// stopped. It stays "" if the array runs out first. "" is also returned after any exception,
    /// and fields set before the failure keep their new values.
    /// </summary>
    public string LoadFromFile(ref string[] sLines, ref int LineNumber)
    {
        try
        {
            // strRetVal is passed by reference to both marker checks. It is the only place the
            // result comes from.
            string strRetVal = "";

            string S;
            string sVar = "";
            string sVal = "";
            string recordType = "";
            // GetSectionKeyword fills nNumLines from each "^^^" header, and the value is passed on
            // to the leg and custom leg loaders.
            int nNumLines = 0;
            bool done = false;
            // The condition checks that a next line exists before the increment below, so
            // sLines[LineNumber] never reads past the end. An empty array, or a cursor already on
            // the last line, skips parsing entirely.
            while (!done && LineNumber + 1 < sLines.Length)
            {
                LineNumber++;
                S = sLines[LineNumber].Trim();


                // This inner loop lets one line be dispatched more than once. When a section
                // loader returns true, it hands a line back through S, and the loop examines that
                // line again without advancing LineNumber. Every other path breaks out to the
                // outer loop, which moves on to the next line.
                while (true)
                {
                    // An end or section marker stops the whole load. The marker test runs before
                    // the "^^^" test, so it also applies to lines handed back by a section loader.
                    if (IsEndMarker(S, ref strRetVal) || IsSectionMarker(S, ref strRetVal))
                    {
                        done = true;
                        break;
                    }

                    // A line whose first three characters are "^^^" is treated as a section
                    // header. Any other line is treated as a possible "Label=value" line.
                    if (S.Left(3) == "^^^")
                    {
                        // Once the first header is read, recordType stays non-empty. From then on,
                        // plain lines at this level are no longer applied through
                        // GetAndSetVarByString.
                        recordType = GetSectionKeyword(S, ref nNumLines);
                        if (recordType == "LOAD")
                        {
                            if (!LoadLoadSection(out S, ref sVar, ref sVal, ref sLines, ref LineNumber))
                                break;
                        }
                        else if (recordType == "RIGGINGLEG")
                        {
                            if (!LoadLegSection(nNumLines, out S, ref sLines, ref LineNumber))
                                break;
                        }
                        else if (recordType == "CUSTOMRIGGINGLEG")
                        {
                            if (!LoadCustomLegSection(nNumLines, out S, ref sLines, ref LineNumber))
                                break;
                        }
                        else
                        {
                            // An unrecognized section keyword is not skipped as a block. Only its
                            // header line is dropped, and parsing resumes with the following line,
                            // where plain lines are now ignored because recordType is set.
                            break;
                        }

                    }
                    else
                    {
                        // Only lines before the first section header set fields. sVar carries the
                        // label last read, and the same variable is later passed to
                        // LoadLoadSection by reference.
                        if (string.IsNullOrEmpty(recordType))
                            sVar = GetAndSetVarByString(S, sVar, ref sVal);
                        break;
                    }
                }
            }
            //Take the values from pick point and load
            //params and put them in the appropriate variables

            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                // The rebuild below runs only in the rigging designer sub-app; elsewhere the
                // parsed fields are kept and the factory and scene are not touched.
                // FillRiggingLoadParams runs before this object is handed to the factory, so
                // ProcessRigging is called after the load parameters are filled.
                FillRiggingLoadParams();

                // CurrentRigging is set before ProcessRigging and LoadRiggingHardware are called,
                // so the factory's current rigging is this object during both calls.
                IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging = this;
                IXTELIXSingleton<RiggingComponentFactory>.Instance.ProcessRigging(this);
                var customRiggingLegs = CustomLeg;
                var riggingLegs = Leg;
                // ToList copies the CustomLeg and Leg arrays into new lists that hold the same leg
                // elements. Both lists are in place before LoadRiggingHardware is called at the
                // end of this block.
                IXTELIXSingleton<RiggingComponentFactory>.Instance.customRiggingLegsForHardware = customRiggingLegs.ToList();
                IXTELIXSingleton<RiggingComponentFactory>.Instance.riggingLegsForHardware = riggingLegs.ToList();

                IXTELIXSingleton<LoadPickPointManager>.Instance.AdjustPickPointsFromFileLoad(this);

                // Custom legs are replayed as scene commands only after pick points have been
                // adjusted from this rigging. The same array just copied into the factory is used
                // here.
                ProcessCustomLegs(customRiggingLegs);
                IXTELIXSingleton<RiggingComponentFactory>.Instance.LoadRiggingHardware();
            }
            // This check runs in every sub-app. When NumLegs is still 0 after parsing, sling legs
            // are initialized here anyway.
            if (NumLegs == 0)
                this.InitializeSlingLegs();
            return strRetVal;
        }
        catch (Exception)
        {
            //If we didn't find a good object item then fail
            return "";
        }
    }

    /// <summary>
    /// Turns each loaded custom leg into a scene command through the scene manager's CommandLineIn,
    /// in array order. The parameter type is chosen from the leg's Type, and legs of any other type
    /// are passed over. Hook parameters come from this rigging's hook, ball and line values, not
    /// from the leg, so every hook leg produces identical parameters.
    /// </summary>
    private void ProcessCustomLegs(CRPP_RiggingLeg[] customRiggingLegs)
    {
        foreach (var customRiggingLeg in customRiggingLegs)
        {
            var legType = customRiggingLeg.Type;
            switch (legType)
            {
                case CRPP_RiggingLeg.LegType.Hook:
                    var parameters = new AddHookParameter();
                    parameters.PartsOfLine = this.PartsOfLine;
                    parameters.HeadacheBallRadius = this.HeadacheBallRadius;
                    parameters.HeadacheBallY = this.HeadacheBallY;
                    parameters.HookWeight = this.HookWeight;
                    parameters.BlockWeight = this.BlockWeight;
                    parameters.LoadLineWeight = this.LoadLineWeight;
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddHook(parameters);
                    break;
                // The sling parameters take both coordinate triples (X,Y,Z and X2,Y2,Z2) from the
                // leg. Size and width come from the leg's PrimaryObject.
                case CRPP_RiggingLeg.LegType.Sling:
                    var primaryObject = customRiggingLeg.PrimaryObject;
                    var sParams = new AddSlingParameter();
                    sParams.X = customRiggingLeg.X;
                    sParams.Y = customRiggingLeg.Y;
                    sParams.Z = customRiggingLeg.Z;
                    sParams.X2 = customRiggingLeg.X2;
                    sParams.Y2 = customRiggingLeg.Y2;
                    sParams.Z2 = customRiggingLeg.Z2;
                    sParams.Size = primaryObject.Size;
                    sParams.Width = primaryObject.Width;
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSling(sParams);
                    break;
                case CRPP_RiggingLeg.LegType.Spreader:
                    // The as cast yields null when CustomPrimaryObject is not a
                    // CrppObj_SpreaderBar, and the next line then throws. Called from
                    // LoadFromFile, that exception lands in its catch, which returns "". Position,
                    // rotation, angle and mirroring come from the leg; dimensions and hole layout
                    // come from the spreader object.
                    var spreader = (customRiggingLeg.CustomPrimaryObject as CrppObj_SpreaderBar);
                    var spreaderbarParameters = new AddSpreaderbarParameter();
                    spreaderbarParameters.Name = spreader.Name;
                    spreaderbarParameters.Color = spreader.strColor;
                    spreaderbarParameters.X = customRiggingLeg.X;
                    spreaderbarParameters.Y = customRiggingLeg.Y;
                    spreaderbarParameters.Z = customRiggingLeg.Z;
                    spreaderbarParameters.Rotation = customRiggingLeg.Rotation;
                    spreaderbarParameters.Angle = customRiggingLeg.Angle;
                    spreaderbarParameters.Length = spreader.Length;
                    spreaderbarParameters.Width = spreader.Width;
                    spreaderbarParameters.Depth = spreader.Depth;
                    // Lug counts are fixed at two upper and two lower for every spreader, whatever
                    // the spreader object holds.
                    spreaderbarParameters.UpperLugCount = 2;
                    spreaderbarParameters.LowerLugCount = 2;
                    spreaderbarParameters.UpperHoleSpacing = spreader.UpperHoleSpacing;
                    spreaderbarParameters.LowerHoleSpacing = spreader.LowerHoleSpacing;
                    spreaderbarParameters.UpperHoleFromTop = spreader.UpperHoleFromTop;
                    spreaderbarParameters.LowerHoleFromBottom = spreader.LowerHoleFromBottom;
                    spreaderbarParameters.MirrorX = customRiggingLeg.MirrorX;
                    spreaderbarParameters.MirrorZ = customRiggingLeg.MirrorZ;
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSpreaderbar(spreaderbarParameters);
                    break;
                case CRPP_RiggingLeg.LegType.SnatchBlock:
                    // Unlike the spreader case, rotation, angle and tilt come from the snatch
                    // block object, while position and mirroring come from the leg. If
                    // CustomPrimaryObject is not a CrppObj_SnatchBlock, the cast gives null and
                    // the next line throws, the same as for spreaders.
                    var snatchBlock = (customRiggingLeg.CustomPrimaryObject as CrppObj_SnatchBlock);
                    var snatchblockParameters = new AddSnatchblockParameter();
                    snatchblockParameters.Name = snatchBlock.Name;
                    snatchblockParameters.Color = snatchBlock.strColor;
                    snatchblockParameters.Size = snatchBlock.Size;
                    snatchblockParameters.Diameter = snatchBlock.Diameter;
                    snatchblockParameters.Rotation = snatchBlock.Rotation;
                    snatchblockParameters.Angle = snatchBlock.Angle;
                    snatchblockParameters.Tilt = snatchBlock.Tilt;
                    snatchblockParameters.X = customRiggingLeg.X;
                    snatchblockParameters.Y = customRiggingLeg.Y;
                    snatchblockParameters.Z = customRiggingLeg.Z;
                    snatchblockParameters.MirrorX = customRiggingLeg.MirrorX;
                    snatchblockParameters.MirrorZ = customRiggingLeg.MirrorZ;
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSnatchblock(snatchblockParameters);
                    break;
                default:
                    //ignored
                    break;
            }
        }
    }

    /// <summary>
    /// We want this submethod so that we can call GetAndSetVarByString from other
    /// objects in the Undo codeset.
    /// </summary>
    public string GetAndSetVarByString(string S, string sVar, ref string sVal)
    {
        // sVar and sVal are passed by reference to be set from S. The label is then lowercased, so
        // "LoadWeight" and "loadweight" reach the same case. Unknown labels fall to default and
        // change nothing, and the label is returned in both cases.
        Crpp_Helper.GetVarAndVal(S, ref sVar, ref sVal);

        // Convert.ToSingle, ToInt32 and ToBoolean throw on text they cannot parse, and this method
        // has no catch. Called from LoadFromFile, that ends the whole load in its catch. Integer
        // keys such as PartsOfLine or Wraps also throw on decimal text such as "2.5".
        switch (sVar.ToLower())
        {
            case "loadweight":
                this.LoadWeight = Convert.ToSingle(sVal);
                break;
            case "loadrotation":
                this.LoadRotation = Convert.ToSingle(sVal);
                break;
            case "loadrotateswithboom":
                this.LoadRotatesWithBoom = Convert.ToBoolean(sVal);
                break;
            case "loadangle":
                this.LoadAngle = Convert.ToSingle(sVal);
                break;
            case "loadcogx":
                this.LoadCOG.X = Convert.ToSingle(sVal);
                break;
            case "loadcogy":
                this.LoadCOG.Y = Convert.ToSingle(sVal);
                break;
            case "loadcogz":
                this.LoadCOG.Z = Convert.ToSingle(sVal);
                break;
            case "riggingrotation":
                this.RiggingRotation = Convert.ToSingle(sVal);
                break;
            case "riggingangle":
                this.RiggingAngle = Convert.ToSingle(sVal);
                break;
            case "offsetx":
                this.Offset.X = Convert.ToSingle(sVal);
                break;
            case "offsety":
                this.Offset.Y = Convert.ToSingle(sVal);
                break;
            case "offsetz":
                this.Offset.Z = Convert.ToSingle(sVal);
                break;
            case "partsofline":
                this.PartsOfLine = Convert.ToInt32(sVal);
                break;
            case "headacheballradius":
                this.HeadacheBallRadius = Convert.ToSingle(sVal);
                break;
            case "headachebally":
                this.HeadacheBallY = Convert.ToSingle(sVal);
                break;
            case "riggingweight":
                this.RiggingWeight = Convert.ToSingle(sVal);
                break;
            case "hookweight":
                this.HookWeight = Convert.ToSingle(sVal);
                break;
            case "blockweight":
                this.BlockWeight = Convert.ToSingle(sVal);
                break;
            case "loadlineweight":
                this.LoadLineWeight = Convert.ToSingle(sVal);
                break;
            // Each custom rig weight is also copied to the RiggingController after conversion with
            // ToTons, while the field here keeps the value from the file. For example,
            // RigWeight1=2000 stores 2000 here and ToTons of 2000 on the controller.
            case "rigweight1":
                this.RigWeight1 = Convert.ToSingle(sVal);
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat1 = this.RigWeight1.ToTons();
                break;
            case "rigweight2":
                this.RigWeight2 = Convert.ToSingle(sVal);
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat2 = this.RigWeight2.ToTons();
                break;
            case "rigweight3":
                this.RigWeight3 = Convert.ToSingle(sVal);
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat3 = this.RigWeight3.ToTons();
                break;
            case "rigweight4":
                this.RigWeight4 = Convert.ToSingle(sVal);
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat4 = this.RigWeight4.ToTons();
                break;
            case "rigweight5":
                this.RigWeight5 = Convert.ToSingle(sVal);
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat5 = this.RigWeight5.ToTons();
                break;
            // Labels are copied unchanged to this field and to the controller's matching string.
            case "rigweightlabel1":
                this.RigWeightLabel1 = sVal;
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString1 = sVal;
                break;
            case "rigweightlabel2":
                this.RigWeightLabel2 = sVal;
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString2 = sVal;
                break;
            case "rigweightlabel3":
                this.RigWeightLabel3 = sVal;
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString3 = sVal;
                break;
            case "rigweightlabel4":
                this.RigWeightLabel4 = sVal;
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString4 = sVal;
                break;
            case "rigweightlabel5":
                this.RigWeightLabel5 = sVal;
                IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString5 = sVal;
                break;
            // The integer is cast to RigType without a range check, so a number with no named
            // member is stored as it is.
            case "type":
                int nType = Convert.ToInt32(sVal);
                this.Type = (RigType)nType;
                break;
            case "lockload":
                this.LockLoad = Convert.ToBoolean(sVal);
                break;
            case "loadlocationx":
                this.LoadLocation.X = Convert.ToSingle(sVal);
                break;
            case "loadlocationy":
                this.LoadLocation.Y = Convert.ToSingle(sVal);
                break;
            case "loadlocationz":
                this.LoadLocation.Z = Convert.ToSingle(sVal);
                break;
            case "tiltupload":
                this.TiltUpLoad = Convert.ToBoolean(sVal);
                break;
            case "tiltuppoint":
                int nTiltUpPoint = Convert.ToInt32(sVal);
                this.TiltUpPoint = (TiltUpPointType)nTiltUpPoint;
                break;

            // These geometry keys are the ones FillPreEngineeredParameters may leave out. A
            // missing key never reaches its case here, so its field keeps its value.
            case "leg1length":
                this.Leg1Length = Convert.ToSingle(sVal);
                break;
            case "leg1height":
                this.Leg1Height = Convert.ToSingle(sVal);
                break;
            case "leg1angle":
                this.Leg1Angle = Convert.ToSingle(sVal);
                break;
            case "leg1dist":
                this.Leg1Dist = Convert.ToSingle(sVal);
                break;
            case "leg2length":
                this.Leg2Length = Convert.ToSingle(sVal);
                break;
            case "leg2height":
                this.Leg2Height = Convert.ToSingle(sVal);
                break;
            case "leg2angle":
                this.Leg2Angle = Convert.ToSingle(sVal);
                break;
            case "leg2dist":
                this.Leg2Dist = Convert.ToSingle(sVal);
                break;
            case "leg3length":
                this.Leg3Length = Convert.ToSingle(sVal);
                break;
            case "leg3height":
                this.Leg3Height = Convert.ToSingle(sVal);
                break;
            case "leg3angle":
                this.Leg3Angle = Convert.ToSingle(sVal);
                break;
            case "leg3dist":
                this.Leg3Dist = Convert.ToSingle(sVal);
                break;
            case "pickpointx":
                this.PickPointX = Convert.ToSingle(sVal);
                break;
            case "pickpointz":
                this.PickPointZ = Convert.ToSingle(sVal);
                break;
            case "pickpointx2":
                this.PickPointX2 = Convert.ToSingle(sVal);
                break;
            case "pickpointz2":
                this.PickPointZ2 = Convert.ToSingle(sVal);
                break;
            case "spreaderdepth":
                this.SpreaderDepth = Convert.ToSingle(sVal);
                break;
            case "spreaderlength":
                this.SpreaderLength = Convert.ToSingle(sVal);
                break;
            case "spreaderwidth":
                this.SpreaderWidth = Convert.ToSingle(sVal);
                break;
            case "spreaderupperholespacing":
                this.SpreaderUpperHoleSpacing = Convert.ToSingle(sVal);
                break;
            case "spreaderlowerholespacing":
                this.SpreaderLowerHoleSpacing = Convert.ToSingle(sVal);
                break;
            case "spreaderupperholey":
                this.SpreaderUpperHoleY = Convert.ToSingle(sVal);
                break;
            case "spreaderlowerholey":
                this.SpreaderLowerHoleY = Convert.ToSingle(sVal);
                break;
            case "spreader2depth":
                this.Spreader2Depth = Convert.ToSingle(sVal);
                break;
            case "spreader2length":
                this.Spreader2Length = Convert.ToSingle(sVal);
                break;
            case "spreader2width":
                this.Spreader2Width = Convert.ToSingle(sVal);
                break;
            case "spreader2upperholespacing":
                this.Spreader2UpperHoleSpacing = Convert.ToSingle(sVal);
                break;
            case "spreader2lowerholespacing":
                this.Spreader2LowerHoleSpacing = Convert.ToSingle(sVal);
                break;
            case "spreader2upperholey":
                this.Spreader2UpperHoleY = Convert.ToSingle(sVal);
                break;
            case "spreader2lowerholey":
                this.Spreader2LowerHoleY = Convert.ToSingle(sVal);
                break;
            case "snatchblocksize":
                this.SnatchBlockSize = Convert.ToSingle(sVal);
                break;
            case "snatchblockdiameter":
                this.SnatchBlockDiameter = Convert.ToSingle(sVal);
                break;
            case "snatchblock2size":
                this.SnatchBlock2Size = Convert.ToSingle(sVal);
                break;
            case "snatchblock2diameter":
                this.SnatchBlock2Diameter = Convert.ToSingle(sVal);
                break;
            case "wraps":
                int nWraps = Convert.ToInt32(sVal);
                this.Wraps = nWraps;
                break;
            case "chokeangle":
                this.ChokeAngle = Convert.ToSingle(sVal);
                break;
            case "loadboundingshape":
                int nLoadBoundingShape = Convert.ToInt32(sVal);
                this.LoadBoundingShape = (Shapes.BoundingShape)nLoadBoundingShape;
                break;
            case "chokepointx":
                this.ChokePoint.X = Convert.ToSingle(sVal);
                break;
            case "chokepointy":
                this.ChokePoint.Y = Convert.ToSingle(sVal);
                break;
            case "chokepointz":
                this.ChokePoint.Z = Convert.ToSingle(sVal);
                break;
            case "wraptopx":
                this.WrapTop.X = Convert.ToSingle(sVal);
                break;
            case "wraptopy":
                this.WrapTop.Y = Convert.ToSingle(sVal);
                break;
            case "wraptopz":
                this.WrapTop.Z = Convert.ToSingle(sVal);
                break;
            case "wrapmidx":
                this.WrapMid.X = Convert.ToSingle(sVal);
                break;
            case "wrapmidy":
                this.WrapMid.Y = Convert.ToSingle(sVal);
                break;
            case "wrapmidz":
                this.WrapMid.Z = Convert.ToSingle(sVal);
                break;
            case "wrapbotx":
                this.WrapBot.X = Convert.ToSingle(sVal);
                break;
            case "wrapboty":
                this.WrapBot.Y = Convert.ToSingle(sVal);
                break;
            case "wrapbotz":
                this.WrapBot.Z = Convert.ToSingle(sVal);
                break;
            case "effectivelegheight":
                this.EffectiveLegHeight = Convert.ToSingle(sVal);
                break;
            case "effectiveleglength":
                this.EffectiveLegLength = Convert.ToSingle(sVal);
                break;
            case "snatchheight":
                this.SnatchHeight = Convert.ToSingle(sVal);
                break;
            case "snatch2height":
                this.Snatch2Height = Convert.ToSingle(sVal);
                break;
            case "snatch3height":
                this.Snatch3Height = Convert.ToSingle(sVal);
                break;
            case "snatchtopx":
                this.SnatchTop.X = Convert.ToSingle(sVal);
                break;
            case "snatchtopy":
                this.SnatchTop.Y = Convert.ToSingle(sVal);
                break;
            case "snatchtopz":
                this.SnatchTop.Z = Convert.ToSingle(sVal);
                break;
            case "snatchmidx":
                this.SnatchMid.X = Convert.ToSingle(sVal);
                break;
            case "snatchmidy":
                this.SnatchMid.Y = Convert.ToSingle(sVal);
                break;
            case "snatchmidz":
                this.SnatchMid.Z = Convert.ToSingle(sVal);
                break;
            case "snatch2topx":
                this.Snatch2Top.X = Convert.ToSingle(sVal);
                break;
            case "snatch2topy":
                this.Snatch2Top.Y = Convert.ToSingle(sVal);
                break;
            case "snatch2topz":
                this.Snatch2Top.Z = Convert.ToSingle(sVal);
                break;
            case "snatch2midx":
                this.Snatch2Mid.X = Convert.ToSingle(sVal);
                break;
            case "snatch2midy":
                this.Snatch2Mid.Y = Convert.ToSingle(sVal);
                break;
            case "snatch2midz":
                this.Snatch2Mid.Z = Convert.ToSingle(sVal);
                break;
            case "snatch3topx":
                this.Snatch3Top.X = Convert.ToSingle(sVal);
                break;
            case "snatch3topy":
                this.Snatch3Top.Y = Convert.ToSingle(sVal);
                break;
            case "snatch3topz":
                this.Snatch3Top.Z = Convert.ToSingle(sVal);
                break;
            case "snatch3midx":
                this.Snatch3Mid.X = Convert.ToSingle(sVal);
                break;
            case "snatch3midy":
                this.Snatch3Mid.Y = Convert.ToSingle(sVal);
                break;
            case "snatch3midz":
                this.Snatch3Mid.Z = Convert.ToSingle(sVal);
                break;
            case "supportinglegs":
                int nSupportingLegs = Convert.ToInt32(sVal);
                this.SupportingLegs = nSupportingLegs;
                break;
            case "slant":
                this.Slant = Convert.ToSingle(sVal);
                break;
            case "userdim1":
                int nUserDim1 = Convert.ToInt32(sVal);
                this.UserDim1 = (UserDimensionType)nUserDim1;
                break;
            case "userdim2":
                int nUserDim2 = Convert.ToInt32(sVal);
                this.UserDim2 = (UserDimensionType)nUserDim2;
                break;
            case "userdim3":
                int nUserDim3 = Convert.ToInt32(sVal);
                this.UserDim3 = (UserDimensionType)nUserDim3;
                break;
            case "numlegs":
                int nNumLegs = Convert.ToInt32(sVal);
                this.NumLegs = nNumLegs;
                // InitializeSlingLegs runs each time a NumLegs line is read, right after the new
                // count is stored. Leg setup therefore follows the loaded count.
                this.InitializeSlingLegs();
                break;
            case "curleg":
                int nCurLeg = Convert.ToInt32(sVal);
                this.CurLeg = nCurLeg;
                // A CurLeg of 0 is raised to 1 when legs exist. This depends on NumLegs having
                // been read earlier in the same pass; if NumLegs is still 0, CurLeg stays 0.
                if ((this.CurLeg == 0) & (this.NumLegs > 0))
                    this.CurLeg = 1;
                break;
            case "curcustomleg":
                int nCurCustomLeg = Convert.ToInt32(sVal);
                this.CurCustomLeg = nCurCustomLeg;
                break;
            case "customlegisselected":
                this.CustomLegIsSelected = Convert.ToBoolean(sVal);
                break;
            default:
                break;
        }
        return sVar;
    }

    /// <summary>
    /// Reads the named value from Load and parses it as a float. A null or empty value gives 0,
    /// while text that float.Parse cannot read throws.
    /// </summary>
    private float GetFloatVar(string _varName)
    {
        var valString = Load.GetVariable(_varName);
        if ((valString != null) && !string.IsNullOrEmpty(valString.ToString()))
        {
            return float.Parse(valString.ToString());
        }
        else
            return 0f;
    }
}
