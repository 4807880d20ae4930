/*
 * Serializable ground settings: the box settings plus an origin point held in OriginX, OriginY and
 * OriginZ. A copy constructor makes a field-wise snapshot, and IsEqual compares two instances,
 * using a tolerance for floats.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundSettingsParameter : BoxSettingsParameter {
	public float OriginX;

	public float OriginY;

	public float OriginZ;

	public GroundSettingsParameter () {
	}

	/// <summary>
	/// Copies the shared fields, the image options and the origin. Transparency, IsGlass, the
	/// Complex sizes, SubType, IgnoreCollisions and CraneID are not copied. Each edge offset is a
	/// fresh default object from its initializer, not the source's offset.
	/// </summary>
	public GroundSettingsParameter(GroundSettingsParameter _settings ) {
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

		ShowDepth = _settings.ShowDepth;
		ShowLength = _settings.ShowLength;
		ShowWidth = _settings.ShowWidth;
		ImageURL = _settings.ImageURL;
		ImageOnSides = _settings.ImageOnSides;

		OriginX = _settings.OriginX;
		OriginY = _settings.OriginY;
		OriginZ = _settings.OriginZ;
	}

	/// <summary>
	/// Strings and bools are compared exactly and floats with Mathf.Approximately. Level,
	/// Description, Transparency, IsGlass, the Show flags and the edge offsets do not affect the
	/// result, and a null argument throws a NullReferenceException.
	/// </summary>
	public bool IsEqual(GroundSettingsParameter _settings) {
        if (Parent == _settings.Parent && ID == _settings.ID && Type == _settings.Type && strColor == _settings.strColor && Transparent == _settings.Transparent && Mathf.Approximately(X, _settings.X) && Mathf.Approximately(Y, _settings.Y) && Mathf.Approximately(Z, _settings.Z) && Mathf.Approximately(Length, _settings.Length) && Mathf.Approximately(Width, _settings.Width) && Mathf.Approximately(Depth, _settings.Depth) && Mathf.Approximately(RotationX, _settings.RotationX) && Mathf.Approximately(Rotation, _settings.Rotation) && Mathf.Approximately(Angle, _settings.Angle) && ImageURL == _settings.ImageURL && ImageOnSides == _settings.ImageOnSides && Mathf.Approximately(OriginX, _settings.OriginX) && Mathf.Approximately(OriginY, _settings.OriginY) && Mathf.Approximately(OriginZ, _settings.OriginZ))
            return true;
		return false;
	}
}
