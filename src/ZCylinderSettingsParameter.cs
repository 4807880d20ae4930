/*
 * Settings for a cylinder object: size, radius, rotation, transparency, image URL and two show
 * flags, on top of the base object fields. A copy constructor clones these settings, and IsEqual
 * compares them, matching float fields with Mathf.Approximately.
 */
using UnityEngine;
using static UnityEngine.Mathf;

[System.Serializable]
public class ZCylinderSettingsParameter : BaseObjectSettingsParameter
{
    public float Size = 6.56168f;
    public float Radius = 1.64042f;
    public float Rotation = 0;
    public float Transparency = 0;

    public string ImageURL;

    public bool ShowSize = false;
    public bool ShowDiameter = false;

    /// <summary>
    /// Leaves the field defaults above in place.
    /// </summary>
    public ZCylinderSettingsParameter()
    {
        
    }

    /// <summary>
    /// Copies every base field and every cylinder field, so the new object starts equal to the
    /// source under IsEqual. A null argument throws on the first field read.
    /// </summary>
    public ZCylinderSettingsParameter(ZCylinderSettingsParameter _settings)
    {
        Parent = _settings.Parent;
        ID = _settings.ID;
        Type = _settings.Type;
        strColor = _settings.strColor;
        Transparent = _settings.Transparent;
        Level = _settings.Level;
        X = _settings.X;
        Y = _settings.Y;
        Z = _settings.Z;

        Description = _settings.Description;

        Size = _settings.Size;
        Radius = _settings.Radius;
        Rotation = _settings.Rotation;
        Transparency = _settings.Transparency;
        ShowSize = _settings.ShowSize;
        ShowDiameter = _settings.ShowDiameter;
        ImageURL = _settings.ImageURL;
    }

    /// <summary>
    /// X, Y, Z, Size, Radius and Rotation match within Mathf.Approximately's small tolerance;
    /// strings and the remaining fields compare exactly. Level, Description, Transparency, ShowSize
    /// and ShowDiameter are not compared, so settings that differ only in those count as equal. A
    /// null argument throws.
    /// </summary>
    public bool IsEqual(ZCylinderSettingsParameter _settings)
    {
        if (Parent == _settings.Parent
        && ID == _settings.ID
        && Type == _settings.Type
        && strColor == _settings.strColor
        && Transparent == _settings.Transparent
        && Approximately(X, _settings.X)
        && Approximately(Y, _settings.Y)
        && Approximately(Z, _settings.Z)
        && Approximately(Size, _settings.Size)
        && Approximately(Radius, _settings.Radius)
        && Approximately(Rotation, _settings.Rotation)
        && ImageURL == _settings.ImageURL)
        {
            return true;
        }
        return false;
    }
}
