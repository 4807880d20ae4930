/*
 * Maps between a scene object's runtime component type, a PossibleShapes value and the per-shape
 * property layout used to show and edit shape values. SetObjectType swaps the CRPP_BaseObject
 * component on a GameObject for the concrete shape component named by a string, and GetShapeType
 * and GetBoundingShape read the kind back from the component's runtime type name.
 * GetShapeProperty, ShapeHasProperty and CanSetTransparent are lookup tables keyed by
 * PossibleShapes, so a shape added to one of them has to be added to the others to keep them in
 * step. GetDimensionOption and SetDimensionOption share one mapping from a size property to one of
 * the caller's ShowDim flags. Every method wraps its body in a try block and returns a fallback
 * value, or does nothing, instead of letting an exception escape.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds only static members, so the two public fields below are process-wide state that every
/// caller reads and writes in common.
/// </summary>
public static class Shapes
{
    #region Enums

    /// <summary>
    /// Kind of value a property row holds; GetShapeProperty returns the member name as text when
    /// asked for PropType.Type, so renaming a member changes the strings callers receive.
    /// </summary>
    public enum PropertyTypes
    {
        None,
        Length,
        Angle,
        Weight
    }

    /// <summary>
    /// Selects which of the two strings GetShapeProperty returns for a row: its caption or its
    /// PropertyTypes name.
    /// </summary>
    public enum PropType
    {
        Name,
        Type
    }

    /// <summary>
    /// Property keys tested by ShapeHasProperty and mapped onto ShowDim flags by the
    /// dimension-option methods; they are separate from the numeric PropIndex rows of
    /// GetShapeProperty, whose captions only partly share these names.
    /// </summary>
    public enum ShapeProperty
    {
        CenterX,
        CenterY,
        CenterZ,
        Bottom,
        X1,
        Y1,
        Z1,
        X2,
        Y2,
        Z2,
        Length,
        Width,
        Depth,
        Height,
        Size,
        Diameter,
        Radius,
        Angle,
        Rotation,
        Tilt,
        Floors,
        Hollow,
        Sag,
        Text,
        FontSize,
        Color,
        Transparent,
        Image
    }

    /// <summary>
    /// Result of GetBoundingShape: ZCyl for Z-cylinders and for custom objects that declare that
    /// outline, Box for everything else.
    /// </summary>
    public enum BoundingShape
    {
        Box,
        ZCyl
    }

    public enum ShapeFilter
    {
        LoadObjects,
        JobsiteObjects
    }

    #endregion

    /// <summary>
    /// Shared, writable transparency level starting at 0.6; as a public static field, any
    /// assignment is seen by all code that reads it afterwards.
    /// </summary>
    public static float GlobalTransparency = 0.6f;
    /// <summary>
    /// Equals the highest PropIndex that GetShapeProperty answers for; index 0 is the shape
    /// caption, so a shape can have up to eight property rows after it, at indices 1 to 8.
    /// </summary>
    public static int MaxObjectProperties = 8;

    /// <summary>
    /// Replaces the shape component on Obj's GameObject with the concrete type named by strObjType,
    /// and hands the new component back through the ref parameter. Matching is exact and
    /// case-sensitive against up to three spellings per shape: the class name, a display caption
    /// ("3D Object", "Z-Cylinder", "Lattice Section") and the PossibleShapes member name. Every
    /// index-0 caption that GetShapeProperty gives for the eight shapes handled here is accepted,
    /// so a caption can be passed straight back in. A name that matches nothing leaves Obj
    /// untouched.
    /// </summary>
    public static string SetObjectType(ref CRPP_BaseObject Obj, string strObjType, string[] sLines = null, int lineNumber = 0)
    {
        try
        {
            // A null type name becomes the empty string, which matches no label, so the switch
            // falls through and Obj stays as it was.
            switch (strObjType ?? "")
            {
                case "CrppPrim_Custom":
                case "3D Object":
                // The when-guard compares against the enum member's name, so the text "Custom" is
                // accepted here alongside the class name and the caption.
                case var value when value == (PossibleShapes.Custom.ToString() ?? ""):
                    {
                        // The GameObject is captured before the old component is destroyed, so the
                        // replacement can be added to the same object.
                        var Ob = Obj.gameObject;
                        // Unity's Object.Destroy takes effect only after the current update, so
                        // the old component still exists when AddComponent runs on the next line
                        // and briefly sits beside the new one.
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        // Assigning to Obj rewrites the caller's variable because it is passed by
                        // ref; any other reference the caller kept still points at the component
                        // being destroyed.
                        Obj = Ob.AddComponent<CrppPrim_Custom>();
                        break;
                    }
                case "CrppPrim_Box":
                // "Box" is both the enum member name and the caption GetShapeProperty gives at
                // index 0, so one guard covers both.
                case var value when value == (PossibleShapes.Box.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppPrim_Box>();
                        break;
                    }
                case "CrppPrim_Cylinder":
                case var value when value == (PossibleShapes.Cylinder.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppPrim_Cylinder>();
                        break;
                    }
                case "CrppPrim_ZCylinder":
                // "Z-Cylinder" is the caption GetShapeProperty gives this shape at index 0.
                case "Z-Cylinder":
                case var value when value == (PossibleShapes.ZCylinder.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppPrim_ZCylinder>();
                        break;
                    }
                case "CrppPrim_Sphere":
                case var value when value == (PossibleShapes.Sphere.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppPrim_Sphere>();
                        break;
                    }
                case "CrppObj_LatticeSection":
                // "Lattice Section" is the caption GetShapeProperty gives this shape at index 0.
                case "Lattice Section":
                case var value when value == (PossibleShapes.LatticeSection.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppObj_LatticeSection>();
                        // Lattice sections, beams and tilt-up panels get an extra SetVariable call
                        // on the new component, naming XisCenter with the text "True" and
                        // Color.grey; the other five shapes handled here get no such call.
                        Obj.SetVariable("XisCenter", "True", Color.grey);
                        break;
                    }
                case "CrppObj_Beam":
                case var value when value == (PossibleShapes.Beam.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppObj_Beam>();
                        Obj.SetVariable("XisCenter", "True", Color.grey);
                        break;
                    }
                case "CrppObj_TiltUpPanel":
                case var value when value == (PossibleShapes.TiltUpPanel.ToString() ?? ""):
                    {
                        var Ob = Obj.gameObject;
                        UnityEngine.Object.Destroy(Ob.GetComponent<CRPP_BaseObject>());
                        Obj = Ob.AddComponent<CrppObj_TiltUpPanel>();
                        Obj.SetVariable("XisCenter", "True", Color.grey);
                        break;
                    }
            }
            return "";
        }
        catch (Exception)
        {
            return "";
        }
    }

    /// <summary>
    /// Reads the shape kind back from the component's runtime type. Type.ToString yields the full
    /// type name, so the labels match only classes declared outside any namespace under exactly
    /// these names; a subclass of one of them reports its own name and so yields NONE. A null O
    /// throws inside the try and also yields NONE. Unlike SetObjectType, this also recognises
    /// ConstrBuilding, Rope, Text and Ground.
    /// </summary>
    public static PossibleShapes GetShapeType(ref CRPP_BaseObject O)
    {
        try
        {
            switch ((O.GetType().ToString()) ?? "")
            {
                case "CrppPrim_Custom":
                    return PossibleShapes.Custom;
                case "CrppPrim_Box":
                    return PossibleShapes.Box;
                case "CrppPrim_Cylinder":
                    return PossibleShapes.Cylinder;
                case "CrppPrim_ZCylinder":
                    return PossibleShapes.ZCylinder;
                case "CrppPrim_Sphere":
                    return PossibleShapes.Sphere;
                case "CrppObj_ConstrBuilding":
                    return PossibleShapes.ConstrBuilding;
                case "CrppObj_Rope":
                    return PossibleShapes.Rope;
                case "CrppObj_LatticeSection":
                    return PossibleShapes.LatticeSection;
                case "CrppPrim_Text":
                    return PossibleShapes.Text;
                case "CrppObj_Ground":
                    return PossibleShapes.Ground;
                case "CrppObj_Beam":
                    return PossibleShapes.Beam;
                case "CrppObj_TiltUpPanel":
                    return PossibleShapes.TiltUpPanel;
                // Any other component type, including CRPP_BaseObject itself, maps to NONE.
                default:
                    return PossibleShapes.NONE;
            }
        }
        catch (Exception)
        {
            return PossibleShapes.NONE;
        }
    }

    /// <summary>
    /// Classifies an object's outline as box or upright cylinder. Z-cylinders are ZCyl by type
    /// alone. A CrppPrim_Custom is ZCyl only when its BoundingShape text, lowered, is "zcyl" or
    /// "zcylinder", so "ZCyl" and "ZCylinder" both qualify, and Box otherwise. Every other type is
    /// Box.
    /// </summary>
    public static BoundingShape GetBoundingShape(ref CRPP_BaseObject O)
    {
        try
        {
            switch ((O.GetType().ToString()) ?? "")
            {
                case "CrppPrim_ZCylinder":
                    return BoundingShape.ZCyl;
                case "CrppPrim_Custom":
                    // The cast matches the runtime type the case label has just tested. A null
                    // BoundingShape string makes ToLower throw, which lands in the catch below.
                    switch ((((CrppPrim_Custom)O).BoundingShape.ToLower()) ?? "")
                    {
                        case "zcyl":
                        case "zcylinder":
                            return BoundingShape.ZCyl;
                        default:
                            return BoundingShape.Box;
                    }
                default:
                    return BoundingShape.Box;
            }
        }
        catch (Exception)
        {
            // Any exception, such as a null O or a null BoundingShape string, returns -1 cast to
            // the enum; that value equals neither Box nor ZCyl, so a caller comparing against
            // either member gets no match.
            return (BoundingShape)(-1);
        }
    }

    /// <summary>
    /// Lists the seven shapes for which a transparency option is offered; any other value returns
    /// false, including Custom, Rope, LatticeSection, Text and Ground.
    /// </summary>
    public static bool CanSetTransparent(PossibleShapes Shape)
    {
        try
        {
            switch (Shape)
            {
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.Cylinder:
                case PossibleShapes.Sphere:
                case PossibleShapes.ZCylinder:
                case PossibleShapes.Beam:
                case PossibleShapes.TiltUpPanel:
                    return true;
                default:
                    return false;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Looks up one row of a shape's property list in two steps. The nested switch picks a caption
    /// and a PropertyTypes kind for the (Shape, PropIndex) pair, then Prop chooses which of the two
    /// to return. Index 0 is the shape's display name, with kind None, and indices 1 to 8 are the
    /// values. An index a shape does not define keeps both defaults, which gives an empty caption
    /// and the kind "None".
    /// </summary>
    public static string GetShapeProperty(PropType Prop, PossibleShapes Shape, int PropIndex, bool HasAngle = false, bool Translate = false)
    {
        try
        {
            // Defaults used when no case below matches: an empty caption and kind None.
            string strCaption = "";
            PropertyTypes PropKind = PropertyTypes.None;
            switch (Shape)
            {
                case PossibleShapes.Box:
                    switch (PropIndex)
                    {
                        case 0:
                            // Index 0 takes the enum member name for most shapes, while Custom,
                            // ZCylinder, ConstrBuilding and LatticeSection use spaced display
                            // captions instead.
                            strCaption = PossibleShapes.Box.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            // With HasAngle the third row becomes the vertical center instead of
                            // the bottom, as in ShapeHasProperty, where Bottom and CenterY swap on
                            // the same flag. Example: Box, index 3, HasAngle true gives Name
                            // "Center Y" and Type "Length"; with HasAngle false it gives "Bottom"
                            // and "Length".
                            if (HasAngle)
                            {
                                strCaption = "Center Y";
                                PropKind = PropertyTypes.Length;
                            }
                            else
                            {
                                strCaption = "Bottom";
                                PropKind = PropertyTypes.Length;
                            }
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Height";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Angle";
                            PropKind = PropertyTypes.Angle;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                // Cylinders define rows 0 to 5 only; for example, Cylinder with index 7 returns an
                // empty caption and the type "None".
                case PossibleShapes.Cylinder:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Cylinder.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Height";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Diameter";
                            PropKind = PropertyTypes.Length;
                            break;
                    }
                    break;
                // Rows 6 and 7 are left undefined, so Rotation stays at index 8 as it does for the
                // box-like shapes. It is the row index, not the position in a list, that keeps
                // Rotation on the same slot across shapes.
                case PossibleShapes.ZCylinder:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = "Z-Cylinder";
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Size";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Diameter";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                case PossibleShapes.Sphere:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Sphere.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Diameter";
                            PropKind = PropertyTypes.Length;
                            break;
                    }
                    break;
                // Floors has kind None, so PropType.Type returns "None" for it, the same as for
                // the caption row and for undefined rows.
                case PossibleShapes.ConstrBuilding:
                    switch (PropIndex)
                    {
                        case 0:
                            // "Constr. Building" is not among the names SetObjectType accepts, so
                            // this caption cannot be passed back to it.
                            strCaption = "Constr. Building";
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Height";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Floors";
                            PropKind = PropertyTypes.None;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                // Shares the Box layout, including the HasAngle swap at row 3, with "3D Object" as
                // its caption, one of the labels SetObjectType accepts for CrppPrim_Custom.
                case PossibleShapes.Custom:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = "3D Object";
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            if (HasAngle)
                            {
                                strCaption = "Center Y";
                                PropKind = PropertyTypes.Length;
                            }
                            else
                            {
                                strCaption = "Bottom";
                                PropKind = PropertyTypes.Length;
                            }
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Height";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Angle";
                            PropKind = PropertyTypes.Angle;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                // Ropes are described by two end points rather than a center, so rows 1 to 6 are
                // the coordinates of each end, followed by Sag and Radius, all of kind Length.
                case PossibleShapes.Rope:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Rope.ToString();
                            break;
                        case 1:
                            strCaption = "X1";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Y1";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Z1";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "X2";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Y2";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Z2";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Sag";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 8:
                            strCaption = "Radius";
                            PropKind = PropertyTypes.Length;
                            break;
                    }
                    break;
                // Same layout as Box except that row 6 is Depth instead of Height.
                case PossibleShapes.LatticeSection:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = "Lattice Section";
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            if (HasAngle)
                            {
                                strCaption = "Center Y";
                                PropKind = PropertyTypes.Length;
                            }
                            else
                            {
                                strCaption = "Bottom";
                                PropKind = PropertyTypes.Length;
                            }
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Depth";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Angle";
                            PropKind = PropertyTypes.Angle;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                // Text is placed by plain X, Y and Z captions rather than Center or Bottom; both
                // the text and its size have kind None.
                case PossibleShapes.Text:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Text.ToString();
                            break;
                        case 1:
                            strCaption = "X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Y";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Text";
                            PropKind = PropertyTypes.None;
                            break;
                        case 5:
                            strCaption = "Size";
                            PropKind = PropertyTypes.None;
                            break;
                    }
                    break;
                // Ground has no height row; rows 6 and 7 are undefined and Rotation stays at index
                // 8.
                case PossibleShapes.Ground:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Ground.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                case PossibleShapes.Beam:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.Beam.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            if (HasAngle)
                            {
                                strCaption = "Center Y";
                                PropKind = PropertyTypes.Length;
                            }
                            else
                            {
                                strCaption = "Bottom";
                                PropKind = PropertyTypes.Length;
                            }
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Height";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Angle";
                            PropKind = PropertyTypes.Angle;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
                // Row 3 is Bottom regardless of HasAngle, and row 6 is captioned Thickness;
                // ShapeHasProperty and the dimension-option methods call this panel's third size
                // Depth.
                case PossibleShapes.TiltUpPanel:
                    switch (PropIndex)
                    {
                        case 0:
                            strCaption = PossibleShapes.TiltUpPanel.ToString();
                            break;
                        case 1:
                            strCaption = "Center X";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 2:
                            strCaption = "Center Z";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 3:
                            strCaption = "Bottom";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 4:
                            strCaption = "Length";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 5:
                            strCaption = "Width";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 6:
                            strCaption = "Thickness";
                            PropKind = PropertyTypes.Length;
                            break;
                        case 7:
                            strCaption = "Angle";
                            PropKind = PropertyTypes.Angle;
                            break;
                        case 8:
                            strCaption = "Rotation";
                            PropKind = PropertyTypes.Angle;
                            break;
                    }
                    break;
            }
            // Prop is applied only after the caption and kind are both settled, so each call runs
            // the whole lookup once, whichever string is wanted.
            switch (Prop)
            {
                case PropType.Name:
                    if (Translate)
                    {
                        return "";
                    }
                    else
                    {
                        return strCaption;
                    }
                case PropType.Type:
                    // The kind is returned as its enum member name, such as "Length" or "Angle".
                    return PropKind.ToString();
                default:
                    return "";
            }
        }
        catch (Exception)
        {
            return "";
        }
    }

    /// <summary>
    /// Sets the three default sizes of a custom object to 5 each. A null O throws on the first
    /// assignment, the exception is swallowed, and nothing is changed.
    /// </summary>
    public static void Set3dObjectDefaultDimensions(ref CrppPrim_Custom O)
    {
        try
        {
            O.DefaultL = 5f;
            O.DefaultD = 5f;
            O.DefaultW = 5f;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Answers whether a shape offers a given ShapeProperty. Any pair not listed drops out of the
    /// inner switch to the final false, as does any shape the outer switch does not name. HasAngle
    /// matters only for Box, Custom, LatticeSection and Beam, where it picks CenterY over Bottom so
    /// that exactly one of the two is true.
    /// </summary>
    public static bool ShapeHasProperty(PossibleShapes Shape, ShapeProperty Prop, bool HasAngle = false)
    {
        try
        {
            switch (Shape)
            {
                case PossibleShapes.Box:
                    switch (Prop)
                    {
                        // Box, Cylinder, ZCylinder and Sphere accept all three of Color,
                        // Transparent and Image; the other shapes accept at most two of them, and
                        // Custom none.
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.Image:
                        case ShapeProperty.CenterX:
                            return true;
                        // Example: Box with HasAngle true gives Bottom false and CenterY true;
                        // with HasAngle false the two answers swap.
                        case ShapeProperty.Bottom:
                            return !HasAngle;
                        case ShapeProperty.CenterY:
                            return HasAngle;
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Height:
                        case ShapeProperty.Angle:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                case PossibleShapes.Cylinder:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.Image:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Height:
                        case ShapeProperty.Diameter:
                            return true;
                    }
                    break;
                case PossibleShapes.ZCylinder:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.Image:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Size:
                        case ShapeProperty.Diameter:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                case PossibleShapes.Sphere:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.Image:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Diameter:
                            return true;
                    }
                    break;
                case PossibleShapes.ConstrBuilding:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Height:
                        case ShapeProperty.Rotation:
                        // Floors and Hollow are offered only by the construction building.
                        case ShapeProperty.Floors:
                        case ShapeProperty.Hollow:
                            return true;
                    }
                    break;
                // Custom returns false for Color, Transparent and Image, unlike Box, whose
                // geometry properties it otherwise shares.
                case PossibleShapes.Custom:
                    switch (Prop)
                    {
                        case ShapeProperty.CenterX:
                            return true;
                        case ShapeProperty.Bottom:
                            return !HasAngle;
                        case ShapeProperty.CenterY:
                            return HasAngle;
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Height:
                        case ShapeProperty.Angle:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                // Rope reports its end-point coordinates, sag and radius instead of any center or
                // box size.
                case PossibleShapes.Rope:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.X1:
                        case ShapeProperty.Y1:
                        case ShapeProperty.Z1:
                        case ShapeProperty.X2:
                        case ShapeProperty.Y2:
                        case ShapeProperty.Z2:
                        case ShapeProperty.Sag:
                        case ShapeProperty.Radius:
                            return true;
                    }
                    break;
                case PossibleShapes.LatticeSection:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.CenterX:
                            return true;
                        case ShapeProperty.Bottom:
                            return !HasAngle;
                        case ShapeProperty.CenterY:
                            return HasAngle;
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Depth:
                        case ShapeProperty.Angle:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                // Text offers CenterY whatever HasAngle is, alongside Text and FontSize.
                case PossibleShapes.Text:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.CenterY:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Text:
                        case ShapeProperty.FontSize:
                            return true;
                    }
                    break;
                case PossibleShapes.Ground:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Image:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                case PossibleShapes.Beam:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.Transparent:
                        case ShapeProperty.CenterX:
                            return true;
                        case ShapeProperty.Bottom:
                            return !HasAngle;
                        case ShapeProperty.CenterY:
                            return HasAngle;
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Height:
                        case ShapeProperty.Angle:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
                case PossibleShapes.TiltUpPanel:
                    switch (Prop)
                    {
                        case ShapeProperty.Color:
                        case ShapeProperty.CenterX:
                        case ShapeProperty.Bottom:
                        case ShapeProperty.CenterZ:
                        case ShapeProperty.Length:
                        case ShapeProperty.Width:
                        case ShapeProperty.Depth:
                        case ShapeProperty.Angle:
                        case ShapeProperty.Rotation:
                            return true;
                    }
                    break;
            }
            // Reached when a listed shape lacks the property or the shape is not listed at all.
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Reads the caller's ShowDim flag tied to one size property of a shape. Slots are assigned per
    /// shape group, so ShowDim1 stands for Length on a box, Height on a cylinder, Size on a
    /// Z-cylinder and Diameter on a sphere. A property not listed for the shape returns false.
    /// Example: Cylinder with Diameter returns ShowDim2. Rope and Text have no entries, so every
    /// property gives false for them.
    /// </summary>
    public static bool GetDimensionOption(ShapeProperty Prop, PossibleShapes Shape, bool ShowDim1, bool ShowDim2, bool ShowDim3, bool ShowDim4)
    {
        try
        {
            switch (Shape)
            {
                // Custom, Box, ConstrBuilding and Beam share slots for Length, Width and Height;
                // the next group puts Depth in the third slot instead.
                case PossibleShapes.Custom:
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.Beam:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            return ShowDim1;
                        case ShapeProperty.Width:
                            return ShowDim2;
                        case ShapeProperty.Height:
                            return ShowDim3;
                    }
                    break;
                case PossibleShapes.LatticeSection:
                case PossibleShapes.TiltUpPanel:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            return ShowDim1;
                        case ShapeProperty.Width:
                            return ShowDim2;
                        case ShapeProperty.Depth:
                            return ShowDim3;
                    }
                    break;
                case PossibleShapes.Cylinder:
                    switch (Prop)
                    {
                        case ShapeProperty.Height:
                            return ShowDim1;
                        case ShapeProperty.Diameter:
                            return ShowDim2;
                    }
                    break;
                case PossibleShapes.ZCylinder:
                    switch (Prop)
                    {
                        // A Z-cylinder's Size takes the first slot, where a cylinder has Height.
                        case ShapeProperty.Size:
                            return ShowDim1;
                        case ShapeProperty.Diameter:
                            return ShowDim2;
                    }
                    break;
                // A sphere uses only the first slot.
                case PossibleShapes.Sphere:
                    switch (Prop)
                    {
                        case ShapeProperty.Diameter:
                            return ShowDim1;
                    }
                    break;
                case PossibleShapes.Ground:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            return ShowDim1;
                        case ShapeProperty.Width:
                            return ShowDim2;
                    }
                    break;
            }
            return false;
        }
        catch (Exception)
        {
            // Convert.ToBoolean(0) is false, so a failure reads the same as an unset flag.
            return Convert.ToBoolean(0);
        }
    }

    /// <summary>
    /// Writes Value into whichever ShowDim flag GetDimensionOption reads for the same shape and
    /// property, so a set followed by a get returns Value; the two methods' switches must map
    /// identically for that to hold. Only that one flag is written, and for an unlisted pair every
    /// flag keeps its value.
    /// </summary>
    public static void SetDimensionOption(ShapeProperty Prop, bool Value, PossibleShapes Shape, ref bool ShowDim1, ref bool ShowDim2, ref bool ShowDim3, ref bool ShowDim4)
    {
        try
        {
            switch (Shape)
            {
                // Same grouping and slot order as in GetDimensionOption: Length, Width and Height
                // fill slots one to three.
                case PossibleShapes.Custom:
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.Beam:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            ShowDim1 = Value;
                            break;
                        case ShapeProperty.Width:
                            ShowDim2 = Value;
                            break;
                        case ShapeProperty.Height:
                            ShowDim3 = Value;
                            break;
                    }
                    break;
                case PossibleShapes.LatticeSection:
                case PossibleShapes.TiltUpPanel:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            ShowDim1 = Value;
                            break;
                        case ShapeProperty.Width:
                            ShowDim2 = Value;
                            break;
                        // Depth takes the third slot for these two shapes, where the group above
                        // uses Height.
                        case ShapeProperty.Depth:
                            ShowDim3 = Value;
                            break;
                    }
                    break;
                case PossibleShapes.Cylinder:
                    switch (Prop)
                    {
                        case ShapeProperty.Height:
                            ShowDim1 = Value;
                            break;
                        case ShapeProperty.Diameter:
                            ShowDim2 = Value;
                            break;
                    }
                    break;
                case PossibleShapes.ZCylinder:
                    switch (Prop)
                    {
                        case ShapeProperty.Size:
                            ShowDim1 = Value;
                            break;
                        case ShapeProperty.Diameter:
                            ShowDim2 = Value;
                            break;
                    }
                    break;
                case PossibleShapes.Sphere:
                    switch (Prop)
                    {
                        case ShapeProperty.Diameter:
                            ShowDim1 = Value;
                            break;
                    }
                    break;
                case PossibleShapes.Ground:
                    switch (Prop)
                    {
                        case ShapeProperty.Length:
                            ShowDim1 = Value;
                            break;
                        case ShapeProperty.Width:
                            ShowDim2 = Value;
                            break;
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }
}
