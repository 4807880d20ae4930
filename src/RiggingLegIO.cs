/*
 * Reads, rebuilds and writes one rigging leg of a lift plan, which may be a hook, sling, spreader
 * bar, snatch block, load or custom rig point, together with up to three hardware items above it
 * and three below it. LoadData fills the public fields from text lines and hands each "###"
 * sub-block to a RiggingHardwareObjIO. CreateCustomLegs then asks the scene manager's command line
 * to build the sling, spreader bar or snatch block, and stores the new ID. CreateCustomHardware
 * finds that object by the same ID and adds its hardware, so it must run after CreateCustomLegs.
 * Save, SaveCustomRigPoints and Defaults work the other way: they read the live scene, turn
 * positions into hook-relative values and write them as text.
 */
using Battlehub.RTEditor;
using System;
using UnityEngine;

public class RiggingLegIO : LiftPlanIO
{
    //header 1
    public int ID;
    /// <summary>
    /// Holds a LegType value as an int. SaveRiggingLeg overwrites it from the layer type before the
    /// primary objects are saved.
    /// </summary>
    public int Type;
    public float PrimaryQuantity;
    public float UpperQuantity;
    public float LowerQuantity;
    //hook relation position
    public float X;
    public float Y;
    public float Z;
    /// <summary>
    /// Lower attachment point, in the same hook-relative form as X, Y and Z.
    /// </summary>
    public float X2;
    public float Y2;
    public float Z2;
    //rigged point position
    public float RD_X;
    public float RD_Y;
    public float RD_Z;
    public float RD_X2;
    public float RD_Y2;
    public float RD_Z2;

    /// <summary>
    /// Angle, Rotation and Tilt come from the object's local Euler z, y and x angles, in that
    /// order.
    /// </summary>
    public float Angle;
    public float Rotation;
    public float Tilt;

    /// <summary>
    /// Read from the file, but CreateCustomLegs always sends false for spreader bars and snatch
    /// blocks.
    /// </summary>
    public bool MirrorX;
    public bool MirrorZ;
    //main object (sling, spreader, snatchblock)
    public RiggingHardwareObjIO PrimaryObject = new RiggingHardwareObjIO();
    /// <summary>
    /// Spreader bar and snatch block size, colour and hole data are read from this block.
    /// PrimaryObject supplies only their name and weight.
    /// </summary>
    public RiggingHardwareObjIO CustomPrimaryObject = new RiggingHardwareObjIO();
    ////upper objects
    public RiggingHardwareObjIO[] UpperObjs = new RiggingHardwareObjIO[3];
    ////lower objects
    public RiggingHardwareObjIO[] LowersObjs = new RiggingHardwareObjIO[3];

    /// <summary>
    /// Custom shares the value 0 with None. A leg written by SaveCustomRigPoints with Type 0 is
    /// therefore not built by CreateCustomLegs, and CreateCustomHardware returns at once for it.
    /// </summary>
    public enum LegType
    {
        None,
        Hook,
        Sling,
        Spreader,
        Load,
        SnatchBlock,
        Custom = 0
    }

    /// <summary>
    /// Leaves LineNumber on the last line it used, so the caller's next step reads the following
    /// section. HasRun keeps a second call from reading again. Every key=value line of the leg must
    /// come before its first "###" block, because meeting a "###" block ends the key reading.
    /// </summary>
    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        if(HasRun)
        {
            return;
        }
        // The "- 1" bound keeps the increment below in range. If the lines run out before a "^^^"
        // or "###" marker, HasRun stays false.
        while (LineNumber < sLines.Length - 1)
        {
            //go to next line
            LineNumber += 1;
            // The line at LineNumber when the method is entered is the leg's own header, and it is
            // skipped because the loop moves forward before reading.
            string _Line = sLines[LineNumber].Trim();
            //start of the next section - stop
            if (_Line.Contains("^^^"))
            {
                // Stops on the next section's header without using it, so the caller can read that
                // header itself.
                HasRun = true;
                break;
            }
            else if(_Line.Contains("###"))
            {
                // These checks run once, in a fixed order. After each child loader moves
                // LineNumber, _Line is read again so the next check sees where that child stopped.
                // Blocks must therefore appear as primary, custom primary, upper 1..3, lower 1..3,
                // and a block out of that order is not read here.
                if(_Line.Contains("PrimaryObject"))
                {
                    PrimaryObject.LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("CustomPrimaryObject"))
                {
                    CustomPrimaryObject.LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("UpperObject_1"))
                {
                    // A new object is made for each slot found, so any earlier entry in that slot
                    // is replaced.
                    UpperObjs[0] = new RiggingHardwareObjIO();
                    UpperObjs[0].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("UpperObject_2"))
                {
                    UpperObjs[1] = new RiggingHardwareObjIO();
                    UpperObjs[1].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("UpperObject_3"))
                {
                    UpperObjs[2] = new RiggingHardwareObjIO();
                    UpperObjs[2].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("LowerObject_1"))
                {
                    LowersObjs[0] = new RiggingHardwareObjIO();
                    LowersObjs[0].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("LowerObject_2"))
                {
                    LowersObjs[1] = new RiggingHardwareObjIO();
                    LowersObjs[1].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                if (_Line.Contains("LowerObject_3"))
                {
                    LowersObjs[2] = new RiggingHardwareObjIO();
                    LowersObjs[2].LoadData(ref sLines, ref LineNumber);
                    _Line = sLines[LineNumber].Trim();
                }
                // Steps back one line so that the caller's own "next line" step lands on the line
                // where the last child loader stopped.
                LineNumber -= 1;
                HasRun = true;
                break;
            }
            //get variable name
            var varName = LiftPlanIOUtils.VarName(_Line);
            //get variable value
            var varValue = LiftPlanIOUtils.VarValue(_Line);
            //assign the data
            switch (varName)
            {
                // Names that match no case are ignored. int.Parse and bool.Parse throw on text
                // they cannot read, such as "yes" given for MirrorX.
                case "Type":
                    Type = int.Parse(varValue);
                    break;
                case "PrimaryQuantity":
                    PrimaryQuantity = ParseFloat(varValue);
                    break;
                case "UpperQuantity":
                    UpperQuantity = ParseFloat(varValue);
                    break;
                case "LowerQuantity":
                    LowerQuantity = ParseFloat(varValue);
                    break;
                case "X":
                    X = ParseFloat(varValue);
                    break;
                case "Y":
                    Y = ParseFloat(varValue);
                    break;
                case "Z":
                    Z = ParseFloat(varValue);
                    break;
                case "X2":
                    X2 = ParseFloat(varValue);
                    break;
                case "Y2":
                    Y2 = ParseFloat(varValue);
                    break;
                case "Z2":
                    Z2 = ParseFloat(varValue);
                    break;
                case "RD_X":
                    RD_X = ParseFloat(varValue);
                    break;
                case "RD_Y":
                    RD_Y = ParseFloat(varValue);
                    break;
                case "RD_Z":
                    RD_Z = ParseFloat(varValue);
                    break;
                case "RD_X2":
                    RD_X2 = ParseFloat(varValue);
                    break;
                case "RD_Y2":
                    RD_Y2 = ParseFloat(varValue);
                    break;
                case "RD_Z2":
                    RD_Z2 = ParseFloat(varValue);
                    break;
                case "Rotation":
                    Rotation = ParseFloat(varValue);
                    break;
                case "Angle":
                    Angle = ParseFloat(varValue);
                    break;
                case "Tilt":
                    Tilt = ParseFloat(varValue);
                    break;
                case "MirrorX":
                    MirrorX = bool.Parse(varValue);
                    break;
                case "MirrorZ":
                    MirrorZ = bool.Parse(varValue);
                    break;
            }
        }
    }

    /// <summary>
    /// Each call uses up a new ID even for Hook, Load, None or Custom types, which have no case
    /// below and build nothing. The ID must be set before CreateCustomHardware runs, because that
    /// method finds the object by this name.
    /// </summary>
    public void CreateCustomLegs()
    {
        var liftplanReader = GameObject.FindObjectOfType<LiftPlanReader>();

        ID = liftplanReader.GetUniqueID();

        switch (Type)
        {
            case (int)LegType.Sling:
                var slingParam = new AddSlingParameter();
                slingParam.ID = ID;
                slingParam.Name = PrimaryObject.Name;
                slingParam.X = X;
                slingParam.Y = Y;
                slingParam.Z = Z;
                slingParam.X2 = X2;
                slingParam.Y2 = Y2;
                slingParam.Z2 = Z2;

                // A file without rigged points loads RD_* as zero. For example, RD all zero with
                // X..Z2 = (1,2,3)/(4,5,6) sends RD_X..RD_Z2 = 1,2,3,4,5,6. If even one RD value is
                // non-zero, all six RD values are sent as loaded.
                if (Vector3.zero == new Vector3(RD_X, RD_Y, RD_Z) &&
                    Vector3.zero == new Vector3(RD_X2, RD_Y2, RD_Z2))
                {
                    slingParam.RD_X = X;
                    slingParam.RD_Y = Y;
                    slingParam.RD_Z = Z;
                    slingParam.RD_X2 = X2;
                    slingParam.RD_Y2 = Y2;
                    slingParam.RD_Z2 = Z2;
                }
                else
                {
                    slingParam.RD_X = RD_X;
                    slingParam.RD_Y = RD_Y;
                    slingParam.RD_Z = RD_Z;
                    slingParam.RD_X2 = RD_X2;
                    slingParam.RD_Y2 = RD_Y2;
                    slingParam.RD_Z2 = RD_Z2;
                }

                // The sling's size, wrapping and weight come from PrimaryObject, not
                // CustomPrimaryObject.
                slingParam.Size = PrimaryObject.Size;
                slingParam.Width = PrimaryObject.Width;
                slingParam.WrapDirection = PrimaryObject.WrapDirection;
                slingParam.WrapLegHeight = PrimaryObject.WrapLegHeight;
                slingParam.NumWraps = PrimaryObject.NumWraps;
                slingParam.WrapSpacing = PrimaryObject.WrapSpacing;
                slingParam.Weight = PrimaryObject.Weight;

                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSling(slingParam);

                break;
            case (int)LegType.Spreader:
                var sprdParam = new AddSpreaderbarParameter();

                sprdParam.ID = ID;
                sprdParam.Name = PrimaryObject.Name;
                sprdParam.Color = CustomPrimaryObject.Color;
                sprdParam.X = X;
                sprdParam.Y = Y;
                sprdParam.Z = Z;
                sprdParam.Rotation = Rotation;
                sprdParam.Angle = Angle;
                sprdParam.Tilt = Tilt;
                sprdParam.Length = CustomPrimaryObject.Length;
                sprdParam.Width = CustomPrimaryObject.Width;
                sprdParam.Depth = CustomPrimaryObject.Depth;
                // The lug counts are fixed at two each, whatever was saved.
                sprdParam.UpperLugCount = 2;
                sprdParam.LowerLugCount = 2;
                sprdParam.UpperHoleSpacing = CustomPrimaryObject.UpperHoleSpacing;
                sprdParam.LowerHoleSpacing = CustomPrimaryObject.LowerHoleSpacing;
                sprdParam.UpperHoleFromTop = CustomPrimaryObject.UpperHoleFromTop;
                sprdParam.LowerHoleFromBottom = CustomPrimaryObject.LowerHoleFromBottom;
                sprdParam.MirrorX = false;
                sprdParam.MirrorZ = false;
                sprdParam.Weight = PrimaryObject.Weight;

                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSpreaderbar(sprdParam);

                break;
            case (int)LegType.SnatchBlock:
                var snatchParam = new AddSnatchblockParameter();

                snatchParam.ID = ID;
                snatchParam.Name = PrimaryObject.Name;
                snatchParam.Color = CustomPrimaryObject.Color;
                snatchParam.Size = CustomPrimaryObject.Size;
                snatchParam.Diameter = CustomPrimaryObject.Diameter;
                snatchParam.Rotation = Rotation;
                snatchParam.Angle = Angle;
                snatchParam.Tilt = Tilt;
                snatchParam.X = X;
                snatchParam.Y = Y;
                snatchParam.Z = Z;
                snatchParam.MirrorX = false;
                snatchParam.MirrorZ = false;
                snatchParam.Weight = PrimaryObject.Weight;

                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSnatchblock(snatchParam);
                break;
        }
    }

    /// <summary>
    /// Needs the object for this leg to exist already: the hook or load found by type, or the
    /// object named after ID made by CreateCustomLegs. When no BaseLogic is found, no hardware is
    /// added.
    /// </summary>
    public void CreateCustomHardware()
    {
        if (Type == (int)LegType.None)
        {
            return;
        }

        BaseLogic logic = null;
        if (Type == (int)LegType.Hook)
        {
            logic = GameObject.FindObjectOfType<HookLogic>();
        }
        else if (Type == (int)LegType.Load)
        {
            logic = GameObject.FindObjectOfType<Battlehub.RTEditor.LoadLogic>();
        }
        else
        {
            logic = GameObject.Find(ID.ToString()).GetComponentInChildren<BaseLogic>();
        }

        if (logic != null)
        {
            // All hardware for this leg is added to the rigging layer that the controller gives
            // for the object found above.
            var riggingLayer = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(logic);

            // Upper slots are added in reverse order: UpperObjs[2] goes to ABOVE_LAYER_1 and
            // UpperObjs[0] to ABOVE_LAYER_3. Save writes aboveObject3 as number 1 and aboveObject1
            // as number 3, to match this. Lower slots map in order.
            CreateHardware(UpperObjs[2], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1);
            CreateHardware(UpperObjs[1], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2);
            CreateHardware(UpperObjs[0], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3);

            // Only a sling's primary object is added as middle hardware. Spreader bars and snatch
            // blocks are already the object built by CreateCustomLegs.
            if (Type == (int)LegType.Sling)
            {
                CreateHardware(PrimaryObject, riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.MIDDLE_LAYER);
            }

            CreateHardware(LowersObjs[0], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1);
            CreateHardware(LowersObjs[1], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2);
            CreateHardware(LowersObjs[2], riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3);
        }        
    }

    /// <summary>
    /// Does nothing for an empty slot or for one that lacks ObjType or ObjSubType, as the
    /// placeholder primary blocks written by SaveRiggingLeg and SaveCustomRigPoints do.
    /// </summary>
    private void CreateHardware(RiggingHardwareObjIO _hardwareObjIO, Rigging.RiggingLayer riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer hardwareLayer)
    {
        if(_hardwareObjIO == null)
        {
            return;
        }
        if(string.IsNullOrEmpty(_hardwareObjIO.ObjType) || string.IsNullOrEmpty(_hardwareObjIO.ObjSubType))
        {
            return;
        }

        AddCustomRiggingHardwareParameter customRiggingHardwareParam = new AddCustomRiggingHardwareParameter();

        customRiggingHardwareParam.ID = Utilities.AssignNewId();
        // The item is tied to the controller's active hook, not to the object the layer was found
        // from.
        customRiggingHardwareParam.hookId = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID;
        customRiggingHardwareParam.riggingLayerID = riggingLayer.LayerID;
        customRiggingHardwareParam.hardwareLayer = (int)hardwareLayer;

        customRiggingHardwareParam.ObjType = _hardwareObjIO.ObjType;
        customRiggingHardwareParam.ObjSubType = _hardwareObjIO.ObjSubType;
        customRiggingHardwareParam.ObjFilename = _hardwareObjIO.ObjFilename;
        customRiggingHardwareParam.GraphicFilename = _hardwareObjIO.GraphicFilename;
        customRiggingHardwareParam.ObjName = _hardwareObjIO.ObjName;
        customRiggingHardwareParam.Name = _hardwareObjIO.Name;
        customRiggingHardwareParam.Size = _hardwareObjIO.Size;
        customRiggingHardwareParam.Rotation = _hardwareObjIO.HardwareRotation;
        customRiggingHardwareParam.Angle = _hardwareObjIO.HardwareAngle;
        customRiggingHardwareParam.Weight = _hardwareObjIO.Weight;
        customRiggingHardwareParam.Capacity = _hardwareObjIO.Capacity;
        customRiggingHardwareParam.Width = _hardwareObjIO.Width;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddCustomRiggingHardware(customRiggingHardwareParam);
    }

    /// <summary>
    /// For every object in the layer, this writes a leg section followed by its primary blocks and
    /// then the layer's above and below hardware. A layer with two objects therefore writes that
    /// hardware twice. An empty layer writes nothing.
    /// </summary>
    public void Save(Rigging.RiggingLayer riggingLayer)
    {
        for (int i = 0; i < riggingLayer.LayerObjects.Count; i++)
        {
            // Rigging Leg
            SaveRiggingLeg(riggingLayer, riggingLayer.LayerObjects[i]);

            // Rigging Leg Primary Object
            new RiggingHardwareObjIO().SavePrimaryObject(riggingLayer, riggingLayer.LayerObjects[i], (LegType)Type);
            new RiggingHardwareObjIO().SaveCustomPrimaryObject(riggingLayer, riggingLayer.LayerObjects[i], (LegType)Type);

            bool isLoadLayer = riggingLayer.LayerDescription == BaseLogic.LayerType.LOAD;

            // Upper Hardware
            if (riggingLayer.aboveObject3 != null)
            {
                // The first argument is the slot number and the second marks an upper slot.
                // aboveObject3 is written as slot 1, in the reverse order that
                // CreateCustomHardware undoes.
                new RiggingHardwareObjIO().SaveUpperLowerObject(1, true, riggingLayer.aboveObject3, isLoadLayer);
            }
            if (riggingLayer.aboveObject2 != null)
            {
                new RiggingHardwareObjIO().SaveUpperLowerObject(2, true, riggingLayer.aboveObject2, isLoadLayer);
            }
            if (riggingLayer.aboveObject1 != null)
            {
                new RiggingHardwareObjIO().SaveUpperLowerObject(3, true, riggingLayer.aboveObject1, isLoadLayer);
            }
            if (riggingLayer.belowObject1 != null)
            {
                new RiggingHardwareObjIO().SaveUpperLowerObject(1, false, riggingLayer.belowObject1, isLoadLayer);
            }
            if (riggingLayer.belowObject2 != null)
            {
                new RiggingHardwareObjIO().SaveUpperLowerObject(2, false, riggingLayer.belowObject2, isLoadLayer);
            }
            if (riggingLayer.belowObject3 != null)
            {
                new RiggingHardwareObjIO().SaveUpperLowerObject(3, false, riggingLayer.belowObject3, isLoadLayer);
            }
        }
    }

    /// <summary>
    /// Writes the section header and the leg's fields for one layer object, and sets Type and the
    /// position fields as it goes. For a layer type not listed, the header is empty and Type keeps
    /// its old value.
    /// </summary>
    private void SaveRiggingLeg(Rigging.RiggingLayer riggingLayer, BaseLogic layerObject)
    {
        var id = "";

        switch (riggingLayer.LayerDescription)
        {
            case (BaseLogic.LayerType.HOIST_LINE):
                Type = (int)LegType.Hook;
                // Hook and load legs get fixed headers, RiggingLeg_1 and RiggingLeg_3. Defaults
                // writes RiggingLeg_2.
                id = "^^^ RiggingLeg_1";
                break;
            case (BaseLogic.LayerType.SLINGS):
                Type = (int)LegType.Sling;
                // Takes the writer's shared counter and then raises it, so legs are numbered in
                // the order they are saved. A counter of 4 gives "CustomRiggingLeg_4" and leaves 5
                // for the next leg.
                id = "^^^ CustomRiggingLeg_" + IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID.ToString();
                IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID++;
                break;
            case (BaseLogic.LayerType.SPREADER_BAR):
                Type = (int)LegType.Spreader;
                id = "^^^ CustomRiggingLeg_" + IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID.ToString();
                IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID++;
                break;
            case (BaseLogic.LayerType.LOAD):
                Type = (int)LegType.Load;
                id = "^^^ RiggingLeg_3";
                break;
            case (BaseLogic.LayerType.SNATCH_BLOCK):
                Type = (int)LegType.SnatchBlock;
                id = "^^^ CustomRiggingLeg_" + IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID.ToString();
                IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID++;
                break;
        }
        WriteLine($"{id}");
        WriteLine("Type", Type);
        WriteLine("PrimaryQuantity=1");
        WriteLine("UpperQuantity=1");
        WriteLine("LowerQuantity=1");
        switch (riggingLayer.LayerDescription)
        {
            case (BaseLogic.LayerType.HOIST_LINE):
                // Hook and load legs write a fixed primary block here. For other types,
                // SavePrimaryObject writes it afterwards.
                WriteLine(" ### PrimaryObject");
                WriteLine($"  Exists=True");
                WriteLine($"  ObjType=");
                WriteLine($"  ObjSubType=");
                WriteLine($"  ObjFilename=");
                WriteLine($"  ObjName=");
                WriteLine($"  GraphicFilename=");
                WriteLine($"  Name=Hook");
                WriteLine($"  Size=1");
                WriteLine($"  Width=0");
                WriteLine($"  Weight=0");
                WriteLine($"  Capacity=0");
                WriteLine($"  Flip=False");
                WriteLine($"  Rotate=False");
                WriteLine($"SlingType=0");
                break;
            case (BaseLogic.LayerType.SLINGS):
                SlingLogic slingLogic = layerObject.GetComponent<SlingLogic>();

                // Starts from the sling's stored end points. When the upper end is attached to the
                // hook or to a child of the hook, the live upper point is used instead.
                Vector3 abovePos = slingLogic.staticAbovePoint;
                Vector3 belowPos = slingLogic.staticBelowPoint;

                GameObject abovePointObj = slingLogic.UpperPointAttachedObj();
                if (abovePointObj != null && (abovePointObj.GetComponent<HookLogic>() != null || abovePointObj.GetComponentInParent<HookLogic>() != null))
                {
                    abovePos = slingLogic.UpperPoint();
                }

                abovePos = GetSlingPointRelationToHook(abovePos);
                belowPos = GetSlingPointRelationToHook(belowPos);

                X = abovePos.x;
                Y = abovePos.y;
                Z = abovePos.z;
                X2 = belowPos.x;
                Y2 = belowPos.y;
                Z2 = belowPos.z;
                WriteLine($"X", X, appendNewline: false);
                WriteLine($"Y", Y, appendNewline: false);
                WriteLine($"Z", Z, appendNewline: false);
                WriteLine($"X2", X2, appendNewline: false);
                WriteLine($"Y2", Y2, appendNewline: false);
                WriteLine($"Z2", Z2, appendNewline: false);

                // The RD values hold the live end points, made hook-relative in the same way as
                // X..Z2.
                abovePos = slingLogic.UpperPoint();
                belowPos = slingLogic.LowerPoint();

                abovePos = GetSlingPointRelationToHook(abovePos);
                belowPos = GetSlingPointRelationToHook(belowPos);

                RD_X = abovePos.x;
                RD_Y = abovePos.y;
                RD_Z = abovePos.z;
                RD_X2 = belowPos.x;
                RD_Y2 = belowPos.y;
                RD_Z2 = belowPos.z;
                WriteLine($"RD_X", RD_X, appendNewline: false);
                WriteLine($"RD_Y", RD_Y, appendNewline: false);
                WriteLine($"RD_Z", RD_Z, appendNewline: false);
                WriteLine($"RD_X2", RD_X2, appendNewline: false);
                WriteLine($"RD_Y2", RD_Y2, appendNewline: false);
                WriteLine($"RD_Z2", RD_Z2, appendNewline: false);

                break;
            case (BaseLogic.LayerType.SPREADER_BAR):
                SpreaderbarLogic spreaderbarLogic = layerObject as SpreaderbarLogic;

                // A temporary object is placed at the bar's local pose under the same parent and
                // moved up in its own axes by YUpperDistance plus half the Height. Its world
                // position is taken, and then it is removed.
                GameObject o = Utilities.CreateObject("SpreaderPosObj", spreaderbarLogic.transform.localPosition, spreaderbarLogic.transform.localEulerAngles, Vector3.one, spreaderbarLogic.transform.parent);

                float upperHalfLength = spreaderbarLogic.YUpperDistance + (spreaderbarLogic.Height * 0.5f);

                o.transform.Translate(Vector3.up * upperHalfLength);

                Vector3 spreaderPos = GetSpreaderbarPointRelationToHook(o.transform.position, layerObject);

                Utilities.DestroyObject(o);

                X = spreaderPos.x;
                Y = spreaderPos.y;
                Z = spreaderPos.z;
                // Angles are taken as local Euler x, z and y, which matches the fields
                // CreateCustomLegs reads back.
                Tilt = layerObject.transform.localEulerAngles.x;
                Angle = layerObject.transform.localEulerAngles.z;
                Rotation = layerObject.transform.localEulerAngles.y;

                WriteLine($"X", X, appendNewline: false);
                WriteLine($"Y", Y, appendNewline: false);
                WriteLine($"Z", Z, appendNewline: false);
                WriteLine($"Tilt", Tilt, appendNewline: false);
                WriteLine($"Angle", Angle, appendNewline: false);
                WriteLine($"Rotation", Rotation, appendNewline: false);
                break;
            case (BaseLogic.LayerType.SNATCH_BLOCK):
                SnatchBlockLogic snatchblockLogic = layerObject as SnatchBlockLogic;

                // Snap point index 2 gives the reference position for a snatch block.
                Vector3 snatchPos = GetSnatchblockPointRelationToHook(snatchblockLogic.snapPoints[2].transform.position, layerObject);

                X = snatchPos.x;
                Y = snatchPos.y;
                Z = snatchPos.z;
                Tilt = layerObject.transform.localEulerAngles.x;
                Angle = layerObject.transform.localEulerAngles.z;
                Rotation = layerObject.transform.localEulerAngles.y;

                WriteLine($"X", X, appendNewline: false);
                WriteLine($"Y", Y, appendNewline: false);
                WriteLine($"Z", Z, appendNewline: false);
                WriteLine($"Tilt", Tilt, appendNewline: false);
                WriteLine($"Angle", Angle, appendNewline: false);
                WriteLine($"Rotation", Rotation, appendNewline: false);
                break;
            case (BaseLogic.LayerType.LOAD):
                WriteLine(" ### PrimaryObject");
                WriteLine($"  Exists=True");
                WriteLine($"  ObjType=");
                WriteLine($"  ObjSubType=");
                WriteLine($"  ObjFilename=");
                WriteLine($"  ObjName=");
                WriteLine($"  GraphicFilename=");
                WriteLine($"  Name=");
                WriteLine($"  Size=1");
                WriteLine($"  Width=0");
                WriteLine($"  Weight=0");
                WriteLine($"  Capacity=0");
                WriteLine($"  Flip=False");
                WriteLine($"  Rotate=False");
                WriteLine($"  SlingType=0");
                break;
        }
    }

    /// <summary>
    /// Combines the point with the hook snap object's world position, adding on x and subtracting
    /// on y and z. For example, hook (1,5,2) with a point (3,1,1) gives (4,4,1) before ToFeet.
    /// </summary>
    private Vector3 GetSlingPointRelationToHook(Vector3 currPos)
    {
        GameObject hook = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;

        Vector3 offset = new Vector3(hook.transform.position.x + currPos.x, hook.transform.position.y - currPos.y, hook.transform.position.z - currPos.z);

        offset = offset.ToFeet();

        return offset;
    }

    /// <summary>
    /// Uses the same hook-relative formula as GetSlingPointRelationToHook. The spreader bar's scale
    /// and distances are read but play no part in the result.
    /// </summary>
    private Vector3 GetSpreaderbarPointRelationToHook(Vector3 currPos, BaseLogic layerObject)
    {
        GameObject hook = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;
        SpreaderbarLogic spreaderbarLogic = layerObject.GetComponent<SpreaderbarLogic>();
        Vector3 hookScale = spreaderbarLogic.transform.localScale;

        float upperHalfLength = spreaderbarLogic.YUpperDistance;
        float lowerHalfLength = spreaderbarLogic.YLowerDistance;

        Vector3 offset = new Vector3(hook.transform.position.x + currPos.x, hook.transform.position.y - currPos.y, hook.transform.position.z - currPos.z);

        offset = offset.ToFeet();

        return offset;
    }

    /// <summary>
    /// Uses the same hook-relative formula as GetSlingPointRelationToHook, applied to a snatch
    /// block point.
    /// </summary>
    private Vector3 GetSnatchblockPointRelationToHook(Vector3 currPos, BaseLogic layerObject)
    {
        GameObject hook = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;
        SnatchBlockLogic snatchblockLogic = layerObject.GetComponent<SnatchBlockLogic>();

        Vector3 offset = new Vector3(hook.transform.position.x + currPos.x, hook.transform.position.y - currPos.y, hook.transform.position.z - currPos.z);

        offset = offset.ToFeet();

        return offset;
    }

    /// <summary>
    /// Writes a complete Type 0 leg section whose upper point is the sling's live lower point and
    /// whose lower point is its stored lower point. The primary blocks are written as placeholders
    /// with Exists=False and empty types. It takes a number from the same counter as
    /// SaveRiggingLeg.
    /// </summary>
    public void SaveCustomRigPoints(SlingLogic slingLogic, Rigging.RiggingLayer riggingLayer)
    {
        Type = 0; // 0 mean is not known standard, like Sling, Hook, and ect
        string id = "^^^ CustomRiggingLeg_" + IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID.ToString();
        IXTELIXSingleton<LiftPlanWriter>.Instance.currRiggingLayerID += 1;

        Vector3 upperPos = slingLogic.LowerPoint();
        Vector3 lowerPos = slingLogic.staticBelowPoint;

        upperPos = GetSlingPointRelationToHook(upperPos);
        lowerPos = GetSlingPointRelationToHook(lowerPos);

        X = upperPos.x;
        Y = upperPos.y;
        Z = upperPos.z;
        X2 = lowerPos.x;
        Y2 = lowerPos.y;
        Z2 = lowerPos.z;


        WriteLine($"{id}");
        WriteLine("Type", Type);
        WriteLine("PrimaryQuantity=1");
        WriteLine("UpperQuantity=1");
        WriteLine("LowerQuantity=1");
        WriteLine($"X", X, appendNewline: false);
        WriteLine($"Y", Y, appendNewline: false);
        WriteLine($"Z", Z, appendNewline: false);
        WriteLine($"X2", X2, appendNewline: false);
        WriteLine($"Y2", Y2, appendNewline: false);
        WriteLine($"Z2", Z2, appendNewline: false);
        WriteLine($"Tilt=0");
        WriteLine($"Angle=0");
        WriteLine($"Rotation=0");

        WriteLine($"### PrimaryObject");
        WriteLine($"Exists=False");
        WriteLine($"ObjType=");
        WriteLine($"ObjSubType=");
        WriteLine($"ObjFilename=");
        WriteLine($"ObjName=");
        WriteLine($"GraphicFilename=");
        WriteLine($"Name=Custom");
        WriteLine($"Size=0");
        WriteLine($"Width=0");
        WriteLine($"Weight=0");
        WriteLine($"Capacity=0");
        WriteLine($"Flip=False");
        WriteLine($"Rotate=False");
        WriteLine($"SlingType=0");

        WriteLine($"### CustomPrimaryObject");
        WriteLine($"Type=Custom");
        WriteLine($"Name=");
        WriteLine($"Exists=False");
        WriteLine($"Color=#515151");
        WriteLine($"X=0");
        WriteLine($"Y=0");
        WriteLine($"Z=0");
        WriteLine($"Level=99");
        WriteLine($"Length=0");
        WriteLine($"Width=0");
        WriteLine($"Depth=0");
        WriteLine($"Rotation=0");
        WriteLine($"Angle=0");

        // The hardware written here always has isLoadLayer set to true, unlike in Save.
        SaveCustomRigPointHardware(riggingLayer);
    }

    /// <summary>
    /// Follows the same slot order as Save, with slot 1 taken from aboveObject3, but does not test
    /// the layer type.
    /// </summary>
    private void SaveCustomRigPointHardware(Rigging.RiggingLayer riggingLayer)
    {
        bool isLoadLayer = true;
        // Upper Hardware
        if (riggingLayer.aboveObject3 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(1, true, riggingLayer.aboveObject3, isLoadLayer);
        }
        if (riggingLayer.aboveObject2 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(2, true, riggingLayer.aboveObject2, isLoadLayer);
        }
        if (riggingLayer.aboveObject1 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(3, true, riggingLayer.aboveObject1, isLoadLayer);
        }
        if (riggingLayer.belowObject1 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(1, false, riggingLayer.belowObject1, isLoadLayer);
        }
        if (riggingLayer.belowObject2 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(2, false, riggingLayer.belowObject2, isLoadLayer);
        }
        if (riggingLayer.belowObject3 != null)
        {
            new RiggingHardwareObjIO().SaveUpperLowerObject(3, false, riggingLayer.belowObject3, isLoadLayer);
        }
    }

    /// <summary>
    /// Writes a fixed sling leg: Type=2 is LegType.Sling, and its primary block names a size 8
    /// sling with no weight.
    /// </summary>
    public void Defaults()
    {
        WriteLine($"^^^ RiggingLeg_2");
        WriteLine($" Type=2");
        WriteLine($" PrimaryQuantity=1");
        WriteLine($" UpperQuantity=1");
        WriteLine($" LowerQuantity=1");
        WriteLine($" ### PrimaryObject");
        WriteLine($"  Exists=True");
        WriteLine($"  ObjType=");
        WriteLine($"  ObjSubType=");
        WriteLine($"  ObjFilename=");
        WriteLine($"  ObjName=");
        WriteLine($"  GraphicFilename=");
        WriteLine($"  Name=Sling");
        WriteLine($"  Size=8");
        WriteLine($"  Width=0.26");
        WriteLine($"  Weight=0");
        WriteLine($"  Capacity=0");
        WriteLine($"  Flip=False");
        WriteLine($"  Rotate=False");
        WriteLine($"  SlingType=0");
    }

    /// <summary>
    /// Builds a copy of the given spreader bar through the command line, with a new ID and the same
    /// colour, angles, size, lugs, holes and weight. The position starts from the hook-relative
    /// form of the original and is moved sideways in its own axes.
    /// </summary>
    public void Duplicate(SpreaderbarLogic spreaderbarLogic)
    {
        Vector3 o_spreaderPos = GetSpreaderbarPointRelationToHook(spreaderbarLogic.transform.position, spreaderbarLogic);

        GameObject o = new GameObject();
        o.transform.position = o_spreaderPos;
        o.transform.localEulerAngles = spreaderbarLogic.transform.localEulerAngles;
        // Moves the copy along its own left axis by the bar's x scale plus one unit passed through
        // ToFeet, so it does not sit on top of the original.
        o.transform.Translate(Vector3.left * (spreaderbarLogic.transform.localScale.x + 1.ToFeet()));

        AddSpreaderbarParameter spreadParam = new AddSpreaderbarParameter();

        spreadParam.ID = Utilities.AssignNewId();
        spreadParam.Name = spreaderbarLogic.MyDisplayName;
        // ColorUtility gives six hex digits without "#", so the prefix is added here. The scale
        // values along z, x and y become Length, Width and Depth.
        spreadParam.Color = "#" + ColorUtility.ToHtmlStringRGB(spreaderbarLogic.CurrentColor);
        spreadParam.X = o.transform.position.x;
        spreadParam.Y = o.transform.position.y;
        spreadParam.Z = o.transform.position.z;
        spreadParam.Rotation = spreaderbarLogic.transform.localEulerAngles.y;
        spreadParam.Angle = spreaderbarLogic.transform.localEulerAngles.z;
        spreadParam.Tilt = spreaderbarLogic.transform.localEulerAngles.x;
        spreadParam.Length = spreaderbarLogic.transform.localScale.z.ToFeet();
        spreadParam.Width = spreaderbarLogic.transform.localScale.x.ToFeet();
        spreadParam.Depth = spreaderbarLogic.transform.localScale.y.ToFeet();
        spreadParam.UpperLugCount = spreaderbarLogic.UpperLiftingLugCount;
        spreadParam.LowerLugCount = spreaderbarLogic.LowerLiftingLugCount;
        spreadParam.UpperHoleSpacing = spreaderbarLogic.DistanceBetweenUpperHoles.ToFeet();
        spreadParam.LowerHoleSpacing = spreaderbarLogic.DistanceBetweenLowerHoles.ToFeet();
        spreadParam.UpperHoleFromTop = spreaderbarLogic.YUpperDistance.ToFeet();
        spreadParam.LowerHoleFromBottom = spreaderbarLogic.YLowerDistance.ToFeet();
        spreadParam.MirrorX = false;
        spreadParam.MirrorZ = false;
        spreadParam.Weight = spreaderbarLogic.Weight.ToLbs();

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSpreaderbar(spreadParam);
    }

    /// <summary>
    /// Uses the same placement as the spreader Duplicate. Weight is copied from the original block.
    /// </summary>
    public void Duplicate(SnatchBlockLogic snatchBlockLogic)
    {
        // Places the block the same way as the spreader copy: hook-relative start, then a move to
        // its own left by x scale plus 1.ToFeet().
        Vector3 o_snatchPos = GetSnatchblockPointRelationToHook(snatchBlockLogic.transform.position, snatchBlockLogic);

        GameObject o = new GameObject();
        o.transform.position = o_snatchPos;
        o.transform.localEulerAngles = snatchBlockLogic.transform.localEulerAngles;
        o.transform.Translate(Vector3.left * (snatchBlockLogic.transform.localScale.x + 1.ToFeet()));

        AddSnatchblockParameter snatchParam = new AddSnatchblockParameter();

        snatchParam.ID = Utilities.AssignNewId();
        snatchParam.Name = snatchBlockLogic.MyDisplayName;
        snatchParam.Color = "#" + ColorUtility.ToHtmlStringRGB(snatchBlockLogic.CurrentColor);
        // Size and diameter pass through ToFeet, and the mirror flags are always false.
        snatchParam.Size = snatchBlockLogic.Size.ToFeet();
        snatchParam.Diameter = snatchBlockLogic.Diameter.ToFeet();
        snatchParam.Rotation = snatchBlockLogic.transform.localEulerAngles.y;
        snatchParam.Angle = snatchBlockLogic.transform.localEulerAngles.z;
        snatchParam.Tilt = snatchBlockLogic.transform.localEulerAngles.x;
        snatchParam.X = o.transform.position.x;
        snatchParam.Y = o.transform.position.y;
        snatchParam.Z = o.transform.position.z;
        snatchParam.MirrorX = false;
        snatchParam.MirrorZ = false;
        snatchParam.Weight = snatchBlockLogic.Weight.ToLbs();
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSnatchblock(snatchParam);
    }

    /// <summary>
    /// Adds a spreader bar with fixed default settings and returns its new ID as a string. Colour
    /// (81,81,81) gives "#515151", the same colour SaveCustomRigPoints writes.
    /// </summary>
    public string CreateDefaultSpreader()
    {
        AddSpreaderbarParameter spreadParam = new AddSpreaderbarParameter();

        spreadParam.ID = Utilities.AssignNewId();
        spreadParam.Name = "SpreaderBar";
        spreadParam.Color = "#" + ColorUtility.ToHtmlStringRGB(new Color32(81,81,81,255));
        spreadParam.X = 0;
        spreadParam.Y = (float)2;
        spreadParam.Z = 0;
        spreadParam.Rotation = 0;
        spreadParam.Angle = 0;
        spreadParam.Tilt = 0;
        spreadParam.Length = 15;
        spreadParam.Width = 0.5f;
        spreadParam.Depth = 1;
        spreadParam.UpperLugCount = 2;
        spreadParam.LowerLugCount = 2;
        spreadParam.UpperHoleSpacing = 5;
        spreadParam.LowerHoleSpacing = 5;
        spreadParam.UpperHoleFromTop = 0.25f;
        spreadParam.LowerHoleFromBottom = 0.25f;
        spreadParam.MirrorX = false;
        spreadParam.MirrorZ = false;
        spreadParam.Weight = 0;

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSpreaderbar(spreadParam);
        return spreadParam.ID.ToString();
    }

    /// <summary>
    /// Adds a snatch block with fixed default settings and returns its new ID as a string. Weight
    /// is not assigned here, unlike in CreateDefaultSpreader.
    /// </summary>
    public string CreateDefaultSnatchBlock()
    {
        AddSnatchblockParameter snatchParam = new AddSnatchblockParameter();

        snatchParam.ID = Utilities.AssignNewId();
        snatchParam.Name = "SnatchBlock";
        snatchParam.Color = "#" + ColorUtility.ToHtmlStringRGB(new Color32(81, 81, 81, 255));
        snatchParam.Size = 1.5f;
        snatchParam.Diameter = 1f;
        snatchParam.Rotation = 0;
        snatchParam.Angle = 0;
        snatchParam.Tilt = 0;
        snatchParam.X = 0;
        snatchParam.Y = 2f;
        snatchParam.Z = 0;
        snatchParam.MirrorX = false;
        snatchParam.MirrorZ = false;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddSnatchblock(snatchParam);
        return snatchParam.ID.ToString();
    }
}
