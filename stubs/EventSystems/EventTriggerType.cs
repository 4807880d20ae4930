// Stand-in for UnityEngine.EventSystems.EventTriggerType (Unity UI event system): the events an EventTrigger entry answers (the engine's values).
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Scroll = 7,
        Select = 9,
        Deselect = 10,
        Submit = 15
    }
}
