// Stand-in for UnityEngine.EventSystems.BaseInputModule (Unity UI event system): turns device input into UI events; headless the host sends them instead.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }
}
