// Stand-in for UnityEngine.DetailPrototype (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public sealed class DetailPrototype
    {
    }
}
