using Sirenix.OdinInspector;
/// <summary>
/// Print capture page: which of the plan's images is taken next, and the dropdown indices of
/// background colour and image type.
/// </summary>
public class PrintCaptureParameter : AbstractParameter
{
    public int currentImageNumber;
    public int maxImageNumber;
    public int backgroundColor;
    public int imageType;
}
