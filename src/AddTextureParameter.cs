/// <summary>
/// Names a texture by ID and gives the file or URI to load it from.
/// </summary>
public class AddTextureParameter : AbstractParameter {
	public string ID;

	/// <summary>
	/// Gets and sets the url
	/// Could be a filename or a complete URI
	/// </summary>
	public string URL;

	public int Version;
}
