// Stand-in for UnityEngine.SubsystemsImplementation.SubsystemWithProvider (Unity engine): base of engine subsystems
// such as the XR display.
namespace UnityEngine.SubsystemsImplementation
{
    public abstract class SubsystemWithProvider
    {
    }
}
