// Stand-in for UnityEngine.XR.XRDisplaySubsystem (Unity engine, XR): a headset display; none exists headless.
namespace UnityEngine.XR
{
    public class XRDisplaySubsystem : UnityEngine.SubsystemsImplementation.SubsystemWithProvider
    {
        XRDisplaySubsystem()
        {
        }
    }
}
