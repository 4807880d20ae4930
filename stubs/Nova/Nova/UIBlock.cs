// Stand-in for Nova.UIBlock (Nova UI asset): holds a block's layout settings and delivers gestures to the handlers registered for their type; no layout or rendering.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nova
{
    public class UIBlock : MonoBehaviour
    {
        Length3 size;
        Length3 position;
        LengthBounds margin;
        ThreeD<AutoSize> autoSize;
        Alignment alignment;
        AutoLayout autoLayout;
        Color color = Color.white;
        bool visible = true;

        readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<object, ItemVisuals>>>> gestureHandlers =
            new Dictionary<Type, List<KeyValuePair<Delegate, Action<object, ItemVisuals>>>>();

        public ref Length3 Size { get { return ref size; } }
        public ref Length3 Position { get { return ref position; } }
        public ref LengthBounds Margin { get { return ref margin; } }
        public ref ThreeD<AutoSize> AutoSize { get { return ref autoSize; } }
        public ref Alignment Alignment { get { return ref alignment; } }
        public ref AutoLayout AutoLayout { get { return ref autoLayout; } }

        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        // Headless there is no layout engine: sizes and positions stay as they were set.
        public void CalculateLayout()
        {
        }

        public bool TrySetWorldPosition(Vector3 worldPosition)
        {
            transform.position = worldPosition;
            position.Value = transform.localPosition;
            return true;
        }

        public void AddGestureHandler<TGesture, TVisuals>(GestureHandler<TGesture, TVisuals> handler)
            where TGesture : struct
            where TVisuals : ItemVisuals
        {
            if (handler == null)
            {
                return;
            }
            if (!gestureHandlers.TryGetValue(typeof(TGesture), out var handlers))
            {
                handlers = new List<KeyValuePair<Delegate, Action<object, ItemVisuals>>>();
                gestureHandlers[typeof(TGesture)] = handlers;
            }
            handlers.Add(new KeyValuePair<Delegate, Action<object, ItemVisuals>>(handler,
                (evt, visuals) => handler((TGesture)evt, visuals as TVisuals)));
        }

        public void RemoveGestureHandler<TGesture, TVisuals>(GestureHandler<TGesture, TVisuals> handler)
            where TGesture : struct
            where TVisuals : ItemVisuals
        {
            if (handler != null && gestureHandlers.TryGetValue(typeof(TGesture), out var handlers))
            {
                int index = handlers.FindIndex(h => h.Key.Equals(handler));
                if (index >= 0)
                {
                    handlers.RemoveAt(index);
                }
            }
        }

        // Delivers a gesture (what a pointer would cause) to the handlers registered for its type,
        // with the visuals of the item view this block belongs to; a block whose Interactable is
        // disabled takes none.
        public void FireGesture<TGesture>(TGesture evt) where TGesture : struct
        {
            Interactable interactable = GetComponent<Interactable>();
            if ((interactable != null && !interactable.enabled) || !gestureHandlers.TryGetValue(typeof(TGesture), out var handlers))
            {
                return;
            }
            ItemView view = GetComponentInParent<ItemView>();
            ItemVisuals visuals = view != null ? view.Visuals : null;
            foreach (var handler in handlers.ToArray())
            {
                handler.Value(evt, visuals);
            }
        }
    }
}
