/*
 * Sphere primitive described by a center X, Y, Z and a Radius, with optional transparency and a
 * surface image file name. SetVariable accepts several dimension keys that all become half their
 * value in Radius, and GetVariable reports them back as twice the radius, with "bottom" tied to Y
 * minus Radius. World bounds are slot 1 of V widened by Radius on every axis. Save takes the
 * radius from the Unity transform's scale rather than from the Radius property.
 */
using System;
using System.Text;

public class CrppPrim_Sphere : CRPP_BaseObject
{
    float _Radius;
    /// <summary>
    /// The sphere radius in meters.
    /// </summary>
    public float Radius
    {
        get { return _Radius; }
        set { _Radius = value; }
    }

    float _Transparency;
    /// <summary>
    /// The amount of transparency for the sphere.  0= totally opaque, 1= totally transparent.
    /// </summary>
    public float Transparency
    {
        get { return _Transparency; }
        set { _Transparency = value; }
    }

    string _ImageFile = "";
    /// <summary>
    /// The name of the graphic image file (bmp, jpg, or a png) that is to be placed on the sphere's surface.
    /// </summary>
    public string ImageFile
    {
        get { return _ImageFile; }
        set
        {
            // Changing a non-empty name to null or "" sets RemoveImageFromScene; the new value is
            // stored in every case, including when it is unchanged.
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

    // Class Constructor

    public CrppPrim_Sphere()
    {
        try
        {
            Exists = true;
            // The 1 matches InitVectors and InitVectors_Unity, which write slot 1.
            DimVectors(1, true);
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
            // Slot 1 holds the center and is updated in place, so it must already exist from
            // DimVectors.
            Vo[1].X = X;
            Vo[1].Y = Y;
            Vo[1].Z = Z;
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
            // The Unity variant places the center at the local origin.
            Vo_Unity[1].X = 0;
            Vo_Unity[1].Y = 0;
            Vo_Unity[1].Z = 0;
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
                case "showdiameter":
                    ShowDim1 = Convert.ToBoolean(sValue);
                    break;
                case "center x":
                    X = Convert.ToSingle(sValue);
                    break;
                case "center z":
                    Z = Convert.ToSingle(sValue);
                    break;
                case "radius":
                    Radius = Convert.ToSingle(sValue);
                    break;
                case "diameter":
                    // Diameter, length, width, depth and height all halve their value into Radius,
                    // e.g. "3" gives 1.5, since a sphere has only one dimension.
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "bottom":
                    // Bottom is turned into the center's Y by adding the current Radius, e.g.
                    // bottom 1 with Radius 0.5 gives Y 1.5, so Radius must be set before bottom
                    // when loading.
                    Y = (float)(Convert.ToDouble(sValue) + (double)Radius);
                    break;
                case "length":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "width":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "depth":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;
                case "height":
                    Radius = (float)(Convert.ToDouble(sValue) / 2);
                    break;

                case "transparency":
                    Transparency = Convert.ToSingle(sValue);
                    break;
                case "imagefile":
                    ImageFile = sValue;
                    break;
                case "imagelocation":
                    // The image location key is accepted but stores nothing.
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
                case "radius":
                    return Radius;
                case "diameter":
                    // Dimension keys report twice the radius and bottom reports Y minus Radius, so
                    // values set through SetVariable read back the same.
                    return Radius * 2;
                case "bottom":
                    return Y - Radius;
                case "length":
                    return Radius * 2;
                case "width":
                    return Radius * 2;
                case "depth":
                    return Radius * 2;
                case "height":
                    return Radius * 2;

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
            // Copies slot 1 of V and subtracts Radius on each axis, e.g. center (2, 3, 4) with
            // Radius 0.5 gives (1.5, 2.5, 3.5); any exception returns null.
            CRPP_Vector V0 = new CRPP_Vector(0, 0, 0);
            V0.SetEqualTo(V[1]);
            V0.X = V0.X - Radius;
            V0.Y = V0.Y - Radius;
            V0.Z = V0.Z - Radius;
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
            CRPP_Vector V0 = new CRPP_Vector(0, 0, 0);
            V0.SetEqualTo(V[1]);
            // Adds Radius on each axis, so the same example gives (2.5, 3.5, 4.5).
            V0.X = V0.X + Radius;
            V0.Y = V0.Y + Radius;
            V0.Z = V0.Z + Radius;
            return V0;
        }
        catch (Exception ex)
        {
            return null;
        }
    }
    /// <summary>
    /// Save the sphere information to a string builder.
    /// </summary>

    public override void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // The saved radius comes from the transform's scale after ToMeters, not from the
            // Radius property.
            UnityEngine.Vector3 scale = transform.localScale.ToMeters();

            SB.AppendLine(strLead + "Shape=" + PossibleShapes.Sphere.ToString());

            // Save the required parameters
            SaveBaseParameters(ref SB, strLead);

            // Half the z scale, e.g. a z scale of 2 writes Radius=1.
            float radius = scale.z * 0.5f;

            SB.AppendLine(strLead + "Radius=" + radius.ToString());

            // Save the optional parameters


            if (Transparency > 0)
            {
                // Transparency is written only when above 0, and the image lines only when a file
                // is set; ImageLocation is always written empty.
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
        return "Sphere";
    }
}
