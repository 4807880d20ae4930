/// <summary>
/// Carries image request options: a post URL, aspect ratio, resolution and background flags, and an
/// anti-alias level, print type and type, each an integer.
/// </summary>
public class RequestImageParameter : AbstractParameter {
	public string PostUrl;

	public float AspectRatio;

	public bool IsHighRes;

	public bool ColorBackground;

	public int AntiAlias;

	public int PrintType;

	public int Type;
}
