/*
 * Settings for a box-shaped object. It adds image, glass and transparency options and thirteen
 * named edge offsets to the width/height/length settings it inherits. Each offset field's
 * initializer creates its own new SerializableQuaternion before any constructor body runs, so
 * instances never share offsets and the copy constructors leave them at fresh defaults. Two
 * constructors build a box from existing settings: one copies another box, and the other takes
 * generic width/height/length settings plus an explicit size vector.
 */
using System;
using UnityEngine;

[Serializable]
public class BoxSettingsParameter : WidthHeightLengthSettingsParameter {
	public string ImageURL;

	public bool ImageOnSides;

	public bool IsGlass;

	public float Transparency;

	public SerializableQuaternion TopOffset = new SerializableQuaternion();

	public SerializableQuaternion FrontTopOffset = new SerializableQuaternion();

	public SerializableQuaternion FrontBottomOffset = new SerializableQuaternion();

	public SerializableQuaternion FrontRightOffset = new SerializableQuaternion();

	public SerializableQuaternion FrontLeftOffset = new SerializableQuaternion();

	public SerializableQuaternion BackTopOffset = new SerializableQuaternion();

	public SerializableQuaternion BackBottomOffset = new SerializableQuaternion();

	public SerializableQuaternion BackRightOffset = new SerializableQuaternion();

	public SerializableQuaternion BackLeftOffset = new SerializableQuaternion();

	public SerializableQuaternion TopRightOffset = new SerializableQuaternion();

    public SerializableQuaternion TopLeftOffset = new SerializableQuaternion();

    public SerializableQuaternion BottomRightOffset = new SerializableQuaternion();

    public SerializableQuaternion BottomLeftOffset = new SerializableQuaternion();

	/// <summary>
	/// Leaves every field at its initializer value, so the box has the inherited default sizes and
	/// fresh edge offsets.
	/// </summary>
	public BoxSettingsParameter()
     {

     }

     /// <summary>
     /// Copy constructor: copies the shared and box fields and Transparency but not IsGlass, the
     /// edge offsets or the Complex sizes, which keep their defaults.
     /// </summary>
     public BoxSettingsParameter(BoxSettingsParameter _settings)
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
        Length = _settings.Length;
        Width = _settings.Width;
        Depth = _settings.Depth;

        RotationX = _settings.RotationX;
        Rotation = _settings.Rotation;
        Angle = _settings.Angle;
        Transparency = _settings.Transparency;

        ShowDepth = _settings.ShowDepth;
        ShowLength = _settings.ShowLength;
        ShowWidth = _settings.ShowWidth;
        ImageURL = _settings.ImageURL;
        ImageOnSides = _settings.ImageOnSides;
    }

    /// <summary>
    /// Builds a box from any width/height/length settings but takes its size from the vector. It
    /// reads x as length, y as depth and z as width, and writes the same values to both the plain
    /// and the Complex sizes; for example (2, 5, 3) gives Length 2, Depth 5 and Width 3. ImageURL,
    /// ImageOnSides, Transparency and IsGlass are not copied and keep their defaults.
    /// </summary>
    public BoxSettingsParameter(WidthHeightLengthSettingsParameter _settings, Vector3 lengthHeightWidth)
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
        Length = lengthHeightWidth.x;
        Width = lengthHeightWidth.z;
        Depth = lengthHeightWidth.y;
        ComplexLength = lengthHeightWidth.x;
        ComplexWidth = lengthHeightWidth.z;
        ComplexDepth = lengthHeightWidth.y;

        RotationX = _settings.RotationX;
        Rotation = _settings.Rotation;
        Angle = _settings.Angle;

        ShowDepth = _settings.ShowDepth;
        ShowLength = _settings.ShowLength;
        ShowWidth = _settings.ShowWidth;
    }
}
