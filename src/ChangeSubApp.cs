/*
 * A button that switches between sub apps. On enable it sets the button's Interactable from the
 * account license flag for the configured sub app and adds a click listener; on disable it removes
 * the listener. The None value checks the 3dlp license. A click on GalraTix hands off to a
 * LoadGalraTix object. Any other value records itself as the active sub app in DoNotDestroyData,
 * and Rigging Designer then also shows a spinning progress dialog and loads its scene
 * asynchronously. Utilities.changingScenes is raised for the duration of that load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GalraTix;
using NovaSamples.UIControls;

public class ChangeSubApp : MonoBehaviour
{
    [Header("Sub App Selections")]
    [SerializeField] private SubApps subApp = SubApps.None;

    private Button changeSubApp;

    private void OnEnable()
    {
        changeSubApp = GetComponent<Button>();
        // There is no default branch, so any sub app not listed leaves Interactable at whatever
        // value it already had.
        switch ( subApp )
        {
            case SubApps.None:
                changeSubApp.Interactable = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.has3dlpAppLicense;
                break;
            case SubApps.Sketchpad:
                changeSubApp.Interactable = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
                break;
            case SubApps.JobsiteDesigner:
                changeSubApp.Interactable = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;
                break;
            case SubApps._RiggingDesigner:
                changeSubApp.Interactable = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasRiggingDesignerAppLicense;
                break;
            case SubApps._GalraTix:
                changeSubApp.Interactable = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense;
                break;
        }
        // The listener is added on each enable and removed in OnDisable, so toggling the object
        // does not stack duplicate listeners.
        changeSubApp.OnClicked.AddListener(ChangeSubAppOnClick);
    }

    private void OnDisable()
    {
        changeSubApp.OnClicked.RemoveListener(ChangeSubAppOnClick);
    }

    private void ChangeSubAppOnClick()
    {
        // Returns before SetActiveSubApp, so choosing GalraTix leaves the active sub app
        // unchanged.
        if (subApp == SubApps._GalraTix)
        {
            LoadGalraTix();
            return;
        }

        IXTELIXSingleton<DoNotDestroyData>.Instance.SetActiveSubApp(subApp);

        if (subApp == SubApps._RiggingDesigner)
        {
            LoadRiggingDesigner();
        }
    }

    private void LoadGalraTix()
    {
        // The null-conditional call means the click does nothing if no LoadGalraTix object exists
        // in the loaded scenes.
        FindObjectOfType<LoadGalraTix>()?.LoadVR();
    }

    private void LoadRiggingDesigner()
    {
        Scenes sceneToLoad = Scenes._RiggingDesigner;
        
        string destinationApp = "Rigging Designer";

        // The dialog has no stop button and no percent text, only a spinner, and this class never
        // closes it.
        ProgressDialog.CreateNew("Please wait while your app loads.", "Loading " + destinationApp)
            .HideStopButton(true)
            .StartSpin()
            .HidePercentText(true);

        // The enum member's name is used as the scene name, so it must match a scene in the build.
        this.LoadScene(sceneToLoad.ToString());
    }

    public void LoadScene(string _sceneToLoad)
    {
        StartCoroutine(LoadingSceneRealProgress(_sceneToLoad));
    }

    //Clean-up the scene changing state once the destroy happens
    private void OnDestroy()
    {
        Utilities.changingScenes = false;
    }

    IEnumerator LoadingSceneRealProgress(string _sceneToLoad)
    {
        Utilities.changingScenes = true;

        // Loads in single mode by default, which unloads the current scenes and with them this
        // component.
        AsyncOperation op = SceneManager.LoadSceneAsync(_sceneToLoad);

        while (!op.isDone)
        {
            yield return null;
        }

        // This line runs only if the component survives the load; otherwise OnDestroy is what
        // clears the flag.
        Utilities.changingScenes = false;
    }
}
