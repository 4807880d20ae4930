// Stand-in for UnityEngine.EventSystems.ISelectHandler (Unity UI event system): the object becomes the selected one.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
