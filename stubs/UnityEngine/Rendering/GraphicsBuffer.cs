// Stand-in for UnityEngine.GraphicsBuffer (Unity engine): a GPU data buffer. The files only import it
// (`using static`); nothing is held.
namespace UnityEngine
{
    public sealed class GraphicsBuffer
    {
        GraphicsBuffer()
        {
        }
    }
}
