// Stand-in for UnityEngine.EventSystems.IScrollHandler (Unity UI event system): the scroll wheel over the object.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
