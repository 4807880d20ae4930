/*
 * Settings for a sized object: rotations and angle, a length, width and depth that each have a
 * show flag, and an array of cutouts with a CurCutout value. Only ComplexLength, ComplexWidth and
 * ComplexDepth have non-zero defaults, and they share the same value.
 */
using UnityEngine;

[System.Serializable]
public class WidthHeightLengthSettingsParameter : BaseObjectSettingsParameter
{
    public float RotationX;
    public float Rotation;
    public float Angle;
    public float ComplexLength = 3.28084f;
    public bool ShowLength;
    public float ComplexWidth = 3.28084f;
    public bool ShowWidth;
    public float ComplexDepth = 3.28084f;
    public bool ShowDepth;

    public float CurCutout = 0;
    public Cutout[] Cutouts;
}
