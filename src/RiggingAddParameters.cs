/// <summary>
/// Data carriers for adding rigging items. A hook holds its parts of line, ball position and
/// weights. A rigging leg holds two end points, a second set of RD end points, mirror flags,
/// weight, type and quantities. A load holds its shape, pose, centre of gravity, offsets, sizes and
/// cutouts. The sling, snatch block and spreader bar types extend the leg with their own dimensions
/// and orientation. Each class has only an empty constructor, so its values come from field
/// initializers or from later assignment.
/// </summary>
public class AddHookParameter : AbstractParameter {
	public int ID;

	public string Name;

	public int PartsOfLine;

	public float HeadacheBallRadius;

	public float HeadacheBallY;

	public float HookWeight;

	public float BlockWeight;

	public float LoadLineWeight;

	public AddHookParameter() {
		
	}
}

public class AddRiggingLegParameter : AbstractParameter {
	public int ID;

	public string Name;

	public float X;

	public float Y;

	public float Z;

	public float X2;

	public float Y2;

	public float Z2;

	public float RD_X;

	public float RD_Y;

	public float RD_Z;

	public float RD_X2;

	public float RD_Y2;

	public float RD_Z2;

	public bool MirrorX;

	public bool MirrorZ;

	public float Weight;

	/// <summary>
	/// Type is a float, not an enum, and defaults to 3. The three quantity fields default to 4, and
	/// every subclass inherits these defaults.
	/// </summary>
	public float Type = 3;

	public float PrimaryQuantity = 4;

	public float UpperQuantity = 4;

	public float LowerQuantity = 4;

	public AddRiggingLegParameter() {

	}
}

public class AddRiggingLoadParameter: AbstractParameter {
	public int ID;

	public string Shape;

	public string Name;

	public string Description;

	public string Color;

	public float X;

	public float Y;

	public float Z;

	public float LoadWeight;

	public float LoadRotation;

	public float LoadAngle;

	public float LoadCOGX;

	public float LoadCOGY;

	public float LoadCOGZ;

	public float OffsetX;

	public float OffsetY;

	public float OffsetZ;

	public float Length;

	public float Width;

	public float Depth;

	public float Rotation;

	public float Angle;

	public float Tilt;

	public float BaseDepth;

	public float BaseWidth;

	public float TopDepth;

	public float TopWidth;

	public string Filename;

	public float Size;

	public float Radius;

	public float CurCutout;

	/// <summary>
	/// Null until something assigns it; no constructor creates the array.
	/// </summary>
	public Cutout[] Cutouts;

	public AddRiggingLoadParameter() {

	}
}

/// <summary>
/// Inherits all the leg fields, so a sling carries the leg end points, mirror flags, weight, type
/// and quantities as well as its wrap settings.
/// </summary>
public class AddSlingParameter : AddRiggingLegParameter {
	public float Size;

	public float Width;

	public int WrapDirection;

	public float WrapLegHeight;

	public float NumWraps;

	public float WrapSpacing;

	public AddSlingParameter() {

	}
}

public class AddSnatchblockParameter : AddRiggingLegParameter {
	public string Color;

	public int SnatchType;

	public float Size;

	public float Diameter;

	public float SheaveWidth;

	public float Rotation;

	public float Angle;

	public float Tilt;

	public AddSnatchblockParameter() {

	}
}

/// <summary>
/// Its Length, Width, Depth, Rotation, Angle and Tilt are its own fields, because the leg type
/// declares none of them.
/// </summary>
public class AddSpreaderbarParameter : AddRiggingLegParameter {
	public string Color;

	public int SpreaderType;

	public float Length;

	public float Width;

	public float Depth;

	public int UpperLugCount;

	public int LowerLugCount;

	public float UpperHoleSpacing;

	public float LowerHoleSpacing;

	public float UpperHoleFromTop;

	public float LowerHoleFromBottom;

	public float Rotation;

	public float Angle;

	public float Tilt;

	public AddSpreaderbarParameter() {

	}
}
