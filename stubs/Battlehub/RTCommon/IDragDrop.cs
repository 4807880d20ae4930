// Stand-in for Battlehub.RTCommon.IDragDrop (runtime-editor asset): drag-and-drop of items from the editor's UI into a window.
using System;
using UnityEngine.EventSystems;

namespace Battlehub.RTCommon
{
    public interface IDragDrop
    {
        event Action<PointerEventData> BeginDrag;
        event Action<PointerEventData> Drag;
        event Action<PointerEventData> Drop;
    }
}
