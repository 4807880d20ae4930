// Stand-in for UnityEngine.EventSystems.IDeselectHandler (Unity UI event system): the object stops being the selected one.
namespace UnityEngine.EventSystems
{
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
}
