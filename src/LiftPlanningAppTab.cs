/*
 * Turns the Button on this object into a launcher for one sub-app scene. On enable it hooks the
 * click to LoadApp, and when the account lacks the matching license it greys the button out and
 * labels it "No License". LoadApp records the sub-app, shows a loading dialog and starts a
 * coroutine that loads the scene asynchronously while Utilities.changingScenes is held true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NovaSamples.UIControls;
using UnityEngine.SceneManagement;
using NovaEditors;

public class LiftPlanningAppTab : MonoBehaviour
{
    [Header("App Scene Loading")]
    Button launch;
    [SerializeField] Scenes sceneToLoad;
    [SerializeField] SubApps subApps;
    [SerializeField] Color launchButtonInactive;
    bool isLoading;

    private void OnEnable()
    {
        launch = GetComponent<Button>();
        launch.OnClicked.AddListener(LoadApp);

        if (CheckLicense())
            return;

        launch.Interactable = false;
        launch.GetComponent<Nova.UIBlock2D>().Color = launchButtonInactive;
        launch.SetColor(launchButtonInactive);
        launch.Label.Text = "No License";
    }

    bool CheckLicense()
    {
        // Both rigging designer variants share one license flag, and any SubApps value not listed
        // counts as unlicensed.
        switch (subApps)
        {
            case SubApps.None:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.has3dlpAppLicense;
            case SubApps.Sketchpad:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
            case SubApps.JobsiteDesigner:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasJobsiteDesignerAppLicense;
            case SubApps._RiggingDesigner:
            case SubApps._RiggingDesigner2:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasRiggingDesignerAppLicense;
            case SubApps._GalraTix:
                return IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense;
            default:
                return false;
        }
    }

    private void OnDisable()
    {
        // Removes every listener on the button, not only LoadApp.
        launch.OnClicked.RemoveAllListeners();
    }

    void LoadApp()
    {
        // isLoading is not cleared anywhere here, so after the first click further clicks on this
        // instance do nothing.
        if (!isLoading)
        {
            IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = subApps;

            // This default name covers None and any value not in the switch, such as
            // _RiggingDesigner2.
            string appName = "3DLiftPlan";
            switch (subApps)
            {
                case SubApps.Sketchpad:
                    appName = "Sketchpad";
                    break;
                case SubApps.JobsiteDesigner:
                    appName = "Jobsite Designer";
                    break;
                case SubApps._RiggingDesigner:
                    appName = "Rigging Designer";
                    break;
                case SubApps._GalraTix:
                    appName = "GalraTix";
                    break;
            }

            ProgressDialog.CreateNew("Please wait while your app loads.", "Loading " + appName).HideStopButton(true).StartSpin().HidePercentText(true);
            // The scene name is the enum member's name, so each Scenes value must match a scene in
            // the build by name.
            LoadScene(sceneToLoad.ToString());
            isLoading = true;
        }
    }

    public void LoadScene(string _sceneToLoad)
    {
        StartCoroutine(LoadingSceneRealProgress(_sceneToLoad));
    }

    private void OnDestroy()
    {
        // If this object is destroyed before the load finishes, for example when the new scene
        // replaces this one, the coroutine stops and this is what sets the flag back.
        Utilities.changingScenes = false;
    }

    IEnumerator LoadingSceneRealProgress(string _sceneToLoad)
    {
        Utilities.changingScenes = true;
        string _appName = IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.None ? "3D Lift Plan" : IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp.ToString();
        DialogPopUp.CreateNew("Please wait while we load your app.", "Loading " + _appName).HideDoNotShow();

        AsyncOperation op = SceneManager.LoadSceneAsync(_sceneToLoad);
        while (!op.isDone)
        {
            yield return null;
        }

        Utilities.changingScenes = false;
    }
}
