/*
 * Holds the image parameter and, on Execute, passes itself to CaptureScreenShot for a window
 * capture, without calling the base Execute.
 */
using UnityEngine;

/// <summary>
/// Command to request an image screenshot
/// </summary>
public class RequestWindowCaptureCommand : AbstractCommand
{
    private RequestImageParameter mImageParams;
    public RequestImageParameter ImageParams { get { return mImageParams; } }

    public RequestWindowCaptureCommand(AbstractParameter aParams) : base(aParams)
    {
        mImageParams = aParams as RequestImageParameter;
    }

    public override void Execute()
    {
        CaptureScreenShot.Instance.TreatWindowCaptureCommand(this);
    }
}
