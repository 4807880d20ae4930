/*
 * Stores the current lift plan name when certain scenes load, and then shows the last item of the
 * MenuFile menu. OnEnable and OnDisable add and remove the sceneLoaded handler as a pair.
 * AddReturnTo3DLP decides for each scene whether to capture, keep or clear the name, and
 * ToggleMenuItem changes the menu one frame later.
 */
using System.Collections;
using Battlehub.UIControls;
using Battlehub.UIControls.MenuControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnTo3DLP : MonoBehaviour
{
    public string liftPlanName { get; private set; }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += AddReturnTo3DLP;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= AddReturnTo3DLP; 
    }

    private void AddReturnTo3DLP(Scene scene, LoadSceneMode arg1)
    {
        // Rigging designer and GalraTix loads capture the name and start the coroutine. The
        // weather scene and both 3D lift plan scenes keep the stored name, and any other scene
        // clears it.
        if (scene.name == Scenes._RiggingDesigner.ToString())
        {
            liftPlanName = LiftPlanManager.CurrentLiftPlanName;
            StartCoroutine(ToggleMenuItem());
            return;
        }
        if (scene.name == Scenes._GalraTix.ToString())
        {
            liftPlanName = LiftPlanManager.CurrentLiftPlanName;
            StartCoroutine(ToggleMenuItem());
            return;
        }
        if (scene.name == Scenes._GalraTixWeather.ToString())
        {
            return;
        }
        if (scene.name == Scenes._3DLiftPlan.ToString() || scene.name == Scenes._3DLiftPlanNova.ToString())
        {
            return;
        }
        
        liftPlanName = "";
    }

    public void ClearLiftPlanName()
    {
        liftPlanName = "";
    }

    private IEnumerator ToggleMenuItem()
    {
        // Waits one frame so that menus in the newly loaded scene exist before the search, which
        // includes inactive objects.
        yield return null;
        Menu[] menus = FindObjectsOfType<Menu>(true);
        foreach (var menu in menus)
        {
            if (menu.name == "MenuFile")
            {
                menu.Items[menu.Items.Length-1].IsVisible = true;
            }
        }
        
    }
}
