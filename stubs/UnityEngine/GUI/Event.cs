// Stand-in for UnityEngine.Event (Unity engine, immediate-mode GUI): the GUI event being handled. The headless host
// runs no OnGUI, so current stays null unless a caller sets one.
namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public EventModifiers modifiers { get; set; }

        public EventType GetTypeForControl(int controlID) { return type; }

        public void Use() { type = EventType.Used; }
    }
}
