/*
 * Builds an I-beam in the Unity scene from three cube primitives (two flanges and a web) sized
 * from the Length, Width and Depth fields, and moves the beam's settings to and from key/value
 * text. SetVariable fills the fields from string pairs. InitVectors then rebuilds the geometry: it
 * computes the eight corner points, picks the long axis from the largest dimension, derives any
 * missing thicknesses, destroys the previous cubes and creates new ones under Parent. GetVariable
 * and Save read the values back, and Save measures the live object rather than the stored fields.
 * Every public entry point discards exceptions silently.
 */
using UnityEngine;
using System;
using System.Text;
using Plugins.Crosstales.ColorPro.Util;
using System.Collections.Generic;

public class CrppObj_Beam : CRPP_BaseObject
{
    /// <summary>
    /// Overrides the base type's SubType with an initial value of Beam, so base-class code that
    /// switches on SubType treats this object as a beam.
    /// </summary>
    override public SubTypes SubType { get; set; } = SubTypes.Beam;

    /// <summary>
    /// The three dimensions map to axes as Length on X, Depth on Y and Width on Z, both for the
    /// corner vectors and for the cube sizes built in InitVectors_Unity.
    /// </summary>
    private float _Length;
    private float _Width;
    private float _Depth;
    private float _Rotation;
    private float _Angle;
    private float _Transparency;

    public float Length
    {
        get { return _Length; }
        set { _Length = value; }
    }

    public float Width
    {
        get { return _Width; }
        set { _Width = value; }
    }

    public float Depth
    {
        get { return _Depth; }
        set { _Depth = value; }
    }

    /// <summary>
    /// A negative value means "derive it": InitVectors_Unity then uses 10% of one of the beam's
    /// dimensions. The field itself stays negative, so GetVariable and Save report -1 for a derived
    /// value.
    /// </summary>
    private float _WebThickness = -1;
    public float WebThickness
    {
        get { return _WebThickness; }
        set { _WebThickness = value; }
    }

    /// <summary>
    /// Negative works the same way as for the web: InitVectors_Unity then takes 10% of the
    /// dimension along the second axis. The stored value is left unchanged.
    /// </summary>
    private float _FlangeThickness = -1;
    public float FlangeThickness
    {
        get { return _FlangeThickness; }
        set { _FlangeThickness = value; }
    }
    public float Rotation
    {
        get { return _Rotation; }
        set { _Rotation = value; }
    }
    public float Angle
    {
        get { return _Angle; }
        set { _Angle = value; }
    }
    public float Transparency
    {
        get { return _Transparency; }
        set { _Transparency = value; }
    }

    /// <summary>
    /// Transform that the three section cubes are attached to. When it is null, SetParent leaves
    /// the cubes at the scene root.
    /// </summary>
    private Transform m_parentTarget;

    public Transform Parent
    {
        get { return m_parentTarget; }
        set { m_parentTarget = value; }
    }

    /// <summary>
    /// Marks the beam as existing and asks the base class for eight corner vectors.
    /// InitVectors_Unity fills these corners using indices 1 to 8. Any exception here is swallowed,
    /// leaving the object half set up.
    /// </summary>
    public CrppObj_Beam()
    {
        try
        {
            Exists = true;

            DimVectors(8, true);
        }
        catch (Exception Ex)
        {
        }
    }

    /// <summary>
    /// Public rebuild entry point used by the Update* methods. It only forwards to the
    /// Unity-specific builder and discards any exception it throws.
    /// </summary>
    override public void InitVectors()
    {
        try
        {
            InitVectors_Unity();
        }
        catch (Exception Ex)
        {
        }
    }

    //Init vectors for unity
    override public void InitVectors_Unity()
    {
        // Everything runs inside one try, so a failure at any step stops the rebuild silently. The
        // section fields are assigned only at the very end, so until then they still point at the
        // previous cubes.
        try
        {
            // A beam with Exists false keeps its previous corners and cubes untouched.
            if (Exists == false) { return; }

            // Corners 1 to 4 form the bottom face at Y = -Depth/2, going round X/Z as (-,-),
            // (+,-), (+,+), (-,+). The beam is centred on the origin, so Length 4 gives X values
            // of -2 and +2.
            Vo_Unity[1].X = -Length / 2F;
            Vo_Unity[1].Y = -Depth / 2F;
            Vo_Unity[1].Z = -Width / 2F;

            Vo_Unity[2].X = Length / 2F;
            Vo_Unity[2].Y = -Depth / 2F;
            Vo_Unity[2].Z = -Width / 2F;

            Vo_Unity[3].X = Length / 2F;
            Vo_Unity[3].Y = -Depth / 2F;
            Vo_Unity[3].Z = Width / 2F;

            Vo_Unity[4].X = -Length / 2F;
            Vo_Unity[4].Y = -Depth / 2F;
            Vo_Unity[4].Z = Width / 2F;

            // Corners 5 to 8 repeat the same X/Z order on the top face at Y = +Depth/2.
            Vo_Unity[5].X = -Length / 2F;
            Vo_Unity[5].Y = Depth / 2F;
            Vo_Unity[5].Z = -Width / 2F;

            Vo_Unity[6].X = Length / 2F;
            Vo_Unity[6].Y = Depth / 2F;
            Vo_Unity[6].Z = -Width / 2F;

            Vo_Unity[7].X = Length / 2F;
            Vo_Unity[7].Y = Depth / 2F;
            Vo_Unity[7].Z = Width / 2F;

            Vo_Unity[8].X = -Length / 2F;
            Vo_Unity[8].Y = Depth / 2F;
            Vo_Unity[8].Z = Width / 2F;

            //beam orientation
            string sDir1 = "Z";
            string sDir2 = "Y";
            // sDir1 ends as the axis of the largest dimension: X for Length, Y for Depth, Z for
            // Width. On a tie between Length and Width, the Width branch wins. For example, Length
            // 4, Width 1, Depth 0.5 gives X. Equal Length and Width with a smaller Depth gives Z,
            // and all three equal also gives Z.
            if (Length > Width)
            {
                if (Length >= Depth)
                {
                    sDir1 = "X";
                    if (Width >= Depth)
                    {
                        sDir2 = "Z";
                    }
                    else
                    {
                        sDir2 = "Y";
                    }
                }
                else
                {
                    // Here Depth > Length > Width, so the inner test always picks X as the second
                    // axis.
                    sDir1 = "Y";
                    if (Width >= Length)
                    {
                        sDir2 = "Z";
                    }
                    else
                    {
                        sDir2 = "X";
                    }
                }
            }
            else
            {
                if (Width >= Depth)
                {
                    sDir1 = "Z";
                    if (Length >= Depth)
                    {
                        sDir2 = "X";
                    }
                    else
                    {
                        sDir2 = "Y";
                    }
                }
                else
                {
                    sDir1 = "Y";
                    if (Length >= Width)
                    {
                        sDir2 = "X";
                    }
                    else
                    {
                        sDir2 = "Z";
                    }
                }
            }
            // For a horizontal beam (long axis X or Z), the flanges always stack along Y, whatever
            // was chosen above. So after this line sDir2 is Y unless sDir1 is Y, in which case it
            // is X or Z.
            if (sDir1 == "X" | sDir1 == "Z")
            {
                sDir2 = "Y";
            }

            float iWebThickness = WebThickness;
            float iFlangeThickness = FlangeThickness;

            // Derived web thickness. For Length 4, Width 1, Depth 0.5 (X/Y) it is Width × 0.1 =
            // 0.1. A Y/Z column uses Length × 0.1, and a Z/Y beam uses Length × 0.1.
            if (iWebThickness < 0)
            {
                float fRatio = 0.1F;
                switch (sDir1)
                {
                    case "X":
                        if (sDir2 == "Y")
                        {
                            iWebThickness = Width * fRatio;
                        }
                        else
                        {
                            iWebThickness = Depth * fRatio;
                        }
                        break;

                    case "Y":
                        if (sDir2 == "X")
                        {
                            iWebThickness = Width * fRatio;
                        }
                        else
                        {
                            iWebThickness = Length * fRatio;
                        }
                        break;

                    case "Z":
                        if (sDir2 == "X")
                        {
                            iWebThickness = Depth * fRatio;
                        }
                        else
                        {
                            iWebThickness = Length * fRatio;
                        }
                        break;
                }
            }

            // Derived flange thickness is 10% of the dimension along the stacking axis. For the
            // X/Y example that is Depth × 0.1 = 0.05.
            if (iFlangeThickness < 0)
            {
                switch (sDir2)
                {
                    case "X":
                        iFlangeThickness = (float)(Length * 0.1);
                        break;

                    case "Y":
                        iFlangeThickness = (float)(Depth * 0.1);
                        break;

                    case "Z":
                        iFlangeThickness = (float)(Width * 0.1);
                        break;
                }
            }

            // vAxis and angle start as Vector3.right and 90, and no branch below assigns anything
            // else. So every cube is turned 90° about its own X axis, which swaps its Y and Z
            // extents. Each scale below is therefore written as (X size, Z size, Y size).
            Vector3 pos = Vector3.zero;
            Vector3 scale = Vector3.zero;
            float angle = 90f;
            Vector3 vAxis = Vector3.right;

            // Object.Destroy takes effect after the current frame update, so the old cubes linger
            // briefly next to the new ones. Only the GameObjects are destroyed; the old box
            // objects are dropped when the array is replaced.
            if (lowerSection != null) { UnityEngine.Object.Destroy(lowerSection); }
            if (upperSection != null) { UnityEngine.Object.Destroy(upperSection); }
            if (middleSection != null) { UnityEngine.Object.Destroy(middleSection); }
            // Only slots 1 to 3 are filled (lower, upper, middle), which matches the 1-based
            // indexing used for the corner vectors.
            SubObject_Unity = new CRPP_BaseObject[4];

            //create lower section
            GameObject lSect = GameObject.CreatePrimitive(PrimitiveType.Cube);
            CrppPrim_Box lBox;
            CRPP_Vector lV;

            // Places the first flange against one face along sDir2. X/Y example: centre Y = -0.25
            // + 0.025 = -0.225. The scale (4, 1, 0.05) becomes 4 along X, 0.05 along Y and 1 along
            // Z after the 90° turn.
            switch (sDir1)
            {
                case "X":
                    Debug.Log("Lower Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "Y")
                    {
                        lV = new CRPP_Vector(0, -Depth / 2 + iFlangeThickness / 2, 0);
                        lBox = new CrppPrim_Box(lV, Length, Width, iFlangeThickness, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(Length, Width, iFlangeThickness);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    else
                    {
                        lV = new CRPP_Vector(0, 0, -Width / 2 + iFlangeThickness / 2);
                        lBox = new CrppPrim_Box(lV, Length, iFlangeThickness, Depth, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(Length, iFlangeThickness, Depth);
                    }
                    break;

                case "Y":
                    Debug.Log("Lower Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "X")
                    {
                        // Column flange at the -X end. After the turn, scale (f, Width, Depth)
                        // becomes f thick in X, Depth tall in Y and Width across Z.
                        lV = new CRPP_Vector(-Length / 2 + iFlangeThickness / 2, 0, 0);
                        lBox = new CrppPrim_Box(lV, iFlangeThickness, Width, Depth, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(iFlangeThickness, Width, Depth);
                    }
                    else
                    {
                        lV = new CRPP_Vector(0, 0, -Width / 2 + iFlangeThickness / 2);
                        lBox = new CrppPrim_Box(lV, Length, iFlangeThickness, Depth, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(Length, iFlangeThickness, Depth);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    break;

                // This handles the Z long axis. In the Y branch this cube is centred at +Depth/2 −
                // f/2, which is the top face, while the X case puts it at the bottom face.
                default:
                    Debug.Log("Lower Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "Y")
                    {
                        lV = new CRPP_Vector(0, -iFlangeThickness / 2 + Depth / 2, 0);
                        lBox = new CrppPrim_Box(lV, Length, Width, iFlangeThickness, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(Length, Width, iFlangeThickness);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    else
                    {
                        // With sDir1 Z, sDir2 is always Y by this point, so this branch follows
                        // the same layout as the column's X branch.
                        lV = new CRPP_Vector(-Length / 2 + iFlangeThickness / 2, 0, 0);
                        lBox = new CrppPrim_Box(lV, iFlangeThickness, Width, Depth, Color, false);

                        pos = new Vector3(lV.X, lV.Y, lV.Z);
                        scale = new Vector3(iFlangeThickness, Width, Depth);
                    }
                    break;
            }

            // Scale is set before parenting, and SetParent with its default keeps the world
            // position, rotation and scale. localPosition is then set afterwards, so the centre is
            // measured in Parent's space.
            lSect.transform.position = Vector3.zero;
            lSect.transform.localScale = scale;
            lSect.transform.SetParent(Parent);
            lSect.transform.localPosition = pos;
            // Rotate defaults to the cube's own space and runs after parenting, so it adds the 90°
            // turn on top of the rotation the cube kept while being parented.
            lSect.transform.Rotate(vAxis, angle);

            // The box object copies the beam's transparency settings. The cube's renderer is not
            // changed here.
            lBox.Transparent = Transparent;
            lBox.Transparency = Transparency;

            // The CrppPrim_Box is a separate object describing the same flange; the cube
            // GameObject is kept separately in lowerSection.
            SubObject_Unity[1] = lBox;

            //create upper section
            GameObject uSect = GameObject.CreatePrimitive(PrimitiveType.Cube);
            CrppPrim_Box uBox;
            CRPP_Vector uV;

            // Mirrors the lower-flange placement with the signs flipped, so the two flanges sit on
            // opposite faces along sDir2. In the X/Y example this puts the centre at Y = +0.225.
            switch (sDir1)
            {
                case "X":
                    Debug.Log("Upper Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "Y")
                    {
                        uV = new CRPP_Vector(0, Depth / 2 - iFlangeThickness / 2, 0);
                        uBox = new CrppPrim_Box(uV, Length, Width, iFlangeThickness, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(Length, Width, iFlangeThickness);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    else
                    {
                        uV = new CRPP_Vector(0, 0, Width / 2 - iFlangeThickness / 2);
                        uBox = new CrppPrim_Box(uV, Length, iFlangeThickness, Depth, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(Length, iFlangeThickness, Depth);
                    }
                    break;

                case "Y":
                    Debug.Log("Upper Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "X")
                    {
                        uV = new CRPP_Vector(Length / 2 - iFlangeThickness / 2, 0, 0);
                        uBox = new CrppPrim_Box(uV, iFlangeThickness, Width, Depth, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(iFlangeThickness, Width, Depth);
                    }
                    else
                    {
                        uV = new CRPP_Vector(0, 0, Width / 2 - iFlangeThickness / 2);
                        uBox = new CrppPrim_Box(uV, Length, iFlangeThickness, Depth, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(Length, iFlangeThickness, Depth);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    break;

                // For the Z long axis with Y stacking, this cube goes to the bottom face (f/2 −
                // Depth/2), the reverse of the X case.
                default:
                    Debug.Log("Upper Flange Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "Y")
                    {
                        uV = new CRPP_Vector(0, iFlangeThickness / 2 - Depth / 2, 0);
                        uBox = new CrppPrim_Box(uV, Length, Width, iFlangeThickness, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(Length, Width, iFlangeThickness);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    else
                    {
                        uV = new CRPP_Vector(Length / 2 - iFlangeThickness / 2, 0, 0);
                        uBox = new CrppPrim_Box(uV, iFlangeThickness, Width, Depth, Color, false);

                        pos = new Vector3(uV.X, uV.Y, uV.Z);
                        scale = new Vector3(iFlangeThickness, Width, Depth);
                    }
                    break;
            }

            uSect.transform.position = Vector3.zero;
            uSect.transform.localScale = scale;
            uSect.transform.SetParent(Parent);
            uSect.transform.localPosition = pos;
            uSect.transform.Rotate(vAxis, angle);

            uBox.Transparent = Transparent;
            uBox.Transparency = Transparency;

            SubObject_Unity[2] = uBox;

            //create middle section
            GameObject mSect = GameObject.CreatePrimitive(PrimitiveType.Cube);

            Vector3 localPos = Vector3.zero;
            CrppPrim_Box mBox;
            CRPP_Vector mV = new CRPP_Vector(0, 0, 0);

            // The web sits at the origin and is shortened by two flange thicknesses so it fits
            // between the flanges. X/Y example: scale (4, 0.1, 0.5 − 0.1) becomes 4 along X, 0.4
            // along Y and 0.1 along Z.
            switch (sDir1)
            {
                case "X":
                    Debug.Log("Web Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "Y")
                    {
                        // If twice the flange thickness is larger than Depth, this extent comes
                        // out zero or negative, and the cube's scale follows it.
                        mBox = new CrppPrim_Box(mV, Length, iWebThickness, Depth - iFlangeThickness * 2, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(Length, iWebThickness, Depth - iFlangeThickness * 2);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    else
                    {
                        mBox = new CrppPrim_Box(mV, Length, Width - iFlangeThickness * 2, iWebThickness, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(Length, Width - iFlangeThickness * 2, iWebThickness);
                    }
                    break;

                case "Y":
                    Debug.Log("Web Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "X")
                    {
                        // Column with flanges at the X ends: the web spans Length − 2f in X and
                        // the full Depth in Y, with the web thickness across Z after the turn.
                        mBox = new CrppPrim_Box(mV, Length - iFlangeThickness * 2, iWebThickness, Depth, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(Length - iFlangeThickness * 2, iWebThickness, Depth);
                    }
                    else
                    {
                        mBox = new CrppPrim_Box(mV, iWebThickness, Width - iFlangeThickness * 2, Depth, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(iWebThickness, Width - iFlangeThickness * 2, Depth);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    break;

                case "Z":
                    Debug.Log("Web Dir1/2 : " + sDir1 + "/" + sDir2);
                    if (sDir2 == "X")
                    {
                        mBox = new CrppPrim_Box(mV, Length - iFlangeThickness * 2, Width, iWebThickness, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(Length - iFlangeThickness * 2, Width, iWebThickness);
                    }
                    else
                    {
                        mBox = new CrppPrim_Box(mV, iWebThickness, Width, Depth - iFlangeThickness * 2, Color, false);

                        pos = new Vector3(mV.X, mV.Y, mV.Z);
                        scale = new Vector3(iWebThickness, Width, Depth - iFlangeThickness * 2);

                        vAxis = Vector3.right;
                        angle = 90;
                    }
                    break;

                default:
                    mBox = uBox;
                    break;
            }

            mSect.transform.position = Vector3.zero;
            mSect.transform.localScale = scale;
            mSect.transform.SetParent(Parent);
            mSect.transform.localPosition = pos;
            mSect.transform.Rotate(vAxis, angle);

            // Like the flanges, only the box object receives the beam's transparency settings.
            mBox.Transparent = Transparent;
            mBox.Transparency = Transparency;

            SubObject_Unity[3] = mBox;

            // Runs only after all three boxes are in SubObject_Unity, so the base class sees the
            // complete set of sections.
            InitSubObjectVectors_Unity();

            // Kept so that the next rebuild can destroy these cubes and GetSections can return
            // them.
            lowerSection = lSect;
            upperSection = uSect;
            middleSection = mSect;

            lowerSection.name = "Lower Section";
            upperSection.name = "Upper Section";
            middleSection.name = "Middle Section";
        }
        catch (Exception Ex)
        {
        }
    }

    /// <summary>
    /// References to the three cube GameObjects currently in the scene. They stay null until the
    /// first successful rebuild.
    /// </summary>
    private GameObject lowerSection;
    private GameObject upperSection;
    private GameObject middleSection;

    private void OnDestroy()
    {

    }

    /// <summary>
    /// Builds a new list on each call, always in the order lower, upper, middle. Entries can be
    /// null before the first build, and they may point to destroyed objects after a rebuild.
    /// </summary>
    public List<GameObject> GetSections()
    {
        List<GameObject> listSections = new List<GameObject>();

        listSections.Add(lowerSection);
        listSections.Add(upperSection);
        listSections.Add(middleSection);

        return listSections;
    }

    //Assign Section Var
    override public void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        // Each key is checked independently with no else, so one call sets at most the matching
        // field(s). Unknown keys are ignored. Nothing here rebuilds the geometry; InitVectors has
        // to run afterwards for size changes to appear.
        try
        {

            // Keys are matched without regard to case, so "Length" and "LENGTH" are treated the
            // same.
            string svar = sVariable.ToString().ToLower();

            if (svar == "name")
            {
                Name = sValue;
            }

            if (svar == "description")
            {
                Description = sValue;
            }

            if (svar == "exists")
            {
                // A value that cannot be converted throws, and the catch below swallows it, so the
                // field keeps its old value with no notice. Convert.ToSingle parses according to
                // the current culture.
                Exists = Convert.ToBoolean(sValue);
            }

            if (svar == "color")
            {
                // Stores both the raw hex string and the parsed Color, so the text form can be
                // kept alongside the colour value.
                strColor = sValue;
                Color = ColorUtil.ColorFromHex(sValue);
            }

            if (svar == "transparent")
            {
                Transparent = Convert.ToBoolean(sValue);
            }

            if (svar == "x")
            {
                X = Convert.ToSingle(sValue);
            }

            if (svar == "y")
            {
                Y = Convert.ToSingle(sValue);
            }

            if (svar == "z")
            {
                Z = Convert.ToSingle(sValue);
            }

            if (svar == "level")
            {
                Level = GetLevelFromString(sValue);
            }

            if (svar == "requires")
            {
                Requires = sValue;
            }

            if (svar == "ignorecollisions")
            {
                IgnoreCollisions = Convert.ToBoolean(sValue);
            }

            // Each ShowDim flag also accepts a dimension-named alias; ShowDim4 has none.
            if (svar == "showdim1" | svar == "showlength")
            {
                ShowDim1 = Convert.ToBoolean(sValue);
            }

            if (svar == "showdim2" | svar == "showwidth")
            {
                ShowDim2 = Convert.ToBoolean(sValue);
            }

            if (svar == "showdim3" | svar == "showdepth")
            {
                ShowDim3 = Convert.ToBoolean(sValue);
            }

            if (svar == "showdim4")
            {
                ShowDim4 = Convert.ToBoolean(sValue);
            }

            if (svar == "center x")
            {
                X = Convert.ToSingle(sValue);
            }

            if (svar == "center z")
            {
                Z = Convert.ToSingle(sValue);
            }

            if (svar == "center y")
            {
                Y = Convert.ToSingle(sValue);
            }

            // Converts a bottom height into the stored centre using the current Depth. For
            // example, Depth 0.5 and bottom 1 gives Y = 1.25. This means Depth must already be set
            // before "bottom" is applied; a later Depth change does not move Y.
            if (svar == "bottom")
            {
                Y = (float)(Convert.ToDouble(sValue) + Depth / 2);
            }

            if (svar == "length")
            {
                Length = Convert.ToSingle(sValue);
            }

            if (svar == "width")
            {
                Width = Convert.ToSingle(sValue);
            }

            if (svar == "depth")
            {
                Depth = Convert.ToSingle(sValue);
            }

            // "height" is an alias that writes Depth, matching GetVariable.
            if (svar == "height")
            {
                Depth = Convert.ToSingle(sValue);
            }

            if (svar == "webthickness")
            {
                WebThickness = Convert.ToSingle(sValue);
            }

            if (svar == "flangethickness")
            {
                FlangeThickness = Convert.ToSingle(sValue);
            }

            if (svar == "rotation")
            {
                Rotation = Convert.ToSingle(sValue);
            }

            if (svar == "angle")
            {
                Angle = Convert.ToSingle(sValue);
            }

            if (svar == "transparency")
            {
                Transparency = Convert.ToSingle(sValue);
            }
        }
        catch (Exception Ex)
        {
        }
    }

    /// <summary>
    /// Returns the value boxed as an object, or null for an unknown key. A null key throws inside
    /// the try, and the catch also returns null. The showdim keys are not readable here. "color"
    /// returns the Color struct rather than the hex string.
    /// </summary>
    override public object GetVariable(string sVariable)
    {
        try
        {
            string svar = sVariable.ToString().ToLower();

            if (svar == "name")
            {
                return Name;
            }
            if (svar == "description")
            {
                return Description;
            }
            if (svar == "exists")
            {
                return Exists;
            }
            if (svar == "color")
            {
                return Color;
            }
            if (svar == "transparent")
            {
                return Transparent;
            }
            if (svar == "x")
            {
                return X;
            }
            if (svar == "y")
            {
                return Y;
            }
            if (svar == "z")
            {
                return Z;
            }

            if (svar == "level")
            {
                return Level;
            }

            if (svar == "requires")
            {
                return Requires;
            }

            if (svar == "ignorecollisions")
            {
                return IgnoreCollisions;
            }

            if (svar == "center x")
            {
                return X;
            }

            if (svar == "center z")
            {
                return Z;
            }

            if (svar == "center y")
            {
                return Y;
            }

            // Inverse of the "bottom" setter: Y 1.25 with Depth 0.5 gives back 1.
            if (svar == "bottom")
            {
                return Y - Depth / 2;
            }

            if (svar == "length")
            {
                return Length;
            }

            if (svar == "width")
            {
                return Width;
            }

            if (svar == "depth")
            {
                return Depth;
            }

            if (svar == "height")
            {
                return Depth;
            }

            if (svar == "webthickness")
            {
                // Returns the stored value, which is -1 when the thickness is derived, not the
                // thickness actually used for the cubes.
                return WebThickness;
            }

            if (svar == "flangethickness")
            {
                return FlangeThickness;
            }

            if (svar == "rotation")
            {
                return Rotation;
            }

            if (svar == "angle")
            {
                return Angle;
            }

            if (svar == "transparency")
            {
                return Transparency;
            }

            return null;
        }
        catch (Exception Ex)
        {
            return null;
        }
    }

    //save in cp format
    override public void Save(ref StringBuilder SB, string strLead = "")
    {
        // Writes the beam as "Key=Value" lines, starting with the shape line and then the base
        // parameters. Position, size and angles come from the live transform and measured object
        // rather than from the fields, so scaling done directly in the scene is captured.
        try
        {
            Vector3 Pos = transform.position.ToMeters();
            // Size is measured with x as Length, y as Depth and z as Width, the same order
            // UpdateSize takes. The fWidth/fLength local names are the other way round from the
            // keys they are written under.
            Vector3 Size = Utilities.GetObjectLHW(gameObject).ToMeters();
            Vector3 Rot = transform.localEulerAngles;

            float fWidth = Size.x;
            float fLength = Size.z;
            float fHeight = Size.y;
            // Rotation is the local yaw (Euler Y) and Angle is the local roll (Euler Z), both in
            // degrees as Unity reports them.
            float fRotation = Rot.y;
            float fAngle = Rot.z;

            SB.AppendLine(strLead + "Shape=Beam");
            SaveBaseParameters(ref SB, strLead);
            SB.AppendLine(strLead + "Length=" + fWidth.ToString());
            SB.AppendLine(strLead + "Width=" + fLength.ToString());
            SB.AppendLine(strLead + "Depth=" + fHeight.ToString());
            // The thicknesses are written exactly as stored, so a derived -1 is saved as -1 and is
            // derived again after loading.
            SB.AppendLine(strLead + "WebThickness=" + WebThickness.ToString());
            SB.AppendLine(strLead + "FlangeThickness=" + FlangeThickness.ToString());
            SB.AppendLine(strLead + "Rotation=" + fRotation.ToString());
            SB.AppendLine(strLead + "Angle=" + fAngle.ToString());
            // Transparency is written only when it is positive, so reading the file back leaves it
            // at its default.
            if (Transparency > 0)
            {
                SB.AppendLine(strLead + "Transparency=" + Transparency.ToString());
            }
        }
        catch (Exception Ex)
        {
        }
    }

    /// <summary>
    /// lhw is taken in x = Length, y = Depth, z = Width order. The geometry is rebuilt at once,
    /// replacing the previous set of section cubes.
    /// </summary>
    public void UpdateSize(Vector3 lhw)
    {
        // Setting all three dimensions before a single InitVectors call produces one new set of
        // cubes instead of one set per dimension.
        Length = lhw.x;
        Depth = lhw.y;
        Width = lhw.z;
        InitVectors();
    }

    /// <summary>
    /// Stores the angle and rebuilds through InitVectors, which destroys and recreates all three
    /// cubes on every call.
    /// </summary>
    public void UpdateAngle(float angle)
    {

        Angle = angle;
        InitVectors();
    }

    /// <summary>
    /// Same pattern as UpdateAngle: store the value, then run a full rebuild through InitVectors.
    /// </summary>
    public void UpdateRotation(float rotation)
    {
        Rotation = rotation;
        InitVectors();
    }
}
