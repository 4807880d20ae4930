// Stand-in for UnityEngine.InputSystem.InputAction (Unity Input System): a named action with its bindings (kept as path strings)
// and its started/performed/canceled events. An enabled action bound to a keyboard key ("<Keyboard>/a", or a key with a modifier held)
// is started and performed on the frame the host presses that key, and canceled when it is released; other devices have nothing
// behind them headless.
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
            for (int i = 0; i < m_Bindings.Count; i++)
            {
                if (m_Bindings[i].isPartOfComposite) continue;
                Controls.ButtonControl control = KeyOf(m_Bindings[i].path);
                // A key with modifiers ("OneModifier"): its key part counts while each "modifier" part is held.
                bool held = true;
                for (int p = i + 1; m_Bindings[i].isComposite && p < m_Bindings.Count && m_Bindings[p].isPartOfComposite; p++)
                {
                    Controls.ButtonControl part = KeyOf(m_Bindings[p].path);
                    if (m_Bindings[p].name == "modifier") held &= part != null && part.isPressed;
                    else control = part;
                }
                if (control == null || !held) continue;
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

        // The keyboard control a binding path names ("<Keyboard>/a", "<Keyboard>/ctrl"); null for other devices.
        static Controls.ButtonControl KeyOf(string path)
        {
            const string keyboard = "<Keyboard>/";
            if (path == null || !path.StartsWith(keyboard, StringComparison.OrdinalIgnoreCase)) return null;
            string name = path.Substring(keyboard.Length);
            if (name.Equals("ctrl", StringComparison.OrdinalIgnoreCase)) return Keyboard.current.ctrlKey;
            return Enum.TryParse(name, true, out Key key) ? Keyboard.current[key] : null;
        }
    }
}
