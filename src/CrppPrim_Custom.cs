/*
 * Models a box-shaped custom object placed by its centre X, Y, Z, sized by Length, Width and
 * Depth, and turned by Rotation and Angle given in degrees, with Folder and FileName stored
 * alongside. Text keys from a loaded description reach these fields through SetVariable and are
 * read back through GetVariable. InitVectors builds eight corners and a centre in world
 * coordinates from the fields, and InitVectors_Unity builds the same points untransformed around
 * the origin. Save writes size and rotation measured from the Unity transform, not from the stored
 * fields.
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

public class CrppPrim_Custom : CRPP_BaseObject
{
	#region Properties

	/// <summary>
	/// Folder and FileName are only stored, read and saved here; nothing in this class opens them.
	/// </summary>
	private string _Folder = "";

	public string Folder { get { return _Folder; } set { _Folder = value; } }

	private string _FileName = "Box";

	public string FileName { get { return _FileName; } set { _FileName = value; } }

	private float _Length = 5;

	public float Length { get { return _Length; } set { _Length = value; } }

	private float _Width = 5;

	public float Width { get { return _Width; } set { _Width = value; } }

	private float _Depth = 5;

	public float Depth { get { return _Depth; } set { _Depth = value; } }

	private float _Rotation;

	public float Rotation { get { return _Rotation; } set { _Rotation = value; } }

	private float _Angle;

	public float Angle { get { return _Angle; } set { _Angle = value; } }

	/// <summary>
	/// Sizes restored by SetToDefaultSize, each starting at 1.
	/// </summary>
	private float _DefaultL = 1;

	public float DefaultL { get { return _DefaultL; } set { _DefaultL = value; } }

	private float _DefaultW = 1;

	public float DefaultW { get { return _DefaultW; } set { _DefaultW = value; } }

	private float _DefaultD = 1;

	public float DefaultD { get { return _DefaultD; } set { _DefaultD = value; } }

	/// <summary>
	/// SetToDefaultSize compares this case-insensitively against "box"; any other value makes that
	/// method do nothing.
	/// </summary>
	private string _BoundingShape = "Box";

	public string BoundingShape { get { return _BoundingShape; } set { _BoundingShape = value; } }

	#endregion

	#region Constructors

	public CrppPrim_Custom() : base()
	{
		try
		{
			Exists = true;
			Color = Color.white;
			strColor = "White";
			// Must run before anything reads Vo or Vo_Unity, since the vector methods write
			// indices 1 to 9.
			DimVectors(9, true);
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// The Color argument sets the colour; strColor is set to "White".
	/// </summary>
	public CrppPrim_Custom(string Folder, string FileName, CRPP_Vector VC, float L, float W, float D, Color Color, float Rotation = 0, float Angle = 0) : base()
	{
		try
		{
			Exists = true;
			this.Color = Color;
			strColor = "White";
			DimVectors(9, true);
			this.Folder = Folder;
			this.FileName = FileName;
			// Only the components of VC are copied, so later changes to VC do not move this
			// object.
			this.X = VC.X;
			this.Y = VC.Y;
			this.Z = VC.Z;
			this.Length = L;
			this.Width = W;
			this.Depth = D;
			this.Rotation = Rotation;
			this.Angle = Angle;
		}
		catch (Exception ex)
		{
		}
	}

	#endregion

	#region Subroutines & Functions

	/// <summary>
	/// Only a box bounding shape is reset; a null BoundingShape throws inside the try and is
	/// silently ignored.
	/// </summary>
	public void SetToDefaultSize()
	{
		try
		{
			if (BoundingShape.ToLower() == "box")
			{
				Length = DefaultL;
				Width = DefaultW;
				Depth = DefaultD;
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Builds corners in a local frame where Length runs along X, Depth along Y and Width along Z,
	/// centred on the origin, then moves each through one matrix. Indices 1 to 4 form the -Depth/2
	/// face and 5 to 8 the +Depth/2 face, in the same order around each face; index 9 is the
	/// centre. Nothing happens while Exists is false.
	/// </summary>
	public override void InitVectors()
	{
		try
		{
			if (!Exists)
				return;

			Vo[1].X = -Length / 2;
			Vo[1].Y = -Depth / 2;
			Vo[1].Z = -Width / 2;

			Vo[2].X = Length / 2;
			Vo[2].Y = -Depth / 2;
			Vo[2].Z = -Width / 2;

			Vo[3].X = Length / 2;
			Vo[3].Y = -Depth / 2;
			Vo[3].Z = Width / 2;

			Vo[4].X = -Length / 2;
			Vo[4].Y = -Depth / 2;
			Vo[4].Z = Width / 2;

			Vo[5].X = -Length / 2;
			Vo[5].Y = Depth / 2;
			Vo[5].Z = -Width / 2;

			Vo[6].X = Length / 2;
			Vo[6].Y = Depth / 2;
			Vo[6].Z = -Width / 2;

			Vo[7].X = Length / 2;
			Vo[7].Y = Depth / 2;
			Vo[7].Z = Width / 2;

			Vo[8].X = -Length / 2;
			Vo[8].Y = Depth / 2;
			Vo[8].Z = Width / 2;

			Vo[9].X = 0;
			Vo[9].Y = 0;
			Vo[9].Z = 0;

			int i;
			CRPP_Vector Result;
			// Rotation and Angle are stored in degrees and converted to radians here; the position
			// comes from X, Y, Z.
			CRPP_Matrix TransformMatrix = new CRPP_Matrix(X, Y, Z, 0, Utilities.DegreesToRadiansF(Rotation), Utilities.DegreesToRadiansF(Angle), 1, 1, 1);
			// Each point is replaced in place, but the corners are rebuilt from the fields first,
			// so calling InitVectors again does not compound the transform.
			for (i = 1; i <= 9; i++)
			{
				Result = CRPP_Matrix.TransformVector(TransformMatrix, Vo[i]);
				Vo[i].X = Result.X;
				Vo[i].Y = Result.Y;
				Vo[i].Z = Result.Z;
			}
		}
		catch (Exception ex)
		{

		}
	}

	/// <summary>
	/// Same nine points as InitVectors but left in local space with no position or rotation, e.g.
	/// Length 5, Depth 2, Width 4 gives Vo_Unity[7] = (2.5, 1, 2).
	/// </summary>
	public override void InitVectors_Unity()
	{
		try
		{
			if (!Exists)
				return;

			Vo_Unity[1].X = -Length / 2;
			Vo_Unity[1].Y = -Depth / 2;
			Vo_Unity[1].Z = -Width / 2;

			Vo_Unity[2].X = Length / 2;
			Vo_Unity[2].Y = -Depth / 2;
			Vo_Unity[2].Z = -Width / 2;

			Vo_Unity[3].X = Length / 2;
			Vo_Unity[3].Y = -Depth / 2;
			Vo_Unity[3].Z = Width / 2;

			Vo_Unity[4].X = -Length / 2;
			Vo_Unity[4].Y = -Depth / 2;
			Vo_Unity[4].Z = Width / 2;

			Vo_Unity[5].X = -Length / 2;
			Vo_Unity[5].Y = Depth / 2;
			Vo_Unity[5].Z = -Width / 2;

			Vo_Unity[6].X = Length / 2;
			Vo_Unity[6].Y = Depth / 2;
			Vo_Unity[6].Z = -Width / 2;

			Vo_Unity[7].X = Length / 2;
			Vo_Unity[7].Y = Depth / 2;
			Vo_Unity[7].Z = Width / 2;

			Vo_Unity[8].X = -Length / 2;
			Vo_Unity[8].Y = Depth / 2;
			Vo_Unity[8].Z = Width / 2;

			Vo_Unity[9].X = 0;
			Vo_Unity[9].Y = 0;
			Vo_Unity[9].Z = 0;
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Keys match case-insensitively and unknown keys are ignored; a value that fails to convert
	/// throws inside the try and leaves the field unchanged. "center x/y/z" are synonyms for x/y/z,
	/// and "height" for depth.
	/// </summary>
	public override void SetVariable(string sVariable, string sValue, Color CustomColors)
	{
		try
		{
			switch (sVariable.ToLower())
			{
				case "name":
					this.Name = sValue;
					break;
				case "description":
					this.Description = sValue;
					break;
				case "exists":
					this.Exists = Convert.ToBoolean(sValue);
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
				case "showlength":
					this.ShowDim1 = Convert.ToBoolean(sValue);
					break;
				case "showdim2":
				case "showwidth":
					this.ShowDim2 = Convert.ToBoolean(sValue);
					break;
				case "showdim3":
				case "showdepth":
					this.ShowDim3 = Convert.ToBoolean(sValue);
					break;
				case "showdim4":
					this.ShowDim4 = Convert.ToBoolean(sValue);
					break;
				case "center x":
					this.X = Convert.ToSingle(sValue);
					break;
				case "center y":
					this.Y = Convert.ToSingle(sValue);
					break;
				case "center z":
					this.Z = Convert.ToSingle(sValue);
					break;
				case "folder":
					this.Folder = sValue;
					break;
				case "filename":
					this.FileName = sValue;
					break;
				case "length":
					this.Length = Convert.ToSingle(sValue);
					break;
				case "width":
					this.Width = Convert.ToSingle(sValue);
					break;
				case "depth":
					this.Depth = Convert.ToSingle(sValue);
					break;
				case "height":
					this.Depth = Convert.ToSingle(sValue);
					break;
				// Turns a bottom elevation into the centre Y using the current Depth, so depth or
				// height must be set before bottom: Depth 5 with bottom 0 gives Y 2.5.
				case "bottom":
					Y = (float)(Convert.ToDouble(sValue) + Depth / 2);
					break;
				case "rotation":
					Rotation = Convert.ToSingle(sValue);
					break;
				case "angle":
					Angle = Convert.ToSingle(sValue);
					break;
				case "defaultl":
					DefaultL = Convert.ToSingle(sValue);
					break;
				case "defaultw":
					DefaultW = Convert.ToSingle(sValue);
					break;
				case "defaultd":
					DefaultD = Convert.ToSingle(sValue);
					break;
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Mirrors the SetVariable keys and also exposes color and strColor; an unknown or null key
	/// gives null, and numbers come back boxed as float.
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
				case "strcolor":
					return this.strColor;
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
				case "center y":
					return this.Y;
				case "center z":
					return this.Z;
				case "folder":
					return this.Folder;
				case "filename":
					return this.FileName;
				case "length":
					return this.Length;
				case "width":
					return this.Width;
				case "depth":
					return this.Depth;
				case "height":
					return this.Depth;
				// Inverse of the bottom key in SetVariable: Y 2.5 with Depth 5 returns 0.
				case "bottom":
					return (this.Y - (this.Depth / 2));
				case "rotation":
					return this.Rotation;
				case "angle":
					return this.Angle;
				case "defaultl":
					return this.DefaultL;
				case "defaultw":
					return this.DefaultW;
				case "defaultd":
					return this.DefaultD;
				default:
					return null;
			}
		}
		catch (Exception ex)
		{
			return null;
		}
	}

	/// <summary>
	/// Position, size and rotation are read from the Unity object, so edits made in the scene are
	/// saved. Size x, z and y become Length, Width and Depth, and local Euler y and z become
	/// Rotation and Angle. An exception stops writing partway and leaves SB partly filled.
	/// </summary>
	public override void Save(ref StringBuilder SB, string strLead = "")
	{
		try
		{
			Vector3 v_Pos = base.transform.position.ToMeters();
			Vector3 v_Size = Utilities.GetObjectLHW(base.gameObject, false).ToMeters();
			Vector3 v_LocalRotation = base.transform.localEulerAngles;
			float L = v_Size.x;
			float W = v_Size.z;
			float D = v_Size.y;
			float R = v_LocalRotation.y;
			float A = v_LocalRotation.z;

			// The Shape line comes first, then the shared base parameters, then this shape's own
			// values.
			SB.AppendLine(strLead + "Shape=" + PossibleShapes.Custom.ToString());
			SaveBaseParameters(ref SB, strLead);
			SB.AppendLine(strLead + "Folder=" + this.Folder);
			SB.AppendLine(strLead + "Filename=" + this.FileName);
			SB.AppendLine(strLead + "Length=" + L.ToString());
			SB.AppendLine(strLead + "Width=" + W.ToString());
			SB.AppendLine(strLead + "Depth=" + D.ToString());
			SB.AppendLine(strLead + "Rotation=" + R.ToString());		// Rotation about the Y axix in WASP2/VectorScene
			SB.AppendLine(strLead + "Angle=" + A.ToString());       // Rotation about the X axis in WASP2/VectorScene
		}
		catch (Exception ex) { }
	}

	protected override string GetTypeString()
	{
		return ("Custom");
	}


	#endregion

}
