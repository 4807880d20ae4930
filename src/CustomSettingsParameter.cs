/*
 * Serializable settings for a custom object loaded from a URL. It extends the width/height/length
 * settings with a version, default length, width and depth, and an IsCrane flag. The copy
 * constructor makes a field-by-field snapshot, and IsEqual compares two instances with float
 * tolerance.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomSettingsParameter : WidthHeightLengthSettingsParameter {
	public string URL;

	public int Version;

	public float DefaultL;

	public float DefaultW;

	public float DefaultD;

	public bool IsCrane;

	public CustomSettingsParameter () {
	}


	/// <summary>
	/// SubType, IgnoreCollisions, CraneID and the inherited Complex sizes are not assigned here, so
	/// they keep their initial values in the copy.
	/// </summary>
	public CustomSettingsParameter (CustomSettingsParameter _settings) {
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
		URL = _settings.URL;
		Length = _settings.Length;
		Width = _settings.Width;
		Depth = _settings.Depth;

		RotationX = _settings.RotationX;
		Rotation = _settings.Rotation;
		Angle = _settings.Angle;

		ShowDepth = _settings.ShowDepth;
		ShowLength = _settings.ShowLength;
		ShowWidth = _settings.ShowWidth;
		IsCrane = _settings.IsCrane;
		DefaultL = _settings.DefaultL;
		DefaultD = _settings.DefaultD;
		DefaultW = _settings.DefaultW;
		Version = _settings.Version;
	}


	/// <summary>
	/// Strings and bools are compared exactly and floats with Mathf.Approximately, so 1.0 and
	/// 1.0000001 count as equal. Level, Description, Version, IsCrane and the Show flags are not
	/// compared, so instances that differ only in those are equal. A null argument throws a
	/// NullReferenceException.
	/// </summary>
	public bool IsEqual (CustomSettingsParameter _settings) {
		if( Parent == _settings.Parent && ID == _settings.ID && Type == _settings.Type && strColor == _settings.strColor && Transparent == _settings.Transparent && Mathf.Approximately( X, _settings.X ) && Mathf.Approximately( Y, _settings.Y ) && Mathf.Approximately( Z, _settings.Z ) && URL == _settings.URL && Mathf.Approximately( Length, _settings.Length ) && Mathf.Approximately( Width, _settings.Width ) && Mathf.Approximately( Depth, _settings.Depth ) && Mathf.Approximately( RotationX, _settings.RotationX ) && Mathf.Approximately( Rotation, _settings.Rotation ) && Mathf.Approximately( Angle, _settings.Angle ) && Mathf.Approximately( DefaultL, _settings.DefaultL ) && Mathf.Approximately( DefaultD, _settings.DefaultD ) && Mathf.Approximately( DefaultW, _settings.DefaultW ) )
			return true;
		return false;
	}
}
