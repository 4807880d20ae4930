/*
 * Serializable level, position and X, Y, Z rotation for the object with the given ID under Parent.
 */
using System;

[Serializable]
public class CraneLevelParameters : AbstractParameter {
	public string ID;

	public string Parent;

	public int Level;

	public float X;

	public float Y;

	public float Z;

	public float RotationX;

	public float RotationY;

	public float RotationZ;
}
