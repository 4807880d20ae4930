// Stand-in for UnityEngine.Rendering.CameraEvent (Unity engine): where a command buffer runs in a camera's frame.
namespace UnityEngine.Rendering
{
    public enum CameraEvent
    {
        AfterForwardAlpha = 15
    }
}
