/// <summary>
/// Carries a file URL together with that file's content as a string.
/// </summary>
public class LoadFileParameter : AbstractParameter {
	public string URL;

	public string fileContent;
}
