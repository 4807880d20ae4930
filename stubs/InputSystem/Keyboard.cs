// Stand-in for UnityEngine.InputSystem.Keyboard (Unity Input System): the keyboard; each key reads UnityEngine.Input's state for
// the same key (KeyCode), which the host sets; keys UnityEngine.KeyCode lacks are never pressed.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Keyboard : InputDevice
    {
        readonly Dictionary<Key, KeyControl> m_Keys = new Dictionary<Key, KeyControl>();

        internal Keyboard() : base("Keyboard")
        {
            ctrlKey = new ButtonControl("ctrl", this, Codes(Key.LeftCtrl, Key.RightCtrl));
            shiftKey = new ButtonControl("shift", this, Codes(Key.LeftShift, Key.RightShift));
        }

        /// <summary>
        /// Never null here; Unity gives null without a keyboard.
        /// </summary>
        public static Keyboard current
        {
            get { return InputSystem.s_Keyboard; }
        }

        public KeyControl this[Key key]
        {
            get
            {
                if (!m_Keys.TryGetValue(key, out KeyControl control))
                {
                    control = new KeyControl(key, this, Codes(key));
                    m_Keys[key] = control;
                }
                return control;
            }
        }

        public ButtonControl ctrlKey { get; }
        public ButtonControl shiftKey { get; }
        public KeyControl equalsKey { get { return this[Key.Equals]; } }
        public KeyControl minusKey { get { return this[Key.Minus]; } }

        // The KeyCode each key is called in UnityEngine.Input.
        static KeyCode[] Codes(params Key[] keys)
        {
            List<KeyCode> codes = new List<KeyCode>();
            foreach (Key key in keys)
            {
                string name = key switch
                {
                    Key.Enter => "Return",
                    Key.LeftCtrl => "LeftControl",
                    Key.RightCtrl => "RightControl",
                    Key.LeftMeta => "LeftCommand",
                    _ => key.ToString()
                };
                if (Enum.TryParse(name, out KeyCode code)) codes.Add(code);
            }
            return codes.ToArray();
        }
    }
}
