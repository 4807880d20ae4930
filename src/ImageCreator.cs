using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Renders the scene camera from a fixed framing into a 2048x2048 texture, shows it on mTester and
/// uploads it. The camera, the UI and the ground objects are restored afterwards.
/// </summary>
public class ImageCreator : MonoBehaviour
{
    #region properties..
    public enum ImageType
    {
        PNG,
        JPG
    }

    public int width = 3840;
    public int height = 2160;
    public GameObject mTester;
    public Texture2D mScreenShot;
    private bool mHighRes = false;
    private Vector2 mSnapshotPosition;
    private Vector2 mSnapshotSize;
    private int mAntiAliase = 8;

    public float winX = 562.34f; // nova/xr window size settings
    public float winY = -6470.974f; // nova/xr window size settings
    #endregion

    public bool isBusy = false;
    private bool IsBusy() => isBusy;
    public bool finishCapture = false;
    private bool FinishCapture() => finishCapture;

    public void SaveSelectedArea(string fileName)
    {
        mHighRes = true;
        Vector2 lStartPosition = Vector2.zero;//лучше всего установить в .zero
        Vector2 lSize = new Vector2(Screen.width, Screen.height);

        mSnapshotPosition = ComputeVectorScale(lStartPosition);
        mSnapshotSize = ComputeVectorScale(lSize);
        mAntiAliase = 8;

        // Flips y from a top-left to a bottom-left origin. With height 2160 and a 1080-pixel
        // screen the scale is 2, so a full-screen snapshot gives y = 2160 - 0 - 2160 = 0.
        float screenScale = (mHighRes ? height : (height / 2)) / (float)Screen.height;
        mSnapshotPosition.y = (Screen.height * screenScale) - mSnapshotPosition.y - mSnapshotSize.y;

        StartCoroutine(CreateImage(ImageType.PNG, mSnapshotPosition, mSnapshotSize, fileName));
    }

    private Vector2 ComputeVectorScale(Vector2 aOriginal)
    {
        Vector2 result;
        // height / 2 is integer division before the float cast. Example: scale 2 turns (1920,
        // 1080) into (3840, 2160), and each component is rounded to a whole number.
        float lScale = (mHighRes ? height : (height / 2)) / (float)Screen.height;
        result.x = Mathf.RoundToInt(lScale * aOriginal.x);
        result.y = Mathf.RoundToInt(lScale * aOriginal.y);
        return result;
    }

    public int sizeX = 0;
    public int sizeY = 0;
    private IEnumerator CreateImage(ImageType imageType, Vector2 aStartPosition, Vector2 aSize, string fileName, float orthSize = 50f)
    {
        // Configure the camera to a known state for consistency and properties:
        // disable UI so our final snapshot will not be polluted by non-viewport cameras
        var cam = IXTELIXSceneManager.Instance.SceneCamera;

        //This is eturn Returns the X and Z positions of the camera so they can be restored later
        var xPosCam = cam.transform.localPosition.x;
        var zPosCam = cam.transform.localPosition.z;
        var camOthroSize = cam.orthographicSize;

        // GameObject.Find only returns active objects. UICamera, GroundTarget and BaseTerrain must
        // be active when this runs, or the calls below throw.
        GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;
        GlobalSettings.MaximizeSceneWindow(true);

        GameObject groundTarget = GameObject.Find("GroundTarget");
        GameObject baseTerrain = GameObject.Find("BaseTerrain");

        // The ground objects are kept out of the render and are only turned back on one frame
        // after the capture.
        groundTarget.SetActive(false);
        baseTerrain.SetActive(false);

        //Wait a frame for the sceneview to show
        yield return new WaitForSeconds(0.1f);

        //START setting the camera to a known position for the picture

        cam.transform.localPosition = new Vector3(0, cam.transform.localPosition.y, 0);
        //Set the camera to a known viewing position

        cam.rect = new Rect(0, 0, 1, 1);
        // On an orthographic camera, the default 50 frames 100 world units vertically.
        cam.orthographicSize = orthSize; // change the zoom size to orth
        cam.clearFlags = CameraClearFlags.SolidColor; // remove the sky skybox and keep background color
        // A solid colour with zero alpha leaves empty areas transparent in the RGBA32 texture. A
        // PNG keeps that transparency; a JPG does not.
        cam.backgroundColor = new Color(cam.backgroundColor.r, cam.backgroundColor.g, cam.backgroundColor.b, 0); // Transparent

        float screenScale = (mHighRes ? height : (height / 2)) / (float)Screen.height;
        sizeX = (int)(aSize.x * cam.aspect);
        sizeY = (int)(aSize.y * cam.aspect); // adjust for viewport of scene

        // The render size is fixed at 2048x2048 with a 24-bit depth buffer, whatever width, height
        // or the requested area are.
        RenderTexture rt = new RenderTexture(2048, 2048, 24);
        rt.antiAliasing = mAntiAliase;

        // ReadPixels copies from RenderTexture.active, so rt has to stay active until after
        // ReadPixels.
        RenderTexture.active = rt;

        var camPos = cam.transform.position;
        cam.transform.position = camPos.X(0);

        cam.targetTexture = rt;

        cam.Render();

        //Apperantly the renderTexture gets lost in the ReadPixels call below,
        //so it needs to be referenced and stored so it can be destroyed later

        cam.targetTexture = null;

        if (mScreenShot != null)
            Destroy(mScreenShot);

        mScreenShot = new Texture2D(2048, 2048, TextureFormat.RGBA32, false);

        mScreenShot.ReadPixels(new Rect(0, 0, 2048, 2048), 0, 0); // отрезаем
        mScreenShot.Apply();

        RenderTexture.active = null;

        // The pixels are already copied into mScreenShot, so the render texture can be released.
        Destroy(rt);

        mTester.GetComponent<Renderer>().sharedMaterial.mainTexture = mScreenShot;

        // The upload runs as its own coroutine, and the scene is restored without waiting for it.
        StartCoroutine(SaveTextureToServer(imageType, mScreenShot, fileName));

        GlobalSettings.MaximizeSceneWindow(false);
        GameObject.Find("UICamera").GetComponent<Camera>().enabled = true;

        yield return null;
        groundTarget.SetActive(true);
        baseTerrain.SetActive(true);

        cam.orthographicSize = camOthroSize;
        cam.transform.localPosition = new Vector3(xPosCam, cam.transform.localPosition.y, zPosCam);


        cam.clearFlags = CameraClearFlags.Skybox;
        cam.backgroundColor = new Color(cam.backgroundColor.r, cam.backgroundColor.g, cam.backgroundColor.b, 255);


        yield return new WaitForSeconds(0.1f);//this has to be here to "settle" back in

        this.finishCapture = false;
    }

    private void SaveTexture(ImageType imageType, Texture2D texture, string fileName)
    {
        var bytes = imageType == ImageType.JPG ? texture.EncodeToJPG() : texture.EncodeToPNG();

        // Files go to a RenderOutput folder under Application.dataPath, which is created on first
        // use. A file with the same name is overwritten.
        var dirPath = Application.dataPath + "/RenderOutput";

        if (!Directory.Exists(dirPath))
            Directory.CreateDirectory(dirPath);

        if (imageType == ImageType.JPG)
            File.WriteAllBytes(dirPath + "/" + fileName + ".jpg", bytes);
        else
            File.WriteAllBytes(dirPath + "/" + fileName + ".png", bytes);

        Debug.Log(bytes.Length / 1024 + "Kb was saved as: " + dirPath);
    }

    void ToggleAllJobsiteChildrenExcept(bool state, System.Collections.Generic.List<string> exclude = null)
    {
        var jobsite = Jobsite.Instance.transform;
        for (int i = 0; i < jobsite.childCount; i++)
        {
            if (exclude != null)//we are searching a list that contains strings
            {
                // List<string>.Find returns null when nothing matches, so only children whose
                // names exactly equal an entry are left as they are. A null list toggles every
                // child.
                if (exclude.Find(x => x == jobsite.GetChild(i).gameObject.name) == null)//if we can't find a substring in our list that equals the name we'll toggle
                {
                    jobsite.GetChild(i).gameObject.SetActive(state);
                }
            }
            else
                jobsite.GetChild(i).gameObject.SetActive(state);
        }
    }
    private IEnumerator SaveTextureToServer(ImageType imageType, Texture2D texture, string fileName)
    {
        // The username and file name go into the query string as they are, without URL encoding.
        var postBaseUrl = URILibrary.GetRemoteHost() + $"/SketchpadImagePost.aspx?";
        var username = $"un={IXTELIXSingleton<DoNotDestroyData>.Instance.username}&";
        var fileType = imageType == ImageType.JPG ? ".jpg" : ".png";
        var endFileName = $"fn={fileName}" + fileType;
        string url = postBaseUrl + username + endFileName;
        print(url);
        string POST_URL = url;
        var bytes = imageType == ImageType.JPG ? texture.EncodeToJPG() : texture.EncodeToPNG();

        WWWForm form = new WWWForm();

        // The image is sent as base64 text in the "image" form field.
        form.AddField("image", System.Convert.ToBase64String(bytes));

        // Send form and check if error occured
        if (!string.IsNullOrEmpty(POST_URL))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(POST_URL, form))
            {
                yield return www.SendWebRequest();

                // Only ConnectionError logs the error text. Every other result, including
                // ProtocolError, logs the sent message.
                if (www.result == UnityWebRequest.Result.ConnectionError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: Print Sent");
                }
            }
        }
    }
    /// <summary>
    /// Waits for the upload to finish before invoking the callback, whatever the upload's outcome.
    /// Then it destroys the camera's whole GameObject.
    /// </summary>
    public IEnumerator SendImageAndCleanUp(Texture2D texture, Camera camera, System.Action callback, string groundObjectURL)
    {
        yield return StartCoroutine(Save3DLPTextureToServer(ImageType.JPG, texture, groundObjectURL));

        callback?.Invoke();

        Destroy(camera.gameObject);
    }
    private IEnumerator Save3DLPTextureToServer(ImageType imageType, Texture2D texture, string fileName)
    {
        yield return null;
        var postBaseUrl = URILibrary.GetHost() + $"/SketchpadImagePost.aspx?";
        var username = $"un={IXTELIXSingleton<DoNotDestroyData>.Instance.username}&";
        var fileType = imageType == ImageType.JPG ? ".jpg" : ".png";
        var endFileName = $"fn={fileName}" + fileType;
        string url = postBaseUrl + username + endFileName;
        print(url);
        string POST_URL = url;
        var bytes = imageType == ImageType.JPG ? texture.EncodeToJPG() : texture.EncodeToPNG();

        WWWForm form = new WWWForm();

        form.AddField("image", System.Convert.ToBase64String(bytes));

        // Send form and check if error occured
        if (!string.IsNullOrEmpty(POST_URL))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(POST_URL, form))
            {
                yield return www.SendWebRequest();

                if (www.result == UnityWebRequest.Result.ConnectionError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: Print Sent");
                }
            }
        }
    }
}
