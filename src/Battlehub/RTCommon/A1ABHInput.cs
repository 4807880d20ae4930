using UnityEngine;
using UnityEngine.InputSystem;

namespace Battlehub.RTCommon
{
    /// <summary>
    /// The scene editor's reading of the pointer and the keys.
    /// </summary>
    public static class A1ABHInput
    {
        /// <summary>
        /// Control or Shift held adds clicked objects to the selection.
        /// </summary>
        public static bool GetMultiSelectKey()
        {
            return Keyboard.current != null && (Keyboard.current.ctrlKey.isPressed || Keyboard.current.shiftKey.isPressed);
        }

        /// <summary>
        /// True on the frame the left button or a single touch is released.
        /// </summary>
        public static bool LeftClickEnd()
        {
            return IXTELIXInput.IsPointerUp();
        }

        /// <summary>
        /// The screen position of the pointer, or (999, 999, 999) while several fingers touch the
        /// screen and there is no single pointer.
        /// </summary>
        public static Vector3 LeftClickPosition()
        {
            if (Input.touchCount > 1)
            {
                return new Vector3(999, 999, 999);
            }
            return Input.mousePosition;
        }
    }
}
