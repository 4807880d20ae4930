/*
 * Settings for a sphere object: radius, transparency, image URL and a diameter display flag, on
 * top of the base object fields. A copy constructor clones these settings, and IsEqual compares
 * them, matching float values with Mathf.Approximately.
 */
using UnityEngine;
using static UnityEngine.Mathf;


[System.Serializable]
public class SphereSettingsParameter : BaseObjectSettingsParameter
{
    public float Radius=1.64042f;
    public float Transparency=0;
    public string ImageURL;
    public bool ShowDiameter = false;

    public SphereSettingsParameter()
    {
        
    }

    /// <summary>
    /// Copies every base and sphere field. Passing null throws on the first field read.
    /// </summary>
    public SphereSettingsParameter(SphereSettingsParameter _settings)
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

        Radius = _settings.Radius;
        Transparency = _settings.Transparency;
        ShowDiameter = _settings.ShowDiameter;
        ImageURL = _settings.ImageURL;
    }

    /// <summary>
    /// X, Y, Z and Radius match within Mathf.Approximately's small tolerance. Level, Description,
    /// Transparency and ShowDiameter are not compared, so settings that differ only in those count
    /// as equal. A null argument throws.
    /// </summary>
    public bool IsEqual(SphereSettingsParameter _settings)
    {
        if (Parent == _settings.Parent
        && ID == _settings.ID
        && Type == _settings.Type
        && strColor == _settings.strColor
        && Transparent == _settings.Transparent
        && Approximately(X, _settings.X)
        && Approximately(Y, _settings.Y)
        && Approximately(Z, _settings.Z)
        && Approximately(Radius, _settings.Radius)
        && ImageURL == _settings.ImageURL)
        {
            return true;
        }
        return false;
    }
}
