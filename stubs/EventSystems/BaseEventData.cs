// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI event system): the data a UI event carries to its handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
