// Stand-in for UnityEngine.InputSystem.Key (Unity Input System): keyboard keys (the package's values; LeftCommand is LeftMeta).
namespace UnityEngine.InputSystem
{
    public enum Key
    {
        None = 0,
        Enter = 2,
        Tab = 3,
        Minus = 13,
        Equals = 14,
        A = 15,
        D = 18,
        H = 22,
        I = 23,
        M = 27,
        R = 32,
        LeftShift = 51,
        RightShift = 52,
        LeftCtrl = 55,
        RightCtrl = 56,
        LeftMeta = 57,
        LeftCommand = 57,
        Escape = 60
    }
}
