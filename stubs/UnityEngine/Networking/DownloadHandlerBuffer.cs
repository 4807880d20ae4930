// Stand-in for UnityEngine.Networking.DownloadHandlerBuffer (Unity engine): keeps the body in memory (data, text).
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
