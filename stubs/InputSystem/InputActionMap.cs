// Stand-in for UnityEngine.InputSystem.InputActionMap (Unity Input System): a named set of actions, enabled and disabled together.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        public InputActionAsset asset { get; internal set; }

        public IReadOnlyList<InputAction> actions
        {
            get { return m_Actions; }
        }

        public bool enabled { get; private set; }

        internal InputAction AddAction(string name)
        {
            InputAction action = new InputAction(name) { actionMap = this };
            m_Actions.Add(action);
            return action;
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction found = m_Actions.Find(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase));
            if (found == null && throwIfNotFound) throw new ArgumentException("No action '" + actionNameOrId + "' in map '" + name + "'");
            return found;
        }

        /// <summary>
        /// Sets only the flag; Unity also enables each action in the map.
        /// </summary>
        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
        }
    }
}
