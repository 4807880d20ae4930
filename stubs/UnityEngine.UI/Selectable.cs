// Stand-in for UnityEngine.UI.Selectable (Unity UI): the base of the controls; interactable (also through parent CanvasGroups), colors, selection through the EventSystem.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        // Interactable, and no enabled CanvasGroup on it or its parents has interactable off.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>(true))
            {
                if (g.enabled && !g.interactable) return false;
            }
            return true;
        }

        // Makes this the event system's selected object (OnSelect runs); nothing without an event system.
        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es == null) return;
            es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }
    }
}
