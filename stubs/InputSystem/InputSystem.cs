// Stand-in for UnityEngine.InputSystem.InputSystem (Unity Input System): the devices (the host's keyboard and mouse, and the
// devices the host adds) and the registered processor and interaction types, by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        internal static readonly Keyboard s_Keyboard = new Keyboard();
        internal static readonly Mouse s_Mouse = new Mouse();
        internal static readonly Dictionary<string, Type> s_Processors = new Dictionary<string, Type>();
        internal static readonly Dictionary<string, Type> s_Interactions = new Dictionary<string, Type>();
        static readonly List<InputDevice> s_Added = new List<InputDevice>();

        public static IReadOnlyList<InputDevice> devices
        {
            get { return new List<InputDevice> { s_Keyboard, s_Mouse }.Concat(s_Added).ToList(); }
        }

        // A device the host plugs in (a joystick ...), under the name the system gives it.
        public static TDevice AddDevice<TDevice>(string name) where TDevice : InputDevice
        {
            TDevice device = (TDevice)Activator.CreateInstance(typeof(TDevice), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { name }, null);
            s_Added.Add(device);
            return device;
        }

        public static void RemoveDevice(InputDevice device)
        {
            s_Added.Remove(device);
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
