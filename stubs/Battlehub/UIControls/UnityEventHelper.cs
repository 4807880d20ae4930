// Stand-in for Battlehub.UIControls.UnityEventHelper (runtime-editor asset): adds or removes a listener on an event of a control, skipping a missing control.
using System;
using UnityEngine.Events;

namespace Battlehub.UIControls
{
    public static class UnityEventHelper
    {
        public static void AddListener<T, TArg>(T control, Func<T, UnityEvent<TArg>> getEvent, UnityAction<TArg> action) where T : class
        {
            if (control != null)
            {
                getEvent(control).AddListener(action);
            }
        }

        public static void RemoveListener<T, TArg>(T control, Func<T, UnityEvent<TArg>> getEvent, UnityAction<TArg> action) where T : class
        {
            if (control != null)
            {
                getEvent(control).RemoveListener(action);
            }
        }
    }
}
