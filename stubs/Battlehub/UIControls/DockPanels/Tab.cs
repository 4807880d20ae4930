// Stand-in for Battlehub.UIControls.DockPanels.Tab (runtime-editor asset): the tab of one window in a dock region.
using UnityEngine;

namespace Battlehub.UIControls.DockPanels
{
    public class Tab : MonoBehaviour
    {
        public Transform Content;
        public bool CanClose = true;
        public bool CanMenuLock;
    }
}
