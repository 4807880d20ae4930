// Stand-in for UnityEngine.InputSystem.InputBinding (Unity Input System): one binding of an action, as the actions file gives it
// (a composite, such as a key with a modifier, is its head binding followed by its named parts).
namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public string path { get; set; }
        public string action { get; set; }
        public string interactions { get; set; }
        public string processors { get; set; }
        public string name { get; set; }
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }
    }
}
