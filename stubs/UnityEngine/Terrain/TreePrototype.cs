// Stand-in for UnityEngine.TreePrototype (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public sealed class TreePrototype
    {
    }
}
