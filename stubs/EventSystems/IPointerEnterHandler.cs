// Stand-in for UnityEngine.EventSystems.IPointerEnterHandler (Unity UI event system): the pointer enters the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
