using UnityEngine;

using System.Linq;
using System.Text;

 using System;
 using Battlehub.RTEditor;

/// <summary> Do not change inheritance from MonoBehaviour to avoid NullReferences in this version </summary>
public class CRPP_BaseObject : MonoBehaviour, ICloneable
{
    private bool _Exists;
    private bool _IsDefined;
    private string _Name;
    private string _Description;
    private string _strColor;
    private Color _Color;		// These are used with the Library Tree - not used in the ObjectModel, but ok to set here
    private bool _Transparent;
    private float _X;
    private float _Y;
    private float _Z;
    private CalcLevel _Level;
    private string _Requires = ""; // Array index number that attachment requires be in place(first so that R, Rigging, etc)
    private bool _IgnoreCollisions;   // New 2.2.4 - to disable collisions with this block
    private bool _ShowDim1;
    private bool _ShowDim2;
    private bool _ShowDim3;
    private bool _ShowDim4;
    private bool _ShowDimLabels;
    private bool _Highlight;

    public UnityStuff.DirtyFlag Dirty = UnityStuff.DirtyFlag.Create;  // If true, it will need to re-calc

    public int TempInt;		// Used to save an object's array position for restore after deletion and other uses

	public bool Highlight2;	// Add highlight called Highlight2
	public bool Highlight3;	// Add highlight called Highlight3
    public CRPP_BaseObject[] SubObject;

    /// <summary> Unity version of SubObject for building the scene - Hook arrays together for data because Unity version not in Lib or Saves </summary>
    public CRPP_BaseObject[] SubObject_Unity;
    
    // One extra since VBasic doesn't use 0, map one-to-one with Vo, Vo_Unity
    // Important - these should only be used in one place for caching - otherwise have to use setters, getters to know when dirty flag should be set to re-calc
    public CRPP_Vector[] Vo_Unity;    // Unity version of the vectors - the BASE vectors for later calc that is not transformed for r, p, y
    public CRPP_Vector[] Vo;          // The BASE vector for later calc that is not transformed for r, p, y (Origin coordinate for now) Use Unity version for calc of Maxs & Mins
    public CRPP_Vector[] V;           // The vector for later calc after transformation for r, p, y

    public int ID;

    public virtual SubTypes SubType { get; set; } = SubTypes.none;


    //=================================================================================
    private void Start()
    {
    }

    /// <summary> Converts a level name, or the number Save writes, to its CalcLevel </summary>
    public static CalcLevel GetLevelFromString(string sValue)
    {
        // A null sValue makes ToLower throw, and the catch returns All. Any unrecognised name
        // returns None instead.
        try
        {
            if (int.TryParse(sValue, out int iLevel)) return (CalcLevel)iLevel;
            switch ((sValue.ToLower() ?? ""))
            {
                case "carrier":
                    return CalcLevel.Carrier;

                case "tower":
                    return CalcLevel.Tower;

                // The two names are aliases and map to the same level.
                case "slewing":
                case "upperworks":
                    return CalcLevel.Slewing;

                case "boom":
                    return CalcLevel.Boom;

                case "jib":
                    return CalcLevel.Jib;

                case "jib2":
                    return CalcLevel.Jib2;

                case "boomattachment":
                    return CalcLevel.BoomAttachment;

                case "boomgantry":
                    return CalcLevel.BoomGantry;

                case "boomgantrysupport":
                    return CalcLevel.BoomGantrySupport;

                case "jibgantry":
                    return CalcLevel.JibGantry;

                case "jibgantry2":
                    return CalcLevel.JibGantry2;

                case "counterjib":
                    return CalcLevel.CounterJib;

                case "vpc":
                    return CalcLevel.VPC;

                case "vpcbeam":
                    return CalcLevel.VPCBeam;

                case "vpcstrap":
                    return CalcLevel.VPCStrap;

                default:
                    return CalcLevel.None;
            }
        }

        catch (Exception)
        {
            return CalcLevel.All;
        }
    }

    public object Clone()
    {
        // This is a shallow copy. SubObject, Vo, V and sbX3D are shared with the original until
        // they are replaced.
        return MemberwiseClone();
    }

    /// <summary>old Public Info Property</summary>
    public bool Exists
    {
        get
        {
            return _Exists;
        }
        set
        {
            _Exists = value;
        }
    }


    /// <summary>If IsDefined is false, this object does not exist</summary>
    public bool IsDefined
    {
        get
        {
            return _IsDefined;
        }
        set
        {
            _IsDefined = value;
        }
    }

    /// <summary> Short name for this object - this will be unique in a tree </summary>
    public string Name
    {
        get
        {
            return _Name;
        }
        set
        {
            _Name = value;
        }
    }

    /// <summary> Description can have longer description and contain color, and get saved and used elsewhere, such as stop boxes and can overwrite Name, but not saved. </summary>
    public string Description
    {
        get
        {
            return _Description;
        }
        set
        {
            // Null and empty are treated as equal, so switching between them does not mark the
            // object dirty.
            if ((value ?? "") != (_Description ?? ""))
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Description = value;
        }
    }
    
    public string strColor
    {
        get
        {
            return _strColor;
        }
        set
        {
            if ((value ?? "") != (_strColor ?? ""))
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _strColor = value;
        }
    }
    
    /// <summary> If string did not exist but this Unity Color does (saved in older format) We will set strcolor on next save </summary>
    public Color Color
    {
        get
        {
            return _Color;
        }
        set
        {
            _Color = value;
        }
    }

    /// <summary> If true, this object will be transparent </summary>
    public bool Transparent
    {
        get
        {
            return _Transparent;
        }
        set
        {
            if (value != _Transparent)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Transparent = value;
        }
    }
    
    /// <summary> Where AM I in terms of plotting this on the chart - this is a script-calculated object </summary>
    public float X
    {
        get
        {
            return _X;
        }
        set
        {
            // Dirty is raised only when the value actually changes. Assigning the same value
            // leaves the flag as it was.
            if (value != _X)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _X = value; // Set dirty flag if we exit here
        }
    }

    /// <summary> Where AM I in terms of plotting this on the chart - this is a script-calculated object </summary>
    public float Y
    {
        get
        {
            return _Y;
        }
        set
        {
            if (value != _Y)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Y = value;
        }
    }

    /// <summary> Where AM I in terms of plotting this on the chart - this is a script-calculated object </summary>
    public float Z
    {
        get
        {
            return _Z;
        }
        set
        {
            if (value != _Z)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Z = value;
        }
    }

    /// <summary> This object's Level in the crane - important - set in last circle, but used in first circle - hence cast</summary>
    public CalcLevel Level
    {
        get
        {
            return _Level;
        }
        set
        {
           _Level = value;
        }
    }
    
    /// <summary> Array index number that attachment requires be in place(first so that R, Rigging, etc) </summary>
    public string Requires
    {
        get
        {
            return _Requires;
        }
        set
        {
            if ((value ?? "") != (_Requires ?? ""))
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Requires = value;
        }
    }

    // New 2.2.4 - to disable collisions with this block
    public bool IgnoreCollisions
    {
        get
        {
            return _IgnoreCollisions;
        }
        set
        {
            if (value != _IgnoreCollisions)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _IgnoreCollisions = value;
        }
    }


    /// <summary> OK to hide or show primary dimension, but need to know if we should include in building measurements if the entire measurement set is toggled off </summary>
    public bool ShowDim1
    {
        get
        {
            return _ShowDim1;
        }
        set
        {
            if (value != _ShowDim1)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _ShowDim1 = value;
        }
    }

    /// <summary> OK to hide or show primary dimension, but need to know if we should include in building measurements if the entire measurement set is toggled off </summary>
    public bool ShowDim2
    {
        get
        {
            return _ShowDim2;
        }
        set
        {
            if (value != _ShowDim2)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _ShowDim2 = value;
        }
    }

    /// <summary> OK to hide or show primary dimension, but need to know if we should include in building measurements if the entire measurement set is toggled off </summary>
    public bool ShowDim3
    {
        get
        {
            return _ShowDim3;
        }
        set
        {
            if (value != _ShowDim3)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _ShowDim3 = value;
        }
    }

    /// <summary> OK to hide or show primary dimension, but need to know if we should include in building measurements if the entire measurement set is toggled off (not sure this is being used - only saved?) </summary>
    public bool ShowDim4
    {
        get
        {
            return _ShowDim4;
        }
        set
        {
            if (value != _ShowDim4)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _ShowDim4 = value;
        }
    }

    /// <summary> Do we let the user turn on/off individual dimension labels</summary>
    public bool ShowDimLabels
    {
        get
        {
            return _ShowDimLabels;
        }
        set
        {
            if (value != _ShowDimLabels)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _ShowDimLabels = value;
        }
    }

    public bool Highlight
    {
        get
        {
            return _Highlight;
        }
        set
        {
            if (value != _Highlight)
            {
                SetDirtyFlag(UnityStuff.DirtyFlag.Dirty);
            }

            _Highlight = value;
        }
    }

    /// <summary>
    /// Failures in the shared dirty helper are swallowed, so the setters never throw.
    /// </summary>
    protected void SetDirtyFlag(UnityStuff.DirtyFlag NewValue)
    {
        try
        {
            UnityStuff.SetDirtyFlag(ref Dirty, NewValue);
        }

        catch (Exception) { }
    }


    /// <summary> Sets Dirty flag to ArrayIsDirty (which only updates School menu) if an array has been resized </summary>
    protected void CheckIfArrayIsDirty(Array Array1, Array Array2)
    {
        try { UnityStuff.CheckIfArrayIsDirty(ref Dirty, Array1, Array2); }

        catch (Exception) { }
    }


    /// <summary>
    /// Set Description or Variable To Value
    /// </summary>
    /// <param name="sVariable"></param>
    /// <param name="sValue"></param>
    /// <param name="CustomColors">CustomColor or CustomColors Palette color or can pull from </param>
    public virtual void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        // Any conversion failure is swallowed, so a bad value leaves that property unchanged.
        // Matching ignores case.
        try
        {
            switch ((sVariable.ToString().ToLower() ?? ""))
            {
                case "name":
                    Name = sValue;
                    break;

                case "description":
                    Description = sValue;
                    break;

                case "color":
                    strColor = sValue;
                    // The colour passed in replaces Color without being compared to strColor, so
                    // the two can disagree.
                    Color = CustomColors;
                    break;
                
                case "transparent":
                    // Convert.ToSingle and Convert.ToBoolean use the current culture, so the text
                    // must match the format that ToString wrote on save.
                    Transparent = Convert.ToBoolean(sValue);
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

                case "exists":
                    Exists = Convert.ToBoolean(sValue);
                    break;

                case "showdim1":
                    ShowDim1 = Convert.ToBoolean(sValue);
                    break;

                case "showdim2":
                    ShowDim2 = Convert.ToBoolean(sValue);
                    break;

                case "showdim3":
                    ShowDim3 = Convert.ToBoolean(sValue);
                    break;

                case "showdim4":
                    ShowDim4 = Convert.ToBoolean(sValue);
                    break;

                case "showdimlabels":
                    ShowDimLabels = Convert.ToBoolean(sValue);
                    break;

                case "highlight":
                    Highlight = Convert.ToBoolean(sValue);
                    break;
            }
        }
        
        catch (Exception) { }

    }

    /// <summary> Get a Variable or Description Value</summary>
    /// <param name="sVariable"></param>
    /// <returns></returns>
    public virtual object GetVariable(string sVariable)
    {
        try
        {
            switch ((sVariable.ToString().ToLower() ?? ""))
            {
                case "name":
                    return Name;

                case "description":
                    return Description;

                case "color":
                    return Color;
                
                case "transparent":
                    return Transparent;
                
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
            }

            // Names not listed here return null. Derived classes extend this by overriding.
            return null;
        }
        
        catch (Exception)
        {
            return null;
        }
    }

    public virtual bool WriteXYZ { get; set; } = true;	// Rare exception is SIDE VIEW CW 200 hoist line beginning

    /// <summary>' Boolean - True if you only represent r, 0, y ie always Z=0 (base class = min((1 - CSng(IsThick)), 1))</summary>
    public virtual bool ZIsAlwaysZero { get; set; }

    public CRPP_BaseObject()
    {
        try
        {
            // Every array starts with length 1, just the unused slot 0, so the loops in this class
            // run safely before DimVectors is called.
            SubObject = new CRPP_BaseObject[1];
            SubObject_Unity = new CRPP_BaseObject[1];   // Because this is dimmed in the constructor and won't write if junk in it
            Vo_Unity = new CRPP_Vector[1];
            Vo = new CRPP_Vector[1];
            V = new CRPP_Vector[1];
        }

        catch (Exception) { }
    }


    /// <summary> Create transformed vectors, calc X,Y,Z, implement in Complex Shapes - Calc individual points for runtime boxes </summary>
    /// <param name="M"> First Matrix is roll, pitch, yaw for items that are kept together </param>
    /// <param name="M2"> Second optional Matrix for rotating items on top of other levels like A-Frame </param>
    public void TransformVectors(CRPP_Matrix M=null, CRPP_Matrix M2=null)
    {
		// Here we need to take original Vo (world origin) and translate for found X,Y,Z for world -> V (transformed upper left corner)
		// Here we need to take original Vo (world origin) and offset X,Y,Z for found X,Y,Z for world -> V (transformed upper left corner)
        int i;
        try
        {
            // A non-existent object returns here before touching its children, so nothing under it
            // is transformed either.
            if (!Exists) { return; }
            
            // Loops over Vo but writes into V, so V must be at least as long as Vo. DimVectors
            // keeps them the same length.
            for (i = 0; i < Vo.Length; i++)
            {
                // Null slots, including the unused slot 0, are skipped, and the matching V slot
                // keeps whatever it held before.
                if (Vo[i] != null)
                {
                    if (Vo[i].MatrixNum == 2)
                    {
                        V[i] = CRPP_Matrix.TransformVector(M2, Vo[i]);
                    }
                    else
                    {
                        V[i] = CRPP_Matrix.TransformVector(M, Vo[i]);
                    }
                }
            }
            //' Implement in Complex Shape to recursively calc TransformVector - Allow for simple shapes
            foreach (CRPP_BaseObject SubObject_LoopVariable in SubObject)
            {
                CRPP_BaseObject LObjChild = SubObject_LoopVariable;
                
                if (LObjChild != null)
                {
                    LObjChild.TransformVectors(M, M2);
                }
            }
            foreach (CRPP_BaseObject SubObject_LoopVariable in SubObject_Unity)
            {
                CRPP_BaseObject LObjChild = SubObject_LoopVariable;
                
                if (LObjChild != null)
                {
                    LObjChild.TransformVectors(M, M2);
                }
            }
        }

        catch (Exception) { }
    }

    /// <summary> Called from outside, or from New but avoid New as MonoBehavior hates to be New'ed Just Make ComponentName_OBJ.InitVectors() when designing classes for ORO</summary>
    public virtual void InitVectors()
    {
    }

    /// <summary> Define base vectors for initial Unity build </summary>
    public virtual void InitVectors_Unity()
    {
    }

    /// <summary> Recursively calls InitVectors for sub-objects </summary>
    protected void InitSubObjectVectors()
    {
        try
        {                    
                foreach (CRPP_BaseObject LObjChild in SubObject)
                {
                    if (LObjChild != null) {
                        LObjChild.InitVectors();
                    }
                }
        }
        
        catch (Exception) { }
    }

    /// <summary> Recursively calls InitVectors for sub-objects </summary>
    protected void InitSubObjectVectors_Unity()
    {
        try
        {
            foreach (CRPP_BaseObject LObjChild in SubObject_Unity)
                {
                    if (LObjChild != null) {
                        LObjChild.InitVectors_Unity();
                    }
                }
        }

        catch (Exception) { }
    }

    /// <summary> Make an array of dimensions for each point that must be tracked both in a non-rotate vector and a world-calc vector </summary>
    /// <param name="NumPoints"></param>
    /// <param name="InstantiateObjects">Causes the object to be NEW'd instead of "Nothing" do this only if you are holding them for determining max & minimums for (assembly) 	' New CRPP_Vector()</param>
    protected void DimVectors(int NumPoints, bool InstantiateObjects=false)
    {
        try
        {
            // Each array gets one extra slot because index 0 is never used. NumPoints = 4 gives
            // arrays of length 5 with points at indices 1 to 4.
            Vo_Unity = new CRPP_Vector[NumPoints + 1];
            Vo = new CRPP_Vector[NumPoints + 1];
            V = new CRPP_Vector[NumPoints + 1];

            // When false, every slot stays null until a derived class fills it. Callers that need
            // max and min over unset points should pass true.
            if (InstantiateObjects)
            {
                for (int i = 1; i <= NumPoints; i++)
                {
                    Vo_Unity[i] = new CRPP_Vector();
                    Vo[i] = new CRPP_Vector();
                    V[i] = new CRPP_Vector();
	            }
            }
        }

        catch (Exception) { }
    }

    // For use in V12 and Crane3d
    protected StringBuilder sbX3D = new StringBuilder();
    /// <summary> Viginia 12 and Crane3d both use this - so virtual - N80 taller derived class - N200 classes are all simple X3d and use this core - May need resets or TearDowns </summary>
    /// <returns></returns>
    public string X3dString
    {
        get
        {
            try
            {
                return sbX3D.ToString();
            }

            catch (Exception)
            {
                return "";
            }
        }
    }

    /// <summary>  For use in V12 and Crane3d so no assumption made on function name</summary>
    /// <param name="GroupName"></param>
    /// <returns></returns>
    public virtual string CreateX3D(CRPPSettings Settings, string GroupName = "")
    {
        try
        {
            // The buffer is reset first, so X3dString holds only the most recent call's output.
            // For a non-existent object that output is empty.
            sbX3D = new StringBuilder();

            if (!Exists) { return ""; }

            bool IsComplexObject = false;
            
            // Only a non-empty GroupName adds a wrapper, and only for the X3D and WRL formats. Any
            // other FileFormat still emits the children, just without a group.
            if (!string.IsNullOrEmpty(GroupName))
            {
                IsComplexObject = true;
                
                switch (Settings.FileFormat ?? "")
                {
                    case "X3D":
                        sbX3D.AppendLine("<Group DEF='" + GroupName + "'>");

                        break;
                    case "WRL":
                        sbX3D.AppendLine("DEF " + GroupName + " Group {");
                        sbX3D.AppendLine(" children [");

                        break;
                }
            }

            foreach (CRPP_BaseObject LObjChild in SubObject)
            {
                if (LObjChild != null)
                {
                    // Highlight flags are pushed down before each child builds its string, so the
                    // whole subtree is drawn with this object's highlight state.
                    LObjChild.Highlight = Highlight;
                    LObjChild.Highlight2 = Highlight2;
                    LObjChild.Highlight3 = Highlight3;

                        // Children are called without a group name, so only the outermost call is
                        // wrapped.
                        sbX3D.Append(LObjChild.CreateX3D(Settings)); //X3dd has it built
                }
            }

            // The closing tags mirror the opening ones above, and the switch must stay in step
            // with it.
            if (IsComplexObject)
            {
                switch (Settings.FileFormat ?? "")
                {
                    case "X3D":
                        sbX3D.AppendLine("</Group>");

                        break;
                    case "WRL":
                        sbX3D.AppendLine(" ]");
                        sbX3D.AppendLine("}");

                        break;
                }
            }

            return X3dString;
        }

        catch (Exception) { return ""; }
    }
    
    /// <summary> 'Used by Library Form and ORO5 for X, Y, Z placement - used in loop to set at desired point </summary>
    /// <returns></returns>
	public virtual CRPP_Vector GetWorldMin()
    {	// 'world vertices
        try
        {
            // The 9999 seed is returned unchanged when there are no points and no children, so
            // callers can get (9999, 9999, 9999) from an empty object.
            CRPP_Vector VectorMin = new CRPP_Vector(9999, 9999, 9999);	// For X3d - to cover Rotations, Pitch & Yaw

            foreach (CRPP_Vector LVect in V)
            {
                if (LVect != null)
                {
                    if (LVect.X < VectorMin.X) { VectorMin.X = LVect.X; }
                    if (LVect.Y < VectorMin.Y) { VectorMin.Y = LVect.Y; }
                    if (LVect.Z < VectorMin.Z) { VectorMin.Z = LVect.Z; }
                }
            }

            foreach (CRPP_BaseObject LObjChild in SubObject)
            {
                if (LObjChild != null) {
                    // Recursion only follows SubObject, not SubObject_Unity. A null result from a
                    // child, its failure signal, is skipped.
                    CRPP_Vector VectorSub = LObjChild.GetWorldMin();

                    if (VectorSub != null)
                    {
                        if (VectorSub.X < VectorMin.X) { VectorMin.X = VectorSub.X; }
                        if (VectorSub.Y < VectorMin.Y) { VectorMin.Y = VectorSub.Y; }
                        if (VectorSub.Z < VectorMin.Z) { VectorMin.Z = VectorSub.Z; }
                    }
                }
            }

            return VectorMin;
        }

        catch (Exception) { return null; }
    }


    /// <summary> 'Used by Library Form and ORO5 for X, Y, Z placement - used in loop to set at desired point </summary>
    /// <returns></returns>
    public virtual CRPP_Vector GetWorldMax()
    {	// 'world vertices
        try
        {
            // Mirrors GetWorldMin. An empty object returns (-9999, -9999, -9999).
            CRPP_Vector VectorMax = new CRPP_Vector(-9999, -9999, -9999);	// For X3d - to cover Rotations, Pitch & Yaw
            
            foreach (CRPP_Vector LVect in V)
            {
                if (LVect != null)
                {
                    if (LVect.X > VectorMax.X) { VectorMax.X = LVect.X; }
                    if (LVect.Y > VectorMax.Y) { VectorMax.Y = LVect.Y; }
                    if (LVect.Z > VectorMax.Z) { VectorMax.Z = LVect.Z; }
                }
            }

            foreach (CRPP_BaseObject LObjChild in SubObject)
            {
                if (LObjChild != null) {
                    CRPP_Vector VectorSub = LObjChild.GetWorldMax();

                    if (VectorSub != null)
                    {
                        if (VectorSub.X > VectorMax.X) { VectorMax.X = VectorSub.X; }
                        if (VectorSub.Y > VectorMax.Y) { VectorMax.Y = VectorSub.Y; }
                        if (VectorSub.Z > VectorMax.Z) { VectorMax.Z = VectorSub.Z; }
                    }
                }
            }

            return VectorMax;
        }

        catch (Exception) { return null; }
    }

    public virtual void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // The full type name is written first, and it is followed by the base parameters.
            SB.AppendLine(strLead + "Type=" + GetType().ToString());

            SaveBaseParameters(ref SB, strLead);
	    }

        catch (Exception) { }
    }
    
    internal void SaveBaseParameters(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // odd must be present. Without it, odd.transform throws before any line is appended,
            // and this object writes nothing beyond the Type line.
            GameObject gO = gameObject;
            ObjectDataDisplay odd = gameObject.GetComponent<ObjectDataDisplay>();
            string strObjName = name;

            // Is this a VPC Load - which loads are saved
            LoadLogic Loader = gameObject.GetComponent<LoadLogic>();

            if (Loader != null)
            {
                // Saving changes the live Description as well as the file text.
                Description = "Load";   // Microsoft can't encode the load description with superscripts - so re-set it. Also -- It is possible that user saves load, reloads, re-saves and(double superscript)
                strObjName = gameObject.GetComponent<LoadLogic>().MyDisplayName;
            }
            else if (gameObject.GetComponent<BasicObjectLogic>() != null)
            {
                strObjName = gameObject.GetComponent<BasicObjectLogic>().Settings.Description;
                Description = gameObject.GetComponent<BasicObjectLogic>().Settings.Description;
            }
            
            // Exists is always written as True.
            bool blnShow = true;    // Placeholder

            Vector3 point = ExtensionMethods.ToMeters(odd.transform.position);

            float dblX = point.x;
            float dblY = point.y;
            // Z is negated when written, so a loader reading Z back must negate it again to return
            // to the scene position.
            float dblZ = -point.z;

            Color LColor = Color;
            var IsTransparent = false;

            // Use color attributes if defined - but don't initialize
            if ((gO.GetComponent<MeshRenderer>() != null))
            {
                Material LMatr = gO.GetComponent<MeshRenderer>().material;
                LColor = LMatr.color;
                // Transparency is taken from the material's alpha, with any alpha below 1 counting
                // as transparent. It is not taken from the Transparent property.
                IsTransparent = (LMatr.color.a < 1);
            }

            // strColor is overwritten here with #RRGGBB and no alpha. For example, pure red
            // becomes #FF0000.
            strColor = "#" + ColorUtility.ToHtmlStringRGB(LColor);	// Can't do custom format - must be unique to this crane - other option is to save RGB and in CraneObject.strColor, we add "#" to CraneObject.Color

            // A dimension counts as shown if it is visible or defaults are on, so turning off a
            // dimension still writes it as shown while DefaultDimensionsOn is true.
            bool blnShowDim1 = (odd.DimensionsContainer.isWidthVisible || odd.DefaultDimensionsOn);
            bool blnShowDim2 = (odd.DimensionsContainer.isHeightDepthVisible || odd.DefaultDimensionsOn);
            bool blnShowDim3 = (odd.DimensionsContainer.isLengthVisible || odd.DefaultDimensionsOn);

            SB.AppendLine(strLead + "Name=" + strObjName);
            SB.AppendLine(strLead + "Exists=" + blnShow.ToString());
            // Optional lines are written only when non-empty or true. On load, a missing line
            // leaves the property at its default.
            if (!string.IsNullOrEmpty(Description)) { SB.AppendLine(strLead + "Description=" + Description); }
            SB.AppendLine(strLead + "Color=" + strColor);
            if (IsTransparent) SB.AppendLine(strLead + "Transparent=" + IsTransparent.ToString());
            SB.AppendLine(strLead + "X=" + dblX.ToString());
            SB.AppendLine(strLead + "Y=" + dblY.ToString());
            SB.AppendLine(strLead + "Z=" + dblZ.ToString());
            // Level is written as its number. For example, Boom is written as 40.
            SB.AppendLine(strLead + "Level=" + ((int)Level).ToString());
            if (!string.IsNullOrEmpty(Requires)) { SB.AppendLine(strLead + "Requires=" + Requires); }
            if (IgnoreCollisions) { SB.AppendLine(strLead + "IgnoreCollisions=" + IgnoreCollisions.ToString()); }
            if (blnShowDim1) { SB.AppendLine(strLead + "ShowDim1=" + blnShowDim1.ToString()); }
            if (blnShowDim2) { SB.AppendLine(strLead + "ShowDim2=" + blnShowDim2.ToString()); }
            if (blnShowDim3) { SB.AppendLine(strLead + "ShowDim3=" + blnShowDim3.ToString()); }
            if (ShowDim4) { SB.AppendLine(strLead + "ShowDim4=" + ShowDim4.ToString()); }
            if (ShowDimLabels) { SB.AppendLine(strLead + "ShowDimLabels=" + ShowDimLabels.ToString()); }
            if (Highlight) { SB.AppendLine(strLead + "Highlight=" + Highlight.ToString()); }
        }

        catch (Exception) { }
    }


    /// <summary> Loads parameters after the Type= line </summary>
    /// <param name="sLines"></param>
    /// <param name="LineNumber"></param>
    /// <returns></returns>
    public virtual string LoadFromFile(ref string[] sLines, ref int LineNumber)
    {
        try
        {
            string strLine;
            string strVar = "";
            string strVal = "";
            string strSubNumber = "";

            // LineNumber is advanced before each read. On entry it should point at the Type= line,
            // and on return it points at the marker line that stopped the loop.
            while (LineNumber < sLines.Length)
            {
                LineNumber = (LineNumber + 1);

                strLine = sLines[LineNumber].Trim();

                // Look for Special marker indicating SubClass or End-of-Class data
                if (Utils.Left(strLine, 3) == "***" | Utils.Left(strLine, 3) == "===" | Utils.Left(strLine, 3) == "^^^" ) {
                    return strLine;
                }

                // strSubNumber is never assigned, so every line goes to SetVariable.
                if (String.IsNullOrEmpty(strSubNumber))	// Always should be empty - Vestigial - Leave
                {
                    Crpp_Helper.GetVarAndVal(strLine, ref strVar, ref strVal);

                    // Color.clear is passed because the saved colour text is kept in strColor.
                    // Variable names that SetVariable does not handle are ignored.
                    SetVariable(strVar, strVal, Color.clear);
                }
            }
            
            // Running past the last line throws inside the loop. That exception is caught and the
            // method returns an empty string, as it does here.
            return "";
        }

        catch (Exception) { return ""; }
    }

    protected virtual string GetTypeString()
    {
        return "Complex";
    }

    public class CRPPSettings
    {
        public string FileFormat = "";
    }
    /// <summary>
    /// Max is large so we can always see basic crane
    /// </summary>
    public enum CalcLevel
    {
        /// <summary>
        /// Level numbers are spaced with gaps so new levels can be inserted in order. A higher
        /// number means further up the crane.
        /// </summary>
        All = 0,
        //' 0 is All -- object must = 0, else nothing appears
        //' 1 is CraneBase - Rocks
        //' 2 is Carrier - Wood chip wheels  - don't show carrier tracks - just the counterweights and wood chips
        Carrier = 5,
        Tower = 7,
        Slewing = 10,// 'We always see upperworks in crane, it does have wood chips but not doing carriers this just means once carrier lowest done, we are seeing our first part of the crane - the counterweights
        CounterJib = 13,
        BoomGantry = 15,// ' For seeing the Gantry frame but NOT the Jib nubs
        BoomGantrySupport = 20,
        Boom = 40,
        BoomAttachment = 45,
        JibGantry = 50,
        JibGantry2 = 52,
        Jib = 55,
        Jib2 = 60,
        RiggingBase = 65,// 'BRF - "Rigging Bases" which are two B assembly draglinks
        HoistLine = 70, //'For LOAD ASSIST and assembly where we only want to see Rigging Y over the HoistLines, but no Blocks, etc
        Rigging = 75, //'we add to see entire rigging as seen from the cab
        Load = 80,
        VPC = 85,
        VPCBeam = 86,
        VPCStrap = 87,
        Jobsite = 90,
        /// <summary>
        /// This is the value GetLevelFromString returns for unrecognised names.
        /// </summary>
        None = 99, //Special for SingleView only
    }

    /// <summary> Assigns a number so it is easier to work with - especially in ORO 6 </summary>
    /// <remarks></remarks>
    public enum CraneLevels
    {
        notSet = 0, // For startup
        Base = 1,
        Carrier = 2,
        Tower = 3,
        Slewing = 4,
        CounterJib = 5,
        Gantry = 6, //       'For SingleView only "update"
        GantrySupport = 7,
        BoomCylinder = 8, //'Doesn't show
        Boom = 9,
        BoomAttachment = 10,
        JibGantry = 11,
        JibGantry2 = 12,
        JibInsert = 13,
        Jib = 14,
        Jib2 = 15,
        RiggingBase = 16,
        HoistLine = 17,
        Rigging = 18,
        Load = 19,
        VPC = 20,
        VPCBeam = 21,
        VPCStrap = 22,
        /// <summary>
        /// This must equal the largest member, currently VPCStrap = 22.
        /// </summary>
        _HIGHEST_INDEX = 22,
    }

    /// <summary> Mostly used in V12 to set Materials and add-ons </summary>
    /// <remarks></remarks>
    public enum SubTypes
    {
        none = 0,
        ConstructionBuilding = 1,
        Beam = 2,
        LatticeSection = 3,
        TiltUpPanel = 4,

        Rope = 5,
    }
}
