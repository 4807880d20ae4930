// Stand-in for UnityEngine.Input (Unity engine core, legacy input): state the host sets (keys, mouse, axes, touches);
// nothing is pressed by default. "Down"/"Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_Touches = new Touch[0];

        // Settable by the host (the engine's own is read-only).
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static string inputString { get; set; } = "";
        public static bool mousePresent { get { return true; } }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        public static bool GetMouseButton(int button) { return s_Held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(KeyCode.Mouse0 + button); }

        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis that was never set gives 0 in this stub, unlike Unity, which throws for an
            // axis not set up.
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        /// <summary>
        /// GetAxisRaw here returns the same value as GetAxis, while in Unity GetAxis is smoothed
        /// and GetAxisRaw is not.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        // ---- host side (stand-in only) ----

        // Presses or releases a key (or KeyCode.Mouse0.. for mouse buttons): GetKeyDown/GetKeyUp are true for the next frame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                if (s_Held.Add(key)) s_Down.Add(key);
            }
            else if (s_Held.Remove(key))
            {
                s_Up.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }

        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            mouseScrollDelta = Vector2.zero;
            inputString = "";
        }

        internal static void ResetAll()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
            inputString = "";
        }
    }
}
