// Stand-in for Battlehub.UIControls.DockPanels.LayoutInfo (runtime-editor asset): a node of a dock layout: a window tab, a group of tabs, or a split of two layouts.
using UnityEngine;

namespace Battlehub.UIControls.DockPanels
{
    public class LayoutInfo
    {
        public Transform Content;
        public string Header;
        public Sprite Icon;
        public string Tooltip;
        public bool CanDrag = true;
        public bool CanClose = true;

        public LayoutInfo[] TabGroup;

        public bool IsVertical;
        public LayoutInfo Child0;
        public LayoutInfo Child1;
        public float Ratio;

        public LayoutInfo(Transform content, string header = null, Sprite icon = null, bool canDrag = true, bool canClose = true)
        {
            Content = content;
            Header = header;
            Icon = icon;
            CanDrag = canDrag;
            CanClose = canClose;
        }

        public LayoutInfo(LayoutInfo[] tabGroup)
        {
            TabGroup = tabGroup;
        }

        public LayoutInfo(bool isVertical, LayoutInfo child0, LayoutInfo child1, float ratio = 0.5f)
        {
            IsVertical = isVertical;
            Child0 = child0;
            Child1 = child1;
            Ratio = ratio;
        }
    }
}
