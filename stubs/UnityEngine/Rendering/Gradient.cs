// Stand-in for UnityEngine.Gradient (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public class Gradient
    {
    }
}
