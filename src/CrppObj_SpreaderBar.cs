/*
 * Builds a spreader bar as a box, with optional lifting lugs above and below it, out of primitive
 * sub-objects. The properties only store dimensions and rebuild nothing, so a caller sets them,
 * directly or through SetVariable's string keys, and then calls InitVectors. InitVectors first
 * builds a copy around the local origin through InitVectors_Unity, then a second copy placed at X,
 * Y, Z. GetVariable reads the same keys back. Save writes them as Key=value lines, but takes its
 * numbers from a SpreaderbarLogic component and the transform rather than from the fields.
 * Exceptions are caught inside the methods and never reach the caller.
 */
using UnityEngine;

public class CrppObj_SpreaderBar : CRPP_BaseObject
{
    /// <summary>
    /// The defaults describe a bar 8 long, 0.5 wide and 1 deep, with holes 7 apart and 0.25 beyond
    /// each face. Rotation and Angle are in degrees and are turned into radians only when a matrix
    /// is built.
    /// </summary>
    private SpreaderBarType _SpreaderType = SpreaderBarType.SimpleBar;

    private float _Length = 8f;

    private float _Width = 0.5f;

    private float _Depth = 1f;

    /// <summary>
    /// Hole spacing is centre to centre along local z, and the two holes sit at plus and minus half
    /// of it: 7 puts them at z = -3.5 and z = 3.5.
    /// </summary>
    private float _UpperHoleSpacing = 7f;

    private float _LowerHoleSpacing = 7f;

    /// <summary>
    /// This is the gap from the bar's top face up to the upper hole line. It also drives the upper
    /// lug's height, the cylinder radius (half of it) and the lug thickness (a quarter of it,
    /// capped at Width).
    /// </summary>
    private float _UpperHoleFromTop = 0.25f;

    /// <summary>
    /// This is the lower counterpart of UpperHoleFromTop, measured from the bottom face down to the
    /// lower hole line.
    /// </summary>
    private float _LowerHoleFromBottom = 0.25f;

    /// <summary>
    /// Rotation feeds the matrix's second angle and Angle feeds its third. Both are also copied
    /// onto the main box, and Rotation is added to lug boxes whose Angle comes out at 90.
    /// </summary>
    private float _Rotation = 0f;

    private float _Angle = 0f;

    /// <summary>
    /// Each setter stores a value only when it differs from the current one and does nothing else.
    /// SubObject and SubObject_Unity keep the old shape until InitVectors runs again.
    /// </summary>
    public SpreaderBarType SpreaderType
    {
        get => _SpreaderType;
        set
        {
            if (value != _SpreaderType)
            {
                _SpreaderType = value;
            }
        }
    }

    public float Length
    {
        get => _Length;
        set
        {
            if (value != _Length)
            {
                _Length = value;
            }
        }
    }

    public float Width
    {
        get => _Width;
        set
        {
            if (value != _Width)
            {
                _Width = value;
            }
        }
    }

    public float Depth
    {
        get => _Depth;
        set
        {
            if (value != _Depth)
            {
                _Depth = value;
            }
        }
    }

    public float UpperHoleSpacing
    {
        get => _UpperHoleSpacing;
        set
        {
            if (value != _UpperHoleSpacing)
            {
                _UpperHoleSpacing = value;
            }
        }
    }
    public float LowerHoleSpacing
    {
        get => _LowerHoleSpacing;
        set
        {
            if (value != _LowerHoleSpacing)
            {
                _LowerHoleSpacing = value;
            }
        }
    }
    public float UpperHoleFromTop
    {
        get => _UpperHoleFromTop;
        set
        {
            if (value != _UpperHoleFromTop)
            {
                _UpperHoleFromTop = value;
            }
        }
    }
    public float LowerHoleFromBottom
    {
        get => _LowerHoleFromBottom;
        set
        {
            if (value != _LowerHoleFromBottom)
            {
                _LowerHoleFromBottom = value;
            }
        }
    }
    public float Rotation
    {
        get => _Rotation;
        set
        {
            if (value != _Rotation)
            {
                _Rotation = value;
            }
        }
    }
    public float Angle
    {
        get => _Angle;
        set
        {
            if (value != _Angle)
            {
                _Angle = value;
            }
        }
    }

    /// <summary>
    /// SimpleBar is the only member. The build block in InitVectors runs only for it, so any other
    /// integer cast in by SetVariable skips the build and leaves the sub-object arrays as they
    /// were.
    /// </summary>
    public enum SpreaderBarType
    {
        SimpleBar = 0
    }

    public CrppObj_SpreaderBar()
    {
    }

    /// <summary>
    /// Gives the vertical distance between the upper and lower hole lines, which is the bar depth
    /// plus both hole offsets. With the defaults that is 1 + 0.25 + 0.25 = 1.5, the same span
    /// InitVectors uses between y = 0 and the lower lug line.
    /// </summary>
    public float DistanceBetweenUpperAndLowerHoles()
    {
        try
        {
            return Depth + UpperHoleFromTop + LowerHoleFromBottom;
        }
        catch (System.Exception ex)
        {
            return 0f;
        }
    }

    /// <summary>
    /// Rebuilds both geometry sets. InitVectors_Unity runs first for the local copy, then this
    /// method fills SubObject in world placement and hands it to InitSubObjectVectors. If an
    /// exception occurs part way, SubObject is left holding whatever was added before it.
    /// </summary>
    public override void InitVectors()
    {
        try
        {
            InitVectors_Unity();

            if (!Exists)
            {
                return;
            }

            // The matrix carries the position X, Y, Z and the two angles in radians. Every local
            // point below passes through it, so the upper hole line sits at local y = 0 at the
            // object's position, and the bar hangs below it.
            var matrix = new CRPP_Matrix(X, Y, Z, 0f, Utilities.DegreesToRadiansF(Rotation), Utilities.DegreesToRadiansF(Angle));
            // The box centre lies at y = -(UpperHoleFromTop + Depth / 2), which puts the bar's top
            // face at -UpperHoleFromTop. With the defaults the centre is at -(0.25 + 0.5) = -0.75,
            // the top at -0.25 and the bottom at -1.25.
            float y = UpperHoleFromTop + Depth / 2f;
            var vector = new CRPP_Vector(0f, 0f - y, 0f);
            vector = CRPP_Matrix.TransformVector(matrix, vector);
            if (SpreaderType == SpreaderBarType.SimpleBar)
            {
                var crppPrim_Box = new CrppPrim_Box(vector, Width, Length, Depth, Color);
                crppPrim_Box.Rotation = Rotation;
                crppPrim_Box.Angle = Angle;

                // Slot 0 is left empty and the box takes slot 1. Each later resize grows the array
                // by two and fills only the new last slot, so primitives sit at odd indices. With
                // both lug sets this gives 18 slots holding 9 primitives.
                SubObject = new CRPP_BaseObject[2];
                SubObject[1] = crppPrim_Box;

                // Upper lugs are added only when the offset is positive; zero or a negative value
                // skips all four upper pieces.
                if (UpperHoleFromTop > 0f)
                {
                    // The lug thickness is a quarter of the offset, never wider than the bar. With
                    // the defaults it is 0.25 / 4 = 0.0625. With an offset of 4 and Width 0.5 it
                    // would be 1, capped to 0.5.
                    float upperLugThickness = UpperHoleFromTop / 4f;
                    if (upperLugThickness > Width)
                    {
                        upperLugThickness = Width;
                    }

                    float upperHoleFromTop = UpperHoleFromTop;
                    // The cylinder axis runs along local x across the lug thickness, at the hole
                    // line y = 0 and at the negative-z hole. Its radius is half the offset: 0.125
                    // with the defaults.
                    var start = new CRPP_Vector((0f - upperLugThickness) / 2f, 0f, (0f - UpperHoleSpacing) / 2f);
                    var end = new CRPP_Vector(upperLugThickness / 2f, 0f, (0f - UpperHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Cylinder = new CrppPrim_Cylinder(start, end, upperHoleFromTop / 2f, Color);
                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Cylinder;
                    // The lug plate spans vertically from the bar's top face at -UpperHoleFromTop
                    // up to the hole centre at y = 0, at the same z as the cylinder.
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop, (0f - UpperHoleSpacing) / 2f);
                    end = new CRPP_Vector(0f, 0f, (0f - UpperHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Box2 = new CrppPrim_Box(0, start, end, upperHoleFromTop, upperLugThickness, Color);
                    // The box's orientation comes from its own constructor. The bar's Rotation is
                    // added only when that constructor leaves Angle at exactly 90; otherwise the
                    // box is kept as built.
                    if (crppPrim_Box2.Angle == 90f)
                    {
                        crppPrim_Box2.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Box2;
                    // This mirrors the cylinder and plate just added, for the hole at
                    // +UpperHoleSpacing / 2.
                    start = new CRPP_Vector((0f - upperLugThickness) / 2f, 0f, UpperHoleSpacing / 2f);
                    end = new CRPP_Vector(upperLugThickness / 2f, 0f, UpperHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Cylinder = new CrppPrim_Cylinder(start, end, upperHoleFromTop / 2f, Color);
                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Cylinder;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop, UpperHoleSpacing / 2f);
                    end = new CRPP_Vector(0f, 0f, UpperHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Box2 = new CrppPrim_Box(0, start, end, upperHoleFromTop, upperLugThickness, Color);
                    if (crppPrim_Box2.Angle == 90f)
                    {
                        crppPrim_Box2.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Box2;
                }

                // The lower lugs follow the same pattern as the upper ones, using
                // LowerHoleFromBottom, LowerHoleSpacing and their own capped thickness, and are
                // skipped when the offset is not positive.
                if (LowerHoleFromBottom > 0f)
                {
                    float lowerLugThickness = LowerHoleFromBottom / 4f;
                    if (lowerLugThickness > Width)
                    {
                        lowerLugThickness = Width;
                    }

                    float lowerHoleFromBottom = LowerHoleFromBottom;
                    // The lower hole line is at y = -(UpperHoleFromTop + Depth +
                    // LowerHoleFromBottom). This is the negative of
                    // DistanceBetweenUpperAndLowerHoles: -1.5 with the defaults.
                    var start = new CRPP_Vector((0f - lowerLugThickness) / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    var end = new CRPP_Vector(lowerLugThickness / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Cylinder2 = new CrppPrim_Cylinder(start, end, lowerHoleFromBottom / 2f, Color);
                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Cylinder2;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    // The lower plate runs from the hole line up to the bar's bottom face at
                    // -(UpperHoleFromTop + Depth), which is -1.25 with the defaults.
                    end = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth, (0f - LowerHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Box3 = new CrppPrim_Box(0, start, end, lowerHoleFromBottom, lowerLugThickness, Color);
                    if (crppPrim_Box3.Angle == 90f)
                    {
                        crppPrim_Box3.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Box3;
                    // This mirrors the lower cylinder and plate for the hole at +LowerHoleSpacing
                    // / 2.
                    start = new CRPP_Vector((0f - lowerLugThickness) / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    end = new CRPP_Vector(lowerLugThickness / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Cylinder2 = new CrppPrim_Cylinder(start, end, lowerHoleFromBottom / 2f, Color);
                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Cylinder2;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    end = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth, LowerHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Box3 = new CrppPrim_Box(0, start, end, lowerHoleFromBottom, lowerLugThickness, Color);
                    if (crppPrim_Box3.Angle == 90f)
                    {
                        crppPrim_Box3.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
                    SubObject[SubObject.Length - 1] = crppPrim_Box3;
                }
            }

            // This runs whether or not the build block ran, so an unrecognised SpreaderType still
            // processes whatever SubObject already held.
            InitSubObjectVectors();
        }
        catch (System.Exception ex)
        {
        }
    }

    /// <summary>
    /// Builds the same set of primitives as InitVectors, in the same order and slot layout, but
    /// around the origin instead of X, Y, Z. The result goes into SubObject_Unity and is passed to
    /// InitSubObjectVectors_Unity. It returns early, leaving SubObject_Unity untouched, when Exists
    /// is false.
    /// </summary>
    public override void InitVectors_Unity()
    {
        try
        {
            if (!Exists)
            {
                return;
            }

            // The position terms are zero, so only the two angles act here. The points below
            // differ from InitVectors' points by exactly the X, Y, Z offset.
            var matrix = new CRPP_Matrix(0f, 0f, 0f, 0f, Utilities.DegreesToRadiansF(Rotation), Utilities.DegreesToRadiansF(Angle));
            float y = UpperHoleFromTop + Depth / 2f;
            var vector = new CRPP_Vector(0f, 0f - y, 0f);
            vector = CRPP_Matrix.TransformVector(matrix, vector);
            if (SpreaderType == SpreaderBarType.SimpleBar)
            {
                var crppPrim_Box = new CrppPrim_Box(vector, Width, Length, Depth, Color);
                crppPrim_Box.Rotation = Rotation;
                crppPrim_Box.Angle = Angle;

                // This uses the same layout as SubObject: an empty slot 0, the box in slot 1, and
                // each lug piece after an empty slot.
                SubObject_Unity = new CRPP_BaseObject[2];
                SubObject_Unity[1] = crppPrim_Box;

                if (UpperHoleFromTop > 0f)
                {
                    float upperLugThickness = UpperHoleFromTop / 4f;
                    if (upperLugThickness > Width)
                    {
                        upperLugThickness = Width;
                    }

                    float upperHoleFromTop = UpperHoleFromTop;
                    var start = new CRPP_Vector((0f - upperLugThickness) / 2f, 0f, (0f - UpperHoleSpacing) / 2f);
                    var end = new CRPP_Vector(upperLugThickness / 2f, 0f, (0f - UpperHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Cylinder = new CrppPrim_Cylinder(start, end, upperHoleFromTop / 2f, Color);
                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Cylinder;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop, (0f - UpperHoleSpacing) / 2f);
                    end = new CRPP_Vector(0f, 0f, (0f - UpperHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Box2 = new CrppPrim_Box(0, start, end, upperHoleFromTop, upperLugThickness, Color);
                    if (crppPrim_Box2.Angle == 90f)
                    {
                        crppPrim_Box2.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Box2;
                    start = new CRPP_Vector((0f - upperLugThickness) / 2f, 0f, UpperHoleSpacing / 2f);
                    end = new CRPP_Vector(upperLugThickness / 2f, 0f, UpperHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Cylinder = new CrppPrim_Cylinder(start, end, upperHoleFromTop / 2f, Color);
                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Cylinder;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop, UpperHoleSpacing / 2f);
                    end = new CRPP_Vector(0f, 0f, UpperHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Box2 = new CrppPrim_Box(0, start, end, upperHoleFromTop, upperLugThickness, Color);
                    if (crppPrim_Box2.Angle == 90f)
                    {
                        crppPrim_Box2.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Box2;
                }

                if (LowerHoleFromBottom > 0f)
                {
                    float lowerLugThickness = LowerHoleFromBottom / 4f;
                    if (lowerLugThickness > Width)
                    {
                        lowerLugThickness = Width;
                    }

                    float lowerHoleFromBottom = LowerHoleFromBottom;
                    var start = new CRPP_Vector((0f - lowerLugThickness) / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    var end = new CRPP_Vector(lowerLugThickness / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Cylinder2 = new CrppPrim_Cylinder(start, end, lowerHoleFromBottom / 2f, Color);
                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Cylinder2;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, (0f - LowerHoleSpacing) / 2f);
                    end = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth, (0f - LowerHoleSpacing) / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    var crppPrim_Box3 = new CrppPrim_Box(0, start, end, lowerHoleFromBottom, lowerLugThickness, Color);
                    if (crppPrim_Box3.Angle == 90f)
                    {
                        crppPrim_Box3.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Box3;
                    start = new CRPP_Vector((0f - lowerLugThickness) / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    end = new CRPP_Vector(lowerLugThickness / 2f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Cylinder2 = new CrppPrim_Cylinder(start, end, lowerHoleFromBottom / 2f, Color);
                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Cylinder2;
                    start = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth - LowerHoleFromBottom, LowerHoleSpacing / 2f);
                    end = new CRPP_Vector(0f, 0f - UpperHoleFromTop - Depth, LowerHoleSpacing / 2f);
                    start = CRPP_Matrix.TransformVector(matrix, start);
                    end = CRPP_Matrix.TransformVector(matrix, end);
                    crppPrim_Box3 = new CrppPrim_Box(0, start, end, lowerHoleFromBottom, lowerLugThickness, Color);
                    if (crppPrim_Box3.Angle == 90f)
                    {
                        crppPrim_Box3.Rotation += Rotation;
                    }

                    System.Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                    SubObject_Unity[SubObject_Unity.Length - 1] = crppPrim_Box3;
                }
            }

            InitSubObjectVectors_Unity();
        }
        catch (System.Exception ex)
        {
        }
    }

    /// <summary>
    /// Applies one named value from a string. The key is matched after lowercasing, and unknown
    /// keys are ignored. Parse failures are caught, so a bad value leaves the property unchanged
    /// with no signal to the caller, and a null key throws inside the try and sets nothing. Numbers
    /// go through Convert.ToSingle, which follows the current culture's number format.
    /// </summary>
    public override void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        try
        {
            switch (sVariable.ToString().ToLower() ?? "")
            {
                case "name":
                    Name = sValue;
                    break;
                case "description":
                    Description = sValue;
                    break;
                // Keeps the raw text in strColor alongside the parsed Color. GetVariable returns
                // the parsed Color, not this string.
                case "color":
                    strColor = sValue;
                    Color = ColorUtil.ColorFromHex(sValue);
                    break;
                case "x":
                    X = System.Convert.ToSingle(sValue);
                    break;
                case "y":
                    Y = System.Convert.ToSingle(sValue);
                    break;
                case "z":
                    Z = System.Convert.ToSingle(sValue);
                    break;
                case "level":
                    Level = GetLevelFromString(sValue);
                    break;
                case "ignorecollisions":
                    IgnoreCollisions = System.Convert.ToBoolean(sValue);
                    break;
                case "spreadertype":
                    // The integer is cast without a range check, so values other than 0 are stored
                    // and then make InitVectors skip building.
                    SpreaderType = (SpreaderBarType)int.Parse(sValue);
                    break;
                case "length":
                    Length = System.Convert.ToSingle(sValue);
                    break;
                case "width":
                    Width = System.Convert.ToSingle(sValue);
                    break;
                case "depth":
                    Depth = System.Convert.ToSingle(sValue);
                    break;
                case "upperholefromtop":
                    UpperHoleFromTop = System.Convert.ToSingle(sValue);
                    break;
                case "lowerholefrombottom":
                    LowerHoleFromBottom = System.Convert.ToSingle(sValue);
                    break;
                case "upperholespacing":
                    UpperHoleSpacing = System.Convert.ToSingle(sValue);
                    break;
                case "lowerholespacing":
                    LowerHoleSpacing = System.Convert.ToSingle(sValue);
                    break;
                case "rotation":
                    Rotation = System.Convert.ToSingle(sValue);
                    break;
                case "angle":
                    Angle = System.Convert.ToSingle(sValue);
                    break;
            }
        }
        catch (System.Exception ex)
        {
        }
    }

    /// <summary>
    /// Returns the boxed value for a key, using the same lowercased names SetVariable accepts. It
    /// gives null for an unknown key, or when the key is null, because that throws and is caught.
    /// </summary>
    public override object GetVariable(string sVariable)
    {
        try
        {
            return sVariable.ToString().ToLower() switch
            {
                "name" => Name,
                "description" => Description,
                "color" => Color,
                "x" => X,
                "y" => Y,
                "z" => Z,
                "level" => Level,
                "ignorecollisions" => IgnoreCollisions,
                "spreadertype" => SpreaderType,
                "length" => Length,
                "width" => Width,
                "depth" => Depth,
                "upperholefromtop" => UpperHoleFromTop,
                "lowerholefrombottom" => LowerHoleFromBottom,
                "upperholespacing" => UpperHoleSpacing,
                "lowerholespacing" => LowerHoleSpacing,
                "rotation" => Rotation,
                "angle" => Angle,
                _ => null
            };
        }
        catch (System.Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Appends one Key=value line per setting, each prefixed with strLead, and the keys match
    /// SetVariable's cases after lowercasing. The dimensions and hole values are read from the
    /// attached SpreaderbarLogic, Depth from its Height, and Rotation and Angle from the
    /// transform's local Euler y and z. The fields themselves are not used.
    /// </summary>
    public override void Save(ref System.Text.StringBuilder SB, string strLead = "")
    {
        try
        {
            _ = base.transform.position.ToMeters();
            _ = base.transform.localScale.ToMeters();
            Vector3 localEulerAngles = base.transform.localEulerAngles;
            // If this component is missing, reading Length throws before any line is appended, so
            // SB is left unchanged. A failure later would leave only the lines already written.
            SpreaderbarLogic component = GetComponent<SpreaderbarLogic>();
            float length = component.Length;
            _ = component.Height;
            float width = component.Width;
            float height = component.Height;
            float y = localEulerAngles.y;
            float z = localEulerAngles.z;
            // The type line comes first, followed by whatever SaveBaseParameters writes, then the
            // bar's own values.
            SB.AppendLine(strLead + "Type=" + GetType());
            SaveBaseParameters(ref SB, strLead);
            SB.AppendLine(strLead + "SpreaderType=" + ((int)SpreaderType).ToString());
            SB.AppendLine(strLead + "Length=" + length);
            SB.AppendLine(strLead + "Width=" + width);
            SB.AppendLine(strLead + "Depth=" + height);
            SB.AppendLine(strLead + "UpperHoleSpacing=" + component.DistanceBetweenUpperHoles);
            SB.AppendLine(strLead + "LowerHoleSpacing=" + component.DistanceBetweenLowerHoles);
            SB.AppendLine(strLead + "UpperHoleFromTop=" + component.YUpperDistance);
            SB.AppendLine(strLead + "LowerHoleFromBottom=" + component.YLowerDistance);
            // Local Euler y is saved as Rotation and z as Angle. These are the same two angles, in
            // degrees, that InitVectors converts for the matrix.
            SB.AppendLine(strLead + "Rotation=" + y);
            SB.AppendLine(strLead + "Angle=" + z);
        }
        catch (System.Exception ex)
        {
        }
    }
}
