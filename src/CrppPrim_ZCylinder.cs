/*
 * Cylinder primitive defined by two endpoints, Size apart along Orientation around the position X,
 * Y, Z, plus a Radius. InitVectors places the endpoints in Vo[1] and Vo[2], passing them through a
 * CRPP_Matrix built from the position and Rotation when Rotation is nonzero. GetWorldMin and
 * GetWorldMax take the component-wise extremes of V[1] and V[2], then widen them by Radius on the
 * axes chosen by which coordinates the two endpoints share. SetVariable and GetVariable map named
 * keys to Size, Radius, position and Orientation; Save writes Size and Radius from the Unity
 * transform's scale and Orientation and Rotation from the properties.
 */
using System;
using System.Text;

public class CrppPrim_ZCylinder : CRPP_BaseObject
{
    float _Size;
    /// <summary>
    /// The cylinder height or length.
    /// </summary>
    public float Size
    {
        get { return _Size; }
        set { _Size = value; }
    }

    float _Radius;

    /// <summary>
    /// The cylinder radius.
    /// </summary>
    public float Radius
    {
        get { return _Radius; }
        set { _Radius = value; }
    }

    /// <summary>
    /// Each instance gets its own vector; SetVariable changes its X, Y and Z in place, so a vector
    /// handed in through the setter is itself changed.
    /// </summary>
    CRPP_Vector _Orientation = new CRPP_Vector(0, 0, 1);
    /// <summary>
    /// A vector that defines the default cylinder orientation.  Set to 0, 0, 1 by default.
    /// </summary>
    public CRPP_Vector Orientation
    {
        get { return _Orientation; }
        set { _Orientation = value; }
    }

    float _Rotation;
    public float Rotation
    {
        get { return _Rotation; }
        set { _Rotation = value; }
    }

    float _Transparency;
    /// <summary>
    /// The amount of transparency for the cylinder.  0= totally opaque, 1= totally transparent.
    /// </summary>
    public float Transparency
    {
        get { return _Transparency; }
        set { _Transparency = value; }
    }

    string _ImageFile = "";
    /// <summary>
    /// The name of the graphic image file (bmp, jpg, or a png) that is to be placed on the cylinder's surface.
    /// </summary>
    public string ImageFile
    {
        get { return _ImageFile; }
        set
        {
            // As with the sphere, clearing a non-empty name sets RemoveImageFromScene, and the
            // value is stored either way.
            if ((value ?? "") != (_ImageFile ?? ""))
            {
                if (String.IsNullOrEmpty(value))
                {
                    RemoveImageFromScene = true;
                }
            }
            _ImageFile = value;
        }
    }

    bool RemoveImageFromScene;


    // Class Constructors

    public CrppPrim_ZCylinder()
    {
        try
        {
            Exists = true;
            // The 2 matches InitVectors, which writes slots 1 and 2.
            DimVectors(2, true);
        }
        catch (Exception ex)
        {

        }
    }
    public CrppPrim_ZCylinder(CRPP_Vector VC, float Length, float Radius, UnityEngine.Color Color)
    {
        try
        {
            Exists = true;
            DimVectors(2, true);
            this.Color = Color;
            // Here strColor takes the color's ToString text, while SetVariable stores hex text in
            // it.
            strColor = Color.ToString();
            this.Radius = Radius;
            this.Size = Length;
            this.X = VC.X;
            this.Y = VC.Y;
            this.Z = VC.Z;
        }
        catch (Exception ex)
        {

        }
    }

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
            
            if (!Exists)
            {
                return;
            }

            // Rotation 0 takes the direct path below; any other value goes through the matrix.
            if (Rotation != 0)
            {
                // The endpoints are first built around the origin, half of Size each way along
                // Orientation; the position is passed to the matrix instead of being added here.
                Vo[1].X = -Size / 2.0f * Orientation.X;
                Vo[1].Y = -Size / 2.0f * Orientation.Y;
                Vo[1].Z = -Size / 2.0f * Orientation.Z;

                Vo[2].X = Size / 2.0f * Orientation.X;
                Vo[2].Y = Size / 2.0f * Orientation.Y;
                Vo[2].Z = Size / 2.0f * Orientation.Z;

                // Rotation is in degrees and is converted to radians, passed as the middle of the
                // three angle arguments, with scales of 1, 1, 1.
                CRPP_Matrix M = new CRPP_Matrix(X, Y, Z, 0, Utilities.DegreesToRadiansF(Rotation), 0, 1, 1, 1);

                Vo[1] = CRPP_Matrix.TransformVector(M, Vo[1]);
                Vo[2] = CRPP_Matrix.TransformVector(M, Vo[2]);
            }
            else
            {
                // Endpoints are the center plus and minus half of Size times Orientation, e.g.
                // center (1, 2, 3), Size 4 and Orientation (0, 0, 1) give Vo[1] = (1, 2, 1) and
                // Vo[2] = (1, 2, 5); Orientation is not normalized here, so its length scales the
                // span.
                Vo[1].X = X - Size / 2.0f * Orientation.X;
                Vo[1].Y = Y - Size / 2.0f * Orientation.Y;
                Vo[1].Z = Z - Size / 2.0f * Orientation.Z;

                Vo[2].X = X + Size / 2.0f * Orientation.X;
                Vo[2].Y = Y + Size / 2.0f * Orientation.Y;
                Vo[2].Z = Z + Size / 2.0f * Orientation.Z;
            }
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

            // The Unity variant always lies along local Z around the origin and does not use
            // Orientation or Rotation.
            Vo_Unity[1].X = 0;
            Vo_Unity[1].Y = 0;
            Vo_Unity[1].Z = -Size / 2.0f;

            Vo_Unity[2].X = 0;
            Vo_Unity[2].Y = 0;
            Vo_Unity[2].Z = Size / 2.0f;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Update the requested variable's value.
    /// </summary>

    public override void SetVariable(string sVariable, string sValue, UnityEngine.Color CustomColors)
    {
        try
        {
            // Keys are lowercased before matching, unknown keys are ignored, and a failed
            // conversion is caught and leaves the property unchanged.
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
                    strColor = sValue;
                    Color = ColorUtil.ColorFromHex(sValue);
                    break;
                case "transparent":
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

                case "showdim1":
                case "showsize":
                    ShowDim1 = Convert.ToBoolean(sValue);
                    break;
                case "showdim2":
                case "showdiameter":
                    ShowDim2 = Convert.ToBoolean(sValue);
                    break;
                case "center x":
                    X = Convert.ToSingle(sValue);
                    break;
                case "center z":
                    Z = Convert.ToSingle(sValue);
                    break;
                case "size":
                    Size = Convert.ToSingle(sValue);
                    break;
                case "height":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "radius":
                    Radius = Convert.ToSingle(sValue);
                    break;
                case "diameter":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "bottom":
                    // Bottom adds the current Radius to get Y, e.g. bottom 0 with Radius 0.25
                    // gives Y 0.25, so Radius must be set before bottom when loading.
                    Y = (float)(Convert.ToDouble(sValue) + (double)Radius);
                    break;
                case "length":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "width":
                    Size = Convert.ToSingle(sValue);
                    break;
                case "depth":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;

                case "orientationx":
                    // Orientation components are written into the existing vector one at a time,
                    // and InitVectors reads them on its next call.
                    Orientation.X = Convert.ToSingle(sValue);
                    break;
                case "orientationy":
                    Orientation.Y = Convert.ToSingle(sValue);
                    break;
                case "orientationz":
                    Orientation.Z = Convert.ToSingle(sValue);
                    break;
                case "rotation":
                    Rotation = Convert.ToSingle(sValue);
                    break;
                case "transparency":
                    Transparency = Convert.ToSingle(sValue);
                    break;

                case "imagefile":
                    ImageFile = sValue;
                    break;
                case "imagelocation":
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

                case "center x":
                    return X;
                case "center z":
                    return Z;
                case "size":
                    return Size;
                case "height":
                    return Radius * 2;
                case "radius":
                    return Radius;
                case "diameter":
                    return Radius * 2;
                case "bottom":
                    return Y - Radius;
                case "length":
                    return Radius * 2;
                case "width":
                    return Size;
                case "depth":
                    return Radius * 2;

                case "rotation":
                    return Rotation;
                case "transparency":
                    return Transparency;
                case "imagefile":
                    return ImageFile;
                case "imagelocation":
                    break;
            }
            return null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Get the minimum point of the object.
    /// </summary>

    public override CRPP_Vector GetWorldMin()
    {
        try
        {
            // Starts from V[1] and keeps the smaller of each coordinate against V[2], giving the
            // endpoints' box before the radius is added.
            CRPP_Vector V0 = new CRPP_Vector(999, 999, 999);
            V0.SetEqualTo(V[1]);
            if (V[2].X < V0.X)
            {
                V0.X = V[2].X;
            }
            if (V[2].Y < V0.Y)
            {
                V0.Y = V[2].Y;
            }
            if (V[2].Z < V0.Z)
            {
                V0.Z = V[2].Z;
            }

            // Radius is added only across the axis: endpoints sharing Y and X, with the axis along
            // Z, widen Y and X; sharing Y and Z widen Y and Z; sharing only Y, or sharing neither
            // X nor Z, widen all three; sharing X and Z widen X and Z. Nearness is judged by
            // CRPPUnits.AlmostEqual. For example, endpoints (0, 1, -2) and (0, 1, 2) with Radius
            // 0.5 give (-0.5, 0.5, -2).
            if (CRPPUnits.AlmostEqual(V[1].Y, V[2].Y))
            {
                //Horizontal along the Y axis
                V0.Y = V0.Y - Radius;
                if (CRPPUnits.AlmostEqual(V[1].X, V[2].X))
                {
                    V0.X = V0.X - Radius;
                }
                else if (CRPPUnits.AlmostEqual(V[1].Z, V[2].Z))
                {
                    V0.Z = V0.Z - Radius;
                }
                else
                {
                    V0.X = V0.X - Radius;
                    V0.Z = V0.Z - Radius;
                }
            }
            else if (CRPPUnits.AlmostEqual(V[1].X, V[2].X) && CRPPUnits.AlmostEqual(V[1].Z, V[2].Z))
            {
                V0.X = V0.X - Radius;
                V0.Z = V0.Z - Radius;
            }
            else
            {
                V0.X = V0.X - Radius;
                V0.Y = V0.Y - Radius;
                V0.Z = V0.Z - Radius;
            }

            return V0;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Get the maximum point of the object.
    /// </summary>

    public override CRPP_Vector GetWorldMax()
    {
        try
        {
            // Mirrors GetWorldMin with larger coordinates and added Radius; the same example gives
            // (0.5, 1.5, 2).
            CRPP_Vector V0 = new CRPP_Vector(-999, -999, -999);
            V0.SetEqualTo(V[1]);
            if (V[2].X > V0.X)
            {
                V0.X = V[2].X;
            }
            if (V[2].Y > V0.Y)
            {
                V0.Y = V[2].Y;
            }
            if (V[2].Z > V0.Z)
            {
                V0.Z = V[2].Z;
            }

            if (CRPPUnits.AlmostEqual(V[1].Y, V[2].Y))
            {
                //Horizontal along the Y axis
                V0.Y = V0.Y + Radius;
                if (CRPPUnits.AlmostEqual(V[1].X, V[2].X))
                {
                    V0.X = V0.X + Radius;
                }
                else if (CRPPUnits.AlmostEqual(V[1].Z, V[2].Z))
                {
                    V0.Z = V0.Z + Radius;
                }
                else
                {
                    V0.X = V0.X + Radius;
                    V0.Z = V0.Z + Radius;
                }
            }
            else if (CRPPUnits.AlmostEqual(V[1].X, V[2].X) && CRPPUnits.AlmostEqual(V[1].Z, V[2].Z))
            {
                V0.X = V0.X + Radius;
                V0.Z = V0.Z + Radius;
            }
            else
            {
                V0.X = V0.X + Radius;
                V0.Y = V0.Y + Radius;
                V0.Z = V0.Z + Radius;
            }

            return V0;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    public override void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // These are the local transform scale and rotation used for sizing
            UnityEngine.Vector3 scale = transform.localScale.ToMeters();
            UnityEngine.Vector3 rotation = transform.localEulerAngles;

            // Length is twice the y scale and the written radius is half the z scale, e.g. a scale
            // of (x, 1.5, 0.6) writes Size=3 and Radius=0.3.
            float length = scale.y * 2;
            float radius = scale.z;

            SB.AppendLine(strLead + "Shape=" + PossibleShapes.ZCylinder.ToString());

            // Save the required parameters
            SaveBaseParameters(ref SB, strLead);

            SB.AppendLine(strLead + "Size=" + length.ToString());

            SB.AppendLine(strLead + "Radius=" + (radius * 0.5f).ToString());

            // Orientation and Rotation come from the properties, not from the transform.
            SB.AppendLine(strLead + "OrientationX=" + Orientation.X.ToString());
            SB.AppendLine(strLead + "OrientationY=" + Orientation.Y.ToString());
            SB.AppendLine(strLead + "OrientationZ=" + Orientation.Z.ToString());

            SB.AppendLine(strLead + "Rotation=" + Rotation.ToString());

            // Save the optional parameters

            if (Transparency > 0)
            {
                // Transparency is written only when above 0, and the image lines only when a file
                // is set.
                SB.AppendLine(strLead + "Transparency=" + Transparency.ToString());
            }
            if (!String.IsNullOrEmpty(ImageFile))
            {
                SB.AppendLine(strLead + "ImageFile=" + ImageFile);
                SB.AppendLine(strLead + "ImageLocation=");
            }
        }
        catch (Exception ex)
        {
            
        }
    }

    protected override string GetTypeString()
    {
        return "ZCylinder";
    }
}
