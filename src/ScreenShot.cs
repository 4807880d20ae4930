using Battlehub.RTEditor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ScreenShot : MonoBehaviour
{
    /// <summary>
    /// Snapshot width, if highres is false then your resolution will be devided by 2
    /// </summary>
    public int width = 3840;

    /// <summary>
    /// Snapshot Height, if highres is false then your resolution will be devided by 2
    /// </summary>

    public int height = 2160;

    /// <summary>
    /// Just an instance to this class
    /// </summary>
    private static ScreenShot mInstance;

    public static ScreenShot Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// delegate event when the screenshot is done
    /// </summary>
    public event System.Action OnSnapshotTaken;

    /// <summary>
    /// Final texture so that you can do what ever you want with it :D
    /// </summary>
    public Texture2D mScreenShot;

    public GameObject mTester;
    public GameObject mTesterTwo;

    private Vector2 mSnapshotPosition;
    private Vector2 mSnapshotSize;
    private int mAntiAliase;
    private bool mGrabShot;
    private string mSSPostURL;
    public bool RedirectToPrintPreview;

    private bool mHighRes;

    /// <summary>
    /// On Awake just assign the instance to this class
    /// </summary>
    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Make sure that the bool is false on start
    /// </summary>
    private void Start()
    {
        mGrabShot = false;
    }

    /// <summary>
    /// Call this method to take a snapshot
    /// </summary>
    public void TakeSnapshot()
    {
        //Use this if you want to have a highres snapshot
        mHighRes = true;
        mGrabShot = true;
        mSnapshotPosition = new Vector2(0, 0);
        mSnapshotSize = new Vector2(width, height);
    }

    /// <summary>
    /// Save Snapshot given certain positions to texture then send to URL
    /// </summary>
    /// <param name="aSnapshotPos"></param>
    /// <param name="aSnapshotSize"></param>
    public void SaveSelectedArea(Vector2 aSnapshotPos, Vector2 aSnapshotSize, string aPostURL, bool aIsHighRes, int aAliase)
    {
        //We don't want to use this if we're building for android because it takes more ram
        if (Application.platform == RuntimePlatform.Android)
        {
            //Force Disable anti aliase for android
            aAliase = 0;
        }

        //Scale all of our parameters by our scale modifier
        mSSPostURL = aPostURL;
        mHighRes = aIsHighRes;
        // mHighRes must be set before scaling because ComputeVectorScale reads it.
        mSnapshotPosition = ComputeVectorScale(aSnapshotPos);
        mSnapshotSize = ComputeVectorScale(aSnapshotSize);
        mAntiAliase = aAliase;

        // Integer division when not high res: with height 2160 the target is 1080 rows, then
        // divided by screen height to get the scale factor.
        float scaleModifier = mHighRes ? height : height / 2;
        scaleModifier /= Screen.height;
        // Flips the y origin from top-left to bottom-left for ReadPixels; on a 1080 screen at high
        // res, scaled height is 2160, so a region at y 100 of size 500 starts at 2160 - 100 - 500
        // = 1560.
        mSnapshotPosition.y = Screen.height * scaleModifier - mSnapshotPosition.y - mSnapshotSize.y;
        StartCoroutine(DoSnapshot());
    }

    public void SetupScreenShot(string aPostURL, bool aIsHighRes, int aAliase)
    {
        //We don't want to use this if we're building for android because it takes more ram
        if (Application.platform == RuntimePlatform.Android)
        {
            //Force Disable anti aliase for android
            aAliase = 0;
        }

        mSSPostURL = aPostURL;
        mHighRes = aIsHighRes;
        mAntiAliase = aAliase;
    }

    /// <summary>
    /// Sets the flag after a short delay so LateUpdate does the capture after the frame has
    /// settled; a single-frame wait gave wrong captures.
    /// </summary>
    IEnumerator DoSnapshot()
    {
        //No idea why but waiting one frame doesn't capture a correct snapshot...
        yield return new WaitForSeconds(0.1f);
        mGrabShot = true;
    }

    /// <summary>
    /// Capturing in LateUpdate runs after regular updates have moved the cameras this frame.
    /// </summary>
    void LateUpdate()
    {
        if (mGrabShot)
        {
            CreatePNG(mSnapshotPosition, mSnapshotSize);
            mGrabShot = false;
        }
    }

    /// <summary>
    /// Scale a vector using our Scale Modifier
    /// </summary>
    /// <param name="aOriginal"></param>
    /// <returns></returns>
    Vector2 ComputeVectorScale(Vector2 aOriginal)
    {
        Vector2 scaled = new Vector2();
        float scaleModifier = mHighRes ? height : height / 2;
        scaleModifier /= Screen.height;
        // Example: screen height 1080, high res, height 2160 gives a factor of 2, so x 300 becomes
        // 600.
        scaled.x = Mathf.RoundToInt(scaleModifier * aOriginal.x);
        scaled.y = Mathf.RoundToInt(scaleModifier * aOriginal.y);
        return scaled;
    }

    /// <summary>
    /// What actually takes the snapshot
    /// </summary>
    /// <param name="aStartPosition"></param>
    /// <param name="aSize"></param>
    void CreatePNG(Vector2 aStartPosition, Vector2 aSize)
    {
        List<Camera> sortedCameras = new List<Camera>(Camera.allCameras);
        // Sorted by ascending depth so cameras render in the same layering order as on screen.
        sortedCameras.Sort((Camera x, Camera y) => x.depth.CompareTo(y.depth));

        float scaleModifier = mHighRes ? height : height / 2;
        scaleModifier /= Screen.height;
        // Buffer matches the screen aspect scaled to the target height; the read rectangle must
        // lie inside it.
        RenderTexture outputTexture = new RenderTexture(Mathf.RoundToInt(Screen.width * scaleModifier), Mathf.RoundToInt(Screen.height * scaleModifier), 24);
        outputTexture.antiAliasing = mAntiAliase;
        RenderTexture.active = outputTexture;

        //To capture the image using a camera, you simply have to assign a RenderTexture to the camera's targetTexture property, 
        //Then render the camera as you normally would.Here, we loop through all cameras in our scene and only take screenshots of those tagged
        foreach (Camera cam in sortedCameras)
        {
            ScreenShotCamera checkCam = cam.GetComponent<ScreenShotCamera>();
            if (checkCam != null && checkCam.useForScreenshot)
            {
                cam.targetTexture = outputTexture;
                cam.Render();
                // Target is cleared right away so the camera renders to the screen again after
                // capture.
                cam.targetTexture = null;
            }
        }

        //Read the pixel colors from our render texture onto the new texture 
        Texture2D renderResult = new Texture2D((int)aSize.x, (int)aSize.y, TextureFormat.RGB24, false);
        Rect sceneRect = new Rect(aStartPosition.x, aStartPosition.y, aSize.x, aSize.y);
        // Reads from RenderTexture.active, which must still be the output buffer at this point.
        renderResult.ReadPixels(sceneRect, 0, 0);
        renderResult.Apply();

        //Set the active Render Texture back to null and destroy our output buffer
        RenderTexture.active = null;
        // The render texture is released each capture; the resulting Texture2D is kept in
        // mScreenShot.
        Destroy(outputTexture);

        mScreenShot = renderResult;

        // Shows the capture on the preview object's shared material, so every renderer sharing
        // that material changes too.
        mTester.GetComponent<Renderer>().sharedMaterial.mainTexture = mScreenShot;

        StartCoroutine(ShowPngWindow());
    }

    /// <summary>
    /// This function is only used when uploading a texture manually
    /// </summary>
    /// <param name="screenShot"></param>
    public void CreatePNG(Texture2D screenShot)
    {
        mScreenShot = screenShot;

        mTester.GetComponent<Renderer>().sharedMaterial.mainTexture = mScreenShot;

        StartCoroutine(ShowPngWindow());
    }

    IEnumerator ShowPngWindow()
    {
        string injaURL;
        injaURL = mSSPostURL ?? "";
        // An empty user name parameter gets filled with a demo user locally, or the account's user
        // name otherwise.
        if (URILibrary.useLocal == true)
        {
            if (injaURL.Contains("un=&"))
            {
                injaURL = injaURL.Replace("un=&", "un=DemoUser&");
            }
        }
        else
        {
            if (injaURL.Contains("un=&"))
            {
                injaURL = injaURL.Replace("un=&", "un=" + IXTELIXSingleton<DoNotDestroyData>.Instance.Account.username_LiftPlans + "&");
            }
        }

        // Send a file as a base64 string inside a form field
        byte[] txtToSend = mScreenShot.EncodeToPNG();
        WWWForm form = new WWWForm();
        form.AddField("imageCapture", Convert.ToBase64String(txtToSend));

        // With no URL nothing is posted, and the success callback and panel closing are skipped.
        if (!string.IsNullOrEmpty(injaURL))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(injaURL, form))
            {
                yield return www.SendWebRequest();

                if (www.result == UnityWebRequest.Result.ProtocolError || www.result == UnityWebRequest.Result.ConnectionError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: Print Sent");

                    if (OnSnapshotTaken != null)
                    {
                        //call delegate event
                        OnSnapshotTaken();
                    }

                    if (RedirectToPrintPreview == true)
                    {
                        WebCallsUtil.ExternalCall("unityImageUploaded");
                    }

                    //close loading window and print preview
                    FindObjectOfType<Battlehub.RTEditor.PrintManager>().loadingPanel.CloseLoadingPlanel(true);
                    FindObjectOfType<Battlehub.RTEditor.PrintManager>().ClosePrintPreview();
                }
            }
        }
    }
}
