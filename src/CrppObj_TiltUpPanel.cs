/*
 * Models a rectangular tilt-up wall panel with optional rectangular openings, and builds the Unity
 * cube GameObjects that draw it. The panel's size lives in Length, Width and Depth. Its openings
 * live in the Cutout array, which is used from slot 1 with slot 0 left empty, and the public
 * cutout editors take zero-based indexes and add one. Cutout edits, the Update methods and
 * SetVariable end by calling InitVectors, which destroys the cubes in tiltUpObjs and rebuilds
 * them. The rebuild makes one cube when there are no cutouts, and otherwise one cube for each grid
 * cell between cutout edges that no cutout overlaps. SetVariable and GetVariable map text keys to
 * properties, and Save writes Key=value lines, numbering cutouts by slot so that SetVariable can
 * load them back into place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// Exists, Transparent, Color, Vo_Unity and the X, Y, Z position come from CRPP_BaseObject; this
/// class adds the panel dimensions, the cutouts and the cubes built from them.
/// </summary>
public class CrppObj_TiltUpPanel : CRPP_BaseObject
{


    public override SubTypes SubType { get; set; } = SubTypes.TiltUpPanel;

    /// <summary>
    /// Extent along the local X axis, which is Unity x; cutout Y and H are measured along it from
    /// the panel edge.
    /// </summary>
    private float _Length;
    /// <summary>
    /// Extent along Z, which is Unity z; cutout X and W are measured along it from the panel edge.
    /// </summary>
    private float _Width;
    /// <summary>
    /// Thickness along Y; every cube built uses it as its y scale.
    /// </summary>
    private float _Depth;

    private float _Rotation;
    /// <summary>
    /// Angle in degrees; only the bottom key in SetVariable and GetVariable reads it, rotating the
    /// Length-by-Depth outline to find its lowest point.
    /// </summary>
    private float _Angle;
    private float _Transparency;
    /// <summary>
    /// Selected cutout slot. AddNewCutout sets it to the new 1-based slot, DeleteCutout clamps it
    /// to the last slot, and it is saved and loaded as is.
    /// </summary>
    private int _CurCutout;
    /// <summary>
    /// Openings in the panel, used from slot 1. Slot 0 is a placeholder that every loop skips, so
    /// Cutout.Length - 1 is the cutout count. The array is public and SetCutouts replaces it, so
    /// outside code can change it without a rebuild.
    /// </summary>
    public CutoutType[] Cutout;
    private CutoutType[] Cutout_PREVIOUS;

    public float Length { get => _Length; set => _Length = value; }
    public float Width { get => _Width; set => _Width = value; }
    public float Depth { get => _Depth; set => _Depth = value; }
    public float Rotation { get => _Rotation; set => _Rotation = value; }

    public float Angle { get => _Angle; set => _Angle = value; }

    public float Transparency { get => _Transparency; set => _Transparency = value; }
    public int CurCutout { get => _CurCutout; set => _CurCutout = value; }

    Transform m_parentTarget;

    public Transform Parent { get => m_parentTarget; set => m_parentTarget = value; }

    /// <summary>
    /// Cubes made by the last InitVectors_Unity pass; InitVectors hands the list to
    /// Utilities.DestroyObjectsInList before each rebuild so that old pieces don't stay in the
    /// scene.
    /// </summary>
    public List<GameObject> tiltUpObjs = new List<GameObject>();

    /// <summary>
    /// Starts with Exists false, so InitVectors_Unity returns at once until SetExists(true) is
    /// called; SetVariable ignores the exists key. DimVectors(8, true) is called for the eight
    /// corners that InitVectors_Unity writes at Vo_Unity[1] to [8]. The one-slot Cutout array holds
    /// only the unused slot 0, meaning no cutouts. Any exception is swallowed.
    /// </summary>
    public CrppObj_TiltUpPanel()
    {
        try
        {
            Exists = false;
            DimVectors(8, true);
            Cutout = new CutoutType[1];
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Appends a default cutout, selects it and rebuilds. The name starts as "A". Scanning the
    /// slots once in order, each slot whose name equals the current candidate appends the digit 1,
    /// since DefaultName + 1 is string concatenation: a clash with "A" gives "A1", and a later
    /// clash with "A1" gives "A11".
    /// </summary>
    public void AddNewCutout()
    {
        try
        {
            string DefaultName = "A";
            for (int x = Cutout.Length - 1, i = 1; i <= x; i++)
            {
                if ((Cutout[i].Name??"") == (DefaultName??""))
                {
                    DefaultName = Convert.ToString(DefaultName + 1);
                }
            }
            // Growing by one leaves the new last slot zeroed with a null name; CurCutout then
            // points at it.
            Array.Resize(ref Cutout, Cutout.Length + 1);
            CurCutout = Cutout.Length - 1;
            // CutoutType is a struct, so cutout is a copy; the assignments to Cutout[CurCutout]
            // below are what store the values in the array.
            var cutout = Cutout[CurCutout];
            cutout.Name = DefaultName;
            // Slot 2 onward gets a quarter-size opening near the far corner. Example with Width 40
            // and Length 20: W = 10, H = 5, X = 40 - 15 = 25 and Y = 20 - 7.5 = 12.5, so the
            // opening ends 5 and 2.5 short of the far edges.
            if (CurCutout > 1)
            {
                cutout.W = Width / 4.0f;
                cutout.H = Length / 4.0f;
                cutout.X = (float)(Width - cutout.W * 1.5);
                cutout.Y = (float)(Length - cutout.H * 1.5);
                Cutout[CurCutout].W = cutout.W;
                Cutout[CurCutout].H = cutout.H;
                Cutout[CurCutout].X = cutout.X;
                Cutout[CurCutout].Y = cutout.Y;
            }
            else
            {
                // Slot 1 gets a third-size opening centred across the width at the Y = 0 edge.
                // Example with Width 30 and Length 15: W = 10, H = 5, X = 15 - 5 = 10 and Y = 0,
                // so the opening spans 10 to 20 across.
                cutout.W = Width / 3f;
                cutout.H = Length / 3f;
                cutout.X = Width / 2f - (cutout.W / 2f);
                cutout.Y = 0;
                Cutout[CurCutout].W = cutout.W;
                Cutout[CurCutout].H = cutout.H;
                Cutout[CurCutout].X = cutout.X;
                Cutout[CurCutout].Y = cutout.Y;
            }
            // Rebuilds the cubes so the new opening shows at once.
            InitVectors();
        }
        catch (Exception)
        {

        }
    }

    
    /// <summary>
    /// Removes a cutout by zero-based index. The increment maps the index to its array slot, every
    /// later slot moves down one, and the array shrinks by one entry, dropping the last slot.
    /// Example with slots 1 to 3 and CutoutIndex 0: slots 2 and 3 move into 1 and 2, then the array
    /// goes from 4 to 3 entries. The index field is not moved with the rest.
    /// </summary>
    public void DeleteCutout(int CutoutIndex)
    {
        try
        {
            CutoutIndex++;
            for (int x = Cutout.Length - 1, i = CutoutIndex; i <= x; i++)
            {
                // This bound stops the last slot from reading past the end; that slot keeps its
                // values and is removed by the resize below.
                if(i + 1 < Cutout.Length)
                {
                    Cutout[i].Name = Cutout[i + 1].Name;
                    Cutout[i].X = Cutout[i + 1].X;
                    Cutout[i].Y = Cutout[i + 1].Y;
                    Cutout[i].W = Cutout[i + 1].W;
                    Cutout[i].H = Cutout[i + 1].H;
                }
            }
            if (Cutout.Length > 0)
                Array.Resize(ref Cutout, Cutout.Length - 1);
            // Keeps the selection inside the shorter array: CurCutout 3 becomes 2 when the length
            // drops to 3, and with all cutouts gone it lands on placeholder slot 0.
            if (CurCutout >= Cutout.Length)
                CurCutout = Cutout.Length - 1;
            InitVectors();
        }
        catch (Exception)
        {

        }
    }


    /// <summary>
    /// Full rebuild: destroys the cubes from the previous pass, regenerates the corners and cubes
    /// in InitVectors_Unity, then calls InitSubObjectVectors. An exception from any step is
    /// swallowed.
    /// </summary>
    public override void InitVectors()
    {
        try
        {
            Utilities.DestroyObjectsInList(tiltUpObjs);
            InitVectors_Unity();
            InitSubObjectVectors();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Computes the eight corners of a box centred on the origin, then builds the visible cubes:
    /// one full box with no cutouts, or a grid of solid pieces around the openings. Corners 1 to 4
    /// are on the -Depth/2 face and 5 to 8 on the +Depth/2 face, each set going round -X-Z, +X-Z,
    /// +X+Z and -X+Z.
    /// </summary>
    public override void InitVectors_Unity()
    {
        try
        {
            // Does nothing, not even the corner update, until the panel is marked as existing.
            if (!Exists)
                return;

            Vo_Unity[1].X = -Length / 2;
            Vo_Unity[1].Y = -Depth / 2;
            Vo_Unity[1].Z = -Width / 2;
            Vo_Unity[2].X = Length / 2;
            Vo_Unity[2].Y = -Depth / 2;
            Vo_Unity[2].Z = -Width / 2;
            Vo_Unity[3].X = Length / 2;
            Vo_Unity[3].Y = -Depth / 2;
            Vo_Unity[3].Z = Width / 2;
            Vo_Unity[4].X = -Length / 2;
            Vo_Unity[4].Y = -Depth / 2;
            Vo_Unity[4].Z = Width / 2;
            Vo_Unity[5].X = -Length / 2;
            Vo_Unity[5].Y = Depth / 2;
            Vo_Unity[5].Z = -Width / 2;
            Vo_Unity[6].X = Length / 2;
            Vo_Unity[6].Y = Depth / 2;
            Vo_Unity[6].Z = -Width / 2;
            Vo_Unity[7].X = Length / 2;
            Vo_Unity[7].Y = Depth / 2;
            Vo_Unity[7].Z = Width / 2;
            Vo_Unity[8].X = -Length / 2;
            Vo_Unity[8].Y = Depth / 2;
            Vo_Unity[8].Z = Width / 2;

            // Reset on each pass to a single slot before InitSubObjectVectors_Unity runs at the
            // end.
            SubObject_Unity = new CRPP_BaseObject[1];
            CRPP_Vector loc;

            // Number of real cutouts, since slot 0 is a placeholder.
            int cutoutLength = Cutout.Length - 1;
            if (cutoutLength <= 0) //If there are no cutouts, just generate a box
            {
                loc = new CRPP_Vector(0, 0, 0);
                CrppPrim_Box sub = new CrppPrim_Box(loc, Length, Width, Depth, Color, false, false);
                sub.Transparent = Transparent;
                sub.Transparency = Transparency;
                // A Unity unit cube, scaled below to Length by Depth by Width; its position is not
                // set here.
                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                go.name = "TiltUpPanel";
                tiltUpObjs.Add(go);

                go.transform.localScale = new Vector3(Length, Depth, Width).ToMeters();
                Material material = go.GetComponent<MeshRenderer>().material;
                // Switches this cube's own material instance between the Standard shader's
                // transparent and opaque modes to match Transparent.
                if (Transparent)
                {
                    StandardShaderUtils.ChangeRenderMode(material, StandardShaderUtils.BlendMode.Transparent);
                }
                else
                {
                    StandardShaderUtils.ChangeRenderMode(material, StandardShaderUtils.BlendMode.Opaque);
                }
            }
            else
            {
                // Cut lines across the width (uniqueX) and along the length (uniqueY). Slot 0
                // stays 0: zero is never added and every added value is above zero, so after
                // sorting it still marks the near edge of the grid.
                float[] uniqueX = new float[1];
                float[] uniqueY = new float[1];
                // Runs one pass past the last cutout; with the values set below, that extra pass
                // adds Width and Length as the far grid lines.
                for (int cut = 1; cut <= cutoutLength + 1; cut++)
                {
                    float x1, x2, y1, y2;

                    if (cut > cutoutLength) //generates a 0-width cutout on the left side to avoid errors because the first cutout should be loc.x == Left of tiltup
                    {
                        x1 = Width;
                        x2 = 0;
                        y1 = Length;
                        y2 = 0;
                    }
                    else
                    {
                        x1 = Cutout[cut].X;
                        x2 = x1 + Cutout[cut].W;
                        y1 = Cutout[cut].Y;
                        y2 = y1 + Cutout[cut].H;
                    }
                    // A coordinate outside the panel becomes 0, and 0 is never added, so that edge
                    // falls back to a panel border. Example with Width 30, X 25 and W 10: x2 = 35
                    // is dropped, and the cell ends at the Width line from the extra pass.
                    if (x1 < 0 | x1 > Width)
                        x1 = 0;
                    if (x2 < 0 | x2 > Width)
                        x2 = 0;
                    if (y1 < 0 | y1 > Length)
                        y1 = 0;
                    if (y2 < 0 | y2 > Length)
                        y2 = 0;

                    // Each edge is added only once. It is skipped when it is already listed or is
                    // zero, and a far edge is also skipped when it equals the near edge, as with a
                    // zero-size cutout.
                    bool x1New = true;
                    bool x2New = true;
                    bool y1New = true;
                    bool y2New = true;
                    for (int i = 1, loopTo = uniqueX.Length - 1; i <= loopTo; i++)
                    {
                        if (x1 == uniqueX[i])
                            x1New = false;
                        if (x2 ==  uniqueX[i])
                            x2New = false;
                    }
                    for (int i = 1, loopTo1 = uniqueY.Length - 1; i <= loopTo1; i++)
                    {
                        if (y1 == uniqueY[i])
                            y1New = false;
                        if (y2 == uniqueY[i])
                            y2New = false;
                    }
                    if (x1 == 0) x1New = false;
                    if (x2 == 0) x2New = false;
                    if (y1 == 0) y1New = false;
                    if (y2 == 0) y2New = false;

                    if (x1New)
                    {
                        Array.Resize(ref uniqueX, uniqueX.Length + 1);
                        uniqueX[uniqueX.Length - 1] = x1;
                    }
                    if (x2New & x2 != x1)
                    {
                        Array.Resize(ref uniqueX, uniqueX.Length + 1);
                        uniqueX[uniqueX.Length - 1] = x2;
                    }
                    if (y1New)
                    {
                        Array.Resize(ref uniqueY, uniqueY.Length + 1);
                        uniqueY[uniqueY.Length - 1] = y1;
                    }
                    if (y2New & y2 != y1)
                    {
                        Array.Resize(ref uniqueY, uniqueY.Length + 1);
                        uniqueY[uniqueY.Length - 1] = y2;
                    }
                }

                // Sorting puts the lines in order so that neighbouring values bound one cell.
                // Example: a panel 30 wide and 15 long with one cutout at X 10, W 10, Y 0, H 5
                // gives uniqueX 0, 10, 20, 30 and uniqueY 0, 5, 15, a three by two grid.
                Array.Sort(uniqueX);
                Array.Sort(uniqueY);

                // Walks the grid band by band. WestYValue to NorthYValue is the current band along
                // Length, and SouthXValue to EastXValue is the current cell across Width. Each
                // bound starts at 0 and takes the previous upper line after each step.
                float WestYValue = 0;
                for (int i = 1, loopTo = uniqueY.Length - 1; i <= loopTo; i++)
                {
                    float SouthXValue = 0;
                    float NorthYValue = uniqueY[i];
                    for (int ii = 1, loopTo1 = uniqueX.Length - 1; ii <= loopTo1; ii++)
                    {
                        float EastXValue = uniqueX[ii];

                        // A cell is dropped when any cutout overlaps it with positive area; the
                        // strict comparisons let a cutout that only touches a cell edge leave the
                        // cell solid. In the example only the cell at X 10 to 20, Y 0 to 5
                        // overlaps, so five of the six cells get cubes.
                        bool usable = true;
                        for (int c = 1; c <= cutoutLength; c++)
                        {
                            // Cutout inside this space so this area is unusable.
                            if (Cutout[c].Y < NorthYValue & Cutout[c].Y + Cutout[c].H > WestYValue && Cutout[c].X < EastXValue & Cutout[c].X + Cutout[c].W > SouthXValue)
                            {
                                usable = false;
                                break;
                            }
                        }

                        if (usable)
                        {

                            //Pass through makes windows
                            loc = new CRPP_Vector((WestYValue + NorthYValue) / 2 - Length / 2, 0, (SouthXValue + EastXValue) / 2f - Width / 2);
                            // loc, set just above, is the cell centre shifted so that the panel
                            // centre is the origin: (WestY + NorthY)/2 - Length/2 along Length and
                            // (SouthX + EastX)/2 - Width/2 across Width. For the cell at X 0 to
                            // 10, Y 5 to 15 on the 30 by 15 panel that gives (10 - 7.5, 0, 5 - 15)
                            // = (2.5, 0, -10).
                            new CrppPrim_Box(loc, NorthYValue - WestYValue, EastXValue - SouthXValue, Depth, Color, false, false);
                            GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                            go.name = "Window" + tiltUpObjs.Count.ToString();
                            tiltUpObjs.Add(go);

                            // The Unity position flips the sign of Z, so that cell lands at (2.5,
                            // 0, 10) before conversion. Its scale is the cell's length by Depth by
                            // the cell's width, here 10 by Depth by 10.
                            Vector3 loc_u = new Vector3(loc.X, loc.Y, -loc.Z);
                            float locZ = NorthYValue - WestYValue;
                            float locX = EastXValue - SouthXValue;
                            go.transform.localScale = new Vector3(locZ, Depth, locX).ToMeters();
                            go.transform.position = loc_u.ToMeters();
                            Material material = go.GetComponent<MeshRenderer>().material;

                            if (Transparent)
                            {
                                StandardShaderUtils.ChangeRenderMode(material, StandardShaderUtils.BlendMode.Transparent);
                            }
                            else
                            {
                                StandardShaderUtils.ChangeRenderMode(material, StandardShaderUtils.BlendMode.Opaque);
                            }
                        }
                        // Moves to the next cell; a cell skipped as unusable still moves the lower
                        // bound.
                        SouthXValue = EastXValue;
                    }
                    WestYValue = NorthYValue;
                }
            }
            // Runs after either branch has made its cubes.
            InitSubObjectVectors_Unity();
        }
        catch (Exception)
        {
        }
    }


    public struct CutoutType
    {
        public string Name;
        public float X;
        public float Y;
        public float W;
        public float H;
        public int index;
    }



    /// <summary>
    /// Stores the caller's array itself as Cutout, so later changes through either reference are
    /// shared, and the array is expected to keep the 1-based layout with slot 0 unused. A negative
    /// CurrentCutout, the default, leaves the selection as it was. No InitVectors call happens
    /// here, so the cubes change only on the next rebuild.
    /// </summary>
    public void SetCutouts(CutoutType[] Cutouts, int CurrentCutout = -1)
    {
        try{
                Cutout = Cutouts;
                if(CurrentCutout >= 0)
                    CurCutout = CurrentCutout;
        }catch(Exception e)
        {
            
        }
    }

    /// <summary>
    /// These plain setters store the value without calling InitVectors, so a change such as
    /// Transparent shows in the cubes only after the next rebuild.
    /// </summary>
    public void SetName(string val)
    {
        Name = val;
    }
    public void SetDescription(string val)
    {
        Description = val;
    }
    /// <summary>
    /// Among the shown members this is the only way to set Exists to true, which InitVectors_Unity
    /// needs before it builds anything.
    /// </summary>
    public void SetExists(bool val)
    {
        Exists = val;
    }
    /// <summary>
    /// Keeps the colour text in strColor and the colour value in Color side by side; callers pass
    /// both.
    /// </summary>
    public void SetColor(string val, Color CustomColors)
    {
        strColor = val;
        Color = CustomColors;
    }
    public void SetTransparent(bool val)
    {
        Transparent = val;
    }
    public void SetX(float val)
    {
        X = val;
    }
    public void SetY(float val)
    {
        Y = val;
    }
    public void SetZ(float val)
    {
        Z = val;
    }
    /// <summary>
    /// index is zero-based from the caller and shifted to its array slot. An index at or past the
    /// cutout count throws IndexOutOfRangeException, since these editors have no try block.
    /// </summary>
    public void SetCutoutName(int index, string name){
        index ++;
        Cutout[index].Name = name;
        InitVectors();
    }
    public void SetCutoutPosition(int index, Vector2 pos){
        index ++;
        Cutout[index].X = pos.x;
        Cutout[index].Y = pos.y;
        InitVectors();
    }
    public void SetCutoutWH(int index, float width, float height){
        index ++;
        Cutout[index].W = width;
        Cutout[index].H = height;
        InitVectors();
    }

    /// <summary>
    /// AddNewCutout appends a default slot, selects it and rebuilds. The default geometry is then
    /// overwritten with the given rectangle and the panel is rebuilt a second time. pos.x is the
    /// offset across Width and pos.y the offset along Length.
    /// </summary>
    public void CreateCutout(Vector2 pos, float width, float height)
    {
        AddNewCutout();
        int index = Cutout.Length - 1;
        Cutout[index].X = pos.x;
        Cutout[index].Y = pos.y;
        Cutout[index].W = width;
        Cutout[index].H = height;
        InitVectors();
    }

    /// <summary>
    /// Does what SetCutoutPosition and SetCutoutWH do together, with a single rebuild.
    /// </summary>
    public void EditCutout(int index, Vector2 pos, float width, float height)
    {
        index ++;
        Cutout[index].X = pos.x;
        Cutout[index].Y = pos.y;
        Cutout[index].W = width;
        Cutout[index].H = height;
        InitVectors();
    }
    /// <summary>
    /// Applies one text key/value pair, with the key matched case-insensitively, then rebuilds.
    /// Numbers and booleans go through Convert, so text that does not parse throws. The catch
    /// swallows that exception, the property keeps its old value and InitVectors is skipped.
    /// </summary>
    public override void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        try
        {
            switch ((sVariable.ToLower()) ?? "")
            {
                case "name":
                    {
                        Name = sValue;
                        break;
                    }

                case "description":
                    {
                        Description = sValue;
                        break;
                    }

                case "color":
                    {
                        strColor = sValue;
                        Color = ColorUtil.ColorFromHex(sValue);
                        break;
                    }

                case "transparent":
                    {
                        Transparent = Convert.ToBoolean(sValue);
                        break;
                    }

                case "x":
                    {
                        X = Convert.ToSingle(sValue);
                        break;
                    }

                case "y":
                    {
                        Y = Convert.ToSingle(sValue);
                        break;
                    }

                case "z":
                    {
                        Z = Convert.ToSingle(sValue);
                        break;
                    }

                case "level":
                    {
                        Level = GetLevelFromString(sValue);
                        break;
                    }

                case "requires":
                    {
                        Requires = sValue;
                        break;
                    }

                case "ignorecollisions":
                    {
                        IgnoreCollisions = Convert.ToBoolean(sValue);
                        break;
                    }

                // Each dimension flag has two key spellings: length sets ShowDim1, width sets
                // ShowDim2 and depth sets ShowDim3.
                case "showdim1":
                case "showlength":
                    {
                        ShowDim1 = Convert.ToBoolean(sValue);
                        break;
                    }

                case "showdim2":
                case "showwidth":
                    {
                        ShowDim2 = Convert.ToBoolean(sValue);
                        break;
                    }

                case "showdim3":
                case "showdepth":
                    {
                        ShowDim3 = Convert.ToBoolean(sValue);
                        break;
                    }

                case "showdim4":
                    {
                        ShowDim4 = Convert.ToBoolean(sValue);
                        break;
                    }

                // Aliases of the x, z and y keys.
                case "center x":
                    {
                        X = Convert.ToSingle(sValue);
                        break;
                    }

                case "center z":
                    {
                        Z = Convert.ToSingle(sValue);
                        break;
                    }

                case "center y":
                    {
                        Y = Convert.ToSingle(sValue);
                        break;
                    }

                // Sets Y so that the panel's lowest point sits at the given height. The
                // Length-by-Depth outline, centred on the origin, is rotated by Angle, giving each
                // corner the new Y value y·cos − x·sin. The nested ifs pick the smallest of the
                // four, taking the later corner on a tie, and Y becomes the given value minus it.
                // Example with Depth 8 at Angle 0: the corner Ys are -4, -4, 4, 4, so bottom 0
                // gives Y = 4. At Angle 90 the lowest corner is at -Length/2, so Y = value +
                // Length/2.
                case "bottom":
                    {
                        float D_d;
                        float L_d;
                        D_d = Depth;
                        L_d = Length;
                        var V1 = new CRPP_Vector(L_d / 2, -(D_d / 2), 0);
                        var V2 = new CRPP_Vector(-(L_d / 2), -(D_d / 2), 0);
                        var V3 = new CRPP_Vector(-(L_d / 2), D_d / 2, 0);
                        var V4 = new CRPP_Vector(L_d / 2, D_d / 2, 0);
                        float radRotation = Utilities.DegreesToRadiansF(Angle);
                        float Y1 = (float)(V1.Y * Math.Cos(radRotation) - V1.X * Math.Sin(radRotation));
                        float Y2 = (float)(V2.Y * Math.Cos(radRotation) - V2.X * Math.Sin(radRotation));
                        float Y3 = (float)(V3.Y * Math.Cos(radRotation) - V3.X * Math.Sin(radRotation));
                        float Y4 = (float)(V4.Y * Math.Cos(radRotation) - V4.X * Math.Sin(radRotation));
                        if (Y1 < Y2)
                        {
                            if (Y1 < Y3)
                            {
                                if (Y1 < Y4)
                                {
                                    Y = (float)(Convert.ToDouble(sValue) - Y1);
                                    break;
                                }

                                Y = (float)(Convert.ToDouble(sValue) - Y4);
                                break;
                            }
                            if (Y3 < Y4)
                            {
                                Y = (float)(Convert.ToDouble(sValue) - Y3);
                                break;
                            }

                            Y = (float)(Convert.ToDouble(sValue) - Y4);
                            break;
                        }
                        if (Y2 < Y3)
                        {
                            if (Y2 < Y4)
                            {
                                Y = (float)(Convert.ToDouble(sValue) - Y2);
                                break;
                            }

                            Y = (float)(Convert.ToDouble(sValue) - Y4);
                            break;
                        }
                        if (Y3 < Y4)
                        {
                            Y = (float)(Convert.ToDouble(sValue) - Y3);
                            break;
                        }

                        Y = (float)(Convert.ToDouble(sValue) - Y4);
                        break;
                    }

                case "length":
                    {
                        Length = Convert.ToSingle(sValue);
                        break;
                    }

                case "width":
                    {
                        Width = Convert.ToSingle(sValue);
                        break;
                    }

                // Three key names set the same thickness.
                case "depth":
                case "height":
                case "thickness":
                    {
                        Depth = Convert.ToSingle(sValue);
                        break;
                    }

                case "rotation":
                    {
                        Rotation = Convert.ToSingle(sValue);
                        break;
                    }

                case "angle":
                    {
                        Angle = Convert.ToSingle(sValue);
                        break;
                    }

                case "transparency":
                    {
                        Transparency = Convert.ToSingle(sValue);
                        break;
                    }

                // Stored without any check against Cutout.Length.
                case "curcutout":
                    {
                        CurCutout = Convert.ToInt32(sValue);
                        break;
                    }

                // Accepted but ignored.
                case "exists":
                    {
                        break;
                    }

                // Handles indexed cutout keys such as CutoutW_2: the number after the first
                // underscore is the array slot. A key with no underscore, an underscore at
                // position 0 or a non-numeric suffix changes nothing.
                default:
                    {
                        int _EndBracket;
                        string NameResult;
                        string IndexResult;
                        _EndBracket = sVariable.IndexOf("_");
                        if (_EndBracket > 0)
                            {
                                NameResult = Utils.Left(sVariable, _EndBracket).ToLower();
                                IndexResult = sVariable.Substring(_EndBracket + 1);
                                int result = 0;
                                if (int.TryParse(IndexResult, out result))
                                {
                                    _EndBracket = Convert.ToInt32(IndexResult);
                                    // The array grows to hold the slot before the name is matched,
                                    // so any key with a numeric suffix, even an unknown name, can
                                    // extend it; the new slots are zeroed with null names.
                                    if (Cutout.Length <= _EndBracket)
                                        Array.Resize(ref Cutout, _EndBracket + 1);
                                    // The number is used directly as the index, so a saved
                                    // CutoutX_2 lands in slot 2, where Save read it from.
                                switch ((NameResult) ?? "")
                                    {
                                        case "cutoutname":
                                            {
                                                Cutout[_EndBracket].Name = sValue;
                                                break;
                                            }

                                        case "cutoutx":
                                            {
                                                Cutout[_EndBracket].X = Convert.ToSingle(sValue);
                                                break;
                                            }

                                        case "cutouty":
                                            {
                                                Cutout[_EndBracket].Y = Convert.ToSingle(sValue);
                                                break;
                                            }

                                        case "cutoutw":
                                            {
                                                Cutout[_EndBracket].W = Convert.ToSingle(sValue);
                                                break;
                                            }

                                        case "cutouth":
                                            {
                                                Cutout[_EndBracket].H = Convert.ToSingle(sValue);
                                                break;
                                            }
                                    }
                                }
                            }

                        break;
                    }
            }
            InitVectors();
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Returns the value for a case-insensitive key, boxed as object, or null for an unknown key or
    /// after an exception. The cutout key returns the array itself, so changes through it reach
    /// this panel directly.
    /// </summary>
    public override object GetVariable(string sVariable)
    {
        try
        {
            switch ((sVariable.ToLower()) ?? "")
            {
                case "name":
                    {
                        return Name;
                    }

                case "description":
                    {
                        return Description;
                    }

                case "exists":
                    {
                        return Exists;
                    }

                case "color":
                    {
                        return Color;
                    }

                case "transparent":
                    {
                        return Transparent;
                    }

                case "x":
                    {
                        return X;
                    }

                case "y":
                    {
                        return Y;
                    }

                case "z":
                    {
                        return Z;
                    }

                case "level":
                    {
                        return Level;
                    }

                case "requires":
                    {
                        return Requires;
                    }

                case "ignorecollisions":
                    {
                        return IgnoreCollisions;
                    }

                case "center x":
                    {
                        return X;
                    }

                case "center z":
                    {
                        return Z;
                    }

                case "center y":
                    {
                        return Y;
                    }

                // Inverse of the bottom key in SetVariable: the same rotated corners give the
                // lowest offset, which is added to Y. With Depth 8, Angle 0 and Y 4 it returns 0.
                case "bottom":
                    {
                        float D_d;
                        float L_d;
                        D_d = Depth;
                        L_d = Length;
                        var V1 = new CRPP_Vector(L_d / 2, -(D_d / 2), 0);
                        var V2 = new CRPP_Vector(-(L_d / 2), -(D_d / 2), 0);
                        var V3 = new CRPP_Vector(-(L_d / 2), D_d / 2, 0);
                        var V4 = new CRPP_Vector(L_d / 2, D_d / 2, 0);
                        float radRotation = Utilities.DegreesToRadiansF(Angle);
                        float Y1 = (float)(V1.Y * Math.Cos(radRotation) - V1.X * Math.Sin(radRotation));
                        float Y2 = (float)(V2.Y * Math.Cos(radRotation) - V2.X * Math.Sin(radRotation));
                        float Y3 = (float)(V3.Y * Math.Cos(radRotation) - V3.X * Math.Sin(radRotation));
                        float Y4 = (float)(V4.Y * Math.Cos(radRotation) - V4.X * Math.Sin(radRotation));
                        if (Y1 < Y2)
                        {
                            if (Y1 < Y3)
                            {
                                if (Y1 < Y4)
                                    return (Y + Y1);

                                return (Y + Y4);
                            }
                            if (Y3 < Y4)
                                return (Y + Y3);

                            return (Y + Y4);
                        }

                        if (Y2 < Y3)
                        {
                            if (Y2 < Y4)
                                return (Y + Y2);

                            return (Y + Y4);
                        }
                        if (Y3 < Y4)
                            return (Y + Y3);

                        return (Y + Y4);
                    }

                case "length":
                    {
                        return Length;
                    }

                case "width":
                    {
                        return Width;
                    }

                case "depth":
                case "height":
                case "thickness":
                    {
                        return Depth;
                    }

                case "rotation":
                    {
                        return Rotation;
                    }

                case "angle":
                    {
                        return Angle;
                    }

                case "transparency":
                    {
                        return Transparency;
                    }

                case "curcutout":
                    {
                        return CurCutout;
                    }

                case "cutout":
                    {
                        return Cutout;
                    }
            }
            return null;
        }
        catch (Exception)
        {
        }
        return null;

    }

    /// <summary>
    /// Appends the panel as Key=value lines, each prefixed with strLead. Size and orientation are
    /// read from the Unity object rather than the fields: the size from Utilities.GetObjectLHW,
    /// Rotation from the local Euler y angle and Angle from z. The saved values therefore follow
    /// the transform and bounds, not Length, Width and Depth. Transparency is written only when it
    /// is above zero.
    /// </summary>
    public override void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            var bLHW = Utilities.GetObjectLHW(gameObject, false).ToMeters();
            var bXYZR = transform.localEulerAngles;

            // Unity x, y and z map to Length, Depth and Width, the same mapping UpdateSize uses.
            float ULength = bLHW.x;
            float UWidth = bLHW.z;
            float UDepth = bLHW.y;
            float URotation = bXYZR.y;
            float UAngle = bXYZR.z;


            SB.AppendLine(strLead + "Shape=" + PossibleShapes.TiltUpPanel.ToString());
            SaveBaseParameters(ref SB, strLead);
            SB.AppendLine(strLead + "Length=" + ULength);
            SB.AppendLine(strLead + "Width=" + UWidth);
            SB.AppendLine(strLead + "Depth=" + UDepth);
            SB.AppendLine(strLead + "Rotation=" + URotation);
            SB.AppendLine(strLead + "Angle=" + UAngle);
            if (Transparency > 0f) { SB.AppendLine(strLead + "Transparency=" + Transparency); }
            SB.AppendLine(strLead + "CurCutout=" + CurCutout);
            // Each cutout is written with its array slot as the suffix, starting at 1, so
            // SetVariable's default case loads it straight back into that slot.
            for (int i = 1, loopTo = Cutout.Length; i <= loopTo; i++)
            {
                SB.AppendLine(strLead + "CutoutName_" + i + "=" + Cutout[i].Name);
                SB.AppendLine(strLead + "CutoutX_" + i + "=" + Cutout[i].X);
                SB.AppendLine(strLead + "CutoutY_" + i + "=" + Cutout[i].Y);
                SB.AppendLine(strLead + "CutoutW_" + i + "=" + Cutout[i].W);
                SB.AppendLine(strLead + "CutoutH_" + i + "=" + Cutout[i].H);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Takes the size in the panel's axis order, x as Length, y as Depth and z as Width, then
    /// rebuilds.
    /// </summary>
    public void UpdateSize(Vector3 lhw)
    {
        Length = lhw.x;
        Depth = lhw.y;
        Width = lhw.z;
        InitVectors();
    }

    /// <summary>
    /// UpdateAngle and UpdateRotation store the value and rebuild; the cube-building code in
    /// InitVectors_Unity reads neither value.
    /// </summary>
    public void UpdateAngle(float angle)
    {
        Angle = angle;
        InitVectors();
    }

    public void UpdateRotation(float rotation)
    {
        Rotation = rotation;
        InitVectors();
    }


    /// <summary>
    /// Lists one display name per real cutout in slot order. A null name is replaced by a letter
    /// name from the zero-based position, so slot 1 shows A and slot 27 shows AA.
    /// </summary>
    public List<string> CutoutNames()
    {
        List<string> list = new List<string>();
        for (int i = 1, loopTo = Cutout.Length - 1; i <= loopTo; i++)
        {
            list.Add(Cutout[i].Name == null ? GetColumnName(i - 1) : Cutout[i].Name);
        }
        return list;
    }

    /// <summary>
    /// Turns a zero-based index into spreadsheet-style letters. 0 gives A and 25 gives Z. 26 gives
    /// AA, since 26/26 - 1 = 0 picks A and 26 % 26 = 0 picks A; 27 gives AB and 52 gives BA. At
    /// most two letters are produced, so the range is 0 to 701 (ZZ), and 702 would look up letter
    /// 26 and throw.
    /// </summary>
    public static string GetColumnName(int index)
    {
        const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        var value = "";

        if (index >= letters.Length)
            value += letters[(index / letters.Length) - 1];

        value += letters[index % letters.Length];

        return value;
    }
}
