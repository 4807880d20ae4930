// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI event system): a pointer press on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
