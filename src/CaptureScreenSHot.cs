/*
 * Takes a full-screen snapshot through the ScreenShot singleton, using the image parameters of the
 * stored capture command.
 */
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour
{
    private static CaptureScreenShot mInstance = null;

    public static CaptureScreenShot Instance
    {
        get { return mInstance; }
    }

    private RequestWindowCaptureCommand mTreatedCommand = null;

    private void Awake()
    {
        // The most recent Awake sets the static instance.
        mInstance = this;
    }

    public void TreatWindowCaptureCommand(RequestWindowCaptureCommand aCommand)
    {
        mTreatedCommand = aCommand;
        // DoSnapshot reads mTreatedCommand, so the command has to be stored first.
        DoSnapshot();
    }

    public void DoSnapshot()
    {
        Vector2 lSize = new Vector2(Screen.width, Screen.height);
        // The handler unsubscribes itself once the snapshot is taken, so each call leaves no
        // subscription behind.
        ScreenShot.Instance.OnSnapshotTaken += OnSnapshotTaken;
        ScreenShot.Instance.RedirectToPrintPreview = false;
        ScreenShot.Instance.SaveSelectedArea(Vector2.zero, lSize,
                                             mTreatedCommand.ImageParams.PostUrl,
                                             mTreatedCommand.ImageParams.IsHighRes,
                                             mTreatedCommand.ImageParams.AntiAlias);
    }

    private void OnSnapshotTaken()
    {
        ScreenShot.Instance.OnSnapshotTaken -= OnSnapshotTaken;
    }
}
