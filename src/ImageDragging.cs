/*
 * Lets a Nova UI block be moved by dragging and resized with the mouse wheel while the pointer is
 * over it. Hover and unhover gestures toggle a flag that Update reads, and drag gestures move the
 * transform directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Nova;
using NovaSamples.UIControls;
using NovaSamples;
using TMPro;

public class ImageDragging : MonoBehaviour
{
    [SerializeField] bool dragToLastSibling = true;
    [SerializeField] float zoomSpeed = 1f;
    UIBlock draggableBlock;
    bool isHovering;

    private void Awake()
    {
        draggableBlock = GetComponent<UIBlock>();
    }

    private void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a re-enabled component does not
        // register them twice. draggableBlock must already be set by Awake.
        draggableBlock.AddGestureHandler<Gesture.OnDrag, ImageDraggingVisual>(HandleDragEvent);
        draggableBlock.AddGestureHandler<Gesture.OnHover, ImageDraggingVisual>(HandleHoverEvent);
        draggableBlock.AddGestureHandler<Gesture.OnUnhover, ImageDraggingVisual>(HandleUnHoverEvent);
    }

    private void OnDisable()
    {
        draggableBlock.RemoveGestureHandler<Gesture.OnDrag, ImageDraggingVisual>(HandleDragEvent);
        draggableBlock.RemoveGestureHandler<Gesture.OnHover, ImageDraggingVisual>(HandleHoverEvent);
        draggableBlock.RemoveGestureHandler<Gesture.OnUnhover, ImageDraggingVisual>(HandleUnHoverEvent);
    }

    void Update()
    {
        if (!isHovering)
            return;

        // Scroll adds equally to every axis, so with zoomSpeed 10 one notch up turns 200x200 into
        // 210x210. A width under 100 snaps back to 100x100x1.
        draggableBlock.Size.Value += Vector3.one * Input.mouseScrollDelta.y * zoomSpeed;
        if (draggableBlock.Size.Value.x < 100f)
        {
            draggableBlock.Size.Value = new Vector3(100, 100, 1);
        }
    }

    private void HandleUnHoverEvent(Gesture.OnUnhover evt, ImageDraggingVisual target)
    {
        isHovering = false;
    }

    private void HandleHoverEvent(Gesture.OnHover evt, ImageDraggingVisual target)
    {
        isHovering = true;
    }

    private void HandleDragEvent(Gesture.OnDrag evt, ImageDraggingVisual bar)
    {
        Vector3 dragDelta = evt.DragDeltaLocalSpace;
        // The local-space delta is rotated into the transform's orientation and scaled by its x
        // scale before being added.
        dragDelta = transform.rotation * dragDelta;
        transform.localPosition += dragDelta * transform.localScale.x;
        if (dragToLastSibling)
            transform.SetAsLastSibling();
    }
}
