/*
 * Reads and writes one rigging hardware block of a lift plan text file, using public fields as the
 * staging area shared by parsing and writing. LoadData fills the fields from key lines until
 * HasBreak reports the end of the block. Each save method takes a scene object, copies what it
 * needs into the fields, and then writes a "###" header followed by its key lines. Fields are
 * never cleared between calls, so a key that a save path does not assign is written with the value
 * left from earlier use of the same instance.
 */
using System;
using UnityEngine;
using Rigging;

public class RiggingHardwareObjIO : LiftPlanIO
{
    /// <summary>
    /// Reading starts at the line after LineNumber, and the current line is not checked. Once
    /// HasBreak accepts a line, HasRun is set and LineNumber stays on that line, so any later call
    /// on this instance returns at once.
    /// </summary>
    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        if (HasRun)
            return;
        while (LineNumber < sLines.Length - 1)
        {
            LineNumber = LineNumber + 1;
            var sLine = sLines[LineNumber].Trim();
            if (HasBreak(sLine))
            {
                HasRun = true;
                return;
            }
            // Keys with no case are skipped, including SlingType and ExtraRotation, which the save
            // methods write. float.Parse, int.Parse and bool.Parse throw on malformed values.
            var varName = LiftPlanIOUtils.VarName(sLine);
            var varValue = LiftPlanIOUtils.VarValue(sLine);
            switch (varName)
            {
                case "Type":
                    Type = varValue;
                    break;
                case "PrimaryQuantity":
                    PrimaryQuantity = float.Parse(varValue);
                    break;
                case "UpperQuantity":
                    UpperQuantity = float.Parse(varValue);
                    break;
                case "LowerQuantity":
                    LowerQuantity = float.Parse(varValue);
                    break;
                case "Exists":
                    Exists = bool.Parse(varValue);
                    break;
                case "X":
                    X = float.Parse(varValue);
                    break;
                case "Y":
                    Y = float.Parse(varValue);
                    break;
                case "Z":
                    Z = float.Parse(varValue);
                    break;
                case "X2":
                    X2 = float.Parse(varValue);
                    break;
                case "Y2":
                    Y2 = float.Parse(varValue);
                    break;
                case "Z2":
                    Z2 = float.Parse(varValue);
                    break;
                case "MirrorX":
                    MirrorX = bool.Parse(varValue);
                    break;
                case "MirrorZ":
                    MirrorZ = bool.Parse(varValue);
                    break;
                case "PartsOfLine":
                    PartsOfLine = int.Parse(varValue);
                    break;
                case "HeadacheBallRadius":
                    HeadacheBallRadius = float.Parse(varValue);
                    break;
                case "HeadacheBallY":
                    HeadacheBallY = float.Parse(varValue);
                    break;
                case "HookWeight":
                    HookWeight = float.Parse(varValue);
                    break;
                case "BlockWeight":
                    BlockWeight = float.Parse(varValue);
                    break;
                case "LoadLineWeight":
                    LoadLineWeight = float.Parse(varValue);
                    break;
                case "Size":
                    Size = float.Parse(varValue);
                    break;
                case "Width":
                    Width = float.Parse(varValue);
                    break;
                case "WrapDirection":
                    WrapDirection = int.Parse(varValue);
                    break;
                case "WrapLegHeight":
                    WrapLegHeight = float.Parse(varValue);
                    break;
                case "NumWraps":
                    NumWraps = float.Parse(varValue);
                    break;
                case "WrapSpacing":
                    WrapSpacing = float.Parse(varValue);
                    break;
                case "Name":
                    Name = varValue;
                    break;
                case "Color":
                    Color = varValue;
                    break;
                case "Level":
                    Level = int.Parse(varValue);
                    break;
                case "SpreaderType":
                    SpreaderType = int.Parse(varValue);
                    break;
                case "Length":
                    Length = float.Parse(varValue);
                    break;
                case "Depth":
                    Depth = float.Parse(varValue);
                    break;
                case "UpperLugCount":
                    UpperLugCount = int.Parse(varValue);
                    break;
                case "LowerLugCount":
                    LowerLugCount = int.Parse(varValue);
                    break;
                case "UpperHoleSpacing":
                    UpperHoleSpacing = float.Parse(varValue);
                    break;
                case "LowerHoleSpacing":
                    LowerHoleSpacing = float.Parse(varValue);
                    break;
                case "UpperHoleFromTop":
                    UpperHoleFromTop = float.Parse(varValue);
                    break;
                case "LowerHoleFromBottom":
                    LowerHoleFromBottom = float.Parse(varValue);
                    break;
                case "Rotation":
                    Rotation = float.Parse(varValue);
                    break;
                case "Angle":
                    Angle = float.Parse(varValue);
                    break;
                case "SnatchType":
                    SnatchType = int.Parse(varValue);
                    break;
                case "Diameter":
                    Diameter = float.Parse(varValue);
                    break;
                case "SheaveWidth":
                    SheaveWidth = float.Parse(varValue);
                    break;
                case "Tilt":
                    Tilt = float.Parse(varValue);
                    break;
                case "ObjType":
                    ObjType = varValue;
                    break;
                case "ObjSubType":
                    ObjSubType = varValue;
                    break;
                case "ObjFilename":
                    ObjFilename = varValue;
                    break;
                case "GraphicFilename":
                    GraphicFilename = varValue;
                    break;
                case "ObjName":
                    ObjName = varValue;
                    break;
                case "DefaultSize":
                    DefaultSize = float.Parse(varValue);
                    break;
                case "Rotate":
                    Rotate = bool.Parse(varValue);
                    break;
                case "Flip":
                    Flip = bool.Parse(varValue);
                    break;
                case "Weight":
                    Weight = float.Parse(varValue);
                    break;
                case "Capacity":
                    Capacity = float.Parse(varValue);
                    break;
                case "HardwareAngle":
                    HardwareAngle = float.Parse(varValue);
                    break;
                case "HardwareRotation":
                    HardwareRotation = float.Parse(varValue);
                    break;
            }
        }
    }

    /// <summary>
    /// Public staging fields shared by LoadData and the save methods; their names match the keys in
    /// the file.
    /// </summary>
    public string Type;
    public string Name;
    public bool Exists;
    public string Color;
    public string ObjType;
    public string ObjSubType;
    public string ObjFilename;
    public string ObjName;
    public float DefaultSize;
    public string GraphicFilename;
    public float Weight;
    public float Capacity;
    public bool Flip;
    public bool Rotate;
    /// <summary>
    /// The non-sling branch of SavePrimaryObject writes this as its integer. Nothing in this class
    /// assigns it, so it stays WireRope (0) unless set from outside.
    /// </summary>
    public SlingTypes SlingType;
    public float HardwareAngle;
    public float HardwareRotation;
    /// <summary>
    /// The integer values are what appear in the file, so existing members must keep their numbers.
    /// </summary>
    public enum SlingTypes
    {
        WireRope = 0,
        Synthetic = 1,
        Chain = 2
    }
    public float PrimaryQuantity;
    public float UpperQuantity;
    public float LowerQuantity;
    public float X;
    public float Y;
    public float Z;
    public float X2;
    public float Y2;
    public float Z2;
    public bool MirrorX;
    public bool MirrorZ;
    public int PartsOfLine;
    public float HeadacheBallRadius;
    public float HeadacheBallY;
    public float HookWeight;
    public float BlockWeight;
    public float LoadLineWeight;
    public float Size;
    public float Width;
    public int WrapDirection;
    public float WrapLegHeight;
    public float NumWraps;
    public float WrapSpacing;
    public int Level;
    public int SpreaderType;
    public float Length;
    public float Depth;
    public int UpperLugCount;
    public int LowerLugCount;
    public float UpperHoleSpacing;
    public float LowerHoleSpacing;
    public float UpperHoleFromTop;
    public float LowerHoleFromBottom;
    public float Rotation;
    public float Angle;
    public int SnatchType;
    public float Diameter;
    public float SheaveWidth;
    public float Tilt;

    /// <summary>
    /// Writes the "### PrimaryObject" block for a leg. Sling legs take their values from
    /// SaveSlingData. Spreader, snatch block and load legs write their own name, weight and
    /// capacity, with the other keys fixed. Any other leg type writes nothing.
    /// </summary>
    public void SavePrimaryObject(RiggingLayer riggingLayer, BaseLogic layerObject, RiggingLegIO.LegType legType)
    {
        if (legType == RiggingLegIO.LegType.Sling)
        {
            SaveSlingData(riggingLayer, layerObject);

            // SaveSlingData must run first because the writes below read the fields it fills.
            WriteLine("### PrimaryObject");

            WriteLine("Exists=True");
            WriteLine("ObjType", ObjType);
            WriteLine("ObjSubType", ObjSubType);
            WriteLine("ObjFilename", ObjFilename);
            WriteLine("ObjName", ObjName);
            // GraphicFilename and SlingType are written as fixed values here, whatever the staged
            // fields hold.
            WriteLine("GraphicFilename=");
            WriteLine("Name", Name);
            WriteLine("Size", Size, false);
            WriteLine("Width", Width, false);
            WriteLine("Weight", Weight, false);
            WriteLine("Capacity", Capacity, false);
            WriteLine("Flip", Flip);
            WriteLine("Rotate", Rotate);
            WriteLine("SlingType=0");
            WriteLine("WrapDirection", WrapDirection);
            WriteLine("WrapLegHeight", WrapLegHeight, false);
            WriteLine("NumWraps", NumWraps, false);
            WriteLine("WrapSpacing", WrapSpacing, false);
        }
        else if (legType == RiggingLegIO.LegType.Spreader || legType == RiggingLegIO.LegType.SnatchBlock || legType == RiggingLegIO.LegType.Load)
        {
            Name = layerObject.MyDisplayName;
            // Weight is converted with ToLbs, while Capacity is written as stored on the object.
            Weight = layerObject.Weight.ToLbs();
            Capacity = layerObject.Capacity;
            WriteLine("### PrimaryObject");
            WriteLine("Exists=True");
            WriteLine("ObjType=");
            WriteLine("ObjSubType=");
            WriteLine("ObjFilename=");
            WriteLine("ObjName=");
            WriteLine("GraphicFilename=");
            WriteLine("Name", Name);
            WriteLine("Size=1");
            WriteLine("Width=0");
            WriteLine("Weight", Weight, false);
            WriteLine("Capacity", Capacity, false);
            WriteLine("Flip=False");
            WriteLine("Rotate=False");
            WriteLine("SlingType", (int)SlingType);
        }

    }

    /// <summary>
    /// Fills the staging fields for a sling leg. Catalog hardware on the layer's middle object
    /// takes priority; without it, or when its subType is null, the sling's own name, diameter,
    /// weight and capacity are used. layerObject must carry a SlingLogic, because every branch
    /// reads it.
    /// </summary>
    private void SaveSlingData(RiggingLayer riggingLayer, BaseLogic layerObject)
    {
        var middleObj = riggingLayer.middleObj;
        var sling = layerObject.GetComponent<SlingLogic>();
        if (middleObj != null && middleObj.subType != null)
        {
            // Custom middle objects keep their own name and weight; only the width comes from the
            // sling diameter.
            if (middleObj.subType == "_custom")
            {
                ObjType = middleObj.type;
                ObjSubType = middleObj.subType;
                ObjFilename = middleObj.filename;
                ObjName = middleObj.name;
                Name = middleObj.name;
                Size = 1f;
                Width = sling.SlingDiameter.ToFeet(false);
                Weight = middleObj.weight.ToLbs();
                Capacity = middleObj.capacity;
            }
            else
            {
                // The leg length in feet is passed through MathUtil.NearestRound with step 1 and
                // cast to int; it becomes both Size and the length in the name.
                var legLength = (int) MathUtil.NearestRound(sling.GetLegLength().ToFeet(false), 1f);
                ObjType = middleObj.type;
                ObjSubType = middleObj.subType;
                ObjFilename = middleObj.filename;
                ObjName = middleObj.name;
                // Catalog names carry a 3' length, which is replaced with the actual leg length; a
                // leg length of 12 turns 3' into 12'.
                ObjName = ObjName.Replace("3'", legLength + "'");
                
                Name = ObjSubType + " " + ObjFilename + " " + ObjName;
                Size = legLength;
                Width = middleObj.width;
                // Weight scales linearly against that 3-foot entry: a catalog weight of 6 with
                // Size 12 gives 6 / 3 * 12 = 24.
                Weight = middleObj.weight / 3f * Size;
                Capacity = middleObj.capacity;
            }
            // Flip is true for any non-zero angle; Rotate is true unless the rotation is exactly
            // 90.
            Flip = middleObj.angle == 0f ? false : true;
            Rotate = middleObj.rotation == 90f ? false : true;
            HardwareAngle = middleObj.angle;
            HardwareRotation = middleObj.rotation;
        }
        else
        {
            // With no catalog object, ObjType, ObjSubType, ObjFilename, ObjName, Flip and Rotate
            // are not assigned here and keep their previous values.
            Name = sling.MyDisplayName;
            Size = 1f;
            Width = sling.SlingDiameter.ToFeet(false);
            Weight = sling.Weight.ToLbs();
            Capacity = sling.Capacity;
        }

        // Wrap settings come from the sling in every case. NumWraps is 0 when the sling has no
        // hitch, whatever NumOfWraps holds.
        WrapDirection = (int) sling.WrapDirection;
        WrapLegHeight = sling.BasketHitchLegHeight.ToFeet(false);
        NumWraps = sling.HasHitch ? sling.NumOfWraps : 0f;
        WrapSpacing = sling.WrapSpacing.ToFeet(false);
    }

    /// <summary>
    /// Writes a "### CustomPrimaryObject" block describing spreader bar or snatch block geometry;
    /// other leg types write nothing. The matching component must be present on layerObject.
    /// </summary>
    public void SaveCustomPrimaryObject(RiggingLayer riggingLayer, BaseLogic layerObject, RiggingLegIO.LegType legType)
    {
        switch (legType)
        {
            case RiggingLegIO.LegType.Spreader:
                WriteLine("### CustomPrimaryObject");
                var spreaderbar = layerObject.GetComponent<SpreaderbarLogic>();
                Type = "CrppObj_SpreaderBar";
                // The bar's local scale, converted to feet, gives its dimensions: z is the length,
                // y the depth and x the width.
                var scale = spreaderbar.transform.localScale.ToFeet();
                Length = scale.z;
                Depth = scale.y;
                Width = scale.x;
                UpperLugCount = spreaderbar.UpperLiftingLugCount;
                LowerLugCount = spreaderbar.LowerLiftingLugCount;
                UpperHoleSpacing = spreaderbar.DistanceBetweenUpperHoles.ToFeet(false);
                LowerHoleSpacing = spreaderbar.DistanceBetweenLowerHoles.ToFeet(false);
                UpperHoleFromTop = spreaderbar.YUpperDistance.ToFeet(false);
                LowerHoleFromBottom = spreaderbar.YLowerDistance.ToFeet(false);
                // ToHtmlStringRGB returns six hex digits with no prefix, so "#" is added; pure red
                // becomes #FF0000.
                Color = "#" + ColorUtility.ToHtmlStringRGB(spreaderbar.CurrentColor);

                WriteLine("Type", Type);
                // Name, Exists, position, level, spreader type, rotation and angle are written as
                // fixed values rather than taken from the object.
                WriteLine("Name=");
                WriteLine("Exists=False");
                WriteLine("Color", Color);
                WriteLine("X=0");
                WriteLine("Y=0");
                WriteLine("Z=0");
                WriteLine("Level=99");
                WriteLine("SpreaderType=0");
                WriteLine("Length", Length, false);
                WriteLine("Width", Width, false);
                WriteLine("Depth", Depth, false);
                WriteLine("UpperLugCount", UpperLugCount);
                WriteLine("LowerLugCount", LowerLugCount);
                WriteLine("UpperHoleSpacing", UpperHoleSpacing, false);
                WriteLine("LowerHoleSpacing", LowerHoleSpacing, false);
                WriteLine("UpperHoleFromTop", UpperHoleFromTop, false);
                WriteLine("LowerHoleFromBottom", LowerHoleFromBottom, false);
                WriteLine("Rotation=0");
                WriteLine("Angle=0");
                break;
            case RiggingLegIO.LegType.SnatchBlock:
                WriteLine("### CustomPrimaryObject");
                var snatchBlock = layerObject.GetComponent<SnatchBlockLogic>();
                Type = "CrppObj_SnatchBlock";
                Size = snatchBlock.Size.ToFeet(false);
                Diameter = snatchBlock.Diameter.ToFeet(false);
                // SheaveWidth is read from the CrppObj_SnatchBlock component as stored, without
                // the ToFeet conversion applied to Size and Diameter.
                SheaveWidth = snatchBlock.GetComponent<CrppObj_SnatchBlock>().SheaveWidth;
                Color = "#" + ColorUtility.ToHtmlStringRGB(snatchBlock.CurrentColor);

                WriteLine("Type", Type);
                WriteLine("Name=");
                WriteLine("Exists=False");
                WriteLine("Color", Color);
                WriteLine("X=0");
                WriteLine("Y=0");
                WriteLine("Z=0");
                WriteLine("Level=99");
                WriteLine("SnatchType=0");
                WriteLine("Size", Size, false);
                WriteLine("Diameter", Diameter, false);
                WriteLine("SheaveWidth", SheaveWidth, false);
                WriteLine("Rotation=0");
                WriteLine("Angle=0");
                WriteLine("Tilt=0");
                WriteLine("ExtraRotation=0");
                break;
        }
    }

    /// <summary>
    /// Writes one "### UpperObject_&lt;index&gt;" or "### LowerObject_&lt;index&gt;" block. A
    /// non-null dtoModel replaces the staged fields first. With null, the block repeats whatever
    /// the fields already hold, so Exists depends on earlier use of this instance.
    /// </summary>
    public void SaveUpperLowerObject(int index, bool isUpper, RiggingHardwareDTOModel dtoModel, bool isLoad)
    {
        if (dtoModel != null)
        {
            ObjType = dtoModel.type;
            ObjSubType = dtoModel.subType;
            ObjFilename = dtoModel.filename;
            ObjName = dtoModel.name;
            // Name joins type, subtype and name with spaces; custom items use their name alone.
            Name = dtoModel.type + " " + dtoModel.subType + " " + dtoModel.name;
            if (dtoModel.subType == "_custom")
            {
                Name = dtoModel.name;
            }
            GraphicFilename = dtoModel.graphicFilename;
            Size = dtoModel.size;
            Width = dtoModel.width;
            Weight = dtoModel.weight;
            Capacity = dtoModel.capacity;
            // Loads use a different Flip and Rotate mapping from other hardware. With angle 0 and
            // rotation 90, a load gets Flip=True and Rotate=False, while other hardware gets
            // Flip=False and Rotate=True.
            if (isLoad)
            {
                Flip = dtoModel.angle == 0f ? true : false;
                Rotate = dtoModel.rotation == 90f ? false : true;
            }
            else
            {
                Flip = dtoModel.angle == 0f ? false : true;
                Rotate = dtoModel.rotation == 90f ? true : false;
            }
            HardwareAngle = dtoModel.angle;
            HardwareRotation = dtoModel.rotation;
        }

        if (isUpper)
            WriteLine("### UpperObject_" + index);
        else
            WriteLine("### LowerObject_" + index);

        // The block counts as present when any of type, subtype or filename is non-empty; ObjName
        // alone does not make it exist.
        var exists = (!string.IsNullOrEmpty(ObjType) || !string.IsNullOrEmpty(ObjSubType) || !string.IsNullOrEmpty(ObjFilename));

        WriteLine("Exists", exists);
        WriteLine("ObjType", ObjType);
        WriteLine("ObjSubType", ObjSubType);
        WriteLine("ObjFilename", ObjFilename);
        WriteLine("ObjName", ObjName);
        WriteLine("GraphicFilename", GraphicFilename);
        WriteLine("Name", Name);
        WriteLine("Size", Size, false);
        WriteLine("Width", Width, false);
        WriteLine("Weight", Weight, false);
        WriteLine("Capacity", Capacity, false);
        WriteLine("Flip", Flip);
        WriteLine("Rotate", Rotate);
        WriteLine("HardwareAngle", HardwareAngle, false);
        WriteLine("HardwareRotation", HardwareRotation, false);
        WriteLine("SlingType=0");
    }
}
