// Stand-in for UnityEngine.InputSystem.UI.InputSystemUIInputModule (Unity Input System): the UI input module of the input system;
// headless the host sends UI events itself. A file imports this namespace without naming its types.
using UnityEngine.EventSystems;

namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule : BaseInputModule
    {
    }
}
