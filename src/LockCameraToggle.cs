/*
 * Makes the attached button toggle camera locking on the scene manager singleton; the button is
 * fetched and subscribed on enable, and all its click listeners are cleared on disable.
 */
using NovaSamples.UIControls;
using UnityEngine;

public class LockCameraToggle : MonoBehaviour
{
    protected Button actionButton;
    
    protected void OnEnable()
    {
        actionButton = GetComponent<Button>();
        actionButton.Clicked += PerformAction;
    }
    
    private void OnDisable()
    {
        actionButton.RemoveAllClickListeners();
    }

    protected void PerformAction()
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.ToggleLockCamera();
    }
}
