/*
 * Models a cylinder as a base point X, Y, Z, a direction Orientation, a length Size and a Radius.
 * The constructors derive these from two end points or from a point plus a direction. InitVectors
 * turns them into a base and a tip in Vo, and GetWorldMin and GetWorldMax pad the V end points by
 * the radius to form a bounding box. SetVariable and GetVariable map text keys to these fields,
 * including box-style length, width and depth, while Save reads the size back from the Unity
 * transform's scale.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using AlmostEngine.Screenshot;
using System.Reflection.Emit;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using TMPro;

public class CrppPrim_Cylinder : CRPP_BaseObject
{
	#region Properties

	/// <summary>
	/// Length of the cylinder along Orientation, measured from the base point.
	/// </summary>
	private float _Size = 0f;
	public float Size
	{
		get { return _Size; }
		set
		{
			if (value != _Size)
			{
				_Size = value;
			}
		}
	}

	private float _Radius = 0f;
	public float Radius
	{
		get { return _Radius; }
		set
		{
			if (value != _Radius)
			{
				_Radius = value;
			}
		}
	}

	/// <summary>
	/// Direction from base to tip; each instance gets its own default (0, 1, 0), pointing straight
	/// up. The getter hands out the stored object, so the constructors and SetVariable change its
	/// components in place without going through the setter.
	/// </summary>
	private CRPP_Vector _Orientation = new CRPP_Vector(0, 1, 0);
	public CRPP_Vector Orientation
	{
		get { return _Orientation; }
		set
		{
			if (value.X != _Orientation.X | value.Y != _Orientation.Y | value.Z != _Orientation.Z)
			{
				_Orientation = value;
			}
		}
	}

	private float _Transparency = 0;
	public float Transparency
	{
		get { return _Transparency; }
		set
		{
			if (value != _Transparency)
			{
				_Transparency = value;
			}
		}
	}

	private string _ImageFile = "";
	public string ImageFile
	{
		get { return _ImageFile; }
		set
		{
			// Null and empty count as equal, so clearing an image that was set raises
			// RemoveImageFromScene, while setting null over an empty value does not.
			if ((value ?? "") != (_ImageFile ?? ""))
			{
				if (string.IsNullOrEmpty(value))
					RemoveImageFromScene = true;
			}
			_ImageFile = value;
		}
	}

	bool RemoveImageFromScene = false;

	/// <summary>
	/// Derived from Orientation through YAngle minus 90. There is no setter, so SetVariable takes
	/// no angle key.
	/// </summary>
	public float Angle
	{
		get
		{
			return Orientation.YAngle(false) - 90;
		}
	}

	public float Rotation { get { return Orientation.XZAngle(false); } }

	/// <summary>
	/// Centre of the axis: the base plus half of Size along the unit direction, e.g. Y 0, Size 4
	/// and Orientation (0, 2, 0) give CenterY 2.
	/// </summary>
	public float CenterX
	{
		get
		{
			CRPP_Vector Normalized = OrientationNormalized;
			return X + (Size / 2 * Normalized.X);
		}
	}

	public float CenterY
	{
		get
		{
			CRPP_Vector Normalized = OrientationNormalized;
			return Y + (Size / 2 * Normalized.Y);
		}
	}
	public float CenterZ
	{
		get
		{
			CRPP_Vector Normalized = OrientationNormalized;
			return Z + (Size / 2 * Normalized.Z);
		}
	}

	/// <summary>
	/// Normalizes a copy, so Orientation itself keeps its stored length.
	/// </summary>
	public CRPP_Vector OrientationNormalized
	{
		get
		{
			CRPP_Vector Normalized = new CRPP_Vector();
			Normalized.SetEqualTo(Orientation);
			Normalized.Normalize();
			return (Normalized);
		}
	}
	#endregion

	#region Constructors

	public CrppPrim_Cylinder() : base()
	{
		try
		{
			Exists = true;
			DimVectors(2, true);
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// The Base and Tip determine the X, Y, & Z location of the start of the cylinder and the Orientation of the Cylinder.
	/// </summary>
	/// <param name="V1"></param>
	/// <param name="V2"></param>
	/// <param name="Radius"></param>
	/// <param name="Color"></param>
	public CrppPrim_Cylinder(CRPP_Vector V1, CRPP_Vector V2, float Radius, Color Color) : base()
	{
		try
		{
			Exists = true;
			DimVectors(2, true);

			this.Color = Color;
			// Here strColor holds the Color.ToString() text, whereas SetVariable stores the hex
			// string it is given.
			this.strColor = Color.ToString();
			this.Radius = Radius;
			// Size is the distance between the points and Orientation the unit vector from V1 to
			// V2: V1 (0, 0, 0) and V2 (0, 3, 4) give Size 5 and Orientation (0, 0.6, 0.8).
			this.Size = (float)Math.Sqrt(Math.Pow(V2.X - V1.X, 2) + Math.Pow(V2.Y - V1.Y, 2) + Math.Pow(V2.Z - V1.Z, 2));
			this.X = V1.X;
			this.Y = V1.Y;
			this.Z = V1.Z;
			this.Orientation.X = V2.X - V1.X;
			this.Orientation.Y = V2.Y - V1.Y;
			this.Orientation.Z = V2.Z - V1.Z;
			this.Orientation.Normalize();
		}
		catch (Exception ex)
		{
		}
	}

	public CrppPrim_Cylinder(CRPP_Vector V1, CRPP_Vector Orientation, float Length, float Radius, Color Color) : base()
	{
		try
		{
			Exists = true;
			DimVectors(2, true);

			this.Color = Color;
			this.strColor = Color.ToString();
			this.Radius = Radius;
			this.Size = Length;
			this.X = V1.X;
			this.Y = V1.Y;
			this.Z = V1.Z;
			// A null Orientation keeps the default upward direction. Either way the result is
			// normalized, so Length need not match the given vector's magnitude.
			if (Orientation != null)
			{
				this.Orientation.X = Orientation.X;
				this.Orientation.Y = Orientation.Y;
				this.Orientation.Z = Orientation.Z;
			}
			this.Orientation.Normalize();
		}
		catch (Exception ex)
		{
		}
	}

	#endregion

	#region Subroutines & Functions


	/// <summary>
	/// Initializes the Vector Array
	/// </summary>
	public override void InitVectors()
	{
		try
		{
			if (!Exists)
				return;

			Vo[1].X = X;
			Vo[1].Y = Y;
			Vo[1].Z = Z;
			// The tip lies Size from the base only while Orientation is unit length. The
			// constructors normalize it, but the orientation keys in SetVariable store raw
			// components.
			Vo[2].X = X + Size * Orientation.X;
			Vo[2].Y = Y + Size * Orientation.Y;
			Vo[2].Z = Z + Size * Orientation.Z;
		}
		catch (Exception ex)
		{

		}
	}

	public override void InitVectors_Unity()
	{
		try
		{
			if (!Exists)
				return;

			// Local points sit on the Y axis centred on the origin, e.g. Size 4 gives (0, -2, 0)
			// and (0, 2, 0), unlike InitVectors, which starts at the base.
			Vo_Unity[1].X = 0;
			Vo_Unity[1].Y = -Size / 2;
			Vo_Unity[1].Z = 0;
			Vo_Unity[2].X = 0;
			Vo_Unity[2].Y = Size / 2;
			Vo_Unity[2].Z = 0;
		}
		catch (Exception ex)
		{

		}
	}

	public override string CreateX3D(CRPP_BaseObject.CRPPSettings Settings, string GroupName = "")
	{
		try
		{
			// Resets sbX3D and returns its empty text, so callers get an empty string either way.
			sbX3D = new StringBuilder();

			return sbX3D.ToString();
		}
		catch (Exception ex)
		{
			return "";
		}
	}

	public override void SetVariable(string sVariable, string sValue, Color CustomColors)
	{
		try
		{
			// Keys are case-insensitive. Length, width and diameter all set Radius to half the
			// value, while size, height and depth set Size. Unknown keys and imagelocation change
			// nothing, and a failed conversion is swallowed.
			switch (sVariable.ToString().ToLower())
			{
				case "name":
					this.Name = sValue;
					break;
				case "description":
					this.Description = sValue;
					break;
				case "exists":
					Exists = Convert.ToBoolean(sValue);
					break;
				case "color":
					// strColor keeps the text as given, while Color is parsed from it as hex.
					strColor = sValue;
					this.Color = ColorUtil.ColorFromHex(sValue);
					break;
				case "transparent":
					this.Transparent = Convert.ToBoolean(sValue);
					break;
				case "x":
					this.X = Convert.ToSingle(sValue);
					break;
				case "y":
					this.Y = Convert.ToSingle(sValue);
					break;
				case "z":
					this.Z = Convert.ToSingle(sValue);
					break;
				case "level":
					Level = GetLevelFromString(sValue);
					break;
				case "requires":
					this.Requires = sValue;
					break;
				case "ignorecollisions":
					this.IgnoreCollisions = Convert.ToBoolean(sValue);
					break;
				case "showdim1":
				case "showsize":
					this.ShowDim1 = Convert.ToBoolean(sValue);
					break;
				case "showdim2":
				case "showdiameter":
					this.ShowDim2 = Convert.ToBoolean(sValue);
					break;
				case "center x":
					this.X = Convert.ToSingle(sValue);
					break;
				case "center z":
					this.Z = Convert.ToSingle(sValue);
					break;
				case "size":
					this.Size = Convert.ToSingle(sValue);
					break;
				case "height":
					this.Size = Convert.ToSingle(sValue);
					break;
				case "radius":
					this.Radius = Convert.ToSingle(sValue);
					break;
				case "diameter":
					this.Radius = (float)(Convert.ToDouble(sValue) / 2);
					break;
				// The base point is the bottom, so bottom writes Y directly rather than offsetting
				// by half the size.
				case "bottom":
					this.Y = Convert.ToSingle(sValue);
					break;
				case "length":
					this.Radius = (float)(Convert.ToDouble(sValue) / 2);
					break;
				case "width":
					this.Radius = (float)(Convert.ToDouble(sValue) / 2);
					break;
				case "depth":
					this.Size = Convert.ToSingle(sValue);
					break;
				case "orientationx":
					Orientation.X = Convert.ToSingle(sValue); ;
					break;
				case "orientationy":
					Orientation.Y = Convert.ToSingle(sValue); ;
					break;
				case "orientationz":
					Orientation.Z = Convert.ToSingle(sValue); ;
					break;
				case "transparency":
					this.Transparency = Convert.ToSingle(sValue);
					break;
				case "imagefile":
					this.ImageFile = sValue;
					break;
				case "imagelocation":
					break;
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reverses SetVariable: length, width and diameter return Radius times 2, and bottom returns
	/// the base Y. Angle and rotation are computed from Orientation; imagelocation and unknown keys
	/// return null.
	/// </summary>
	public override object GetVariable(string sVariable)
	{
		try
		{
			switch (sVariable.ToString().ToLower())
			{
				case "name":
					return this.Name;
				case "description":
					return this.Description;
				case "exists":
					return this.Exists;
				case "color":
					return this.Color;
				case "transparent":
					return this.Transparent;
				case "x":
					return this.X;
				case "y":
					return this.Y;
				case "z":
					return this.Z;
				case "level":
					return this.Level;
				case "requires":
					return this.Requires;
				case "ignorecollisions":
					return this.IgnoreCollisions;
				case "center x":
					return this.X;
				case "center z":
					return this.Z;
				case "size":
					return this.Size;
				case "height":
					return this.Size;
				case "radius":
					return this.Radius;
				case "diameter":
					return (this.Radius * 2);
				case "bottom":
					return this.Y;
				case "length":
					return (this.Radius * 2);
				case "width":
					return (this.Radius * 2);
				case "depth":
					return this.Size;
				case "angle":
					return Angle;
				case "rotation":
					return this.Rotation;
				case "transparency":
					return this.Transparency;
				case "imagefile":
					return this.ImageFile;
				case "imagelocation":
					break;
			}
			return null;
		}
		catch (Exception ex)
		{
			return null;
		}


	}

	/// <summary>
	/// Starts from the lower of the two V end points on each axis. It widens only the axes across
	/// the cylinder when Orientation is exactly a unit axis, and all three otherwise; padding every
	/// axis by Radius encloses a tilted cylinder, because its end discs reach at most Radius along
	/// any axis. The comparisons are exact, so (0, 0.9999, 0) takes the diagonal branch. Example:
	/// V[1] (0, 0, 0), V[2] (0, 5, 0), Orientation (0, 1, 0) and Radius 1 give (-1, 0, -1).
	/// </summary>
	public override CRPP_Vector GetWorldMin()
	{
		try
		{
			CRPP_Vector vMin = new CRPP_Vector(999F, 999F, 999F);

			vMin.SetEqualTo(V[1]);
			if (V[2].X < vMin.X)
				vMin.X = V[2].X;
			if (V[2].Y < vMin.Y)
				vMin.Y = V[2].Y;
			if (V[2].Z < vMin.Z)
				vMin.Z = V[2].Z;
			if (this.Orientation.X == 0 & this.Orientation.Z == 0 & (this.Orientation.Y == 1 | this.Orientation.Y == -1))
			{	// Straight up
				vMin.X -= this.Radius;
				vMin.Z -= this.Radius;
			}
			else if (this.Orientation.X == 0 & this.Orientation.Y == 0 & (this.Orientation.Z == 1 | this.Orientation.Z == -1))
			{   // Down Range / SW75
				vMin.X -= this.Radius;
				vMin.Y -= this.Radius;
			}
			else if (this.Orientation.Y == 0 & this.Orientation.Z == 0 & (this.Orientation.X == 1 | this.Orientation.X == -1))
			{ // Across Range (East-West)
				vMin.Y -= this.Radius;
				vMin.Z -= this.Radius;
			}
			else
			{	// the cylinder is diagonal, treat it as a box
				vMin.X -= this.Radius;
				vMin.Y -= this.Radius;
				vMin.Z -= this.Radius;
			}
			return (vMin);
		}
		catch (Exception ex)
		{
			return null;
		}
	}

	/// <summary>
	/// Same branching as GetWorldMin but taking upper values and adding the radius; the upright
	/// example there gives (1, 5, 1). Returns null if any step throws.
	/// </summary>
	public override CRPP_Vector GetWorldMax()
	{
		try
		{
			CRPP_Vector vMax = new CRPP_Vector(-999F, -999F, -999F);

			vMax.SetEqualTo(V[1]);
			if (V[2].X > vMax.X)
				vMax.X = V[2].X;
			if (V[2].Y > vMax.Y)
				vMax.Y = V[2].Y;
			if (V[2].Z > vMax.Z)
				vMax.Z = V[2].Z;
			if (this.Orientation.X == 0 & this.Orientation.Z == 0 & (this.Orientation.Y == 1 | this.Orientation.Y == -1))
			{	// Straight up
				vMax.X += this.Radius;
				vMax.Z += this.Radius;
			}
			else if (this.Orientation.X == 0 & this.Orientation.Y == 0 & (this.Orientation.Z == 1 | this.Orientation.Z == -1))
			{   // Down Range / SW75
				vMax.X += this.Radius;
				vMax.Y += this.Radius;
			}
			else if (this.Orientation.Y == 0 & this.Orientation.Z == 0 & (this.Orientation.X == 1 | this.Orientation.X == -1))
			{ // Across Range (East-West)
				vMax.Y += this.Radius;
				vMax.Z += this.Radius;
			}
			else
			{	// the cylinder is diagonal, treat it as a box
				vMax.X += this.Radius;
				vMax.Y += this.Radius;
				vMax.Z += this.Radius;
			}
			return (vMax);
		}
		catch (Exception ex)
		{
			return null;
		}
	}

	/// <summary>
	/// Size and radius come from the transform's local scale in meters: scale y 1.5 gives Size 3,
	/// and scale z 2 gives Radius 1. Orientation comes from the field, not the transform.
	/// </summary>
	public override void Save(ref StringBuilder SB, string strLead = "")
	{
		try
		{
			Vector3 v_Size = base.transform.localScale.ToMeters();
			Vector3 v_LocalRotation = base.transform.localEulerAngles;
			float L = v_Size.y * 2;
			float R = v_Size.z;

			SB.AppendLine(strLead + "Shape=" + PossibleShapes.Cylinder.ToString());
			SaveBaseParameters(ref SB, strLead);
			SB.AppendLine(strLead + "Size=" + L.ToString());
			SB.AppendLine(strLead + "Radius=" + (R * 0.5f).ToString());
			SB.AppendLine(strLead + "OrientationX=" + this.Orientation.X.ToString());
			SB.AppendLine(strLead + "OrientationY=" + this.Orientation.Y.ToString());
			SB.AppendLine(strLead + "OrientationZ=" + this.Orientation.Z.ToString());
			// Transparency is written only when above zero, and an image file always brings an
			// empty ImageLocation line with it.
			if (Transparency > 0)
				SB.AppendLine(strLead + "Transparency=" + Transparency.ToString());
			if (!string.IsNullOrEmpty(ImageFile))
			{
				SB.AppendLine(strLead + "ImageFile=" + ImageFile);
				SB.AppendLine(strLead + "ImageLocation=");
			}
		}
		catch (Exception ex) { }
	}

	public override bool WriteXYZ { get; set; }

	protected override string GetTypeString()
	{
		return ("Cylinder");
	}

	#endregion
}
