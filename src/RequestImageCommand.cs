/*
 * Switches to print mode and configures a screenshot from the image parameter, redirected to print
 * preview. It then hands itself to PrintModeLogic and sets obstructions by type before raising
 * OnSettingsChanged with the parameter.
 */
using System;
using UnityEngine;

/// <summary>
/// Command to request an image screenshot
/// </summary>
public class RequestImageCommand : AbstractCommand
{
    public static event Action<RequestImageParameter> OnSettingsChanged;
    
    private RequestImageParameter mImageParams;
    public RequestImageParameter ImageParams { get { return mImageParams; } }

    public RequestImageCommand(AbstractParameter aParam):base(aParam)
    {
        mImageParams = aParam as RequestImageParameter;
    }

    public override void Execute()
    {
        UserModeHandler.Instance.ChangeMode(EUserModes.Print);
        var printModeLogic = PrintModeLogic.Instance;

        ScreenShot.Instance.RedirectToPrintPreview = true;
        ScreenShot.Instance.SetupScreenShot(mImageParams.PostUrl, mImageParams.IsHighRes, mImageParams.AntiAlias);
        printModeLogic.TreatRequestImageCommand(this);
        // Type 1 passes false to ToggleObstructions; every other type passes true.
        if (mImageParams.Type == 1)
        {
            PrintModeLogic.Instance.ToggleObstructions(false);
        }
        else
        {
            PrintModeLogic.Instance.ToggleObstructions(true);
        }
        OnSettingsChanged?.Invoke(mImageParams);
    }
}
