/*
 * Offers an image upload that hands off to the jobsite edit panel's file browser, optionally
 * followed by image scaling. When the scale toggle is on, a spinning progress dialog appears and
 * listens for two events: a texture being applied and the file browser closing. Either event ends
 * the wait, and the dialog's close action removes both handlers. The popup closes itself once the
 * browser has been asked to open.
 */
using Crosstales.Common.Util;
using NovaEditors;
using NovaSamples.UIControls;
using Plugins.Outline.Scripts;
using UnityEngine;

public class UploadImagePopup : PopUpBase
{
    [SerializeField]
    private Button uploadButton;

    [SerializeField]
    private Button cancelButton;

    [SerializeField]
    private Toggle scaleImageToggle;

    private ProgressDialog progressDialog;

    private void OnEnable()
    {
        uploadButton.Clicked += UploadImage;
        cancelButton.Clicked += Close;
    }

    private void OnDisable()
    {
        uploadButton.Clicked -= UploadImage;
        cancelButton.Clicked -= Close;
    }

    public static UploadImagePopup CreateNew()
    {
        var newPopUp = Instantiate(Resources.Load<UploadImagePopup>("Dialog/UploadImagePopup").gameObject);
        // SetParent keeps world scale by default, so local scale is reset to one under the canvas.
        newPopUp.transform.SetParent(GetCanvas());
        newPopUp.transform.localScale = Vector3.one;
        return newPopUp.GetComponent<UploadImagePopup>();
    }

    private void UploadImage()
    {
        var tdTab = FindObjectOfType<_3DLPEditJobsitePanelManager>();

        // Without the scale toggle, the browser opens with no progress dialog and no follow-up
        // scaling.
        if (tdTab != null && scaleImageToggle.ToggledOn)
        {
            progressDialog = ProgressDialog.CreateNew("Please wait while we upload your image.", "Uploading Image")
                                           .StartSpin()
                                           .HideStopButton(true)
                                           .HidePercentText(true)
                                           .SetCloseAction(() =>
                                                           {
                                                               BasicObjectLogic.TextureAppliedToObject -= CloseProgressDialog;
                                                               Singleton<Crosstales.FB.FileBrowser>.Instance.OnOpenFilesComplete -= FileBrowserClosed;
                                                           });
            BasicObjectLogic.TextureAppliedToObject += CloseProgressDialog;
            Singleton<Crosstales.FB.FileBrowser>.Instance.OnOpenFilesComplete += FileBrowserClosed;
        }

        if (tdTab != null)
        {
            tdTab.OpenFileBrowser();
        }

        // Runs whether or not a panel manager was found. With none, the popup only closes.
        Close();
    }

    private void FileBrowserClosed(bool selected, string singleFile, string[] files)
    {
        // A cancelled browser uploads nothing, so no texture will close the spinner.
        if (!selected && progressDialog != null) progressDialog.Close();
    }

    private void CloseProgressDialog(int obj)
    {
        // Once a texture has been applied, the spinner is closed and the panel manager is switched
        // to image scaling.
        if (progressDialog != null) progressDialog.Close();

        FindObjectOfType<_3DLPEditJobsitePanelManager>().OpenImageScaling();
    }
}
