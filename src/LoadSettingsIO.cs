/*
 * Reads, writes and creates the load block of a lift plan file. LoadData parses key=value lines
 * after a "^^^" header into private fields, handing numbered cutout lines to LoadCutouts.
 * CreateLoad then packs those fields, plus the rigging info's weight, center of gravity and
 * offsets, into an AddRiggingLoadParameter for the scene manager. Save goes the other way:
 * SetupSaveData refreshes the fields from the LoadLogic object in the scene, each field is written
 * as a line, and panel cutouts follow. The CreateDefault methods feed fixed text blocks through
 * the same parse-and-create path.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadSettingsIO : LiftPlanIO
{
    private string Shape;
    private string Name;
    private bool Exists;
    private string Description;
    private string Color;
    private float X;
    private float Y;
    private float Z;
    private float Length;
    private float Width;
    private float Depth;
    private float Rotation;
    private float Angle;
    private float Tilt;
    private float BaseWidth;
    private float BaseDepth;
    private float TopWidth;
    private float TopDepth;
    private string Filename;
    private float Size, Radius;
    private float CurCutout;

    /// <summary>
    /// Filled by LoadCutouts, emptied by LoadData on a block not yet read and by Reset, and copied
    /// to an array by CreateLoad.
    /// </summary>
    private List<Cutout> cutouts = new List<Cutout>();

    /// <summary>
    /// On entry LineNumber is the index of the block's header, and each pass advances it before
    /// reading, so the header itself is never parsed. The loop ends on the next line containing
    /// "^^^", leaving LineNumber on that line and HasRun true so later calls read nothing, or after
    /// the last line of the array.
    /// </summary>
    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        // Cutouts from an earlier block are dropped only when this block has not been read yet.
        if (!HasRun) cutouts.Clear();
        while (!HasRun && LineNumber < sLines.Length - 1)
        {
            LineNumber++;
            string el = sLines[LineNumber].Trim();

            if (el.Contains("^^^"))
            {
                HasRun = true;
                break;
            }
            var varName = LiftPlanIOUtils.VarName(el);
            var varValue = LiftPlanIOUtils.VarValue(el);
            
            // Unknown names are skipped. Every number goes through ParseFloat and "Exists"
            // through bool.Parse, so a malformed value throws and stops the rest of the block from
            // loading.
            switch (varName)
            {
                case "Shape":
                    Shape = varValue;
                    break;
                case "Name":
                    Name = varValue;
                    break;
                case "Exists":
                    Exists = bool.Parse(varValue);
                    break;
                case "Description":
                    Description = varValue;
                    break;
                case "Color":
                    Color = varValue;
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
                case "Length":
                    Length = ParseFloat(varValue);
                    break;
                case "Width":
                    Width = ParseFloat(varValue);
                    break;
                case "Depth":
                    Depth = ParseFloat(varValue);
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
                case "BaseWidth":
                    BaseWidth = ParseFloat(varValue);
                    break;
                case "BaseDepth":
                    BaseDepth = ParseFloat(varValue);
                    break;
                case "TopWidth":
                    TopWidth = ParseFloat(varValue);
                    break;
                case "TopDepth":
                    TopDepth = ParseFloat(varValue);
                    break;
                case "Filename":
                    Filename = varValue;
                    break;
                case "Size":
                    Size = ParseFloat(varValue);
                    break;
                case "Radius":
                    Radius = ParseFloat(varValue);
                    break;
                case "CurCutout":
                    CurCutout = ParseFloat(varValue);
                    break;
                // The first cutout key hands off to LoadCutouts with LineNumber still on this
                // line; it reads every following cutout group and steps back one line, so the next
                // pass of this loop resumes right after them.
                case "CutoutName_1":
                    LoadCutouts(ref sLines, ref LineNumber);
                    break;
            }
        }
    }

    /// <summary>
    /// Besides the base reset, the cutout list is emptied so the next CreateLoad does not carry old
    /// cutouts.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        cutouts.Clear();
    }

    /// <summary>
    /// Reads groups of five consecutive lines, each becoming one Cutout, until a line without
    /// "Cutout" is reached. The field a line fills is picked by the letters in its key, not by its
    /// position: "CutoutX_2" contains X and sets X, "CutoutName_2" sets Name, so the five lines of
    /// a group may come in any order.
    /// </summary>
    public void LoadCutouts(ref string[] sLines, ref int LineNumber)
    {
        while (!HasRun && LineNumber < sLines.Length)
        {
            if (!sLines[LineNumber].Trim().Contains("Cutout"))
            {
                // Stepping back cancels the caller's next LineNumber++, so the non-cutout line is
                // still parsed by LoadData.
                LineNumber--;
                break;
            }
            Cutout cutout = new Cutout();

            for (int i = 0; i < 5; i++)
            {
                string s = sLines[LineNumber].Trim();
                string varName = LiftPlanIOUtils.VarName(s);
                string varValue = LiftPlanIOUtils.VarValue(s);

                if (varName.Contains("Name")) cutout.Name = varValue;
                if (varName.Contains("X")) cutout.X = ParseFloat(varValue);
                if (varName.Contains("Y")) cutout.Y = ParseFloat(varValue);
                if (varName.Contains("W")) cutout.W = ParseFloat(varValue);
                if (varName.Contains("H")) cutout.H = ParseFloat(varValue);

                LineNumber++;
            }
            // Cutouts are added to the list, which LoadData clears before reading a new block.
            cutouts.Add(cutout);
            //Dont break so we find all cutouts.
          }
    }

    /// <summary>
    /// Gets unique ID and sets base logic values
    /// </summary>
    /// <returns>Unique ID</returns>
    public int CreateLoad()
    {
        // The LiftPlanReader is looked up in the scene on each call; it supplies the new ID and,
        // from its riggingInfoIO, the weight, center of gravity and offsets, while every other
        // value comes from the fields last set by LoadData or SetupSaveData.
        var lp = GameObject.FindObjectOfType<LiftPlanReader>();

        // Rotation and Angle each fill two slots: LoadRotation and Rotation, LoadAngle and Angle.
        var param = new AddRiggingLoadParameter()
        {
            ID = lp.GetUniqueID(),
            Shape = Shape,
            Name = Name,
            Description = Description, 
            Color = Color,
            LoadWeight = lp.riggingInfoIO.LoadWeight,
            LoadRotation = Rotation,
            LoadAngle = Angle,
            X = X,
            Y = Y,
            Z = Z,
            LoadCOGX = lp.riggingInfoIO.LoadCOGX,
            LoadCOGY = lp.riggingInfoIO.LoadCOGY,
            LoadCOGZ = lp.riggingInfoIO.LoadCOGZ,
            OffsetX = lp.riggingInfoIO.OffsetX,
            OffsetY = lp.riggingInfoIO.OffsetY,
            OffsetZ = lp.riggingInfoIO.OffsetZ,
            Length = Length,
            Width = Width, 
            Depth = Depth,
            Rotation = Rotation,
            Angle = Angle,
            Tilt = Tilt,
            BaseWidth = BaseWidth,
            BaseDepth = BaseDepth,
            TopWidth= TopWidth,
            TopDepth = TopDepth,
            Filename = Filename,
            Size = Size,
            Radius = Radius,
            CurCutout = CurCutout,
            Cutouts = cutouts.ToArray()
        };

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddRiggingLoad(param);

        // The returned ID is the one placed in the parameter sent to AddRiggingLoad.
        return param.ID;
    }

    /// <summary>
    /// Does nothing unless the active sub-app is the rigging designer; otherwise builds custom
    /// rigging from the plan's rigging info and then places the load through UpdateCOG.
    /// </summary>
    public void CreateRiggingHook()
    {
        if(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            LiftPlanReader lp = GameObject.FindObjectOfType<LiftPlanReader>();
            RiggingComponentFactory.Instance.CreateCustomRigging(lp.riggingInfoIO);
            UpdateCOG();
        }
    }

    /// <summary>
    /// Places the scene's LoadLogic object at X equal to minus the sum of COG X and offset X and Z
    /// equal to COG Z plus offset Z, keeping its current Y; for COG (1, 0, 2) and offset (0.5, 3,
    /// 1) it lands at X -1.5, Z 3.
    /// </summary>
    private void UpdateCOG()
    {
        Battlehub.RTEditor.LoadLogic OBJ = GameObject.FindObjectOfType<Battlehub.RTEditor.LoadLogic>();
        Vector3 CurrOffset = new Vector3(OBJ.XOffset, OBJ.YOffset, OBJ.ZOffset);
        Vector3 CurrCOG = new Vector3(OBJ.COGX, OBJ.COGY, OBJ.COGZ);

        OBJ.COGX = CurrCOG.x;
        OBJ.COGY = CurrCOG.y;
        OBJ.COGZ = CurrCOG.z;

        //Move stuff where it is supposed to be.
        OBJ.SetupMoveRiggingWithLoad();
        // The position change sits between SetupMoveRiggingWithLoad and ReturnRiggingToParents, so
        // those two calls bracket the move.
        OBJ.transform.position = new Vector3(-(CurrCOG.x + CurrOffset.x), OBJ.transform.position.y, CurrCOG.z + CurrOffset.z);
        OBJ.ReturnRiggingToParents();
        OBJ.MyCenterOfGravity.transform.position = OBJ.MyCenterOfGravity.transform.position.Y(CurrOffset.y);
        OBJ.MyCenterOfGravity.transform.position = OBJ.MyCenterOfGravity.transform.position.X(-CurrOffset.x);
        OBJ.MyCenterOfGravity.transform.position = OBJ.MyCenterOfGravity.transform.position.Z(CurrOffset.z);
    }

    /// <summary>
    /// Writes the load settings.
    /// </summary>
    public void Save()
    {
        // SetupSaveData runs first so the fields reflect the load in the scene; with no LoadLogic
        // present, the values from the last read are written unchanged.
        SetupSaveData();

        WriteLine("  ^^^ Load");
        WriteLine("Shape", Shape);
        WriteLine("Name", Name);
        WriteLine("Exists", Exists);
        WriteLine("Description", Description);
        WriteLine("Color", Color);
        WriteLine("X", X, false);
        WriteLine("Y", Y, false);
        WriteLine("Z", Z, false);
        // Level is written as a constant; LoadData has no case for it and skips it when reading.
        WriteLine("Level=0");
        WriteLine("Length", Length, false);
        WriteLine("Width", Width, false);
        WriteLine("Depth", Depth, false);
        WriteLine("Rotation", Rotation, false);
        WriteLine("Angle", Angle, false);
        WriteLine("Tilt", Tilt, false);
        WriteLine("BaseWidth", BaseWidth, false);
        WriteLine("BaseDepth", BaseDepth, false);
        WriteLine("TopWidth", TopWidth, false);
        WriteLine("TopDepth", TopDepth, false);
        WriteLine("Filename", Filename);
        WriteLine("Size", Size, false);
        WriteLine("Radius", Radius, false);
        WriteLine("CurCutout", CurCutout, false);
        // Cutout groups are numbered from 1, so the first key written is "CutoutName_1", the key
        // that makes LoadData switch to LoadCutouts.
        SaveCutouts();
    }

    /// <summary>
    /// Copies the state of the scene's LoadLogic object into the fields through an ObjectInfo read
    /// of it; if there is no LoadLogic, nothing changes, Exists included.
    /// </summary>
    public void SetupSaveData()
    {
        Battlehub.RTEditor.LoadLogic load = GameObject.FindObjectOfType<Battlehub.RTEditor.LoadLogic>();

        if (load == null) return;

        Exists = true;
        GameObject loadObject = load.gameObject;
        ObjectDataDisplay dataDisplay = load.GetComponent<ObjectDataDisplay>();
        ObjectInfo info = new ObjectInfo();


        info.Init(loadObject);
        // Shape is taken from CurrentBaseLogic of the display component and turned into the text
        // GetShapeString returns.
        Shape = GetShapeString(dataDisplay.CurrentBaseLogic.MyShape);
        Name = info.DisplayName;
        Description = load.ObjectDescription;
        // Without a MeshRenderer, Color keeps its previous value; otherwise it becomes "#" plus
        // six hex digits of the RGB color, with alpha dropped.
        if (load.gameObject.GetComponent<MeshRenderer>() != null)
            Color = "#" + ColorUtility.ToHtmlStringRGB(info.ObjectColor);
        var LoadTransform = loadObject.transform.position;
        {
            X = info.ObjectCenterX.ToFeet();
            // Y is saved as minus half the object's height after ToFeet.
            Y = -info.ObjectHeight.ToFeet() * .5f;
            Z = info.ObjectCenterZ.ToFeet();
            Length = info.ObjectLength.ToFeet();
            Width = info.ObjectWidth.ToFeet();
            Depth = info.ObjectHeight.ToFeet();
            Rotation = info.ObjectRotation;
            Angle = info.ObjectAngle;
            Tilt = info.ObjectTilt;
            // Base and top sizes both take the object's width and depth, so a load saved here has
            // identical base and top values.
            BaseWidth = info.ObjectWidth.ToFeet();
            BaseDepth = info.ObjectDepth.ToFeet();
            TopWidth = info.ObjectWidth.ToFeet();
            TopDepth = info.ObjectDepth.ToFeet();
            Filename = load.GetComponent<ObjectDataDisplay>().fileName;
            
            
            // ObjectInfo already reports a cylinder's size as twice its Y scale, and it is doubled
            // again here; for a Y scale of 1 the saved Size is ToFeet(2) * 2.
            if(info.ObjectShape == PossibleShapes.Cylinder)
                Size = info.ObjectSize.ToFeet() * 2;
            else
                Size = info.ObjectSize.ToFeet();

            // Radius is half the diameter, converted after halving.
            Radius = (info.ObjectDiameter * .5f).ToFeet();

            //If it's a panel we want to save the selected cutout.
            if (loadObject.GetComponent<CrppObj_TiltUpPanel>() != null)
            {
                CurCutout = loadObject.GetComponent<CrppObj_TiltUpPanel>().CurCutout;
            }
        }
    }


    /// <summary>
    /// Gets the string Shape from Enum PossibleShapes
    /// </summary>
    /// <param name="mode">Shape</param>
    /// <returns>String Shape</returns>
    public string GetShapeString(PossibleShapes mode)
    {
        // These strings are the Shape values the CreateDefault blocks use; LatticeSection maps to
        // "Lattice Section" with a space, ConstrBuilding to "Building" and LOAD to "Load".
        switch (mode)
        {
            case PossibleShapes.Box:
                return "Box";

            case PossibleShapes.ConstrBuilding:
                return "Building";

            case PossibleShapes.Beam:
                return "Beam";

            case PossibleShapes.LatticeSection:
                return "Lattice Section";

            case PossibleShapes.TiltUpPanel:
                return "TiltUpPanel";

            case PossibleShapes.Rope:
                return "Rope";

            case PossibleShapes.ZCylinder:
                return "ZCylinder";

            case PossibleShapes.Cylinder:
                return "Cylinder";

            case PossibleShapes.Sphere:
                return "Sphere";

            case PossibleShapes.Ground:
                return "Ground";

            case PossibleShapes.Complex:
                return "Complex";

            case PossibleShapes.Custom:
                return "Custom";
            case PossibleShapes.LOAD:
                return "Load";
            case PossibleShapes.Text:
                return "Text";
        }

        // A shape with no case falls back to "Box".
        return "Box";
    }

    /// <summary>
    /// Writes one five-line group per entry of the panel's Cutout array except index 0, and entry i
    /// takes its name from CutoutNames()[i - 1]. With three entries, groups _1 and _2 are written
    /// from entries 1 and 2 and names 0 and 1. Nothing is written when there is no LoadLogic or it
    /// has no CrppObj_TiltUpPanel.
    /// </summary>
    private void SaveCutouts()
    {
        Battlehub.RTEditor.LoadLogic load = GameObject.FindObjectOfType<Battlehub.RTEditor.LoadLogic>();

        if (load == null) return;
        var comp = load.gameObject.GetComponent<CrppObj_TiltUpPanel>();

        if(comp != null)
        {
            var Cutouts = comp.Cutout;

            for (int i = 1; i < Cutouts.Length; i++)
            {
                WriteLine("CutoutName_" + i, comp.CutoutNames()[(i - 1)]);
                WriteLine("CutoutX_" + i, Cutouts[i].X, false);
                WriteLine("CutoutY_" + i, Cutouts[i].Y, false);
                WriteLine("CutoutW_" + i, Cutouts[i].W, false);
                WriteLine("CutoutH_" + i, Cutouts[i].H, false);
            }
        }
    }

    /// <summary>
    /// Writes a fixed 5 x 5 x 5 box block; the leading space on each line is removed by the Trim in
    /// LoadData when the block is read back.
    /// </summary>
    public void Defaults()
    {
        WriteLine("^^^ Load");
        WriteLine(" Shape=Box");
        WriteLine(" Name=");
        WriteLine(" Exists=True");
        WriteLine(" Description=Load");
        WriteLine(" Color=#708090");
        WriteLine(" X=0");
        WriteLine(" Y=-2.5");
        WriteLine(" Z=0");
        WriteLine(" Level=0");
        WriteLine(" Length=5");
        WriteLine(" Width=5");
        WriteLine(" Depth=5");
        WriteLine(" Rotation=0");
        WriteLine(" Angle=0");
        WriteLine(" Tilt=0");
    }

    /// <summary>
    /// Splits a CRLF-separated block into lines by turning each "\r\n" into "+" and splitting on
    /// "+", then parses from index 0 so the header there is skipped. With no second "^^^" in the
    /// block, parsing runs to its last line. If HasRun is already set, nothing is read and the load
    /// is built from the fields as they stand.
    /// </summary>
    private void CreateLoad(string loadData)
    {
        loadData = loadData.Replace("\r\n", "+");
        string[] lines = loadData.Split('+');

        int num = 0;
        LoadData(ref lines, ref num);
        CreateLoad();
    }

    /// <summary>
    /// Each factory passes the same key set, varying shape, size and placement, and marks
    /// Exists=False; here Y is 2.5, half the Depth of 5.
    /// </summary>
    public void CreateDefaultBox()
    {
        string load = "^^^ Load\r\nShape=Box\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=2.5\r\nZ=0\r\nLength=5\r\nWidth=5\r\nDepth=5\r\nRotation=0\r\nAngle=0\r\nTilt=0\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=0\r\nRadius=0\r\nCurCutout=0";

        CreateLoad(load);
    }

    public void CreateDefaultBuilding()
    {
        string load = "^^^ Load\r\nShape=Building\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=2.5\r\nZ=0\r\nLength=5\r\nWidth=5\r\nDepth=5\r\nRotation=0\r\nAngle=0\r\nTilt=0\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=0\r\nRadius=0\r\nCurCutout=0";

        CreateLoad(load);
    }

    public void CreateDefaultZCylinder()
    {
        // Unlike the upright cylinder, Tilt is 90; Size 10 and Radius 2.5 are the values this
        // shape gets.
        string load = "^^^ Load\r\nShape=ZCylinder\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=2.5\r\nZ=0\r\nLength=5\r\nWidth=5\r\nDepth=5\r\nRotation=0\r\nAngle=0\r\nTilt=90\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=10\r\nRadius=2.5\r\nCurCutout=0";

        CreateLoad(load);
    }

    public void CreateDefaultCylinder()
    {

        // Y is 5, half of the Size 10.
        string load = "^^^ Load\r\nShape=Cylinder\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=5\r\nZ=0\r\nLength=5\r\nWidth=5\r\nDepth=5\r\nRotation=0\r\nAngle=0\r\nTilt=0\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=10\r\nRadius=2.5\r\nCurCutout=0";
        CreateLoad(load);
    }

    public void CreateDefaultSphere()
    {

        string load = "^^^ Load\r\nShape=Sphere\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=2.5\r\nZ=0\r\nLength=5\r\nWidth=5\r\nDepth=5\r\nRotation=0\r\nAngle=0\r\nTilt=0\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=0\r\nRadius=2.5\r\nCurCutout=0";
        CreateLoad(load);
    }

    public void CreateDefaultBeam()
    {

        string load = "^^^ Load\r\nShape=Beam\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=0.7499996\r\nZ=0\r\nLength=12\r\nWidth=1\r\nDepth=1.5\r\nRotation=90\r\nAngle=0\r\nTilt=0\r\nBaseWidth=1\r\nBaseDepth=1.5\r\nTopWidth=1\r\nTopDepth=1.5\r\nFilename=\r\nSize=0\r\nRadius=0\r\nCurCutout=0";
        CreateLoad(load);   
    }

    public void CreateDefaultLattice()
    {

        string load = "^^^ Load\r\nShape=Lattice Section\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=2.5\r\nZ=0\r\nLength=15\r\nWidth=5\r\nDepth=5\r\nRotation=90\r\nAngle=0\r\nTilt=0\r\nBaseWidth=5\r\nBaseDepth=5\r\nTopWidth=5\r\nTopDepth=5\r\nFilename=\r\nSize=0\r\nRadius=0\r\nCurCutout=0";
        CreateLoad(load);
    }

    public void CreateDefaultPanel()
    {

        // The only block with cutout lines: CurCutout is 1 and one cutout named A follows, which
        // LoadData hands to LoadCutouts, so CreateLoad passes on a single-entry cutout array.
        string load = "^^^ Load\r\nShape=TiltUpPanel\r\nName=Load\r\nExists=False\r\nDescription=Load\r\nColor=#BB462D\r\nX=0\r\nY=0.3799999\r\nZ=0\r\nLength=20\r\nWidth=15\r\nDepth=0.7499996\r\nRotation=0\r\nAngle=0\r\nTilt=0\r\nBaseWidth=15\r\nBaseDepth=0.7499996\r\nTopWidth=15\r\nTopDepth=0.7499996\r\nFilename=\r\nSize=0\r\nRadius=0\r\nCurCutout=1\r\nCutoutName_1=A\r\nCutoutX_1=5.000023\r\nCutoutY_1=0\r\nCutoutW_1=5\r\nCutoutH_1=6.670015";
        CreateLoad(load);
    }
}
