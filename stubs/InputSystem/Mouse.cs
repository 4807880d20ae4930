// Stand-in for UnityEngine.InputSystem.Mouse (Unity Input System): the mouse; its buttons read UnityEngine.Input's mouse buttons (the host sets them).
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Mouse : Pointer
    {
        internal Mouse() : base("Mouse")
        {
            leftButton = new ButtonControl("leftButton", this, KeyCode.Mouse0);
            rightButton = new ButtonControl("rightButton", this, KeyCode.Mouse1);
            middleButton = new ButtonControl("middleButton", this, KeyCode.Mouse2);
        }

        public static Mouse current
        {
            get { return InputSystem.s_Mouse; }
        }

        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        public ButtonControl middleButton { get; }
    }
}
