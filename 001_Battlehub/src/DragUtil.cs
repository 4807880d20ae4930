using UnityEngine;

/// <summary>
/// Base of the tools that draw or scale by dragging: it tells in which directions the pointer
/// moved, since the last sampled position mousePos, by more than mouseDragBuffer pixels.
/// </summary>
public class DragUtil : MonoBehaviour
{
    /// <summary>
    /// Pixels the pointer must move before it counts as a drag.
    /// </summary>
    protected float mouseDragBuffer = 1f;

    /// <summary>
    /// The pointer's screen position when it was last sampled.
    /// </summary>
    protected Vector3 mousePos;

    /// <summary>
    /// Set by the tools once a drag changed what is drawn, so a plain click can be told apart.
    /// </summary>
    protected bool wasMouseMoved;

    protected bool IsDragUp()
    {
        return Input.mousePosition.y > mousePos.y + mouseDragBuffer;
    }

    protected bool IsDragDown()
    {
        return Input.mousePosition.y < mousePos.y - mouseDragBuffer;
    }

    protected bool IsDragLeft()
    {
        return Input.mousePosition.x < mousePos.x - mouseDragBuffer;
    }

    protected bool IsDragRight()
    {
        return Input.mousePosition.x > mousePos.x + mouseDragBuffer;
    }
}
