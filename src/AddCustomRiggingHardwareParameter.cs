/// <summary>
/// Carries one custom rigging hardware item to add, linked by integer IDs to a hook, a rigging
/// layer and a hardware layer, with its names, files and physical values. Size defaults to 1.
/// </summary>
public class AddCustomRiggingHardwareParameter : AbstractParameter {
	public int ID;

	public int hookId;

	public int riggingLayerID;

	public int hardwareLayer;

	public string ObjType;

	public string ObjName;

	public string GraphicFilename;

	public string Name;

	public string ObjFilename;

	public string ObjSubType;

	public float Rotation;

	public float Angle;

	public float Weight;

	public float Capacity;

	public float Width;

	public float Size = 1.0f;
}
