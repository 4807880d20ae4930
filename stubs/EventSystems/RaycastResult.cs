// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI event system): one object a UI raycast hit.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
