// Stand-in for UnityEngine.UI.LayoutElement (Unity UI): a layout group's settings for one child; no layout is computed headless.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public virtual bool ignoreLayout { get; set; }
    }
}
