using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace TalraRix.Utilities
{
    /// <summary>
    /// Keyboard and mouse state read from the Input System, in the shape of the old Input calls.
    /// With no keyboard or mouse every key and button reads as up.
    /// </summary>
    public static class InputUtils
    {
        public static Vector3 mousePosition
        {
            get { return Mouse.current != null ? (Vector3)Mouse.current.position.ReadValue() : Vector3.zero; }
        }

        public static bool GetKey(Key aKey)
        {
            return Keyboard.current != null && Keyboard.current[aKey].isPressed;
        }

        public static bool GetKeyDown(Key aKey)
        {
            return Keyboard.current != null && Keyboard.current[aKey].wasPressedThisFrame;
        }

        public static bool GetKeyUp(Key aKey)
        {
            return Keyboard.current != null && Keyboard.current[aKey].wasReleasedThisFrame;
        }

        public static bool GetMouseButton(int aButton)
        {
            ButtonControl t_Button = MouseButton(aButton);
            return t_Button != null && t_Button.isPressed;
        }

        public static bool GetMouseButtonDown(int aButton)
        {
            ButtonControl t_Button = MouseButton(aButton);
            return t_Button != null && t_Button.wasPressedThisFrame;
        }

        public static bool GetMouseButtonUp(int aButton)
        {
            ButtonControl t_Button = MouseButton(aButton);
            return t_Button != null && t_Button.wasReleasedThisFrame;
        }

        /// <summary>
        /// 0 is the left button and 1 the right one, as in the old Input calls.
        /// </summary>
        private static ButtonControl MouseButton(int aButton)
        {
            if (Mouse.current == null)
            {
                return null;
            }
            switch (aButton)
            {
                case 0:
                    return Mouse.current.leftButton;
                case 1:
                    return Mouse.current.rightButton;
                default:
                    return null;
            }
        }
    }
}
