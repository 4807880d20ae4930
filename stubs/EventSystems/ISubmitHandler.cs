// Stand-in for UnityEngine.EventSystems.ISubmitHandler (Unity UI event system): submit (Enter) while the object is selected.
namespace UnityEngine.EventSystems
{
    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }
}
