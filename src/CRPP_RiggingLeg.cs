/*
 * Models one segment of a rigging chain as a primary object plus up to three upper and three lower
 * objects, with a quantity for each group. The full constructor instantiates the factory's leg
 * prefab, appends it to the factory's RiggingLegs list and records its position in MyIndex. It
 * then attaches CrppPrim_RiggingObject components to the prefab's named children. The
 * parameterless constructor creates none of this, so such a leg has null part arrays until
 * something fills them. Weight and length totals sum over parts whose Exists is set. Save writes
 * "key=value" lines and "###" subsections, and LoadFromFile reads them back from a shared line
 * array and cursor until a "===", "***" or "^^^" marker line, which it returns.
 */
using System;
using System.Text;
using UnityEngine;
using AlmostEngine.Screenshot;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using _03_Scripts.CodeConverters;

/// <summary>
/// The Unity objects for a leg live on a prefab instance held in the factory list. MyIndex is the
/// only link from the leg back to that instance.
/// </summary>
public class
    CRPP_RiggingLeg // Each leg can use up to 3 different objects: a primary, all upper sections and all lower sections
{
    #region Public Enums

    /// <summary>
    /// Save writes Type as its int value and LoadFromFile casts it back, so these implicit values
    /// (None 0 to SnatchBlock 5) are what files store. Reordering the members changes how saved
    /// legs load.
    /// </summary>
    public enum LegType
    {
        None,
        Hook,
        Sling,
        Spreader,
        Load,
        SnatchBlock
    }

    /// <summary>
    /// Hook is 0, the field default. Save omits base points equal to Hook, so a missing BasePoint
    /// line leaves Hook in place on a fresh leg.
    /// </summary>
    public enum BasePointType
    {
        Hook,
        Load,
        BoomSheave,
        JibSheave
    }

    #endregion

    #region Public Vars

    // Primary Object
    public CrppPrim_RiggingObject
        PrimaryObject {get;set;} // This object is directly tied to the Type of RiggingLeg that it exists in - what you see below it is how it's represented in code

    /// <summary>
    /// The constructor allocates four slots in each array but fills only the first MaxObjects. The
    /// length getters skip null entries, while the weight total and Save index only slots 0 to 2.
    /// </summary>
    public CrppPrim_RiggingObject[] UpperObjects {get;set;}
    public const int MaxObjects = 3; // There are always 3 upper or lower objects in a leg
    public CrppPrim_RiggingObject[] LowerObjects {get;set;}

    /// <summary>
    /// Set by SetCustomPrimaryObject according to Type; a sling leg leaves it unset.
    /// </summary>
    public CRPP_BaseObject
        CustomPrimaryObject {get;set;} // Uses custom prefabs instead of cylinders - this leg isn't the common leg that the user would make

    public int ID;
    /// <summary>
    /// Stays -1 unless the full constructor registers a prefab. LoadFromFile uses it to find this
    /// leg's CustomPrimaryObject child.
    /// </summary>
    public int MyIndex = -1;

    #endregion

    #region Private vars

    private LegType _Type;
    private int _PrimaryQuantity = 1;
    private int _UpperQuantity = 1;
    private int _LowerQuantity = 1;
    private BasePointType _BasePoint;
    private BasePointType _BasePoint2;

    private float _X;
    private float _Y;
    private float _Z;
    private float _X2;
    private float _Y2;
    private float _Z2;
    private float _Angle;
    private float _Rotation;
    private bool _MirrorX;
    private bool _MirrorZ;
    private bool _Highlight;

    #endregion Public Vars

    #region Properties

    /// <summary>
    /// These setters only assign. Changing Type here does not swap the custom primary object, which
    /// is why LoadFromFile calls SetCustomPrimaryObject itself after setting Type.
    /// </summary>
    public LegType Type
    {
        get => _Type;
        set
        {
            var oldValue = _Type;
            _Type = value;
        }
    }

    public int PrimaryQuantity
    {
        get => _PrimaryQuantity;
        set
        {
            int oldValue = _PrimaryQuantity;
            _PrimaryQuantity = value;
        }
    }

    public int UpperQuantity
    {
        get => _UpperQuantity;
        set
        {
            int oldValue = _UpperQuantity;
            _UpperQuantity = value;
        }
    }

    public int LowerQuantity
    {
        get => _LowerQuantity;
        set
        {
            int oldValue = _LowerQuantity;
            _LowerQuantity = value;
        }
    }

    public BasePointType BasePoint
    {
        get => _BasePoint;
        set
        {
            BasePointType oldValue = _BasePoint;
            _BasePoint = value;
        }
    }

    public BasePointType BasePoint2
    {
        get => _BasePoint2;
        set
        {
            BasePointType oldValue = _BasePoint2;
            _BasePoint2 = value;
        }
    }

    public float X
    {
        get => _X;
        set
        {
            float oldValue = _X;
            _X = value;
        }
    }

    public float Y
    {
        get => _Y;
        set
        {
            float oldValue = _Y;
            _Y = value;
        }
    }

    public float Z
    {
        get => _Z;
        set
        {
            float oldValue = _Z;
            _Z = value;
        }
    }

    public float X2
    {
        get => _X2;
        set
        {
            float oldValue = _X2;
            _X2 = value;
        }
    }

    public float Y2
    {
        get => _Y2;
        set
        {
            float oldValue = _Y2;
            _Y2 = value;
        }
    }

    public float Z2
    {
        get => _Z2;
        set
        {
            float oldValue = _Z2;
            _Z2 = value;
        }
    }

    public float Angle
    {
        get => _Angle;
        set
        {
            float oldValue = _Angle;
            _Angle = value;
        }
    }

    public float Rotation
    {
        get => _Rotation;
        set
        {
            float oldValue = _Rotation;
            _Rotation = value;
        }
    }

    public bool MirrorX
    {
        get => _MirrorX;
        set
        {
            bool oldValue = _MirrorX;
            _MirrorX = value;
        }
    }

    public bool MirrorZ
    {
        get => _MirrorZ;
        set
        {
            bool oldValue = _MirrorZ;
            _MirrorZ = value;
        }
    }

    public bool Highlight
    {
        get => _Highlight;
        set
        {
            bool oldValue = _Highlight;
            _Highlight = value;
        }
    }

    #endregion

    #region Calculated Properties

    /// <summary>
    /// Existing upper parts are multiplied by UpperQuantity and existing lower parts by
    /// LowerQuantity. The primary weight times PrimaryQuantity is then added whether or not the
    /// primary exists. Example: upper 10 × 2, lower 5 × 2 and primary 20 × 1 give 20 + 10 + 20 =
    /// 50. Any exception, such as null arrays on a parameterless leg, returns 0.
    /// </summary>
    public float get_TotalWeight(bool IgnorePrimaryObject = false)
    {
        try
        {
            float fRV = 0;
            for (int I = 0; I < MaxObjects; I++)
            {
                if (UpperObjects[I].Exists)
                {
                    fRV += UpperObjects[I].Weight * UpperQuantity;
                }

                if (LowerObjects[I].Exists)
                {
                    fRV += LowerObjects[I].Weight * LowerQuantity;
                }
            }

            if (!IgnorePrimaryObject)
            {
                fRV += PrimaryObject.Weight * PrimaryQuantity;
            }

            return fRV;
        }
        catch (Exception)
        {
        }

        return 0;
    }

    /// <summary>
    /// Lengths ignore quantities. Example: a primary of size 10 with existing uppers of 1.5 and 0.5
    /// gives 12, or 2 when IgnorePrimaryObject is true. A null PrimaryObject lands in the catch and
    /// gives 0.
    /// </summary>
    public float get_TotalLength(bool IgnorePrimaryObject = false)
    {
        try
        {
            if (IgnorePrimaryObject)
            {
                return UpperRiggingLength + LowerRiggingLength;
            }

            return PrimaryObject.Size + UpperRiggingLength + LowerRiggingLength;
        }
        catch (Exception)
        {
        }

        return 0;
    }

    /// <summary>
    /// Iterates every array slot, including the fourth one the constructor leaves null, hence the
    /// null check. A null array lands in the catch and gives 0.
    /// </summary>
    public float UpperRiggingLength
    {
        get
        {
            try
            {
                float fRV = 0;
                foreach (CrppPrim_RiggingObject UO in UpperObjects)
                {
                    if (UO != null && UO.Exists)
                    {
                        fRV += UO.Size;
                    }
                }

                return fRV;
            }
            catch (Exception)
            {
            }

            return 0;
        }
    }

    /// <summary>
    /// Same as UpperRiggingLength, over LowerObjects.
    /// </summary>
    public float LowerRiggingLength
    {
        get
        {
            try
            {
                float fRV = 0;
                foreach (CrppPrim_RiggingObject LO in LowerObjects)
                {
                    if (LO != null && LO.Exists)
                    {
                        fRV += LO.Size;
                    }
                }

                return fRV;
            }
            catch (Exception)
            {
            }

            return 0;
        }
    }

    #endregion
    #region Procedures

    #region Constructors

    /// <summary>
    /// Creates no prefab, leaves PrimaryObject and both part arrays null and keeps MyIndex at -1;
    /// quantities stay at 1.
    /// </summary>
    public CRPP_RiggingLeg()
    {
    }

    /// <summary>
    /// The parameter order is upper quantity before primary quantity, which differs from the order
    /// used in the body.
    /// </summary>
    public CRPP_RiggingLeg(LegType NewType, int UpperQuantity = 1, int PrimaryQuantity = 1,
        int LowerQuantity = -1)
    {
        try
        {
            #region RiggingLegInstantiation

            // Instantiate prefab
            GameObject RiggingLegPrefab =
                GameObject.Instantiate(IXTELIXSingleton<RiggingComponentFactory>.Instance.RiggingLegPrefab);
            IXTELIXSingleton<RiggingComponentFactory>.Instance.RiggingLegs.Add(RiggingLegPrefab);
            // Count - 1 is the position just appended, later used by LoadFromFile to find this
            // leg's prefab again.
            MyIndex = IXTELIXSingleton<RiggingComponentFactory>.Instance.RiggingLegs.Count - 1;

            #endregion

            #region RiggingDependency

            // Four slots are allocated, but the loop below fills only MaxObjects of them.
            UpperObjects = new CrppPrim_RiggingObject[4];
            LowerObjects = new CrppPrim_RiggingObject[4];

            // Type must be set before SetCustomPrimaryObject, which picks the component from it.
            Type = NewType;

            // Prefab children targets
            GameObject primaryObject = Utilities.GetChildByName(RiggingLegPrefab, "PrimaryObject");
            PrimaryObject = primaryObject.AddComponent<CrppPrim_RiggingObject>();

            // Set custom type (except for none, which won't usually get passed in)
            SetCustomPrimaryObject(Utilities.GetChildByName(RiggingLegPrefab, "CustomPrimaryObject"));

            // Child names are 1-based (UpperObject1 to UpperObject3) while slots are 0-based.
            // Every part starts with Exists false, so a fresh leg's weight and length come from
            // the primary object alone.
            for (int I = 0; I < MaxObjects; I++)
            {
                GameObject UpperObject =
                    Utilities.GetChildByName(RiggingLegPrefab, "UpperObject" + (I + 1).ToString());
                GameObject LowerObject =
                    Utilities.GetChildByName(RiggingLegPrefab, "LowerObject" + (I + 1).ToString());
                UpperObjects[I] = UpperObject.AddComponent<CrppPrim_RiggingObject>();
                UpperObjects[I].Exists = false;
                LowerObjects[I] = LowerObject.AddComponent<CrppPrim_RiggingObject>();
                LowerObjects[I].Exists = false;
            }

            #endregion

            
		// withBlock1 is this; the constructor parameters share the property names, so the
		// properties are reached through it.
		var withBlock1 = this;
		withBlock1.PrimaryQuantity = PrimaryQuantity;
		withBlock1.UpperQuantity = UpperQuantity;
		// A negative LowerQuantity, such as the default -1, copies UpperQuantity. For example, new
		// CRPP_RiggingLeg(LegType.Sling, 2) gives Upper 2, Primary 1 and Lower 2.
		if (LowerQuantity < 0)
		{
			withBlock1.LowerQuantity = withBlock1.UpperQuantity;

		}
		else
		{
			withBlock1.LowerQuantity = LowerQuantity;

		}
		// Hook, Spreader and SnatchBlock get only a name. Sling also gets wire rope and width
		// 0.26, while Load and None keep the object's defaults.
		switch (Type)
		{

			case var @case when @case == LegType.Hook:
			{
				PrimaryObject.Name = "Hook";
				break;
			}

			case var case1 when case1 == LegType.Sling:
			{
				var withBlock3 = PrimaryObject;
				withBlock3.Name = "Sling";
				withBlock3.SlingType = CrppPrim_RiggingObject.SlingTypes.WireRope;
				withBlock3.Width = 0.26f;
				break;
			}

			case var case2 when case2 == LegType.Spreader:
			{
				PrimaryObject.Name = "Spreader";
				break;
			}

			case var case3 when case3 == LegType.SnatchBlock:
			{
				PrimaryObject.Name = "Snatch Block";
				break;
			}
		}
		}
		catch (Exception e)
        {
        }
    }

    #endregion

    #region Misc Methods

    /// <summary>
    /// Spreader gets a CrppObj_SpreaderBar and SnatchBlock a CrppObj_SnatchBlock. Sling leaves
    /// CustomPrimaryObject as it was, and Hook, Load and None get a plain CRPP_BaseObject. Each
    /// call adds a new component to the child without removing an earlier one.
    /// </summary>
    private void SetCustomPrimaryObject(GameObject targetObject)
    {
        try
        {
            switch (Type)
            {
                case LegType.Spreader:
                    CustomPrimaryObject = targetObject.AddComponent<CrppObj_SpreaderBar>();

                    break;
                case LegType.SnatchBlock:
                    CustomPrimaryObject = targetObject.AddComponent<
                        CrppObj_SnatchBlock>();

                    break;
                case LegType.Sling:
                    // Nothing needs changing here - still uses default object
                    break;
                default:
                    CustomPrimaryObject = targetObject.AddComponent<CRPP_BaseObject>();
                    break;
            }
        }
        catch (Exception e)
        {
        }
    }
    /// <summary>
    /// The primary size becomes whatever is left after the existing upper and lower parts. Example:
    /// TotalLength 20 with uppers of 2 and 1 and a lower of 1 gives 16. There is no lower bound, so
    /// parts longer than TotalLength give a negative size.
    /// </summary>
    public void SetPrimaryObjectSize(float TotalLength)
    {
        try
        {
            PrimaryObject.Size = TotalLength -
                                 get_TotalLength(
                                     true); // This method sets the PrimaryObject to a certain size based on what the rest of the parts are in the leg
        }
        catch (Exception e)
        {
        }
    }


    public void Save(ref StringBuilder SB, string strLead = "", bool IsCustomLeg = false)
    {
        try
        {
            // Numbers are written with the current culture's formatting, the same culture
            // LoadFromFile's Convert calls parse with.
            SB.AppendLine(strLead + "Type=" + ((int) Type));
            SB.AppendLine(strLead + "PrimaryQuantity=" + PrimaryQuantity);
            SB.AppendLine(strLead + "UpperQuantity=" + UpperQuantity);
            SB.AppendLine(strLead + "LowerQuantity=" + LowerQuantity);
            // Defaults are left out: Hook base points, all-zero coordinate triples, zero angle and
            // rotation, and false mirrors. A triple with any nonzero part is written whole.
            if (BasePoint != 0)
            {
                SB.AppendLine(strLead + "BasePoint=" + ((int) BasePoint));
            }

            if (BasePoint2 != BasePointType.Hook)
            {
                SB.AppendLine(strLead + "BasePoint2=" + ((int) BasePoint2));
            }

            if (X != 0f || Y != 0f || Z != 0f)
            {
                SB.AppendLine(strLead + "X=" + X);
                SB.AppendLine(strLead + "Y=" + Y);
                SB.AppendLine(strLead + "Z=" + Z);
            }

            if (X2 != 0f || Y2 != 0f || Z2 != 0f)
            {
                SB.AppendLine(strLead + "X2=" + X2);
                SB.AppendLine(strLead + "Y2=" + Y2);
                SB.AppendLine(strLead + "Z2=" + Z2);
            }

            if (Angle != 0f)
            {
                SB.AppendLine(strLead + "Angle=" + Angle);
            }

            if (Rotation != 0f)
            {
                SB.AppendLine(strLead + "Rotation=" + Rotation);
            }

            if (MirrorX)
            {
                SB.AppendLine(strLead + "MirrorX=" + MirrorX);
            }

            if (MirrorZ)
            {
                SB.AppendLine(strLead + "MirrorZ=" + MirrorZ);
            }

            // These subsection names are the ones LoadFromFile matches after upper-casing them.
            // Parts without Exists are skipped, so loading leaves them as they were.
            if (PrimaryObject != null && PrimaryObject.Exists)
            {
                SB.AppendLine(strLead + "### PrimaryObject");
                PrimaryObject.Save(ref SB, strLead + " ");
            }

            // Written only for custom legs, and only when the object's runtime type name is not
            // "CRPP_BaseObject", that is, when a spreader bar or snatch block component was
            // chosen.
            if (IsCustomLeg && CustomPrimaryObject != null && CustomPrimaryObject.GetType().ToString() != "CRPP_BaseObject")
            {
                SB.AppendLine(strLead + "### CustomPrimaryObject");
                CustomPrimaryObject.Save(ref SB, strLead + " ");
            }
            for (int I = 0; I < MaxObjects; I++)
            {
                if (UpperObjects[I].Exists)
                {
                    SB.AppendLine(strLead + "### UpperObject_" + (I + 1).ToString());
                    UpperObjects[I].Save(ref SB, strLead + " ");
                }
            }

            for (int I = 0; I < MaxObjects; I++)
            {
                if (LowerObjects[I].Exists)
                {
                    SB.AppendLine(strLead + "### LowerObject_" + (I + 1).ToString());
                    LowerObjects[I].Save(ref SB, strLead + " ");
                }
            }
        }
        catch (Exception e)
        {
            // A failure is logged with its stack trace; lines already appended stay in SB.
            Debug.LogError($"CRPP_RiggingLeg Save Error: {e.Message}\n{e.StackTrace}");
        }
    }

    public string LoadFromFile(ref string[] sLines, ref int LineNumber)
    {
        try
        {
            string TestLoad,
                sVar,
                sVal,
                sSect;
            CRPP_BaseObject PO;

            TestLoad = "";
            sVar = "";
            sVal = "";
            sSect = "";
            PO = null;
            // On entry LineNumber points at this leg's header. On return it points at the marker
            // line that stopped the read, which is also the return value; an empty return means no
            // marker was reached or parsing failed.
            while (LineNumber < sLines.Length)
            {
                // The cursor moves before reading, so the header line is skipped. Moving past the
                // last line throws inside the try, which also ends with an empty return.
                LineNumber += 1;

                string curLine = sLines[LineNumber].Trim();

                // === Keyword (end of rigging leg)
                if (curLine.Left(3) == "===")
                {
                    TestLoad = curLine;
                    break;
                }

                // *** Keyword (another section or end of rigging legs or something)
                if (curLine.Left(3) == "***")
                {
                    TestLoad = curLine;
                    break;
                }

                // ^^^ Keyword (another rigging leg)
                if (curLine.Left(3) == "^^^")
                {
                    TestLoad = curLine;
                    break;
                }

                // ### Keyword - next part of section
                if (curLine.Left(3) == "###")
                {
                    // Example: "### UpperObject_2" becomes "UPPEROBJECT_2", which selects
                    // UpperObjects[1]. An unrecognized name keeps the previously selected target.
                    sSect = curLine.Substring(curLine.IndexOf("###") + 3).Trim().ToUpper();
                    if (sSect == "PRIMARYOBJECT")
                    {
                        PO = PrimaryObject;
                    }
                    else if (sSect == "CUSTOMPRIMARYOBJECT")
                    {
                        PO = CustomPrimaryObject;
                    }
                    else if (sSect == "UPPEROBJECT_1")
                    {
                        PO = UpperObjects[0];
                    }
                    else if (sSect == "UPPEROBJECT_2")
                    {
                        PO = UpperObjects[1];
                    }
                    else if (sSect == "UPPEROBJECT_3")
                    {
                        PO = UpperObjects[2];
                    }
                    else if (sSect == "LOWEROBJECT_1")
                    {
                        PO = LowerObjects[0];
                    }
                    else if (sSect == "LOWEROBJECT_2")
                    {
                        PO = LowerObjects[1];
                    }
                    else if (sSect == "LOWEROBJECT_3")
                    {
                        PO = LowerObjects[2];
                    }
                }
                else // It's a variable - check section
                {
                    // Until the first "###" line, key lines set fields on the leg itself; unknown
                    // keys are ignored.
                    if (sSect == "") // Rigging Leg
                    {
                        Crpp_Helper.GetVarAndVal(curLine, ref sVar, ref sVal);
                        switch (sVar.ToLower())
                        {
                            case "type":
                            {
                                // The prefab child is found through MyIndex, so this needs a leg
                                // built by the full constructor. Setting Type and then calling
                                // SetCustomPrimaryObject makes the custom component match the
                                // loaded type; Save writes Type first, so this happens before any
                                // CustomPrimaryObject subsection.
                                var CPO = Utilities.GetChildByName(
                                    IXTELIXSingleton<RiggingComponentFactory>.Instance.RiggingLegs[MyIndex],
                                    "CustomPrimaryObject");
                                Type = (LegType) (Convert.ToInt32(sVal));
                                SetCustomPrimaryObject(CPO);
                                break;
                            }

                            case "primaryobjectname":
                            {
                                PrimaryObject.Name = sVal;
                                break;
                            }

                            case "primaryobjectsize":
                            {
                                PrimaryObject.Size = Convert.ToSingle(sVal);
                                break;
                            }

                            case "primaryobjectwidth":
                            {
                                PrimaryObject.Width = Convert.ToSingle(sVal);
                                break;
                            }

                            case "primaryobjectweight":
                            {
                                PrimaryObject.Weight = Convert.ToSingle(sVal);
                                break;
                            }

                            case "primaryobjectcapacity":
                            {
                                PrimaryObject.Capacity = Convert.ToSingle(sVal);
                                break;
                            }

                            case "primaryquantity":
                            {
                                PrimaryQuantity = Convert.ToInt32(sVal);
                                break;
                            }

                            case "quantity":
                            {
                                // Both upper-quantity keys also overwrite LowerQuantity, so a
                                // lowerquantity line must come after them to keep its own value.
                                // Save writes UpperQuantity before LowerQuantity.
                                UpperQuantity = Convert.ToInt32(sVal);
                                LowerQuantity = UpperQuantity;
                                break;
                            }

                            case "upperquantity":
                            {
                                UpperQuantity = Convert.ToInt32(sVal);
                                LowerQuantity = UpperQuantity;
                                break;
                            }

                            case "lowerquantity":
                            {
                                LowerQuantity = Convert.ToInt32(sVal);
                                break;
                            }

                            case "basepoint":
                            {
                                BasePoint = (BasePointType) Convert.ToInt32(sVal);
                                break;
                            }

                            case "basepoint2":
                            {
                                BasePoint2 = (BasePointType) Convert.ToInt32(sVal);
                                break;
                            }

                            case "x":
                            {
                                X = Convert.ToSingle(sVal);
                                break;
                            }

                            case "y":
                            {
                                Y = Convert.ToSingle(sVal);
                                break;
                            }

                            case "z":
                            {
                                Z = Convert.ToSingle(sVal);
                                break;
                            }

                            case "x2":
                            {
                                X2 = Convert.ToSingle(sVal);
                                break;
                            }

                            case "y2":
                            {
                                Y2 = Convert.ToSingle(sVal);
                                break;
                            }

                            case "z2":
                            {
                                Z2 = Convert.ToSingle(sVal);
                                break;
                            }

                            case "angle":
                            {
                                Angle = Convert.ToSingle(sVal);
                                break;
                            }

                            case "rotation":
                            {
                                Rotation = Convert.ToSingle(sVal);
                                break;
                            }

                            case "mirrorx":
                            {
                                // Save writes booleans through ToString as "True", which
                                // Convert.ToBoolean accepts.
                                MirrorX = Convert.ToBoolean(sVal);
                                break;
                            }

                            case "mirrorz":
                            {
                                MirrorZ = Convert.ToBoolean(sVal);
                                break;
                            }
                        }
                    }
                    else // Specific Rigging Leg SubSection
                    {
                        // After a "###" line, every key line goes to the selected object through
                        // SetVariable until the next "###" or marker line.
                        Crpp_Helper.GetVarAndVal(sLines[LineNumber].Trim(), ref sVar, ref sVal);
                        PO.SetVariable(sVar, sVal, Color.clear);
                    }
                }
            }

            return TestLoad;
        }
        catch (Exception)
        {
        }
       return "";
    }

    #endregion
    #endregion
}
