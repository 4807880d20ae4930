/*
 * Captures a print image from the scene camera and posts it to a server. It caches the latest
 * RequestImageParameter from RequestImageCommand.OnSettingsChanged. Aspect ratio and post URL both
 * come from that parameter, so the event must have fired before SetUpForScreenShot or
 * TakeScreenshot is called. SetUpForScreenShot sizes and wires the PrintCaptureOverlay.
 * TakeScreenshot renders through a temporary camera, crops the centre to the computed resolution
 * and passes the texture to SendImageToServer. That method posts it as a base64 PNG form field.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class PrintManager : MonoBehaviour
{
    private RequestImageParameter imageParameters;

    private bool printModeActive = false;

    private void OnEnable()
    {
        RequestImageCommand.OnSettingsChanged += OnSettingsChanged;
    
    }

    private void OnDisable()
    {
        RequestImageCommand.OnSettingsChanged -= OnSettingsChanged;
    }

    private void OnSettingsChanged(RequestImageParameter parameter)
    {
        imageParameters = parameter;
    }
    
    public void SetUpForScreenShot(PrintCaptureParameter captureParameter)
    {
        PrintCaptureOverlay overlay = FindFirstObjectByType<PrintCaptureOverlay>(FindObjectsInactive.Include);

        Vector3 screenShotResolution = GetScreenShotResolution();

        // Divides by the camera viewport's normalized height; with a rect height of 0.5, a
        // 610-pixel width becomes 1220 before it reaches the overlay.
        screenShotResolution.x /= (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.rect.height); 
        screenShotResolution.y /= (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.rect.height);


        overlay.SetSize(screenShotResolution);
        overlay.RemoveAllButtonListeners();
        overlay.SetShotButtonAction(TakeScreenshot);
        overlay.SetShotButtonAction(ClosePrintOverlay);
        overlay.SetCancelButtonAction(ClosePrintOverlay);
        overlay.SetUpMessages(captureParameter);
    }

    public void ClosePrintOverlay()
    {
        FindFirstObjectByType<PrintCaptureOverlay>(FindObjectsInactive.Include).gameObject.SetActive(false);
        FindFirstObjectByType<NovaEditors._3DLPPrintCaptureManager>(FindObjectsInactive.Include).gameObject.SetActive(true);
    }

    public void TakeScreenshot()
    {
        // Define the resolution for the screenshot
        Vector3Int resolution = GetScreenShotResolution();

        // Get the reference to the main camera
        Camera mainCamera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;

        // Create a new camera for the screenshot
        Camera screenshotCamera = new GameObject("ScreenshotCamera").AddComponent<Camera>();
        // The temporary camera copies the clear settings, viewport and pose of the main camera,
        // parented at zero offset, so its render matches what the user sees.
        screenshotCamera.clearFlags = mainCamera.clearFlags;
        screenshotCamera.backgroundColor = mainCamera.backgroundColor;
        screenshotCamera.transform.SetParent(mainCamera.transform);
        screenshotCamera.transform.localPosition = Vector3.zero;
        screenshotCamera.transform.localRotation = Quaternion.identity;
        screenshotCamera.rect = mainCamera.rect;

        // Create a RenderTexture with the full resolution of the main camera
        RenderTexture renderTexture = new RenderTexture(mainCamera.pixelWidth, mainCamera.pixelHeight, 24);
        // Sized to the camera's full pixel area; the crop happens later in ReadPixels.
        renderTexture.Create();
        screenshotCamera.targetTexture = renderTexture;

        // Render the screenshotCamera's view to the renderTexture
        screenshotCamera.Render();

        // Create a new texture for the cropped screenshot
        Texture2D screenShot = new Texture2D(resolution.x, resolution.y, TextureFormat.RGB24, false);

        // Set the new render texture
        RenderTexture.active = renderTexture;

        // Calculate the offsets that center the crop in the captured texture
        int xOffset = (mainCamera.pixelWidth - resolution.x) / 2;
        // Centres the crop; a camera 1000 pixels wide and a capture 610 wide give an xOffset of
        // 195.
        int yOffset = (mainCamera.pixelHeight - resolution.y) / 2;

        // Read the pixels from the render texture and crop them to match the desired resolution
        screenShot.ReadPixels(new Rect(xOffset, yOffset, resolution.x, resolution.y), 0, 0);
        // ReadPixels reads from RenderTexture.active, which is why active is set before this call.
        screenShot.Apply();

        // Process the generated screenshot
        SendImageToServer(screenShot);

        // Clean up
        RenderTexture.active = null;
        screenshotCamera.targetTexture = null;
        renderTexture.Release();
        Destroy(renderTexture);
        // StartCoroutine runs the coroutine up to its first yield, so EncodeToPNG has already run
        // before this Destroy.
        Destroy(screenShot);
        Destroy(screenshotCamera.gameObject);
    }

    private Vector3Int GetScreenShotResolution()
    {
        Vector3 screenShotResolution = new Vector3();
        Camera sceneCamera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
        // Wider-than-square prints use 0.82 of the available height, other prints 0.9.
        float scaleValue = imageParameters.AspectRatio > 1 ? 0.82f : 0.9f; //offset the window sizing to allow edge print

        // Fraction of screen height left after the bars, times the scale; with a camera height of
        // 600, a Screen.height of 600, bars of 104 and 0.82, this is about 0.678.
        float scaledScreenShotHeight = (sceneCamera.pixelHeight - GetTopBottomBarHeight()) / Screen.height * scaleValue;
        float aspectRatio = imageParameters.AspectRatio;
  
        // When the print is wider than the camera, width drives the size, otherwise height does.
        // With a 1000x600 camera and a ratio of 1.5, height drives: y = 600 × 0.678 gives 406 and
        // x = (int)(406.7 × 1.5) gives 610.
        if (aspectRatio > sceneCamera.aspect)
        {
            screenShotResolution.x = sceneCamera.pixelWidth * scaledScreenShotHeight;
            screenShotResolution.y = (int)(screenShotResolution.x / aspectRatio);
        }
        else
        {
            screenShotResolution.y = sceneCamera.pixelHeight * scaledScreenShotHeight;
            screenShotResolution.x = (int)(screenShotResolution.y * aspectRatio);
        }

        return new Vector3Int((int)screenShotResolution.x, (int)screenShotResolution.y, 0);
    }

    private float GetTopBottomBarHeight()
    {
        float height = 0;

        NovaEditors.TopAndBottomBar bars = FindFirstObjectByType<NovaEditors.TopAndBottomBar>();

        // Each active crane container adds 51 to a fixed 53; two containers give 155.
        height += bars.GetActiveNumberCraneContainers() * 51;
        height += 53;

        return height;
    }

    #region ServerPosting
    public void SendImageToServer(Texture2D screenShot)
    {
		StartCoroutine(EncodeAndSendImageToServer(screenShot));
    }

    private IEnumerator EncodeAndSendImageToServer(Texture2D mScreenShot)
    {
        string PostURL = imageParameters.PostUrl;

        if (URILibrary.useLocal)
        {
            // The post URL carries an empty "un=" parameter that is filled with a username here,
            // with localuser when running locally.
            if (PostURL.Contains("un=&"))
            {
                PostURL = PostURL.Replace("un=&", "un=localuser&");
            }
        }
        else if (PostURL.Contains("un=&"))
        {
            PostURL = PostURL.Replace("un=&", $"un={IXTELIXSingleton<DoNotDestroyData>.Instance.Account.username_LiftPlans}&");
        }
        // Encode the image data to PNG format
        byte[] imageData = mScreenShot.EncodeToPNG();
        // Create form data
        WWWForm form = new WWWForm();
        // The PNG is sent as a base64 string in the imageCapture form field.
        form.AddField("imageCapture", System.Convert.ToBase64String(imageData));
        // With an empty URL nothing is posted and the coroutine ends without reporting anything.
        if (!string.IsNullOrEmpty(PostURL))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(PostURL, form))
            {
                yield return www.SendWebRequest();

                if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: Print Sent");
                    // Tells the hosting web page that the upload succeeded; failures are only
                    // logged.
                    WebCallsUtil.ExternalCall("unityImageUploaded");
                }
            }
        }
    }
    #endregion
}
