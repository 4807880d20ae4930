// Stand-in for UnityEngine.EventSystems.IEventSystemHandler (Unity UI event system): the base of every event handler interface.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
