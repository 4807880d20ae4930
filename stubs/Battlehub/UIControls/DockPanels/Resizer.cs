// Stand-in for Battlehub.UIControls.DockPanels.Resizer (runtime-editor asset): the splitter between regions and its resize events; headless, nothing drags it.
using System;
using UnityEngine;

namespace Battlehub.UIControls.DockPanels
{
    public class Resizer : MonoBehaviour
    {
        public static event Action<Resizer, Region> BeginResize;
        public static event Action<Resizer, Region> Resize;
    }
}
