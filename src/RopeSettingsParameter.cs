/// <summary>
/// A rope between the points X1, Y1, Z1 and X2, Y2, Z2, with a radius, a sag value and a color
/// string.
/// </summary>
public class RopeSettingsParameter : AbstractParameter {
	public int ID;

	public float X1;

	public float Y1;

	public float Z1;

	public float X2;

	public float Y2;

	public float Z2;

	public float Radius;

	public float Sag;

	public string strColor;
}
