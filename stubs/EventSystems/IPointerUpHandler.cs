// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI event system): a pointer release on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
