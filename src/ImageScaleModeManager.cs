/*
 * Opens the image scale panel for a box object on the jobsite. LoadImage looks up the object by
 * ID, keeps its BoxObjectLogic and starts a coroutine that downloads the image from the box's URL.
 * Once the download has finished, the coroutine hands it to the panel's controller, shows the
 * panel and initialises input. DestroyPanel resets input, hides the panel and sets the menu back
 * to jobsite editing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ImageScaleModeManager : IXTELIXSingleton<ImageScaleModeManager>
{
    public GameObject parent;
    public GameObject imageScaleModePanel;
    private ImageScaleModeUIController imageScaleModeUIController;
    public ImageInputControl inputControl;

    [HideInInspector] public GameObject activePanel;
    [HideInInspector] public BoxObjectLogic mImageObject;

    private void Awake()
    {
    }

    public void LoadImage(SelectImageParameter mSettings)
    {
        var targetImageObject = Jobsite.Instance.FindGameObjectInJobSite(mSettings.ID);
        mImageObject = targetImageObject.GetComponentInChildren<BoxObjectLogic>();
        StartCoroutine(LoadImage());
    }

    private IEnumerator LoadImage()
    {
        // The cast requires the box's Settings to be a BoxSettingsParameter; any other type throws
        // InvalidCastException.
        var uri = URILibrary.LoadImage(((BoxSettingsParameter)mImageObject.Settings).ImageURL);
        var www = new WWW(uri);
        // Yielding the WWW resumes the coroutine only after the request has finished.
        yield return www;

        imageScaleModeUIController = imageScaleModePanel.GetComponent<ImageScaleModeUIController>();
        imageScaleModeUIController.SetActiveImage(www);
        imageScaleModePanel.SetActive(true);
        inputControl.Init();
    }

    public void DestroyPanel()
    {
        inputControl.ResetPanel();
        imageScaleModePanel.SetActive(false);
        WebCallsUtil.SetMenuState(EUserModes.EditJobsite);
    }
}
