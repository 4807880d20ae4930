/*
 * Turns a vertical press-and-drag on this object into camera zoom. Pointer down starts a per-frame
 * coroutine and pointer up stops it. Each vertical move of more than one pixel sets the scene
 * component's ZoomAmount to that move scaled by 0.01.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class IXTELIXCameraZoomTouch : MonoBehaviour
{

    private EventTrigger trigger;
    private Coroutine co;

    private float zoomAmount = 0.01f;
    private bool isRunning;
    private Vector3 prevPos = Vector3.zero; //using Vector3 that would have the x and y coordinates be 0,0

    private void Awake()
    {
        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null) trigger = gameObject.AddComponent<EventTrigger>();
        
        Utilities.AddListener(trigger, EventTriggerType.PointerDown, OnPointerDown);
        Utilities.AddListener(trigger, EventTriggerType.PointerUp, OnPointerUp);
    }

    private void OnPointerDown(BaseEventData data)
    {
        // Any running loop is stopped first, so presses never stack.
        if (co != null)
        {
            StopCoroutine(co);
            co = null;
        }
        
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
        yield return null;
        
        var amt = val;
        while (isRunning)
        {
            yield return null;
            // Smaller moves leave prevPos unchanged, so slow drags add up until they pass one
            // pixel.
            if (Mathf.Abs(prevPos.y - Input.mousePosition.y) > 1f)
            {
                amt = Input.mousePosition.y - prevPos.y;
                // Example: dragging up 30 pixels in one frame sets ZoomAmount to 0.3, and dragging
                // down gives a negative value.
                Zoom(amt * 0.01f);
                // The whole position is stored, so horizontal motion is absorbed along with the
                // vertical step.
                prevPos = Input.mousePosition;
            }
        }
    }

    private void Zoom(float val)
    {
        // The value is assigned, not added, on each move.
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.ZoomAmount = val;
    }
}
