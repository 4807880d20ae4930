/*
 * Holds one rigging hardware item's values: file and name strings, sling type, size, width,
 * weight, capacity, angles and graphic file. Values arrive by name through SetVariable, are read
 * back by GetVariable, and are written by Save as key=value lines whose keys SetVariable accepts
 * again after lowercasing. Save takes most values from the attached riggingHardwareDTOModel rather
 * than from these properties, and writes nothing while that model is null. DefaultSize follows the
 * graphic file name through SetDefaultSize, which the constructor, both Clear overloads and the
 * "graphicfilename" key call after changing the name. Vector setup places a single point at the
 * object's position.
 */
using System;
using System.Text;

public class CrppPrim_RiggingObject : CRPP_BaseObject 
{
    /// <summary>
    /// Save writes SlingType as its integer value and SetVariable casts an integer back, so these
    /// numbers are what saved text holds; renumbering the members changes how existing text loads.
    /// </summary>
    public enum SlingTypes
    {
            WireRope = 0,
            Synthetic = 1,
            Chain = 2
    }
    string _ObjType = "";
    public string ObjType
    {
        get { return _ObjType; }
        set
        {
            // Null and "" compare equal here, so assigning null while the field holds "" stores
            // nothing and the field stays "", while assigning null over "abc" does store null; the
            // other string properties follow the same rule.
            if ((value ?? "") != (_ObjType ?? ""))
            {
                _ObjType = value;
            }
        }
    }


    string _ObjSubType = "";
    public string ObjSubType
    {
        get { return _ObjSubType; }
        set
        {
            if ((value ?? "") != (_ObjSubType ?? ""))
            {
                _ObjSubType = value;
            }
        }
    }

    string _ObjFilename = "";
    public string ObjFilename
    {
        get { return _ObjFilename; }
        set
        {
            if ((value ?? "") != (_ObjFilename ?? ""))
            {
                _ObjFilename = value;
            }
        }
    }

    string _ObjName = "";
    public string ObjName
    {
        get { return _ObjName; }
        set
        {
            if ((value ?? "") != (_ObjName ?? ""))
            {
                _ObjName = value;
            }
        }
    }

    string _GraphicFileName = "";
    public string GraphicFileName
    {
        get { return _GraphicFileName; }
        set
        {
            if ((value ?? "") != (_GraphicFileName ?? ""))
            {
                _GraphicFileName = value;
            }
        }
    }

    /// <summary>
    /// Size starts at 1.0 and SetDefaultSize never touches it; only SetToDefaultSize, the
    /// constructor argument or the "size" key change it.
    /// </summary>
    float _Size = 1.0f;
    public float Size
    {
        get { return _Size; }
        set
        {
            if (value != _Size)
            {
                _Size = value;
            }
        }
    }

    float _Width;

    public float Width
    {
        get { return _Width; }
        set
        {
            if (value != _Width)
            {
                _Width = value;
            }
        }
    }

    float _Weight;

    public float Weight
    {
        get { return _Weight; }
        set
        {
            if (value != _Weight)
            {
                _Weight = value;
            }
        }
    }

    float _Capacity;

    public float Capacity
    {
        get { return _Capacity; }
        set
        {
            if (value != _Capacity)
            {
                _Capacity = value;
            }
        }
    }

    bool _Flip;

    public bool Flip
    {
        get { return _Flip; }
        set
        {
            if (value != _Flip)
            {
                _Flip = value;
            }
        }
    }

    bool _Rotate;

    public bool Rotate
    {
        get { return _Rotate; }
        set
        {
            if (value != _Rotate)
            {
                _Rotate = value;
            }
        }
    }

    SlingTypes _SlingType;

    public SlingTypes SlingType
    {
        get { return _SlingType; }
        set
        {
            if (value != _SlingType)
            {
                _SlingType = value;
            }
        }
    }

    float _DefaultSize = 1.0f;

    /// <summary>
    /// Store the default X3D Graphic file dimensions
    /// that are in X3D units (centimeters).  Set to
    /// 2.357 for SafetyJ.wrl so it is the correct size
    /// and is proportional, and to 1.0f for all others.
    /// </summary>
    public float DefaultSize
    {
        get { return _DefaultSize; }
        set
        {
            if (value != _DefaultSize)
            {
                _DefaultSize = value;
            }
        }
    }

    float _Rotation;

    public float Rotation
    {
        get { return _Rotation; }
        set
        {
            if (value != _Rotation)
            {
                _Rotation = value;
            }
        }
    }
    float _Rotation_unity;

    public float Rotation_unity
    {
        get { return _Rotation_unity; }
        set
        {
            if (value != _Rotation_unity)
            {
                _Rotation_unity = value;
            }
        }
    }

    float _Angle;

    public float Angle
    {
        get { return _Angle; }
        set
        {
            if (value != _Angle)
            {
                _Angle = value;
            }
        }
    }

    float _Tilt;

    public float Tilt
    {
        get { return _Tilt; }
        set
        {
            if (value != _Tilt)
            {
                _Tilt = value;
            }
        }
    }
    /// <summary>
    /// Save reads most of its output from this model instead of from the matching properties, and
    /// writes nothing while it is null.
    /// </summary>
    public RiggingHardwareDTOModel riggingHardwareDTOModel;

    // Constructors

    public CrppPrim_RiggingObject()
    {
        try
        {
            Exists = true;
            Color = UnityEngine.Color.white;
            // The 0 passed here matches InitVectors and InitVectors_Unity, which write only slot 0
            // of Vo and Vo_Unity.
            DimVectors(0, true);
        }
        catch (Exception)
        {

        }
    }

    public CrppPrim_RiggingObject(string NewGraphicFileName, float NewSize)
    {
        try
        {
            Exists = true;
            Color = UnityEngine.Color.white;
            DimVectors(0, true);
            // GraphicFileName must be set before SetDefaultSize, which reads it; Size then takes
            // the argument, not DefaultSize, so a "SafetyJ.wrl" object built with NewSize 1 has
            // DefaultSize 2.357 but Size 1.
            GraphicFileName = NewGraphicFileName;
            SetDefaultSize();
            Size = NewSize;
        }
        catch (Exception ex)
        {

        }
    }

    # region "Object-Specific Handling Functions"

    // Clear the object by setting the ObjType to ""

    public void Clear()
    {
        try
        {
            // The strings are emptied, so SetDefaultSize then sees an empty file name and
            // DefaultSize returns to 1.0; Size, Width, Weight, Capacity, the angles and SlingType
            // keep their values.
            Exists = false;
            ObjType = "";
            ObjSubType = "";
            ObjFilename = "";
            ObjName = "";
            Name = "";
            GraphicFileName = "";
            SetDefaultSize();
        }
        catch (Exception ex)
        {

        }
    }

    // Set the ObjType to the New ObjType

    public void Clear(string NewObjType)
    {
        try
        {
            ObjType = NewObjType;
            // Exists follows the new type: null or "" gives false, any other text true; Name is
            // also set to the type text.
            Exists = !String.IsNullOrEmpty(ObjType);
            ObjSubType = "";
            ObjFilename = "";
            ObjName = "";
            Name = NewObjType;
            GraphicFileName = "";
            SetDefaultSize();
        }
        catch (Exception ex)
        {

        }
    }

    // Set the default size to the GraphicFileName size in X3D units (centimeters)

    public void SetDefaultSize()
    {
        try
        {
            // The name is lowercased before comparing, so "SAFETYJ.WRL" matches too; a null
            // GraphicFileName throws here and the catch leaves DefaultSize unchanged.
            if (GraphicFileName.ToLower() == "safetyj.wrl")
            {
                // This is the size of the safety J graphic file in X3D units (centimeters)
                DefaultSize = 2.357f;
            }
            else
            {
                DefaultSize = 1.0f;
            }
        }
        catch (Exception ex)
        {

        }
    }

    // Set size to the Default size in X3D units (centimeters)

    public void SetToDefaultSize()
    {
        try
        {
            // Copies the value SetDefaultSize computed, e.g. 2.357 for the SafetyJ file and 1.0
            // for any other name.
            Size = DefaultSize;
        }
        catch (Exception ex)
        {

        }
    }

    public bool CanEditProperties
    {
        get
        {
            // True only while ObjName is null or empty; once an ObjName is assigned this reports
            // false.
            return String.IsNullOrEmpty(ObjName);
        }
    }
    #endregion

    // Initial Setup Functions
    /// <summary>
    /// Set initial values of the vectors relative to the X,Y,Z coordinates of the object,
    /// the scaling factors are to be applied after this is called, to set the size
    /// of the object.
    /// </summary>

    public override void InitVectors()
    {
        try
        {
            // When the object does not exist, the current Vo entry is left as it was.
            if (!Exists)
            {
                return;
            }
            // Slot 0 is replaced by a new vector at the object's position rather than updated in
            // place.
            Vo[0] = new CRPP_Vector(X, Y, Z);
        }
        catch (Exception ex)
        {

        }
    }
    public override void InitVectors_Unity()
    {
        try
        {
            if (!Exists)
            {
                return;
            }
            // The Unity variant puts the point at the local origin instead of at X, Y, Z.
            Vo_Unity[0] = new CRPP_Vector(0, 0, 0);
        }
        catch (Exception ex)
        {

        }
    }


    // X3D File creation routine

    /// <summary>
    /// Create strings for X3D file output.
    /// </summary>
    public override string CreateX3D(CRPP_BaseObject.CRPPSettings Settings, String GroupName = "")
    {
        try
        {
            // Create Object
            sbX3D = new System.Text.StringBuilder();

            if (!Exists)
            {
                return sbX3D.ToString();
            }
            return sbX3D.ToString();
        }
        catch (Exception ex)
        {
            return "";
        }
    }
    /// <summary>
    /// Update the requested variable's value.
    /// </summary>

    public override void SetVariable(string sVariable, string sValue, UnityEngine.Color CustomColors)
    {
        try
        {
            // The key is lowercased first, so "Size", "SIZE" and "size" match the same case; a
            // null key becomes "" and matches nothing, and unknown keys are ignored. A failed
            // conversion, such as "abc" for "size", throws, is caught, and leaves the property
            // unchanged.
            switch ((sVariable ?? "").ToString().ToLower() ?? "")
            {
                case "name":
                    Name = sValue;
                    break;
                case "description":
                    Description = sValue;
                    break;
                case "exists":
                    Exists = Convert.ToBoolean(sValue);
                    break;
                case "color":
                    // Both the raw hex text and the parsed color are kept.
                    strColor = sValue;
                    Color = ColorUtil.ColorFromHex(sValue);
                    break;
                case "x":
                    X = Convert.ToSingle(sValue);
                    break;
                case "y":
                    Y = Convert.ToSingle(sValue);
                    break;
                case "z":
                    Z = Convert.ToSingle(sValue);
                    break;
                case "level":
                    Level = GetLevelFromString(sValue);
                    break;
                case "requires":
                    Requires = sValue;
                    break;
                case "ignorecollisions":
                    IgnoreCollisions = Convert.ToBoolean(sValue);
                    break;


                // Each dimension flag accepts two key spellings, and either one sets the same
                // flag.
                case "showdim1":
                case "showlength":
                    ShowDim1 = Convert.ToBoolean(sValue);
                    break;
                case "showdim2":
                case "showwidth":
                    ShowDim2 = Convert.ToBoolean(sValue);
                    break;
                case "showdim3":
                case "showdepth":
                    ShowDim3 = Convert.ToBoolean(sValue);
                    break;
                case "showdim4":
                    ShowDim4 = Convert.ToBoolean(sValue);
                    break;

                case "graphicfilename":
                    GraphicFileName = sValue;
                    // A new file name recomputes DefaultSize but leaves Size as it is;
                    // SetToDefaultSize must be called to apply the new default.
                    SetDefaultSize();
                    break;
                case "size":
                    Size = Convert.ToSingle(sValue);
                    break;
                case "width":
                    Width = Convert.ToSingle(sValue);
                    break;
                case "weight":
                    Weight = Convert.ToSingle(sValue);
                    break;
                case "capacity":
                    Capacity = Convert.ToSingle(sValue);
                    break;
                case "flip":
                    Flip = Convert.ToBoolean(sValue);
                    break;
                case "rotate":
                    Rotate = Convert.ToBoolean(sValue);
                    break;

                case "objtype":
                    ObjType = sValue;
                    break;
                case "objsubtype":
                    ObjSubType = sValue;
                    break;
                case "objfilename":
                    ObjFilename = sValue;
                    break;
                case "objname":
                    ObjName = sValue;
                    break;
                case "defaultsize":
                    DefaultSize = Convert.ToSingle(sValue);
                    break;
                case "rotation":
                    Rotation = Convert.ToSingle(sValue);
                    break;
                case "angle":
                    Angle = Convert.ToSingle(sValue);
                    break;
                case "tilt":
                    Tilt = Convert.ToSingle(sValue);
                    break;
                case "slingtype":
                    // The text is parsed as an integer and cast, e.g. "2" gives Chain; a number
                    // outside 0 to 2 is cast without error to an unnamed value, and non-numeric
                    // text throws and is caught.
                    SlingType = (SlingTypes)int.Parse(sValue);
                    break;
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Update the requested variable's value.
    /// </summary>

    public override Object GetVariable(string sVariable)
    {
        try
        {
            // Keys match the same lowercased way as in SetVariable; values come back boxed, e.g.
            // Size as a float, and an unmatched key or any exception returns null.
            switch ((sVariable ?? "").ToString().ToLower() ?? "")
            {
                case "name":
                    return Name;
                case "description":
                    return Description;
                case "exists":
                    return Exists;
                case "color":
                    return Color;
                case "x":
                    return X;
                case "y":
                    return Y;
                case "z":
                    return Z;
                case "level":
                    return Level;
                case "requires":
                    return Requires;
                case "ignorecollisions":
                    return IgnoreCollisions;

                case "objtype":
                    return ObjType;
                case "objsubtype":
                    return ObjSubType;
                case "objfilename":
                    return ObjFilename;
                case "objname":
                    return ObjName;
                case "graphicfilename":
                    return GraphicFileName;
                case "defaultsize":
                    return DefaultSize;
                case "size":
                    return Size;
                case "width":
                    return Width;
                case "weight":
                    return Weight;
                case "capacity":
                    return Capacity;
                case "flip":
                    return Flip;
                case "rotate":
                    return Rotate;

                case "rotation":
                    return Rotation;
                case "angle":
                    return Angle;
                case "tilt":
                    return Tilt;
                case "slingtype":
                    return SlingType;

            }
            return null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }


    /// <summary>
    /// Save the crppPrim_RiggingObject information to a string builder.
    /// </summary>

    public override void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // Without a model nothing is appended, not even the Exists line.
            if (riggingHardwareDTOModel != null)
            {
                SB.AppendLine(strLead + "Exists=" + Exists.ToString());


                // Save the required parameters

                if (Exists)
                {
                    // These key spellings match SetVariable's cases once lowercased, so each saved
                    // line can be fed back through it.
                    SB.AppendLine(strLead + "ObjType=" + riggingHardwareDTOModel.type);
                    SB.AppendLine(strLead + "ObjSubType=" + riggingHardwareDTOModel.subType);
                    SB.AppendLine(strLead + "ObjFilename=" + riggingHardwareDTOModel.filename);
                    SB.AppendLine(strLead + "ObjName=" + riggingHardwareDTOModel.name);
                    SB.AppendLine(strLead + "GraphicFilename=" + riggingHardwareDTOModel.graphicFilename);
                    SB.AppendLine(strLead + "Name=" + Name);
                    SB.AppendLine(strLead + "Size=" + riggingHardwareDTOModel.size.ToString());
                    SB.AppendLine(strLead + "Width=" + riggingHardwareDTOModel.width.ToString());
                    SB.AppendLine(strLead + "Weight=" + riggingHardwareDTOModel.weight.ToString());
                    SB.AppendLine(strLead + "Capacity=" + riggingHardwareDTOModel.capacity.ToString());
                    // Flip and Rotate are derived from the model rather than stored: Flip is True
                    // when its angle is nonzero and Rotate when its rotation is nonzero, e.g.
                    // angle 90 writes "Flip=True".
                    SB.AppendLine(strLead + "Flip=" + (riggingHardwareDTOModel.angle != 0).ToString());
                    SB.AppendLine(strLead + "Rotate=" + (riggingHardwareDTOModel.rotation != 0).ToString());
                    // SlingType comes from this object, not the model, and is written as its
                    // integer, e.g. Synthetic as 1.
                    SB.AppendLine(strLead + "SlingType=" + ((int)SlingType).ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // The error is logged with message and stack trace; lines already appended stay in SB.
            UnityEngine.Debug.LogError("CrppPrim_RiggingObject Save Error: " + ex.Message + "\n" + ex.StackTrace);
        }
    }

    protected override string GetTypeString()
    {
        return "Custom";
    }
}
