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
    /// Set once a drag check below sees a drag (or by a tool itself), so a plain click can be told
    /// apart; the tools clear it on each press.
    /// </summary>
    protected bool wasMouseMoved;

    bool Moved(bool drag)
    {
        wasMouseMoved |= drag;
        return drag;
    }

    protected bool IsDragUp()
    {
        return Moved(Input.mousePosition.y > mousePos.y + mouseDragBuffer);
    }

    protected bool IsDragDown()
    {
        return Moved(Input.mousePosition.y < mousePos.y - mouseDragBuffer);
    }

    protected bool IsDragLeft()
    {
        return Moved(Input.mousePosition.x < mousePos.x - mouseDragBuffer);
    }

    protected bool IsDragRight()
    {
        return Moved(Input.mousePosition.x > mousePos.x + mouseDragBuffer);
    }
}
