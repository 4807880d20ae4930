// Stand-in for the runtime-editor asset's drag-and-drop service (Battlehub.RTCommon): its events; headless, no pointer drags an item.
using System;
using UnityEngine.EventSystems;

namespace Battlehub.RTCommon
{
    public class DragDrop : IDragDrop
    {
        public event Action<PointerEventData> BeginDrag;
        public event Action<PointerEventData> Drag;
        public event Action<PointerEventData> Drop;
    }
}
