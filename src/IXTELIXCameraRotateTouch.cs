/*
 * Turns a press-and-drag on this object into camera orbiting. An EventTrigger starts a coroutine
 * on pointer down and stops it on pointer up. While the coroutine runs, each frame compares the
 * mouse position with the last position used. It then orbits the scene camera horizontally or
 * vertically by the difference in pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class IXTELIXCameraRotateTouch : MonoBehaviour
{
    private EventTrigger trigger;
    private Coroutine co;

    private float zoomAmount = 0.01f;
    private bool isRunning;
    private Vector3 prevPos = Vector3.zero; //using Vector3 that would have the x and y coordinates be 0,0

    private void Awake()
    {
        trigger = gameObject.GetComponent<EventTrigger>();
        // An existing EventTrigger is reused, so its other entries are kept.
        if (trigger == null)
            trigger = gameObject.AddComponent<EventTrigger>();
        
        Utilities.AddListener(trigger, EventTriggerType.PointerDown, OnPointerDown);
        Utilities.AddListener(trigger, EventTriggerType.PointerUp, OnPointerUp);
    }

    private void OnPointerDown(BaseEventData data)
    {
        // Any earlier loop is stopped first, so only one drag loop runs at a time.
        if (co != null)
        {
            StopCoroutine(co);
            co = null;
        }
        
        // isRunning must be true before the coroutine starts, because the coroutine's loop checks
        // it.
        isRunning = true;
        co = StartCoroutine(AutoZoom(zoomAmount));
        prevPos = Input.mousePosition;
    }

    private void OnPointerUp(BaseEventData data)
    {
        if (co != null)
        {
            isRunning = false;
            StopCoroutine(co);
            co = null;
        }
    }

    private IEnumerator AutoZoom(float val)
    {
        prevPos = Input.mousePosition;
        // The loop waits one frame before it starts reading movement.
        yield return null;
        
        var amt = val;
        while (isRunning)
        {
            yield return null;
            // A move of one pixel or less leaves prevPos unchanged, so slow drags build up until
            // they pass the threshold. For example, moving from x 100 to x 105 orbits horizontally
            // by 5.
            if (Mathf.Abs(prevPos.x - Input.mousePosition.x) > 1f)
            {
                amt = Input.mousePosition.x - prevPos.x;
                RotateHorizontal(amt);
                // Only the x part is updated, so the vertical check below still compares against
                // the earlier y.
                prevPos = new Vector3(Input.mousePosition.x, prevPos.y, prevPos.z);
            }

            if (Mathf.Abs(prevPos.y - Input.mousePosition.y) > 1f)
            {
                amt = Input.mousePosition.y - prevPos.y;
                RotateVertical(amt);
                prevPos = new Vector3(prevPos.x, Input.mousePosition.y, prevPos.z);
            }
            
        }
    }

    private void RotateHorizontal(float val)
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.Orbit(val, 0, 0);
    }
    private void RotateVertical(float val)
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.Orbit(0, val, 0);
    }
}
