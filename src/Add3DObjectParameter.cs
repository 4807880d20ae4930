using System;

/// <summary>
/// Settings for placing a model file under a parent object; size fields default to 1 so an unset
/// size keeps the model at its own scale.
/// </summary>
public class Add3DObjectParameter : AbstractParameter {
	public string Parent;

	public int AddToParentLast;

	public int ID;

	/// <summary>
	/// Gets and sets the url
	/// Could be a filename or a complete URI
	/// </summary>
	public string URL;

	public int Version;

	public string Description;

	public float X;

	public float Y;

	public float Z;

	public float RotationX;

	public float RotationY;

	public float RotationZ;

	public float SizeX = 1.0f;

	public float SizeY = 1.0f;

	public float SizeZ = 1.0f;
}
