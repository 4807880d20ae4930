/*
 * Serializable settings for a cylinder object: rotation, angle, transparency, image URL, and a
 * Size and Radius that default to 6.56168 and 1.64042, plus flags for showing size and diameter.
 * It derives directly from the base object settings, so it has none of the width/height/length
 * extras. As with the other settings types, a copy constructor makes a field-wise snapshot and
 * IsEqual compares with float tolerance.
 */
using System;
using UnityEngine;

[Serializable]
public class CylinderSettingsParameter : BaseObjectSettingsParameter {
    public float RotationX;

    public float Rotation;

    public float Angle;

    public float Transparency;

     /// <summary>
     /// Gets and sets the image URL
     /// </summary>
    public string ImageURL;
    
    public float Size = 6.56168f;

    public float Radius = 1.64042f;

    public bool ShowSize;

    public bool ShowDiameter;

    public CylinderSettingsParameter() {
    }

    /// <summary>
    /// Copy constructor; RotationX is not copied and keeps its default.
    /// </summary>
    public CylinderSettingsParameter(CylinderSettingsParameter _settings) {
        // Fields that are not assigned here, including SubType, IgnoreCollisions and CraneID, keep
        // their defaults in the copy.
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
        Angle = _settings.Angle;
        Rotation = _settings.Rotation;
        Transparency = _settings.Transparency;
        ShowSize = _settings.ShowSize;
        ShowDiameter = _settings.ShowDiameter;
        ImageURL = _settings.ImageURL;
    }

    /// <summary>
    /// Floats are compared with Mathf.Approximately and strings exactly. RotationX, Transparency,
    /// Level, Description and the Show flags are ignored, and a null argument throws a
    /// NullReferenceException.
    /// </summary>
    public bool IsEqual(CylinderSettingsParameter _settings) {
        if (Parent == _settings.Parent && ID == _settings.ID && Type == _settings.Type && strColor == _settings.strColor && Transparent == _settings.Transparent && Mathf.Approximately(X, _settings.X) && Mathf.Approximately(Y, _settings.Y) && Mathf.Approximately(Z, _settings.Z) && Mathf.Approximately(Size, _settings.Size) && Mathf.Approximately(Radius, _settings.Radius) && Mathf.Approximately(Angle, _settings.Angle) && Mathf.Approximately(Rotation, _settings.Rotation) && ImageURL == _settings.ImageURL)
            return true;
        return false;
    }
}
