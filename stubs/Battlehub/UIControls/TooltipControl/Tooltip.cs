// Stand-in for Battlehub.UIControls.TooltipControl.Tooltip (runtime-editor asset): the hint text of a control and the layer it is shown on; headless it is not shown.
using UnityEngine;

namespace Battlehub.UIControls.TooltipControl
{
    public class Tooltip : MonoBehaviour
    {
        public string Text;
        public RectTransform Layer;
    }
}
