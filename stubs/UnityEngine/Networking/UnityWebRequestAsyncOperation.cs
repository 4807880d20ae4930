// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation (Unity engine): the operation a coroutine
// yields on while a web request runs; done when the request's background task has ended.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }

        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.isDone ? 1f : 0f; } }
    }
}
