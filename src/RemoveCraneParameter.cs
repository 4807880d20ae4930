/// <summary>
/// Carries the string ID of the crane to remove.
/// </summary>
public class RemoveCraneParameter: AbstractParameter {
	public string ID;
}
