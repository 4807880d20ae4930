using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class HotKeyManager : MonoBehaviour
{
    // hotkey actions
    private HotKeyInputActions hotkeyActions;

    /// <summary>
    /// The actions asset is created once here, so OnEnable and OnDisable can add and remove the
    /// same handlers on every toggle.
    /// </summary>
    private void Awake()
    {
        // hotkey actions
        hotkeyActions = new HotKeyInputActions();
    }

    private void OnEnable()
    {
        // hotkeys
        hotkeyActions._3DLP.SelectAllBuildings.performed += SelectAllBuildings;
        hotkeyActions._3DLP.SelectAllJobsiteObjects.performed += SelectAllJobsiteObjects;
        // enable hotkey actions
        hotkeyActions.Enable();
    }

    /// <summary>
    /// Unsubscribe with the same method groups that were added in OnEnable, so handlers do not pile
    /// up when the component is toggled.
    /// </summary>
    private void OnDisable()
    {
        // hotkeys
        hotkeyActions._3DLP.SelectAllBuildings.performed -= SelectAllBuildings;
        hotkeyActions._3DLP.SelectAllJobsiteObjects.performed -= SelectAllJobsiteObjects;
        // disable hotkey actions
        hotkeyActions.Disable();
    }

    private void SelectAllJobsiteObjects(InputAction.CallbackContext context)
    {
        // With Ctrl held, this handler does nothing, so a Ctrl-modified press that also triggers
        // this action does not select the jobsite.
        if (Keyboard.current.ctrlKey.isPressed)
            return;

        // Only objects directly under a parent named "Jobsite" are picked, and crane-layer objects
        // are left out. A BasicObjectLogic with no parent is skipped, because
        // transform.parent is null.
        List<GameObject> gameobjects = FindObjectsOfType<BasicObjectLogic>().Where(x => x.gameObject.layer != LayerMask.NameToLayer("Crane") && x.transform.parent != null && x.transform.parent.name == "Jobsite").Select(x => x.gameObject).ToList();

        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjects(gameobjects, false);
    }

    private void SelectAllBuildings(InputAction.CallbackContext context)
    {
        // Every map building in the scene is selected, whatever its parent or layer.
        List<GameObject> gameobjects = FindObjectsOfType<OnlineMapsBuildingBase>().Select(x => x.gameObject).ToList();

        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjects(gameobjects, false);
    }
}
