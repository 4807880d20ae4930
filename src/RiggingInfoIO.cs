/*
 * Reads, captures and writes the rigging section of a lift plan text file. LoadData starts at a
 * "=== Rigging" header and maps lowercased key=value lines onto the public fields. It hands "^^^
 * Load" and "^^^ RiggingLeg" segments to LoadSettingsIO and RiggingLegIO. ApplyLoadedData then
 * pushes offsets, parts of line and weights into the scene's LoadLogic, HookLogic and the
 * RiggingController singleton. To save, SetupSaveData reads those objects back into the fields in
 * pounds and feet, and Save writes them out, with many entries as fixed literals. Defaults and
 * DefaultsFull write template sections without reading or changing any field.
 */
using Battlehub.RTEditor;
using UnityEngine;


// Rigging Class
//  Load Class
//   Weight (Tarra Weight)
//   Rotation Degrees
//   Rotates With Boom
//   Angle
//   COG X
//   COG Y
//   COG Z
//  Rigging Rotation
//  Angle
//  Offset X
//  Offset Y
//  Offset Z
//  Parts of Line
//  Headache Ball Radius
//  Headache Ball Y(Height on Boom) 
//  Weight Of Riggging, Hook, Block, Load Line
//  Weight Rigging x5
// Lock Load, Load X,Load Y,Load Z
// Hook Snap Obj, Hook Snap Height
// Tilt Up Load, Tilt up point
// Leg1Length  Leg1Height Leg1Angle
// Leg2Length  Leg2Height Leg2Angle
// Leg3Length  Leg3Height Leg3Angle
// Leg1Dist Leg2Dist Leg3Dist
// Legs3DMode

public class RiggingInfoIO : LiftPlanIO
{
    /// <summary>
    /// Load pose and centre of gravity. SetupSaveData fills LoadWeight from LoadLogic.Weight
    /// converted with ToLbs, and fills the COG values converted with ToFeet, with Z negated. The
    /// rotation, angle and tilt come from the load's local Euler Y, Z and X.
    /// </summary>
    public float LoadWeight;
    public float LoadRotation;
    public bool LoadRotatesWithBoom;
    public float LoadAngle;
    public float LoadTilt;
    public float LoadCOGX;
    public float LoadCOGY;
    public float LoadCOGZ;
    public float RiggingRotation;
    public float RiggingAngle;

    /// <summary>
    /// Load offsets. SetupSaveData reads them from LoadLogic and negates Y and Z. ApplyLoadedData
    /// writes the stored values straight back to LoadLogic without converting them.
    /// </summary>
    public float OffsetX;
    public float OffsetY;
    public float OffsetZ;
    public int PartsOfLine;

    /// <summary>
    /// Derived from the hook's local Y scale in SetupSaveData: HeadacheBallY is half the scale and
    /// HeadacheBallRadius is the scale times hookRatio.
    /// </summary>
    public float HeadacheBallRadius;
    public float HeadacheBallY;

    /// <summary>
    /// Weights are kept here in pounds (ToLbs on capture) and converted with ToTons when pushed to
    /// the scene. RiggingWeight is the exception: it is copied from the controller without
    /// conversion.
    /// </summary>
    public float RiggingWeight;
    public float HookWeight;
    public float BlockWeight;

    public float LoadLineWeight;

    /// <summary>
    /// Five custom rigging weights, each paired by index with a RiggingCustomWeightFloatN on
    /// RiggingController.
    /// </summary>
    public float RigWeight1;
    public float RigWeight2;
    public float RigWeight3;
    public float RigWeight4;
    public float RigWeight5;

    /// <summary>
    /// Labels paired by index with RigWeight1..5 and with RiggingCustomWeightStringN on the
    /// controller. Their values are copied as raw text and never parsed.
    /// </summary>
    public string RigWeightLabel1;
    public string RigWeightLabel2;
    public string RigWeightLabel3;
    public string RigWeightLabel4;
    public string RigWeightLabel5;

    /// <summary>
    /// Pick point coordinates, filled only from their matching keys in LoadData.
    /// </summary>
    public float PickPointX;
    public float PickPointZ;
    public float PickPointX2;
    public float PickPointZ2;

    /// <summary>
    /// Parsed with int.Parse. Save always writes -1 for it, whatever value the field holds.
    /// </summary>
    public int Type;

    public bool LockLoad;
    public float LoadLocationX;
    public float LoadLocationY;
    public float LoadLocationZ;


    /// <summary>
    /// TiltUpPoint is an integer, and both Save and the templates write it as the fixed value 7.
    /// </summary>
    public bool TiltUpLoad;
    public int TiltUpPoint;


    /// <summary>
    /// SetupSaveData sets Leg1Length and Leg1Height to the same measured hook-to-load distance.
    /// Save writes only those two and a constant Leg1Angle of 90 from this block.
    /// </summary>
    public float Leg1Length;
    public float Leg1Height;
    public float Leg1Angle;
    public float Leg1Dist;

    public float Leg2Length;
    public float Leg2Height;
    public float Leg2Angle;
    public float Leg2Dist;

    public float Leg3Length;
    public float Leg3Height;
    public float Leg3Angle;
    public float Leg3Dist;

    /// <summary>
    /// Two spreader geometries, each read from its own key in LoadData.
    /// </summary>
    public float SpreaderDepth;
    public float SpreaderLength;
    public float SpreaderWidth;
    public float SpreaderUpperHoleSpacing;
    public float SpreaderLowerHoleSpacing;

    public float SpreaderUpperHoleY;
    public float SpreaderLowerHoleY;

    public float Spreader2Depth;
    public float Spreader2Length;
    public float Spreader2Width;
    public float Spreader2UpperHoleSpacing;
    public float Spreader2LowerHoleSpacing;

    public float Spreader2UpperHoleY;
    public float Spreader2LowerHoleY;

    /// <summary>
    /// Sizes and diameters for two snatch blocks, read as floats.
    /// </summary>
    public float SnatchBlockSize;
    public float SnatchBlockDiameter;

    public float SnatchBlock2Size;
    public float SnatchBlock2Diameter;

    /// <summary>
    /// Wraps and LoadBoundingShape are read with int.Parse, so a decimal value in the file throws.
    /// </summary>
    public int Wraps;
    public float ChokeAngle;
    public int LoadBoundingShape;

    /// <summary>
    /// Choke and wrap points are kept as separate X, Y and Z floats, one key per component.
    /// </summary>
    public float ChokePointX;
    public float ChokePointY;
    public float ChokePointZ;

    public float WrapTopX;
    public float WrapTopY;
    public float WrapTopZ;
    public float WrapMidX;
    public float WrapMidY;
    public float WrapMidZ;
    public float WrapBotX;
    public float WrapBotY;
    public float WrapBotZ;

    public float EffectiveLegHeight;
    public float EffectiveLegLength;

    /// <summary>
    /// Snatch heights and their top and mid points for three snatch positions, each one read from
    /// its own key.
    /// </summary>
    public float SnatchHeight;
    public float Snatch2Height;
    public float Snatch3Height;

    public float SnatchTopX;
    public float SnatchTopY;
    public float SnatchTopZ;

    public float SnatchMidX;
    public float SnatchMidY;
    public float SnatchMidZ;

    public float Snatch2TopX;
    public float Snatch2TopY;
    public float Snatch2TopZ;

    public float Snatch2MidX;
    public float Snatch2MidY;
    public float Snatch2MidZ;

    public float Snatch3TopX;
    public float Snatch3TopY;
    public float Snatch3TopZ;

    public float Snatch3MidX;
    public float Snatch3MidY;
    public float Snatch3MidZ;

    /// <summary>
    /// SupportingLegs is stored as a float but parsed with int.Parse, so "1.5" throws while "1" is
    /// accepted.
    /// </summary>
    public float SupportingLegs;
    public float SupportingLeg;
    public float Slant;

    /// <summary>
    /// These are parsed with int.Parse into float fields, so each value must be a whole number in
    /// the file.
    /// </summary>
    public float UserDim1;
    public float UserDim2;
    public float UserDim3;

    /// <summary>
    /// NumLegs must be read before CurLeg for the CurLeg correction in LoadData to see it. Save and
    /// both templates write NumLegs first.
    /// </summary>
    public int NumLegs;
    public float CurLeg;
    public float CurCustomLeg;
    public bool CustomLegIsSelected;

    /// <summary>
    /// loadSettingsIO receives the "^^^ Load" segment and riggingLegIOs collects the accepted leg
    /// segments. Reset clears both, so a later load does not append to legs from an earlier one.
    /// </summary>
    public LoadSettingsIO loadSettingsIO = new LoadSettingsIO();
    public System.Collections.Generic.List<RiggingLegIO> riggingLegIOs = new System.Collections.Generic.List<RiggingLegIO>();

    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        // Once a "^^^" segment has set HasRun, later calls return at once without reading or
        // moving LineNumber.
        if (HasRun) return;

        // The section is entered only when the trimmed current line equals "=== Rigging" exactly.
        // Otherwise nothing is read and LineNumber is left unchanged. Save writes " === Rigging",
        // and the trim makes it match.
        string line = sLines[LineNumber].Trim();

        if (line == "=== Rigging")
        {
            while (LineNumber < sLines.Length - 1)
            {
                LineNumber++;
                line = sLines[LineNumber].Trim();
                // A line containing "***" anywhere ends the section before it reaches the switch,
                // and LineNumber is left on that line.
                if (line.Contains("***"))
                    break;

                if (!HasRun)
                {
                    // Only the key is lowercased, so keys match regardless of case, while values
                    // keep their original text. Keys with no matching case fall through the switch
                    // and are ignored.
                    string varName = LiftPlanIOUtils.VarName(line).ToLower();
                    string varValue = LiftPlanIOUtils.VarValue(line);

                    switch (varName)
                    {
                        // ParseFloat and bool.Parse throw on malformed or empty values, so a
                        // single bad line aborts the rest of the load.
                        case "loadweight": LoadWeight = ParseFloat(varValue); break;
                        case "loadrotation": LoadRotation = ParseFloat(varValue); break;
                        case "loadrotateswithboom": LoadRotatesWithBoom = bool.Parse(varValue); break;
                        case "loadangle": LoadAngle = ParseFloat(varValue); break;
                        case "loadtilt": LoadTilt = ParseFloat(varValue); break;
                        case "loadcogx": LoadCOGX = ParseFloat(varValue); break;
                        case "loadcogy": LoadCOGY = ParseFloat(varValue); break;
                        case "loadcogz": LoadCOGZ = ParseFloat(varValue); break;

                        case "riggingrotation": RiggingRotation = ParseFloat(varValue); break;
                        case "riggingangle": RiggingAngle = ParseFloat(varValue); break;

                        case "offsetx": OffsetX = ParseFloat(varValue); break;
                        case "offsety": OffsetY = ParseFloat(varValue); break;
                        case "offsetz": OffsetZ = ParseFloat(varValue); break;

                        // int.Parse rejects decimals, so "2.0" throws here.
                        case "partsofline": PartsOfLine = int.Parse(varValue); break;

                        case "headacheballradius": HeadacheBallRadius = ParseFloat(varValue); break;
                        case "headachebally": HeadacheBallY = ParseFloat(varValue); break;

                        case "riggingweight": RiggingWeight = ParseFloat(varValue); break;
                        case "hookweight": HookWeight = ParseFloat(varValue); break;
                        case "blockweight": BlockWeight = ParseFloat(varValue); break;

                        case "loadlineweight": LoadLineWeight = ParseFloat(varValue); break;

                        // Unlike the other four custom weights, RigWeight1 is also pushed to the
                        // controller as soon as it is parsed, converted with ToTons.
                        case "rigweight1":
                            RigWeight1 = ParseFloat(varValue);
                            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat1 = RigWeight1.ToTons();
                            break;
                        case "rigweight2":
                            RigWeight2 = ParseFloat(varValue);
                            break;
                        case "rigweight3": RigWeight3 = ParseFloat(varValue); break;
                        case "rigweight4": RigWeight4 = ParseFloat(varValue); break;
                        case "rigweight5": RigWeight5 = ParseFloat(varValue); break;

                        case "rigweightlabel1": RigWeightLabel1 = varValue; break;
                        case "rigweightlabel2": RigWeightLabel2 = varValue; break;
                        case "rigweightlabel3": RigWeightLabel3 = varValue; break;
                        case "rigweightlabel4": RigWeightLabel4 = varValue; break;
                        case "rigweightlabel5": RigWeightLabel5 = varValue; break;

                        // Each of these fields is overwritten by the last occurrence of its key,
                        // so a key repeated in the section keeps only its final value.
                        case "type": Type = int.Parse(varValue); break;
                        case "lockload": LockLoad = bool.Parse(varValue); break;
                        case "loadlocationx": LoadLocationX = ParseFloat(varValue); break;
                        case "loadlocationy": LoadLocationY = ParseFloat(varValue); break;
                        case "loadlocationz": LoadLocationZ = ParseFloat(varValue); break;
                        case "tiltupload": TiltUpLoad = bool.Parse(varValue); break;
                        case "tiltuppoint": TiltUpPoint = int.Parse(varValue); break;
                        case "leg1length": Leg1Length = ParseFloat(varValue); break;
                        case "leg1height": Leg1Height = ParseFloat(varValue); break;
                        case "leg1angle": Leg1Angle = ParseFloat(varValue); break;
                        case "leg1dist": Leg1Dist = ParseFloat(varValue); break;

                        case "leg2length": Leg2Length = ParseFloat(varValue); break;
                        case "leg2height": Leg2Height = ParseFloat(varValue); break;
                        case "leg2angle": Leg2Angle = ParseFloat(varValue); break;
                        case "leg2dist": Leg2Dist = ParseFloat(varValue); break;

                        case "leg3length": Leg3Length = ParseFloat(varValue); break;
                        case "leg3height": Leg3Height = ParseFloat(varValue); break;
                        case "leg3angle": Leg3Angle = ParseFloat(varValue); break;
                        case "leg3dist": Leg3Dist = ParseFloat(varValue); break;

                        case "pickpointx": PickPointX = ParseFloat(varValue); break;
                        case "pickpointz": PickPointZ = ParseFloat(varValue); break;
                        case "pickpointx2": PickPointX2 = ParseFloat(varValue); break;
                        case "pickpointz2": PickPointZ2 = ParseFloat(varValue); break;

                        case "spreaderdepth": SpreaderDepth = ParseFloat(varValue); break;
                        case "spreaderlength": SpreaderLength = ParseFloat(varValue); break;
                        case "spreaderwidth": SpreaderWidth = ParseFloat(varValue); break;
                        case "spreaderupperholespacing": SpreaderUpperHoleSpacing = ParseFloat(varValue); break;
                        case "spreaderlowerholespacing": SpreaderLowerHoleSpacing = ParseFloat(varValue); break;
                        case "spreaderupperholey": SpreaderUpperHoleY = ParseFloat(varValue); break;
                        case "spreaderlowerholey": SpreaderLowerHoleY = ParseFloat(varValue); break;

                        case "spreader2depth": Spreader2Depth = ParseFloat(varValue); break;
                        case "spreader2length": Spreader2Length = ParseFloat(varValue); break;
                        case "spreader2width": Spreader2Width = ParseFloat(varValue); break;
                        case "spreader2upperholespacing": Spreader2UpperHoleSpacing = ParseFloat(varValue); break;
                        case "spreader2lowerholespacing": Spreader2LowerHoleSpacing = ParseFloat(varValue); break;
                        case "spreader2upperholey": Spreader2UpperHoleY = ParseFloat(varValue); break;
                        case "spreader2lowerholey": Spreader2LowerHoleY = ParseFloat(varValue); break;

                        case "snatchblocksize": SnatchBlockSize = ParseFloat(varValue); break;
                        case "snatchblockdiameter": SnatchBlockDiameter = ParseFloat(varValue); break;
                        case "snatchblock2size": SnatchBlock2Size = ParseFloat(varValue); break;
                        case "snatchblock2diameter": SnatchBlock2Diameter = ParseFloat(varValue); break;

                        // int.Parse rejects decimals, so a value such as "2.5" throws here.
                        case "wraps": 
                            int wraps = int.Parse(varValue);
                            Wraps = wraps;
                            break;
                        case "chokeangle": ChokeAngle = ParseFloat(varValue); break;
                        case "loadboundingshape": LoadBoundingShape = int.Parse(varValue); break;

                        case "chokepointx": ChokePointX = ParseFloat(varValue); break;
                        case "chokepointy": ChokePointY = ParseFloat(varValue); break;
                        case "chokepointz": ChokePointZ = ParseFloat(varValue); break;

                        case "wraptopx": WrapTopX = ParseFloat(varValue); break;
                        case "wraptopy": WrapTopY = ParseFloat(varValue); break;
                        case "wraptopz": WrapTopZ = ParseFloat(varValue); break;

                        case "wrapmidx": WrapMidX = ParseFloat(varValue); break;
                        case "wrapmidy": WrapMidY = ParseFloat(varValue); break;
                        case "wrapmidz": WrapMidZ = ParseFloat(varValue); break;

                        case "wrapbotx": WrapBotX = ParseFloat(varValue); break;
                        case "wrapboty": WrapBotY = ParseFloat(varValue); break;
                        case "wrapbotz": WrapBotZ = ParseFloat(varValue); break;

                        case "effectivelegheight": EffectiveLegHeight = ParseFloat(varValue); break;
                        case "effectiveleglength": EffectiveLegLength = ParseFloat(varValue); break;

                        case "snatchheight": SnatchHeight = ParseFloat(varValue); break;
                        case "snatch2height": Snatch2Height = ParseFloat(varValue); break;
                        case "snatch3height": Snatch3Height = ParseFloat(varValue); break;

                        case "snatchtopx": SnatchTopX = ParseFloat(varValue); break;
                        case "snatchtopy": SnatchTopY = ParseFloat(varValue); break;
                        case "snatchtopz": SnatchTopZ = ParseFloat(varValue); break;

                        case "snatchmidx": SnatchMidX = ParseFloat(varValue); break;
                        case "snatchmidy": SnatchMidY = ParseFloat(varValue); break;
                        case "snatchmidz": SnatchMidZ = ParseFloat(varValue); break;

                        case "snatch2topx": Snatch2TopX = ParseFloat(varValue); break;
                        case "snatch2topy": Snatch2TopY = ParseFloat(varValue); break;
                        case "snatch2topz": Snatch2TopZ = ParseFloat(varValue); break;

                        case "snatch2midx": Snatch2MidX = ParseFloat(varValue); break;
                        case "snatch2midy": Snatch2MidY = ParseFloat(varValue); break;
                        case "snatch2midz": Snatch2MidZ = ParseFloat(varValue); break;

                        case "snatch3topx": Snatch3TopX = ParseFloat(varValue); break;
                        case "snatch3topy": Snatch3TopY = ParseFloat(varValue); break;
                        case "snatch3topz": Snatch3TopZ = ParseFloat(varValue); break;

                        case "snatch3midx": Snatch3MidX = ParseFloat(varValue); break;
                        case "snatch3midy": Snatch3MidY = ParseFloat(varValue); break;
                        case "snatch3midz": Snatch3MidZ = ParseFloat(varValue); break;

                        // SupportingLeg, the singular field, has no key here, so LoadData never
                        // sets it.
                        case "supportinglegs": SupportingLegs = int.Parse(varValue); break;
                        case "slant": Slant = ParseFloat(varValue); break;

                        case "userdim1": UserDim1 = int.Parse(varValue); break;
                        case "userdim2": UserDim2 = int.Parse(varValue); break;
                        case "userdim3": UserDim3 = int.Parse(varValue); break;

                        case "numlegs": NumLegs = int.Parse(varValue); break;
                        // A zero leg index is raised to 1 when legs exist. For example, NumLegs=3
                        // followed by CurLeg=0 stores CurLeg=1. If CurLeg appears before NumLegs,
                        // NumLegs is still 0 here and the value stays 0.
                        case "curleg":
                            CurLeg = int.Parse(varValue);
                            if (CurLeg == 0 & NumLegs > 0) CurLeg = 1;
                            break;
                        case "curcustomleg": CurCustomLeg = int.Parse(varValue); break;
                        case "customlegisselected": CustomLegIsSelected = bool.Parse(varValue); break;
                        // HookY and DistanceBetweenLoadAndHook are declared further down the
                        // class, but they are parsed like the others.
                        case "hooky": HookY = ParseFloat(varValue); break;
                        case "distancebetweenloadandhook": DistanceBetweenLoadAndHook = ParseFloat(varValue); break;
                    }
                }
                // The "^^^" check runs after the switch on the same line, so while HasRun is still
                // false that line is offered to the switch first.
                if (line.Contains("^^^"))
                {
                    // Setting HasRun here disables key parsing for the rest of this loop and makes
                    // any later LoadData call return immediately. Segment headers are still
                    // recognised.
                    HasRun = true;
                    // Stripping "^^^ " turns "^^^ Load" into "Load". The comparison is exact, so
                    // only that header goes to loadSettingsIO.
                    string segment = line.Replace("^^^ ", "");
                    if (segment == "Load")
                    {
                        loadSettingsIO.LoadData(ref sLines, ref LineNumber);
                    }

                    // The Load reader may have moved LineNumber, so the line it stopped on is read
                    // again. A leg header at that position is then handled in this same pass.
                    line = sLines[LineNumber].Trim();
                    segment = line.Replace("^^^ ", "");

                    if(segment.Contains("RiggingLeg"))
                    {
                        // A leg is read in full and then kept only if its header contains "Custom"
                        // or its Type is not 2. For example, "^^^ RiggingLeg_2" with Type 2 is
                        // read and then discarded.
                        string sSegment = segment;
                        RiggingLegIO riggingLegIO = new RiggingLegIO();
                        riggingLegIO.LoadData(ref sLines, ref LineNumber);
                        if (sSegment.Contains("Custom") || riggingLegIO.Type != 2)
                        {
                            riggingLegIOs.Add(riggingLegIO);
                        }
                    }
                   
                }
            }
        }
    }

    /// <summary>
    /// Scale factor used by SetupSaveData. A hook Y scale that converts to 4 feet gives a
    /// HeadacheBallRadius of 1.24.
    /// </summary>
    private float hookRatio = 0.31f;

    /// <summary>
    /// Call this after LoadData. It applies nothing unless both a LoadLogic and a HookLogic are
    /// found in the scene. Only offsets, parts of line, line and block weight, and the five custom
    /// weights and labels are applied; the other parsed fields stay in this object.
    /// </summary>
    public void ApplyLoadedData()
    {
        Battlehub.RTEditor.LoadLogic load = GameObject.FindObjectOfType<Battlehub.RTEditor.LoadLogic>();
        HookLogic hookLogic = GameObject.FindObjectOfType<HookLogic>();
        if (null != load && null != hookLogic)
        {
            load.XOffset = OffsetX;
            load.YOffset = OffsetY;
            load.ZOffset = OffsetZ;

            // The pulley logic rebuilds itself from the parsed count through
            // ChangePartsOfLineCount, rather than having a field set directly.
            hookLogic.RollBlockLogic.ChangePartsOfLineCount(PartsOfLine);

            hookLogic.HoistLineWeight = LoadLineWeight.ToTons();
            // The hook's Weight comes from BlockWeight. HookWeight is not applied to the scene.
            hookLogic.Weight = BlockWeight.ToTons();

            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat1 = RigWeight1.ToTons();
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat2 = RigWeight2.ToTons();
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat3 = RigWeight3.ToTons();
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat4 = RigWeight4.ToTons();
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightFloat5 = RigWeight5.ToTons();

            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightString1 = RigWeightLabel1;
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightString2 = RigWeightLabel2;
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightString3 = RigWeightLabel3;
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightString4 = RigWeightLabel4;
            IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingCustomWeightString5 = RigWeightLabel5;
        }
    }

    /// <summary>
    /// The base reset runs first, then the nested load settings and the leg list are cleared.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        loadSettingsIO.Reset();
        riggingLegIOs.Clear();
    }
    /// <summary>
    /// Used when the file has no HookY key. SetupSaveData overwrites it with the hook's world Y in
    /// feet.
    /// </summary>
    public float HookY = 18.0f;

    /// <summary>
    /// Pulls the current scene state into the fields first, then writes them. If no LoadLogic
    /// exists, the fields keep whatever they held, such as values from the last LoadData. No "^^^"
    /// segments are written, so reloading this output fills no load settings or legs.
    /// </summary>
    public void Save()
    {
        SetupSaveData();
        WriteLine(" === Rigging");

        WriteLine("LoadWeight", LoadWeight);
        // Rotation, angle and tilt are written as 0 even though SetupSaveData captures them, so a
        // reload gets 0 whatever the scene held.
        WriteLine("LoadRotation", 0);
        WriteLine("LoadRotatesWithBoom", LoadRotatesWithBoom);
        WriteLine("LoadAngle", 0);
        WriteLine("LoadTilt", 0);
        WriteLine("LoadCOGX", LoadCOGX);
        WriteLine("LoadCOGY", LoadCOGY);
        WriteLine("LoadCOGZ", LoadCOGZ);
        // Literal lines are already in key=value form. OffsetY below is likewise forced to 0
        // despite being captured.
        WriteLine("RiggingRotation=0");
        WriteLine("RiggingAngle=0");
        WriteLine("OffsetX", OffsetX);
        WriteLine("OffsetY", 0);
        WriteLine("OffsetZ", OffsetZ);
        WriteLine("PartsOfLine", PartsOfLine);
        WriteLine("HeadacheBallRadius", HeadacheBallRadius);
        WriteLine("HeadacheBallY", HeadacheBallY);
        WriteLine("RiggingWeight", RiggingWeight);
        WriteLine("HookWeight", HookWeight);
        WriteLine("BlockWeight", BlockWeight);
        WriteLine("LoadLineWeight", LoadLineWeight);
        WriteLine("RigWeight1", RigWeight1);
        WriteLine("RigWeight2", RigWeight2);
        WriteLine("RigWeight3", RigWeight3);
        WriteLine("RigWeight4", RigWeight4);
        WriteLine("RigWeight5", RigWeight5);
        WriteLine("RigWeightLabel1", RigWeightLabel1);
        WriteLine("RigWeightLabel2", RigWeightLabel2);
        WriteLine("RigWeightLabel3", RigWeightLabel3);
        WriteLine("RigWeightLabel4", RigWeightLabel4);
        WriteLine("RigWeightLabel5", RigWeightLabel5);
        // Load Settings
        WriteLine("Type=-1");
        // Load settings are written as fixed values rather than from the fields, so loaded
        // LockLoad or location values are not kept.
        WriteLine("LockLoad=False");
        WriteLine("LoadLocationX=0");
        WriteLine("LoadLocationY=0");
        WriteLine("LoadLocationZ=0");
        WriteLine("TiltUpLoad=False");
        WriteLine("TiltUpPoint=7");

        // Both leg values hold the same measured hook-to-load distance.
        WriteLine("Leg1Length", Leg1Length);
        WriteLine("Leg1Height", Leg1Height);
        WriteLine("Leg1Angle=90");
        // The leg layout keys are fixed. NumLegs=3 comes before CurLeg=1, as the CurLeg correction
        // in LoadData requires.
        WriteLine("SupportingLegs=1");
        WriteLine("Slant=1.570796");
        WriteLine("UserDim1=2");
        WriteLine("UserDim2=3");
        WriteLine("UserDim3=3");
        WriteLine("NumLegs=3");
        WriteLine("CurLeg=1");
        WriteLine("CurCustomLeg=0");
        WriteLine("CustomLegIsSelected=False");
        // This and the following distance come from the measurements taken in SetupSaveData.
        WriteLine("HookY", HookY);

        WriteLine("DistanceBetweenLoadAndHook", DistanceBetweenLoadAndHook);
    }

    /// <summary>
    /// Returns early when the scene has no LoadLogic, leaving every field unchanged. After that,
    /// values are also captured only when a HookLogic is present.
    /// </summary>
    public void SetupSaveData()
    {
        LoadLogic load = GameObject.FindObjectOfType<LoadLogic>();
        if(load == null)
        {
            return;
        }
        GameObject loadGo = load.gameObject;
        HookLogic hookLogic = GameObject.FindObjectOfType<HookLogic>();
        Rigging.RiggingController rigController = IXTELIXSingleton<Rigging.RiggingController>.Instance;
        if (null != load && null != hookLogic)
        {
            LoadWeight = load.Weight.ToLbs();

            // Euler Y becomes the rotation, Z the angle and X the tilt, all in degrees as Unity
            // reports them.
            Vector3 euler = load.transform.localEulerAngles;
            LoadRotation = euler.y;
            LoadAngle = euler.z;
            LoadTilt = euler.x;

            // Z offsets and the COG Z are negated, and so is Y for the offset. A load XOffset of 2
            // and ZOffset of 2 (after ToFeet) become OffsetX=2 and OffsetZ=-2.
            LoadCOGX = load.COGX.ToFeet();
            LoadCOGY = load.COGY.ToFeet();
            LoadCOGZ = -load.COGZ.ToFeet();

            OffsetX = load.XOffset.ToFeet();
            OffsetY = -load.YOffset.ToFeet();
            OffsetZ = -load.ZOffset.ToFeet();

            PartsOfLine = hookLogic.RollBlockLogic.PartsOfLine;

            // A hook Y scale that converts to 4 feet gives HeadacheBallY = 2 and
            // HeadacheBallRadius = 1.24.
            float radius = hookLogic.transform.localScale.y.ToFeet();
            HeadacheBallY = radius * 0.5f;
            HeadacheBallRadius = radius * hookRatio;

            LoadLineWeight = hookLogic.HoistLineWeight.ToLbs();
            // This is read from the singleton without a unit conversion, unlike the hook and line
            // weights beside it.
            RiggingWeight = IXTELIXSingleton<Rigging.RiggingController>.Instance.RiggingWeight;
            HookWeight = hookLogic.Weight.ToLbs();

            // HookWeight and BlockWeight are both taken from the same hookLogic.Weight.
            BlockWeight = hookLogic.Weight.ToLbs();

            RigWeight1 = rigController.RiggingCustomWeightFloat1.ToLbs();
            RigWeight2 = rigController.RiggingCustomWeightFloat2.ToLbs();
            RigWeight3 = rigController.RiggingCustomWeightFloat3.ToLbs();
            RigWeight4 = rigController.RiggingCustomWeightFloat4.ToLbs();
            RigWeight5 = rigController.RiggingCustomWeightFloat5.ToLbs();

            RigWeightLabel1 = rigController.RiggingCustomWeightString1;
            RigWeightLabel2 = rigController.RiggingCustomWeightString2;
            RigWeightLabel3 = rigController.RiggingCustomWeightString3;
            RigWeightLabel4 = rigController.RiggingCustomWeightString4;
            RigWeightLabel5 = rigController.RiggingCustomWeightString5;


            ObjectInfo info = new ObjectInfo();

            info.Init(loadGo);

            // A sphere or Z cylinder uses its diameter as the vertical extent. Every other shape
            // uses ObjectHeight.
            float height = info.ObjectHeight;


            switch (load.MyShape)
            {
                case PossibleShapes.Sphere:
                case PossibleShapes.ZCylinder:
                    height = info.ObjectDiameter;
                    break;
            };


            // The distance is the hook snap object's world Y minus the load's Y plus half its
            // extent. For example, snap at 20, load at 5 and height 4 give 20 - 7 = 13, which is
            // then converted with ToFeet.
            float dist = hookLogic.hookSnapObj.transform.position.y - (load.transform.position.y + height * 0.5f);
            Leg1Length = dist.ToFeet();
            Leg1Height = dist.ToFeet();

            // World Y of the hook itself, not of its snap object.
            HookY = hookLogic.transform.position.y.ToFeet();

            DistanceBetweenLoadAndHook = dist.ToFeet();

        }
    }

    /// <summary>
    /// Writes a minimal template with fixed values and no "^^^" segments, so loading it fills only
    /// the flat fields.
    /// </summary>
    public void Defaults()
    {
        WriteLine(" === Rigging");
        WriteLine("LoadWeight=0");
        WriteLine("LoadRotation=0");
        WriteLine("LoadRotatesWithBoom=True");
        WriteLine("LoadAngle=0");
        WriteLine("LoadCOGX=0");
        WriteLine("LoadCOGY=0");
        WriteLine("LoadCOGZ=0");
        WriteLine("RiggingRotation=0");
        WriteLine("RiggingAngle=0");
        WriteLine("OffsetX=0");
        WriteLine("OffsetY=0");
        WriteLine("OffsetZ=0");
        // A template value of 1 keeps ChangePartsOfLineCount from receiving 0 after a load of
        // these defaults.
        WriteLine("PartsOfLine=1");

        WriteLine("HeadacheBallRadius=1.25");
        WriteLine("HeadacheBallY=2");

        WriteLine("RiggingWeight=0");
        WriteLine("HookWeight=0");
        WriteLine("BlockWeight=0");
        WriteLine("LoadLineWeight=0");
        WriteLine("RigWeight1=0");
        WriteLine("RigWeight2=0");
        WriteLine("RigWeight3=0");
        WriteLine("RigWeight4=0");
        WriteLine("RigWeight5=0");
        WriteLine("RigWeightLabel1=Rigging");
        WriteLine("RigWeightLabel2=Rigging");
        WriteLine("RigWeightLabel3=Rigging");
        WriteLine("RigWeightLabel4=Rigging");
        WriteLine("RigWeightLabel5=Rigging");
        // Load Settings
        WriteLine("Type=0");
        WriteLine("LockLoad=False");
        WriteLine("LoadLocationX=0");
        WriteLine("LoadLocationY=0");
        WriteLine("LoadLocationZ=0");
        WriteLine("TiltUpLoad=False");
        WriteLine("TiltUpPoint=7");

        WriteLine("Leg1Length=8");
        WriteLine("Leg1Height=8");
        WriteLine("Leg1Angle=90");
        WriteLine("SupportingLegs=1");
        WriteLine("Slant=1.570796");
        WriteLine("UserDim1=1");
        WriteLine("UserDim2=3");
        WriteLine("UserDim3=3");
        WriteLine("NumLegs=3");
        WriteLine("CurLeg=1");
        WriteLine("CurCustomLeg=0");
        WriteLine("CustomLegIsSelected=False");
        // These two values override the field default of 18 for HookY when this template is
        // loaded.
        WriteLine("HookY=12.34001");

        WriteLine("DistanceBetweenLoadAndHook=8.000023");
    }

    /// <summary>
    /// A fuller template that adds a Load segment and three leg segments. Its keys are indented,
    /// which LoadData tolerates because every line is trimmed before matching.
    /// </summary>
    public void DefaultsFull()
    {
        WriteLine(" === Rigging");
        WriteLine("  LoadWeight=0");
        WriteLine("  LoadRotation=0");
        // These boolean values match the minimal template, since the parser uses bool.Parse on
        // them.
        WriteLine("  LoadRotatesWithBoom=True");
        WriteLine("  LoadAngle=0");
        WriteLine("  LoadCOGX=0");
        WriteLine("  LoadCOGY=0");
        WriteLine("  LoadCOGZ=0");
        WriteLine("  RiggingRotation=0");
        WriteLine("  RiggingAngle=0");
        WriteLine("  OffsetX=0");
        WriteLine("  OffsetY=0");
        WriteLine("  OffsetZ=0");
        WriteLine("  PartsOfLine=1");

        WriteLine("  HeadacheBallRadius=1");
        WriteLine("  HeadacheBallY=2");

        WriteLine("  RiggingWeight=0");
        WriteLine("  HookWeight=0");
        WriteLine("  BlockWeight=0");
        WriteLine("  LoadLineWeight=0");
        WriteLine("  RigWeight1=0");
        WriteLine("  RigWeight2=0");
        WriteLine("  RigWeight3=0");
        WriteLine("  RigWeight4=0");
        WriteLine("  RigWeight5=0");
        WriteLine("  RigWeightLabel1=Rigg");
        WriteLine("  RigWeightLabel2=Rigg");
        WriteLine("  RigWeightLabel3=Rigg");
        WriteLine("  RigWeightLabel4=Rigg");
        WriteLine("  RigWeightLabel5=Rigg");
        // Load Settings
        WriteLine("  Type=0");
        WriteLine("  LockLoad=False");
        WriteLine("  LoadLocationX=0");
        WriteLine("  LoadLocationY=0");
        WriteLine("  LoadLocationZ=0");
        WriteLine("  TiltUpLoad=False");
        WriteLine("  TiltUpPoint=7");
        // This template has no Leg1, HookY or distance keys, so LoadData leaves those fields as
        // they were.
        WriteLine("  Slant=1.570796");
        WriteLine("  UserDim1=0");
        WriteLine("  UserDim2=0");
        WriteLine("  UserDim3=0");
        WriteLine("  NumLegs=3");
        WriteLine("  CurLeg=1");
        WriteLine("  CurCustomLeg=0");
        WriteLine("  CustomLegIsSelected=False");
        //Loads
        WriteLine("  ^^^ Load");
        WriteLine("   Type=CRPP_BaseObjec");
        WriteLine("   Name=");
        WriteLine("   Exists=False");
        WriteLine("   Description=Load");
        WriteLine("   Color=");
        WriteLine("   X=0");
        WriteLine("   Y=0");
        WriteLine("   Z=0");
        WriteLine("   Level=0");
        // Leg 1 Hook ------------------------
        WriteLine("  ^^^ RiggingLeg_1");
        WriteLine("   Type=1");
        WriteLine("   PrimaryQuantity=1");
        WriteLine("   UpperQuantity=1");
        WriteLine("   LowerQuantity=1");

        // The "###" subsection belongs to the leg, and the RiggingLegIO reader handles it rather
        // than this class.
        WriteLine("   ### PrimaryObject");
        WriteLine("    Exists=True");
        WriteLine("    ObjType=");
        WriteLine("    ObjSubType=");
        WriteLine("    ObjFilename=");
        WriteLine("    ObjName=");
        WriteLine("    GraphicFilename=");
        WriteLine("    Name=Hook");
        WriteLine("    Size=1");
        WriteLine("    Width=0");
        WriteLine("    Weight=0");
        WriteLine("    Capacity=0");
        WriteLine("    Flip=False");
        WriteLine("    Rotate=False");
        WriteLine("    SlingType=0");
        // Leg 2 Between Hook and block ------------------------
        WriteLine("  ^^^ RiggingLeg_2");
        WriteLine("   Type=2");
        WriteLine("   PrimaryQuantity=1");
        WriteLine("   UpperQuantity=1");
        WriteLine("   LowerQuantity=1");

        WriteLine("   ### PrimaryObject");
        WriteLine("    Exists=True");
        WriteLine("    ObjType=");
        WriteLine("    ObjSubType=");
        WriteLine("    ObjFilename=");
        WriteLine("    ObjName=");
        WriteLine("    GraphicFilename=");
        WriteLine("    Name=Sling");
        WriteLine("    Size=1");
        WriteLine("    Width=0.26");
        WriteLine("    Weight=0");
        WriteLine("    Capacity=0");
        WriteLine("    Flip=False");
        WriteLine("    Rotate=False");
        WriteLine("    SlingType=0");
        // Leg 3 Between load and block ------------------------
        WriteLine("  ^^^ RiggingLeg_3");
        WriteLine("   Type=4");
        WriteLine("   PrimaryQuantity=1");
        WriteLine("   UpperQuantity=1");
        WriteLine("   LowerQuantity=1");

        WriteLine("   ### PrimaryObject");
        WriteLine("    Exists=True");
        WriteLine("    ObjType=");
        WriteLine("    ObjSubType=");
        WriteLine("    ObjFilename=");
        WriteLine("    ObjName=");
        WriteLine("    GraphicFilename=");
        WriteLine("    Name=");
        WriteLine("    Size=1");
        WriteLine("    Width=0");
        WriteLine("    Weight=0");
        WriteLine("    Capacity=0");
        WriteLine("    Flip=False");
        WriteLine("    Rotate=False");
        WriteLine("    SlingType=0");
    }

    /// <summary>
    /// SetupSaveData fills this with the same measured distance as Leg1Length, and Save writes it
    /// last.
    /// </summary>
    public float DistanceBetweenLoadAndHook;
}
