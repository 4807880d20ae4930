/// <summary>
/// Pairs a crane's integer ID with a cab name string.
/// </summary>
public class LVCabNameParameter : AbstractParameter {
	public int CraneID;

	public string CabName;
}
