// The start's mouse, keyboard and hosting page: a click, typing, a key, or a message as a page delivers it (public methods only).
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class UserInput
    {
        /// <summary>Presses the named object's button or toggle as a pointer click would; null when done, else why not.</summary>
        public static string Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) return "no active object named " + name;
            var nova = go.GetComponent<NovaSamples.UIControls.Button>();
            if (nova != null)
            {
                nova.SimulateClick();
                return null;
            }
            var novaToggle = go.GetComponent<NovaSamples.UIControls.Toggle>();
            if (novaToggle != null)
            {
                novaToggle.ToggledOn = !novaToggle.ToggledOn;
                return null;
            }
            if (go.GetComponents<Component>().OfType<IPointerClickHandler>().Any())
            {
                var data = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                return null;
            }
            return name + " has nothing to click";
        }

        /// <summary>Fills the named object's text field as typing would: focus, the text, then focus lost (which ends the edit).</summary>
        public static string Type(string name, string text)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) return "no active object named " + name;
            var tmp = go.GetComponent<TMP_InputField>();
            if (tmp != null)
            {
                ExecuteEvents.Execute(go, new BaseEventData(EventSystem.current), ExecuteEvents.selectHandler);
                tmp.text = text;
                ExecuteEvents.Execute(go, new BaseEventData(EventSystem.current), ExecuteEvents.deselectHandler);
                return null;
            }
            var field = go.GetComponent<UnityEngine.UI.InputField>();
            if (field != null)
            {
                ExecuteEvents.Execute(go, new BaseEventData(EventSystem.current), ExecuteEvents.selectHandler);
                field.text = text;
                ExecuteEvents.Execute(go, new BaseEventData(EventSystem.current), ExecuteEvents.deselectHandler);
                return null;
            }
            var nova = go.GetComponentInChildren<NovaSamples.UIControls.TextField>();
            if (nova != null)
            {
                var focus = nova.GetComponentInParent<NovaSamples.UIControls.TextFieldSelector>() ?? nova.GetComponentInChildren<NovaSamples.UIControls.TextFieldSelector>();
                focus?.GetFocus();
                nova.Text = text;
                focus?.RemoveFocus();
                return null;
            }
            return name + " has no text field";
        }

        /// <summary>
        /// Presses a key (a KeyCode name: M, Escape, A) with the modifier keys named held (LeftControl for Ctrl+A) through
        /// the keyboard the Input System reads, for one frame, then lets them go.
        /// </summary>
        public static string Key(string key, params string[] modifiers)
        {
            KeyCode[] keys = new KeyCode[modifiers.Length + 1];
            string[] names = modifiers.Append(key).ToArray();
            for (int i = 0; i < names.Length; i++)
            {
                if (!System.Enum.TryParse(names[i], true, out keys[i]) || int.TryParse(names[i], out _)) return "no key named " + names[i];
            }
            foreach (KeyCode k in keys) Input.SetKey(k, true);
            EngineHost.Frame();
            foreach (KeyCode k in keys) Input.SetKey(k, false);
            return null;
        }

        /// <summary>
        /// Delivers a message as a hosting page does (SendMessage with one argument), to public methods alone. No message
        /// opens an app: a launcher tab, a sub-app switch or the scene loader opens one only by its click, behind its
        /// licence check.
        /// </summary>
        public static string Send(string name, string method, string argument)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) return "no active object named " + name;
            MonoBehaviour[] scripts = go.GetComponents<MonoBehaviour>();
            if (scripts.Any(s => s is LiftPlanningAppTab || s is ChangeSubApp || s is GalraTix.LoadGalraTix || s is IXTELIXSceneLoader))
                return name + " opens an app: only its click does, behind the licence check";
            bool received = false;
            foreach (MonoBehaviour script in scripts)
            {
                MethodInfo m = script.GetType().GetMethods().OrderByDescending(x => x.GetParameters().Length).FirstOrDefault(x => x.Name == method && (x.GetParameters().Length == 0
                    || argument != null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(string)));
                if (m == null) continue;
                received = true;
                try
                {
                    m.Invoke(script, m.GetParameters().Length == 0 ? null : new object[] { argument });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException, script);
                }
            }
            return received ? null : name + " has no public method " + method;
        }
    }
}
