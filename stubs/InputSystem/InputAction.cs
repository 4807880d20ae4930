// Stand-in for UnityEngine.InputSystem.InputAction (Unity Input System): a named action with its bindings (kept as path strings)
// and its started/performed/canceled events. Headless there is no device behind the bindings, so the events never run.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public partial class InputAction
    {
        readonly List<InputBinding> m_Bindings = new List<InputBinding>();
        bool m_Enabled;

        public InputAction(string name = null)
        {
            this.name = name;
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
    }
}
