using System.Collections;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using NovaEditors;

public class IXTELIXSceneLoader : IXTELIXSingleton<IXTELIXSceneLoader>
{
    [SerializeField]
    private Transform canvasTrans;

    [SerializeField]
    private GameObject sceneLoaderPanelPrefab;
    private GameObject loadingPanel;
    private UnityEngine.UI.Slider loadingBar; // The loading bar
    private TextMeshProUGUI loadingText;

    public string sceneToLoad = "MyScene";          // Name of scene to load - Set this to the scene you want to load

    // Load Button
    [SerializeField]
    NovaSamples.UIControls.Button load3dlp;

    #region SceneLoader 
    private void OnEnable()
    {
        // Without an assigned button, no listener is added.
        if (load3dlp == null) return;
        load3dlp.OnClicked.AddListener(Load3DLP);
    }

    private void Load3DLP()
    {
        // The enum name must match the scene name exactly as it is registered for loading.
        LoadScene(Scenes._3DLiftPlanNova.ToString());
    }

    /// <summary>
    /// Public Function to load a Scene only if not already changing a scene
    /// </summary>
    /// <param name="_sceneToLoad">Scene to load.</param>
    public void LoadScene(string _sceneToLoad)
    {
        // Requests that arrive while a load is running are dropped.
        if (Utilities.changingScenes) return;
        sceneToLoad = _sceneToLoad;
        LoadSceneWithLoadBar();
    }

    /// <summary>
    /// Loads the scene
    /// </summary>
    void LoadSceneWithLoadBar()
    {
        StartCoroutine(LoadingSceneRealProgress());
    }

    /// <summary>
    /// Does an asynchronous Load of the scene and waits until it is done.
    /// </summary>
    IEnumerator LoadingSceneRealProgress()
    {
        // Set before the first yield. StartCoroutine runs up to that point immediately, so a
        // second LoadScene call in the same frame is already rejected.
        Utilities.changingScenes = true;

        //Handle loading to the launcher on its own.
        if (sceneToLoad == Scenes._ProductLauncherNova.ToString())
        {
            // The launcher shows a wait dialog in place of the one-frame delay that other scenes
            // get.
            DialogPopUp.CreateNew("Please wait while we load the home page.", "Returning to the Home Page").HideDoNotShow();
        }
        else
        {
            yield return null;
        }

        //Begin the loading
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneToLoad);
        // The flag stays set until the load reports done.
        while (!op.isDone)
        {
            yield return null;
        }

        Utilities.changingScenes = false;
    }

    void AddScene(Scenes scene)
    {
        StartCoroutine(AddRoomAsyncScene(scene));
    }

    IEnumerator AddRoomAsyncScene(Scenes scene)
    {
        // Additive mode keeps the scenes that are already loaded.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene.ToString(), LoadSceneMode.Additive);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
        // One more frame passes after the load completes before the coroutine ends.
        yield return null;
    }

    void RemoveScene(Scenes scene)
    {
        StartCoroutine(RemoveRoomAsyncScene(scene));
    }

    IEnumerator RemoveRoomAsyncScene(Scenes scene)
    {
        AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync(scene.ToString());

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
        yield return null;
    }

    #endregion
}
