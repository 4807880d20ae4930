/*
 * Blocks runtime scene input while a pointer is held on this object: pressing sets the
 * RuntimeSceneInput block flag and releasing clears it. Both steps run only when bBlockRotation is
 * true, and both need A1ABHEventController.Instance to be set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IXTELIXBlockInput : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [Header("Input to Block")]
    public bool bBlockRotation = true;

    private void Awake()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (bBlockRotation)
        {
            A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (bBlockRotation)
        {
            A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
        }

    }
}
