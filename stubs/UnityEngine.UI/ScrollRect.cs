// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a scrolling view; the program only holds a reference to it, nothing scrolls headless.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
