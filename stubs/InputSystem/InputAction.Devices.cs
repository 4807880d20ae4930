// Stand-in for UnityEngine.InputSystem.InputAction (Unity Input System), the rest: how a device control's change reaches the
// actions bound to it. Each binding whose path names the control ("<Joystick>/stick") runs its processors ("PQStick",
// "PQButton(joystickID=2)") on the value, then its interaction ("JoystickFilter(joystickID=1)") decides the phase; with none, a
// value off zero performs the action and a return to zero cancels it. The handlers read the processed value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.InputSystem
{
    public partial class InputAction
    {
        // Processors and interactions keep their state between values, one set per binding.
        readonly Dictionary<int, object[]> m_Processors = new Dictionary<int, object[]>();
        readonly Dictionary<int, IInputInteraction> m_Interactions = new Dictionary<int, IInputInteraction>();
        readonly Dictionary<int, bool> m_Actuated = new Dictionary<int, bool>();

        internal static void ControlChanged(InputControl control)
        {
            foreach (Object o in Object.LiveObjectsInOrder())
            {
                if (!(o is InputActionAsset asset)) continue;
                foreach (InputActionMap map in asset.actionMaps)
                {
                    foreach (InputAction action in map.actions)
                    {
                        if (action.enabled) action.Evaluate(control);
                    }
                }
            }
        }

        void Evaluate(InputControl control)
        {
            for (int i = 0; i < m_Bindings.Count; i++)
            {
                if (!Binds(m_Bindings[i].path, control)) continue;
                object value = Value(control);
                if (!m_Processors.TryGetValue(i, out object[] processors))
                {
                    processors = Create(m_Bindings[i].processors, InputSystem.s_Processors);
                    m_Processors[i] = processors;
                }
                foreach (object processor in processors)
                {
                    MethodInfo process = processor.GetType().GetMethod("Process", new[] { value.GetType(), typeof(InputControl) });
                    value = process.Invoke(processor, new[] { value, control });
                }
                InputControl processed = value is Vector2 v ? new Held<Vector2>(control, v) : (InputControl)new Held<float>(control, (float)value);

                InputActionPhase phase;
                if (!m_Interactions.TryGetValue(i, out IInputInteraction interaction))
                {
                    object[] made = Create(m_Bindings[i].interactions, InputSystem.s_Interactions);
                    // Only the first interaction counts here; the Input System runs every
                    // interaction on a binding.
                    interaction = made.Length > 0 ? (IInputInteraction)made[0] : null;
                    m_Interactions[i] = interaction;
                }
                if (interaction != null)
                {
                    InputInteractionContext context = new InputInteractionContext(processed);
                    interaction.Process(ref context);
                    phase = context.phase;
                }
                else
                {
                    bool actuated = value is Vector2 w ? w != Vector2.zero : (float)value != 0f;
                    m_Actuated.TryGetValue(i, out bool was);
                    m_Actuated[i] = actuated;
                    phase = actuated ? InputActionPhase.Performed : was ? InputActionPhase.Canceled : InputActionPhase.Waiting;
                }
                // No started event is raised here; the Input System raises started before the
                // first performed of an actuation.
                if (phase == InputActionPhase.Performed) performed?.Invoke(new CallbackContext(this, processed));
                else if (phase == InputActionPhase.Canceled) canceled?.Invoke(new CallbackContext(this, processed));
            }
        }

        // "<Layout>/control": the device is of that layout (or derives from it) and the control has that name.
        static bool Binds(string path, InputControl control)
        {
            if (string.IsNullOrEmpty(path) || !path.StartsWith("<")) return false;
            int close = path.IndexOf('>');
            if (close < 0 || path.Substring(close + 1) != "/" + control.name || control.device == control) return false;
            string layout = path.Substring(1, close - 1);
            for (Type t = control.device.GetType(); t != null; t = t.BaseType)
            {
                if (t.Name == layout) return true;
            }
            return false;
        }

        static object Value(InputControl control)
        {
            if (control is InputControl<Vector2> v) return v.ReadValue();
            return ((InputControl<float>)control).ReadValue();
        }

        // "Name(field=value,...)" entries, comma separated, made from the registered types with their fields set.
        static object[] Create(string list, Dictionary<string, Type> registered)
        {
            List<object> made = new List<object>();
            if (string.IsNullOrEmpty(list)) return made.ToArray();
            foreach (string entry in Split(list))
            {
                int open = entry.IndexOf('(');
                string name = (open < 0 ? entry : entry.Substring(0, open)).Trim();
                // An unregistered name is skipped here; the Input System throws when it resolves
                // the binding.
                if (!registered.TryGetValue(name, out Type type)) continue;
                object instance = Activator.CreateInstance(type);
                if (open >= 0)
                {
                    foreach (string pair in entry.Substring(open + 1).TrimEnd(')').Split(','))
                    {
                        string[] kv = pair.Split('=');
                        FieldInfo field = type.GetField(kv[0].Trim());
                        if (field != null) field.SetValue(instance, Convert.ChangeType(kv[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
                    }
                }
                made.Add(instance);
            }
            return made.ToArray();
        }

        static IEnumerable<string> Split(string list)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') depth++;
                else if (list[i] == ')') depth--;
                else if (list[i] == ',' && depth == 0)
                {
                    yield return list.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return list.Substring(start);
        }

        // The value a binding's processors gave, read as if from the control (its device and name).
        sealed class Held<T> : InputControl<T> where T : struct
        {
            readonly T m_Value;

            internal Held(InputControl control, T value) : base(control.name, control.device)
            {
                m_Value = value;
            }

            public override T ReadValue()
            {
                return m_Value;
            }
        }
    }
}
