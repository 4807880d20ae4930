/*
 * Flips a loading effect on and off each time OnLockEvent is called, taking the effect from its
 * own GameObject in Start when none is assigned.
 */
using UnityEngine;


public class InputLockEventListener : MonoBehaviour
{
    [SerializeField]
    private IXTELIXLoadingEffect loadingEffect;
    private bool locked;

    void Start()
    {
        if (null == loadingEffect)
        {
            loadingEffect = gameObject.GetComponent<IXTELIXLoadingEffect>();
        }
    }

    void Update()
    {
    }

    public void OnLockEvent()
    {
        if (loadingEffect != null)
        {
            locked = !locked;
            loadingEffect.loading = locked;
        }
    }
}
