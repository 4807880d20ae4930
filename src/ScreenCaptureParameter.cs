/// <summary>
/// Carries a single PostUrl string for a screen capture request.
/// </summary>
public class ScreenCaptureParameter : AbstractParameter {
	public string PostUrl;
}
