// Stand-in for UnityEngine.InputSystem.InputAction (Unity Input System): a named action with its bindings (kept as path strings)
// and its started/performed/canceled events. An enabled action bound to a keyboard key ("<Keyboard>/a") is started and performed
// on the frame the host presses that key, and canceled when it is released; other devices have nothing behind them headless.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public partial class InputAction
    {
        readonly List<InputBinding> m_Bindings = new List<InputBinding>();
        bool m_Enabled;

        static readonly List<WeakReference<InputAction>> s_Actions = new List<WeakReference<InputAction>>();

        public InputAction(string name = null)
        {
            this.name = name;
            s_Actions.Add(new WeakReference<InputAction>(this));
        }

        public string name { get; }

        internal InputActionMap actionMap { get; set; }

        public IReadOnlyList<InputBinding> bindings
        {
            get { return m_Bindings; }
        }

        internal void AddBinding(InputBinding binding)
        {
            m_Bindings.Add(binding);
        }

        // Enabled by itself or through its map.
        public bool enabled
        {
            get { return m_Enabled || (actionMap != null && actionMap.enabled); }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            m_Enabled = true;
        }

        public void Disable()
        {
            m_Enabled = false;
        }

        // Called by the frame loop before the scripts update: the keys the host pressed or released since the last frame.
        internal static void PollAll()
        {
            s_Actions.RemoveAll(r => !r.TryGetTarget(out _));
            foreach (WeakReference<InputAction> r in s_Actions.ToArray())
            {
                if (r.TryGetTarget(out InputAction action) && action.enabled) action.Poll();
            }
        }

        void Poll()
        {
            foreach (InputBinding binding in m_Bindings)
            {
                const string keyboard = "<Keyboard>/";
                if (binding.path == null || !binding.path.StartsWith(keyboard, StringComparison.OrdinalIgnoreCase)) continue;
                if (!Enum.TryParse(binding.path.Substring(keyboard.Length), true, out Key key)) continue;
                Controls.KeyControl control = Keyboard.current[key];
                CallbackContext context = new CallbackContext(this, control);
                if (control.wasPressedThisFrame)
                {
                    started?.Invoke(context);
                    performed?.Invoke(context);
                }
                else if (control.wasReleasedThisFrame)
                {
                    canceled?.Invoke(context);
                }
            }
        }
    }
}
