// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI event system): a click (press and release) on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
