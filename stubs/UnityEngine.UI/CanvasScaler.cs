// Stand-in for UnityEngine.UI.CanvasScaler (Unity UI): scales a canvas to the screen; the program only looks it up, nothing is scaled headless.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
    }
}
