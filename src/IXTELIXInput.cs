/*
 * Static helpers that treat the left mouse button and a single touch as one pointer, reporting
 * press, hold and release for the current frame. Touch counts only when exactly one finger is
 * down.
 */
using UnityEngine;

public static class IXTELIXInput
{
    public static bool IsPointerDown()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began))
        {
            return true;
        }
        return false;
    }

    public static bool IsPointerHeldDown()
    {
        // Hold accepts Stationary and Moved but not Began, so on the frame a touch starts it is
        // false, whereas GetMouseButton is already true on the mouse's press frame.
        if (Input.GetMouseButton(0) || (Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved)))
        {
            return true;
        }
        return false;
    }

    public static bool IsPointerUp()
    {
        if (Input.GetMouseButtonUp(0) || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended))
        {
            return true;
        }
        return false;
    }
}
