// Stand-in for Battlehub.RTHandles.BaseHandleUnityEvent (runtime-editor asset): a handle's drag event, given the handle.
using UnityEngine.Events;

namespace Battlehub.RTHandles
{
    public class BaseHandleUnityEvent : UnityEvent<BaseHandle>
    {
    }
}
