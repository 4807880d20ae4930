/// <summary>
/// Crane parameters.
/// </summary>
public class CraneParameters : AbstractParameter {
    /// <summary>
    /// Gets and sets the id
    /// </summary>
	public string ID;
}
