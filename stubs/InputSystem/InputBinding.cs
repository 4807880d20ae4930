// Stand-in for UnityEngine.InputSystem.InputBinding (Unity Input System): one binding of an action, as the strings the actions file gives.
namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public string path { get; set; }
        public string action { get; set; }
        public string interactions { get; set; }
        public string processors { get; set; }
    }
}
