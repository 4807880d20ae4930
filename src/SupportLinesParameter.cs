/*
 * Settings for a support line between two points. Each point has its own level string,
 * coordinates, and sheave radius and width. The line also has a radius, a parts-of-line count, an
 * extra angle and a rotation.
 */
using UnityEngine;

[System.Serializable]
public class SupportLinesParameter : BaseObjectSettingsParameter
{
    public float LineRadius;
    public int PartsOfLine;

    public string Level1;
    public float ExtraAngle;
    public float X1;
    public float Y1;
    public float Z1;
    public float Rotation;

    public float Sheave1Radius;
    public float Sheave1Width;

    public string Level2;

    public float X2;
    public float Y2;
    public float Z2;

    public float Sheave2Radius;
    public float Sheave2Width;
}
