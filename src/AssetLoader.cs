using Nova;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

#region Delegate y Eventos

#endregion

/// <summary>
/// [FR] Singleton de gestion des AssetBundle, doit être le parent de premier niveau d'un gestionnaire d'objet compatible AssetBundle (comme le ObjectManager)
/// [EN] Singleton of AssetBundle management, must be the top-level parent of an AssetBundle-compatible object manager (like the ObjectManager)
/// </summary>
public class AssetLoader : MonoBehaviour
{
    #region Member Variables
    /// <summary>
    /// [FR] Référence de l'instance <see cref="AssetLoader"/> 
    /// [EN] Reference of the current <see cref="AssetLoader"/> instance
    /// </summary>
    static AssetLoader mInstance;
    /// <summary>
    /// [FR] Référence de l'instance <see cref="AssetLoader"/> 
    /// [EN] Reference of the current <see cref="AssetLoader"/> instance
    /// </summary>
    public static AssetLoader Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// [FR] Fonction à executer à la fin du téléchargement des différents AssetBundle
    /// [EN] Function to be executed at the end of the download of the various AssetBundle
    /// </summary>
    private System.Action mBatchLoadedCallback;
    /// <summary>
    /// [FR] Nombre d'assets en cours de téléchargement
    /// [EN] Number of assets in the process of being downloaded
    /// </summary>
    private int mNbrDownloading;

    /// <summary>
    /// [FR] Liste des Urls en cours de chargement
    /// [EN] List of Urls currently loading
    /// </summary>
    private List<string> mLoadingUrls;
    /// <summary>
    /// [FR] Liste des Urls dont le chargement a déjà débuté
    /// [EN] List of Urls whose loading has already started
    /// </summary>
    List<string> loadedUrls = new List<string>();

    /// <summary>
    /// [FR] Liste des Urls d'images en cours de chargement
    /// [EN] Loading Image Urls List
    /// </summary>
    private List<string> mLoadingImages;

    /// <summary>
    /// [FR] Evènement déclenché lorsque le téléchargement d'un AssetBundle est terminé
    /// [EN] Event triggered when the download of an AssetBundle is complete
    /// </summary>
    public event AssetLoaderEvent OnAssetBundleLoaded = null;

    #endregion Member Variables



    #region Member Methods
    void Awake()
    {
        mInstance = this;

        mLoadingUrls = new List<string>();
        mLoadingImages = new List<string>();

        AppVersions.mLoadedImages = new Dictionary<string, Texture2D>();
        AppVersions.mLoadedImageCount = new Dictionary<string, int>();
    }

    /// <summary>
    /// [FR] Permet d'appeler depuis les scripts l'instantiation de l'AssetBundle a 'aStringBundleURL' a une version particuliere '_previousVersion'
    /// [EN] Allows to call from the scripts the instantiation of the AssetBundle a 'aStringBundleURL' with a particular version '_previousVersion'
    /// </summary>
    /// <param name="aBundleURL">Chemin d'accès</param>
    /// <param name="aVersion">Numéro de Version de l'asset</param>
    public GameObject GetObject(string aBundleURL, int aVersion)
    {
        if (AppVersions.mBundleCache.ContainsKey(aBundleURL))
        {
            if (AppVersions.mBundleCache[aBundleURL] != null && AppVersions.mBundleCache[aBundleURL].mainAsset != null)
            {
                mLoadingUrls.Remove(aBundleURL);
                loadedUrls.Add(aBundleURL);
                return Instantiate(AppVersions.mBundleCache[aBundleURL].mainAsset as GameObject);
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (mLoadingUrls.Contains(aBundleURL))
            { return null; }

            if (aBundleURL.Contains(".com") || aBundleURL.Contains(".net") || aBundleURL.Contains("localhost:"))
            {
                StartCoroutine(LoadAsset(aBundleURL, aVersion));
            }
            else
            {
                StartCoroutine(LoadAssetLocal(aBundleURL, aVersion));
            }
            

            return null;
        }
    }

    /// <summary>
    /// [FR] Permet d'appeler depuis les scripts l'instantiation de l'AssetBundle a 'aStringBundleURL' a une version particuliere '_previousVersion'
    /// [EN] Allows to call from the scripts the instantiation of the AssetBundle a 'aStringBundleURL' with a particular version '_previousVersion'
    /// </summary>
    /// <param name="aBundleURL">Chemin d'accès</param>
    /// <param name="aVersion">Numéro de Version de l'asset</param>
    public GameObject Get3DObject(string aBundleURL, int aVersion)
    {
        if (AppVersions.mBundleCache.ContainsKey(aBundleURL))
        {
            if (AppVersions.mBundleCache[aBundleURL] != null && AppVersions.mBundleCache[aBundleURL].mainAsset != null)
            {
                mLoadingUrls.Remove(aBundleURL);
                loadedUrls.Add(aBundleURL);
                return Instantiate(AppVersions.mBundleCache[aBundleURL].mainAsset as GameObject);
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (mLoadingUrls.Contains(aBundleURL))
            { return null; }

            string[] partsOfUrl = new string[] { "Unity_Android", "Unity_IOS", "Unity_PC", "Unity_WSA" };

            if (aBundleURL.Contains(".com") || aBundleURL.Contains("localhost:"))
            {
                if(partsOfUrl.Any(aBundleURL.Contains))
                    StartCoroutine(LoadAsset(aBundleURL, aVersion));
                else
                    StartCoroutine(Load3DAsset(aBundleURL, aVersion));
            }
            else
            {
                StartCoroutine(LoadAssetLocal(aBundleURL, aVersion));
            }


            return null;
        }
    }


    /// <summary>
    /// [FR] Récupère une texture 'aTextureURL' depuis le web et l'applique sur l'objet 'aObjectToApplyTo'.
    /// Elle verifie d'abord si elle n'a pas déjà été chargée.
    /// [EN] Retrieves a 'aTextureURL' texture from the web and applies it to the 'aObjectToApplyTo' object.
    /// First check that it has not already been loaded
    /// </summary>
    /// <param name="aTextureURL">Chemin d'accès à l'image</param>
    public void ApplyImageToTexture(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, System.Action aTextureAppliedCallback)
    {
        if (AppVersions.mLoadedImages.ContainsKey(aTextureURL))
        {
            aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = AppVersions.mLoadedImages[aTextureURL];
            AppVersions.mLoadedImageCount[aTextureURL]++;
            aTextureAppliedCallback();
        }
        else
        {
            if (mLoadingImages.Contains(aTextureURL))
            {
                StartCoroutine(WaitForLoadingTexture(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
            }
            else
            {
                Debug.Log("Loading from web aTextureURL: " + aTextureURL);
                StartCoroutine(LoadImage(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
            }
        }
    }

    /// <summary>
    /// [FR] Récupère une texture 'aTextureURL' depuis le web et l'applique sur l'objet 'aObjectToApplyTo'.
    /// Elle verifie d'abord si elle n'a pas déjà été chargée.
    /// [EN] Retrieves a 'aTextureURL' texture from the web and applies it to the 'aObjectToApplyTo' object.
    /// First check that it has not already been loaded
    /// </summary>
    /// <param name="aTextureURL">Chemin d'accès à l'image</param>
    public void ApplyImageToTexture(string aTextureURL, GameObject aObjectToApplyTo, System.Action aTextureAppliedCallback)
    {
        if (AppVersions.mLoadedImages.ContainsKey(aTextureURL))
        {
            if (aObjectToApplyTo.GetComponent<Renderer>() != null)
            {
                aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = AppVersions.mLoadedImages[aTextureURL];
            }
            else if (aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>() != null)
            {
                aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>().sprite = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);

            }
            else if (aObjectToApplyTo.GetComponent<UIBlock2D>() != null)
            {
                Sprite tempSpr = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);
                aObjectToApplyTo.GetComponent<UIBlock2D>().SetImage(tempSpr);
            }
            AppVersions.mLoadedImageCount[aTextureURL]++;
                aTextureAppliedCallback();
        }
        else
        {
            if (mLoadingImages.Contains(aTextureURL))
            {
                StartCoroutine(WaitForLoadingTexture(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
            }
            else
            {
                StartCoroutine(LoadImage(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
            }
        }
    }

    public void ApplyImageToTexture(string aTextureURL, GameObject aObjectToApplyTo, int size)
    {
        if (AppVersions.mLoadedImages.ContainsKey(aTextureURL))
        {
            if (aObjectToApplyTo.GetComponent<Renderer>() != null)
            {
                aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = AppVersions.mLoadedImages[aTextureURL];
            }
            else if (aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>() != null)
            {
                aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>().sprite = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);

            }
            else if (aObjectToApplyTo.GetComponent<UIBlock2D>() != null)
            {
                Sprite tempSpr = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);
                aObjectToApplyTo.GetComponent<UIBlock2D>().SetImage(tempSpr);
            }
            AppVersions.mLoadedImageCount[aTextureURL]++;
        }
        else
        {
            if (!mLoadingImages.Contains(aTextureURL))
            {
                StartCoroutine(LoadImage(aTextureURL, aObjectToApplyTo, size));
            }
            else
            {
                StartCoroutine(WaitForLoadingTexture(aTextureURL, aObjectToApplyTo, null));
            }
        }
    }

    IEnumerator WaitForLoadingTexture(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, System.Action aTextureAppliedCallback)
    {
        while (!AppVersions.mLoadedImages.ContainsKey(aTextureURL))
        {
            yield return null;
        }
            aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = AppVersions.mLoadedImages[aTextureURL];
            AppVersions.mLoadedImageCount[aTextureURL]++;
        if (aTextureAppliedCallback != null)
        {
            aTextureAppliedCallback();
        }
    }

    IEnumerator WaitForLoadingTexture(string aTextureURL, GameObject aObjectToApplyTo, System.Action aTextureAppliedCallback)
    {
        while (!AppVersions.mLoadedImages.ContainsKey(aTextureURL))
        {
            yield return null;
        }
        if (aObjectToApplyTo.GetComponent<Renderer>() != null)
        {
            aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = AppVersions.mLoadedImages[aTextureURL];
        }
        else if (aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>() != null)
        {
            aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>().sprite = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);

        }
        else if (aObjectToApplyTo.GetComponent<UIBlock2D>() != null)
        {
            Sprite tempSpr = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);
            aObjectToApplyTo.GetComponent<UIBlock2D>().SetImage(tempSpr);
        }
        AppVersions.mLoadedImageCount[aTextureURL]++;
        if (aTextureAppliedCallback != null)
        {
            aTextureAppliedCallback();
        }
    }

    /// <summary>
    /// [FR] Chargement d'une image depuis le web avec l'url 'aTextureURL'
    /// et application sur l'objet 'aObjectToApplyTo'
    /// [EN] Loading an image from the web with the url 'aTextureURL'
    /// and application on the object 'aObjectToApplyTo'
    /// </summary>
    /// <param name="aTextureURL">Chemin d'accès à l'image</param>
    /// <param name="aObjectToApplyTo">Objet auquel il faut appliquer la texture</param>
    IEnumerator LoadImage(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, System.Action aTextureAppliedCallback)
    {
        mLoadingImages.Add(aTextureURL);


        using (WWW www = new WWW(aTextureURL))
        {
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("Error loading texture from " + aTextureURL + ": " + www.error);
                mLoadingImages.Remove(aTextureURL);
                if (aTextureAppliedCallback != null)
                {
                    aTextureAppliedCallback();
                }
            }
            else
            {
                
                Texture2D _Tex = new Texture2D(2, 2);
                www.LoadImageIntoTexture(_Tex);
                Texture2D _FinalTex = GameObject.Instantiate<Texture2D>(_Tex) as Texture2D;

                if (!AppVersions.mLoadedImages.ContainsKey(aTextureURL))
                {
                    AppVersions.mLoadedImages.Add(aTextureURL, _FinalTex);
                    AppVersions.mLoadedImageCount.Add(aTextureURL, 1);
                }
                else
                {
                    AppVersions.mLoadedImageCount[aTextureURL]++;
                }
                mLoadingImages.Remove(aTextureURL);
                aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = _FinalTex;

                if (aTextureAppliedCallback != null)
                {
                    Debug.Log("aTextureURL callback: " + aTextureURL);
                    aTextureAppliedCallback();
                }
            }

        }

    }

    /// <summary>
    /// [FR] Chargement d'une image depuis le web avec l'url 'aTextureURL'
    /// et application sur l'objet 'aObjectToApplyTo'
    /// [EN] Loading an image from the web with the url 'aTextureURL'
    /// and application on the object 'aObjectToApplyTo'
    /// </summary>
    /// <param name="aTextureURL">Chemin d'accès à l'image</param>
    /// <param name="aObjectToApplyTo">Objet auquel il faut appliquer la texture</param>
    IEnumerator LoadImage(string aTextureURL, 
        GameObject aObjectToApplyTo, 
        System.Action aTextureAppliedCallback)
    {
        mLoadingImages.Add(aTextureURL);
        {
            WWW www = new WWW(aTextureURL);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                if (aObjectToApplyTo.GetComponent<Renderer>() != null)
                {
                    aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = null;
                }
                aTextureAppliedCallback();
                mLoadingImages.Remove(aTextureURL);
                yield break;


            }
            else
            {

                Texture2D _Tex = loadedTexture1024;
                www.LoadImageIntoTexture(_Tex);
                Texture2D _FinalTex = GameObject.Instantiate<Texture2D>(_Tex) as Texture2D;
                saveImages = true;
                if (saveImages)
                {
                    if (!AppVersions.mLoadedImages.ContainsKey(aTextureURL))
                    {
                        AppVersions.mLoadedImages.Add(aTextureURL, _FinalTex);
                        AppVersions.mLoadedImageCount.Add(aTextureURL, 1);
                    }
                    else
                    {
                        AppVersions.mLoadedImageCount[aTextureURL]++;
                    }
                }
                mLoadingImages.Remove(aTextureURL);

                if (aObjectToApplyTo == null)
                {
                    yield break;
                }

                if (aObjectToApplyTo.GetComponent<Renderer>() != null)
                {
                    aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = _FinalTex;
                }
                else if (aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>() != null)
                {
                    aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>().sprite = LoadNewSprite(_FinalTex);

                }
                else if (aObjectToApplyTo.GetComponent<UIBlock2D>() != null)
                {
                    Sprite tempSpr = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);
                    aObjectToApplyTo.GetComponent<UIBlock2D>().SetImage(tempSpr);
                }
                www.Dispose();


            }
        }
        if (aTextureAppliedCallback != null)
        {
            aTextureAppliedCallback();
        }
    }

    public IEnumerator LoadImage(
        string aTextureURL,
        GameObject aObjectToApplyTo,
        int size)
    {
        mLoadingImages.Add(aTextureURL);
        {
            WWW www = new WWW(aTextureURL);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                if (aObjectToApplyTo.GetComponent<Renderer>() != null)
                {
                    aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = null;
                }
                mLoadingImages.Remove(aTextureURL);
                yield break;


            }
            else
            {

                Texture2D _Tex = new Texture2D(size, size, TextureFormat.DXT1, false);
                www.LoadImageIntoTexture(_Tex);
                Texture2D _FinalTex = GameObject.Instantiate<Texture2D>(_Tex) as Texture2D;
                saveImages = true;
                if (saveImages)
                {
                    if (!AppVersions.mLoadedImages.ContainsKey(aTextureURL))
                    {
                        AppVersions.mLoadedImages.Add(aTextureURL, _FinalTex);
                        AppVersions.mLoadedImageCount.Add(aTextureURL, 1);
                    }
                    else
                    {
                        AppVersions.mLoadedImageCount[aTextureURL]++;
                    }
                }
                mLoadingImages.Remove(aTextureURL);

                if (aObjectToApplyTo == null)
                {
                    yield break;
                }

                if (aObjectToApplyTo.GetComponent<Renderer>() != null)
                {
                    aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = _FinalTex;
                }
                else if (aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>() != null)
                {
                    aObjectToApplyTo.GetComponent<UnityEngine.UI.Image>().sprite = LoadNewSprite(_FinalTex);

                }
                else if (aObjectToApplyTo.GetComponent<UIBlock2D>() != null)
                {
                    Sprite tempSpr = LoadNewSprite(AppVersions.mLoadedImages[aTextureURL]);
                    aObjectToApplyTo.GetComponent<UIBlock2D>().SetImage(tempSpr);
                }
                www.Dispose();

            }
        }
    }

    public Texture2D loadedTexture1024;

    public Sprite LoadNewSprite(Texture2D spriteTexture, float PixelsPerUnit = 100.0f)
    {

        // Create a new Sprite using the passed in Texture
        Sprite NewSprite = Sprite.Create(spriteTexture, new Rect(0.0f, 0.0f, spriteTexture.width, spriteTexture.height), new Vector2(0, 0), PixelsPerUnit);

        return NewSprite;
    }

    public void RemoveImage(string aTextureURL)
    {
        if (AppVersions.mLoadedImageCount.ContainsKey(aTextureURL))
        {
            if (AppVersions.mLoadedImageCount[aTextureURL] == 1)
            {
                Destroy(AppVersions.mLoadedImages[aTextureURL]);
                AppVersions.mLoadedImages.Remove(aTextureURL);
                AppVersions.mLoadedImageCount.Remove(aTextureURL);
            }
            else
            {
                AppVersions.mLoadedImageCount[aTextureURL]--;
            }
        }
    }

    public TextMeshProUGUI tmpDebug;
    #endregion Member Methods

    #region Protected Methods
    /// <summary>
    /// [FR] Téléchargement d'un assetbundle avec l'adresse 'aBundleURL' et la version 'aVersion'
    /// [EN] Downloading an AssetBundle with the address 'aBundleURL' and the version 'aVersion'
    /// </summary>
    /// <param name="aBundleURL">Chemin d'accès de l'AssetBundle</param>
    private IEnumerator LoadAsset(string aBundleURL, int aVersion)
    {
        mLoadingUrls.Add(aBundleURL);

        string temp = ".unity3d";

        System.Uri uri = new System.Uri(aBundleURL.Replace(".unity3d", temp));

        UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(uri, (uint)aVersion, 0);
        yield return uwr.SendWebRequest();

        AssetBundle tempBundle = DownloadHandlerAssetBundle.GetContent(uwr);

        if (tempBundle == null)
        {
            mLoadingUrls.Remove(aBundleURL);
        }

        if (tempBundle != null)
        {
            if (!AppVersions.mBundleCache.ContainsKey(aBundleURL))
            {
                AppVersions.mBundleCache.Add(aBundleURL, tempBundle);
            }
            mLoadingUrls.Remove(aBundleURL);
            loadedUrls.Add(aBundleURL);
            if (OnAssetBundleLoaded != null)
            {
                OnAssetBundleLoaded(aBundleURL, tempBundle);
            }
        }
    }

    /// <summary>
    /// [FR] Téléchargement d'un assetbundle avec l'adresse 'aBundleURL' et la version 'aVersion'
    /// [EN] Downloading an AssetBundle with the address 'aBundleURL' and the version 'aVersion'
    /// </summary>
    /// <param name="aBundleURL">Chemin d'accès de l'AssetBundle</param>
    private IEnumerator Load3DAsset(string aBundleURL, int aVersion)
    {
        
        mLoadingUrls.Add(aBundleURL);

        string temp = ".unity3d";

        temp = "_StandaloneWindows.unity3d";

        string modifiedBundleURL = aBundleURL.Replace(".unity3d", temp);

        Debug.Log("Load asset url: " + modifiedBundleURL);


        System.Uri uri = new System.Uri(modifiedBundleURL);

        UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(uri, (uint)aVersion, 0);


        yield return uwr.SendWebRequest();
        Debug.Log("Starting Load asset aBundleURL url: " + modifiedBundleURL);

        AssetBundle tempBundle = DownloadHandlerAssetBundle.GetContent(uwr);

        if (tempBundle == null)
        {
            mLoadingUrls.Remove(aBundleURL);
        }

        if (tempBundle != null)
        {
            if (!AppVersions.mBundleCache.ContainsKey(aBundleURL))
            {
                AppVersions.mBundleCache.Add(aBundleURL, tempBundle);
            }
            mLoadingUrls.Remove(aBundleURL);
            loadedUrls.Add(aBundleURL);
            if (OnAssetBundleLoaded != null)
            {
                OnAssetBundleLoaded(aBundleURL, tempBundle);
            }
        }
    }

    /// <summary>
    /// [FR] Chargement d'un assetbundle local avec l'adresse 'aBundleURL' et la version 'aVersion'
    /// [EN] Loading a local AssetBundle with the address 'aBundleURL' and the version 'aVersion'
    /// </summary>
    /// <param name="aBundleURL">Chemin d'accès de l'AssetBundle</param>
    private IEnumerator LoadAssetLocal(string aBundleURL, int aVersion)
    {
        mLoadingUrls.Add(aBundleURL);
        string temp = "";
        #if UNITY_ANDROID && !UNITY_EDITOR
        temp = "_Android.unity3D";
        #else
        temp = "_StandaloneWindows.unity3D";
        #endif
        string locFolder = (aBundleURL + temp);
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, locFolder));
        yield return request;
        

        AssetBundle tempBundle = request.assetBundle;

        if (tempBundle == null)
        {
            mLoadingUrls.Remove(aBundleURL);
        }

        if (tempBundle != null)
        {
            if (!AppVersions.mBundleCache.ContainsKey(aBundleURL))
            {
                AppVersions.mBundleCache.Add(aBundleURL, tempBundle);
            }
            mLoadingUrls.Remove(aBundleURL);
            loadedUrls.Add(aBundleURL);
            if (OnAssetBundleLoaded != null)
            {
                OnAssetBundleLoaded(aBundleURL, tempBundle);
            }
        }
    }
    #endregion Protected Methods

    /// <summary>
    /// [FR] Réinitialise le dictionnaire en début de jeu
    /// [EN] Resets the dictionary at the beginning of the game
    /// </summary>
    void Start()
    {
        if (AppVersions.mBundleCache == null)
            AppVersions.mBundleCache = new Dictionary<string, AssetBundle>();
    }

    /// <summary>
    /// [FR] Vidage du du cache d'AssetBundle si on détruit le gameobject
    /// [EN] Emptying the AssetBundle cache if we destroy the gameobject
    /// </summary>
    void OnDestroy()
    {
        if (bClearCache)
        {
            for (int i = 0; i < loadedUrls.Count; i++)
            {
                if (AppVersions.mBundleCache[loadedUrls[i]] != null)
                {
                    AppVersions.mBundleCache[loadedUrls[i]].Unload(true);
                }
            }
            AppVersions.mBundleCache.Clear();
            loadedUrls.Clear();
            AssetBundle.UnloadAllAssetBundles(true);
            Caching.ClearCache();
        }
    }
    public bool bClearCache = false;

    #region Getters / Setters
    /// <summary>
    /// [FR] Retourne si un asset est encore en cours de chargement ou non
    /// [EN] Returns whether an asset is still loading or not
    /// </summary>
    public bool IsLoading { get { return mNbrDownloading != 0; } }

    /// <summary>
    /// [FR] Retourne sur un asset a déjà été chargé depuis le WEB
    /// [EN] Returns whether an asset has already been loaded from the WEB
    /// </summary>
    public bool AlreadyLoaded(string aURL)
    {
        return AppVersions.mBundleCache.ContainsKey(aURL);
    }

    public int GetLoadingUrlCount()
    {
        return mLoadingUrls.Count;
    }

    public int GetLoadedImgCount()
    {
        return mLoadingImages.Count;
    }

    public bool saveImages = false;
    public void SaveOrClearImages()
    {
        saveImages = !saveImages;
    }
    #endregion Getters / Setters
}
