// Stand-in for UnityEngine.InputSystem.InputControl (Unity Input System): a named control of a device (a key, a button, a stick ...).
namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        InputDevice m_Device;

        protected InputControl(string name, InputDevice device)
        {
            this.name = name;
            m_Device = device;
        }

        public string name { get; }

        public string shortDisplayName { get; protected set; }

        public InputDevice device
        {
            get { return m_Device ?? (InputDevice)this; }
        }
    }
}
