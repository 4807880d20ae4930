/// <summary>
/// Holds one color string per crane part, such as boom section, carrier, counterweight, lattice and
/// upperworks, for the crane named in Parent.
/// </summary>
public class CraneColorsParameters : AbstractParameter {
	public string Parent;

	public string BoomSection;

	public string Carrier;

	public string Counterweight;

	public string Crane;

	public string CraneTrim;

	public string Lattice;

	public string Outrigger;

	public string Upperworks;

	public string UpperworksTrim;
}
