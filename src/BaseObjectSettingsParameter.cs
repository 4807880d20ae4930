/*
 * Serializable settings that the object settings types derive from: parent, type name, ID, color
 * string, level, position and flags. Length, Width and Depth each default to 3.28084.
 */
using System;

[Serializable]
public class BaseObjectSettingsParameter : AbstractParameter {
	public string Parent;

	public string Type;

	public int ID;

	public string strColor;

	public bool Transparent;

	public int Level;

	public float X;

	public float Y;

	public float Z;

	public int SubType;

	public string Description;

	public float Length = 3.28084f;

	public float Width = 3.28084f;

	public float Depth = 3.28084f;

	public bool IgnoreCollisions;

	public int CraneID;
}
