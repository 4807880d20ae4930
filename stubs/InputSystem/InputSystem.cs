// Stand-in for UnityEngine.InputSystem.InputSystem (Unity Input System): the devices (the host's keyboard and mouse) and the
// registered processor and interaction types, by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        internal static readonly Keyboard s_Keyboard = new Keyboard();
        internal static readonly Mouse s_Mouse = new Mouse();
        static readonly Dictionary<string, Type> s_Processors = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> s_Interactions = new Dictionary<string, Type>();

        public static IReadOnlyList<InputDevice> devices
        {
            get { return new InputDevice[] { s_Keyboard, s_Mouse }; }
        }

        // Registered under the type's name less "Processor", as bindings name it.
        public static void RegisterProcessor<T>(string name = null)
        {
            s_Processors[name ?? Trim(typeof(T).Name, "Processor")] = typeof(T);
        }

        public static void RegisterInteraction<T>(string name = null)
        {
            s_Interactions[name ?? Trim(typeof(T).Name, "Interaction")] = typeof(T);
        }

        static string Trim(string name, string suffix)
        {
            return name.EndsWith(suffix) ? name.Substring(0, name.Length - suffix.Length) : name;
        }
    }
}
