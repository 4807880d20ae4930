/*
 * Binds runtime-editor property editors to members of a target object with localized labels, hooks
 * UI controls (input fields, toggles, dropdowns, buttons) to callbacks that run through the
 * FunctionDelayer queue, and switches unit fields and labels between metric and imperial. Most
 * binding overloads do the same three steps: skip a null editor, resolve the label through
 * ILocalization.GetString(key, fallback), and call Init. CreateAllProperties and
 * CreateStringProperties match child editors to panel properties by GameObject name through
 * reflection, so an editor's name must equal a property name. Lambda overloads turn an expression
 * into its MemberInfo through MemberOf. UpdateEditors and UpdateLabels find their targets by Unity
 * tag.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Battlehub;
using Battlehub.RTEditor;
using UnityEngine;
using Battlehub.RTCommon;
using TMPro;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;

public static class BHPropertyUtil
{
    /// <summary>
    /// Each type-specific overload below repeats this body. The concrete first parameter lets a
    /// call with that editor type bind here. The final true sits where the enableUndo overload
    /// passes its flag.
    /// </summary>
    public static void CreateProperty(FloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(FeetMetersFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(CustomFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(StringCustomEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(InchCmFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(AngleFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(LbsTonsFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(NoUnitsFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(PressureFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(VariablePressureFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(PsfKpaFloatEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(IntEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(StringEditor _editor,object target,PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(BoolEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(ColorEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(EnumEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(Vector3Editor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    public static void CreateProperty(DropDownEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }
    
    /// <summary>
    /// Waits one frame before searching, so a dropdown created under trans during this frame is
    /// still found. trans is checked again inside the callback because the object may be destroyed
    /// during that frame.
    /// </summary>
    public static void OnEndEditListenerToEnumField(this Transform trans, System.Action _action, bool recordAction = false)
    {
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionOneFrame(() =>
        {
            if (trans != null)
            {
                // The selected index is ignored, and _action is queued with DelayFunction at delay
                // 0 rather than called inside the dropdown's event.
                UnityAction<int> _updateAction = (a) =>
                {
                    IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);
                };
                // Finds the first TMP_Dropdown on trans or its active children. If none is found,
                // nothing is hooked.
                TMP_Dropdown enumField = trans.GetComponentInChildren<TMP_Dropdown>();
                if (enumField != null)
                {
                    enumField.onValueChanged.AddListener(_updateAction);
                }
            }
        });
    }
    /// <summary>
    /// Hooks the dropdown at once, with no one-frame wait. A null tMP_Dropdown throws
    /// NullReferenceException on onValueChanged.
    /// </summary>
    public static void OnEndEditListenerToEnumField(this TMP_Dropdown tMP_Dropdown, System.Action _action, bool recordAction = false)
    {
            UnityAction<int> _updateAction = (a) =>
            {
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);
            };
            tMP_Dropdown.onValueChanged.AddListener(_updateAction);
    }
    public static void OnEndEditListenerToIF(this Transform trans, System.Action _action, bool recordAction = false)
    {
        UnityAction<string> _updateAction = (a) =>
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);

        };
        TMP_InputField inputField = trans.GetComponentInChildren<TMP_InputField>();
        if (inputField != null)
        {
            // When recording is requested and URILibrary.RequiresServer is false, ending an edit
            // also queues A1ABHEventController.BeginRecordTransform.
            if (recordAction && !URILibrary.RequiresServer)
            {
                UnityAction<string> _recordAction = (a) =>
                {

                    IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(
                        IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform
                        , 0);


                };
                inputField.onEndEdit.AddListener(_recordAction);
            }

            // Looks for editors only on trans's own GameObject, whereas the input field may sit on
            // a child. The first match wins, in the order CustomFloatEditor, FloatEditor,
            // IntEditor, StringEditor, StringCustomEditor. _action replaces that editor's
            // OnEndEditAction and does not go through the delayed listener.
            if (trans.gameObject.GetComponent<CustomFloatEditor>() != null)
            {
                trans.gameObject.GetComponent<CustomFloatEditor>().OnEndEditAction = _action;
            }
           else if (trans.gameObject.GetComponent<FloatEditor>() != null)
            {
                trans.gameObject.GetComponent<FloatEditor>().OnEndEditAction = _action;
            }
            else if (trans.gameObject.GetComponent<IntEditor>() != null)
            {
                trans.gameObject.GetComponent<IntEditor>().OnEndEditAction = _action;
            }
            else if (trans.gameObject.GetComponent<StringEditor>() != null)
            {
                trans.gameObject.GetComponent<StringEditor>().OnEndEditAction = _action;
            }
            else if (trans.gameObject.GetComponent<StringCustomEditor>() != null)
            {
                trans.gameObject.GetComponent<StringCustomEditor>().OnEndEditAction = _action;
            }
            else
            {
                // Only when none of those editors is present does onEndEdit get the delayed
                // _action. Here the entered text is ignored.
                inputField.onEndEdit.AddListener(_updateAction);

            }
            
            // Runs after the editor choice under the same condition as the earlier block and adds
            // another BeginRecordTransform listener on onEndEdit.
            if (recordAction && !URILibrary.RequiresServer)
            {
                UnityAction<string> _recordAction = (a) =>
                {

                    IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(
                        IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform
                        , 0);


                };
                inputField.onEndEdit.AddListener(_recordAction);

            }
        }
    }

    /// <summary>
    /// Every toggle change queues _action, whatever the new value. With no Toggle on trans or its
    /// active children, nothing is hooked.
    /// </summary>
    public static void OnEndEditListenerToToggle(this Transform trans, System.Action _action, bool recordAction = false)
    {
        UnityAction<bool> _updateAction = (a) =>
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);

        };
        Toggle toggle = trans.GetComponentInChildren<Toggle>();
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(_updateAction);
        }
    }
    /// <summary>
    /// Not an extension method. It searches trans and its children for the first Button, and each
    /// click queues _action.
    /// </summary>
    public static void OnEndEditListenerToButton(Transform trans, System.Action _action,bool recordAction =false)
    {
        UnityAction _updateAction = () =>
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);

        };
        Button button= trans.GetComponentInChildren<Button>();
        if (button != null)
        {
         
            button.onClick.AddListener(_updateAction);

        }
    }
    /// <summary>
    /// Takes the button directly and ignores a null one.
    /// </summary>
    public static void OnEndEditListenerToButton(Button button, System.Action _action, bool recordAction = false)
    {
        UnityAction _updateAction = () =>
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(_action, 0);

        };
        if (button != null)
        {

            button.onClick.AddListener(_updateAction);

        }
    }


    /// <summary>
    /// Sets interactable on one control only, found in the order input field, toggle, dropdown. For
    /// example, a field holding both an input field and a toggle only has its input field changed.
    /// </summary>
    public static void EnableField(this Transform trans,bool _value)
    {
        TMP_InputField inputField = trans.GetComponentInChildren<TMP_InputField>();
        if (inputField != null)
        {
            inputField.interactable = _value;
            return;
        }
        Toggle toggle = trans.GetComponentInChildren<Toggle>();
        if (toggle != null)
        {
            toggle.interactable = _value;
            return;
        }
        TMP_Dropdown enumField = trans.GetComponentInChildren<TMP_Dropdown>();
        if (enumField != null)
        {
            enumField.interactable = _value;
            return;
        }
    }

    /// <summary>
    /// Converts the shown numbers of active GameObjects tagged "UnitField" through
    /// ConvertMetrics(true). FindGameObjectsWithTag throws UnityException if the tag is not
    /// defined. The TMP_InputField must be on the tagged object itself.
    /// </summary>
    public static void UpdateEditors(bool isInMeters = true)
    {
        var gobjs = GameObject.FindGameObjectsWithTag("UnitField").ToList();
        for (int i = 0; i < gobjs.Count; i++)
        {
            var inputfield = gobjs[i].GetComponent<TMP_InputField>();
            if (inputfield != null)
            {
                
                // Only IntegerNumber and DecimalNumber fields are rewritten; any other content
                // type keeps its text.
                if (inputfield.contentType == TMP_InputField.ContentType.IntegerNumber)
                {
                    var previousIntValue = 0;
                    // A failed parse leaves 0. For example, empty text becomes
                    // 0.ConvertMetrics(true). Parsing and ToString use the current culture's
                    // number format.
                    int.TryParse(inputfield.text, out previousIntValue);
                    inputfield.text = previousIntValue.ConvertMetrics(true).ToString();
                }
                else if (inputfield.contentType == TMP_InputField.ContentType.DecimalNumber)
                {
                    var previousvalue = 0f;
                    float.TryParse(inputfield.text, out previousvalue);
                    inputfield.text = previousvalue.ConvertMetrics(true).ToString();
                }
                
            }

        }

    }


    /// <summary>
    /// Rewrites unit text in three tag passes. UnitLabel swaps only the exact texts ft, in and ft/s
    /// against m, cm and m/s. Any other text is untouched, so a second call changes nothing. For
    /// example, "ft" under metric becomes "m", and a rerun leaves "m". WeightLabel and
    /// PressureLabel texts are overwritten outright.
    /// </summary>
    public static void UpdateLabels()
    {
        var gobjs = GameObject.FindGameObjectsWithTag("UnitLabel").ToList();
        for (int i = 0; i < gobjs.Count; i++)
        {
            TextMeshProUGUI lable;
            if (gobjs[i].TryGetComponent<TextMeshProUGUI>(out lable))
            {
                if (ExtensionMethods.IsMetric)
                {
                    if(lable.text == "ft")
                        lable.text = "m";
                    else if (lable.text == "in")
                        lable.text = "cm";
                    else if (lable.text == "ft/s")
                        lable.text = "m/s";

                }
                else { 
                    if(lable.text == "m")
                        lable.text = "ft";
                    else if (lable.text == "cm")
                        lable.text = "in";
                    else if (lable.text == "m/s")
                        lable.text = "ft/s";

                }
            }
        }

        gobjs = GameObject.FindGameObjectsWithTag("WeightLabel").ToList();
        for (int i = 0; i < gobjs.Count; i++)
        {
            TextMeshProUGUI lable;
            if (gobjs[i].TryGetComponent<TextMeshProUGUI>(out lable))
            {
                // Uses ExtensionMethods.IsMetric, not the SettingsManager units check that
                // WeightLabel() uses.
                lable.text = ExtensionMethods.IsMetric ?"T":"lbs";
            }
        }

        gobjs = GameObject.FindGameObjectsWithTag("PressureLabel").ToList();
        for (int i = 0; i < gobjs.Count; i++)
        {
            TextMeshProUGUI lable;
            if (gobjs[i].TryGetComponent<TextMeshProUGUI>(out lable))
            {
                lable.text = Pressure();
            }
        }

    }

    /// <summary>
    /// Compares SettingsManager's current Units value with Units.METRIC; any other value gives
    /// "lbs".
    /// </summary>
    public static string WeightLabel()
    {
        if (SettingsManager.Instance.CurrentSettings.Units == (int)Units.METRIC)
            return "T";
        else
            return "lbs" ;
    }
    /// <summary>
    /// Shared by UpdateLabels for every PressureLabel.
    /// </summary>
    public static string Pressure()
    {
        if (ExtensionMethods.IsMetric)
        {
            return "MPa";
        }
        else
        {
            return "psi";
        }
    }

    /// <summary>
    /// Includes inactive children, because of the true argument. Skips editors whose exact type is
    /// HeaderLabel (subclasses are not skipped) and ones named "EnableDisable". Each remaining
    /// editor binds to the panel's public property with the same case-sensitive name, looked up on
    /// the runtime type, so a derived panel's properties count. For example, an editor named
    /// "Length" binds to the panel's Length property. A miss logs an error and the loop goes on.
    /// </summary>
    public static void CreateAllProperties(this PanelManager panel)
    {
        PropertyEditor[] _props = panel.GetComponentsInChildren<PropertyEditor>(true);

        for (int i = 0; i < _props.Length; i++)
        {
            string propName = _props[i].name;
            if (_props[i].GetType() == typeof(HeaderLabel) || propName == "EnableDisable")
                continue;
            var prop = panel.GetType().GetProperty(propName);

            if (prop != null)
            {
                // Resolves to the PropertyEditor overload below, which builds its label from the
                // editor itself.
                CreateProperty(_props[i], panel, prop);
            }
            else
            {
                Debug.LogError("Property " + propName + " not found");
            }
        }
    }
    /// <summary>
    /// The localization key is the editor's GameObject name and the fallback is its current Label
    /// text. Label must be assigned, or reading its text throws. ILocalization is resolved from IOC
    /// on each call.
    /// </summary>
    public static void CreateProperty(PropertyEditor _editor, object target, PropertyInfo strongPropery)
    {
        if (_editor != null)
        {
            ILocalization localization = IOC.Resolve<ILocalization>();
            _editor.Init(target, strongPropery, localization.GetString(_editor.name, _editor.Label.text), true);
        }
    }

    /// <summary>
    /// Unlike CreateAllProperties, this skips inactive children and takes only editors whose exact
    /// type is StringEditor.
    /// </summary>
    public static void CreateStringProperties(PanelManager panel)
    {
        PropertyEditor[] _stringProps = panel.GetComponentsInChildren<PropertyEditor>();

        for (int i = 0; i < _stringProps.Length; i++)
        {
            if (_stringProps[i].GetType() == typeof(StringEditor))
            {
                string propName = _stringProps[i].name;
                System.Reflection.PropertyInfo prop = panel.GetType().GetProperty(propName);

                if (prop != null)
                {
                    // The cast makes overload resolution pick the StringEditor overload below.
                    CreateProperty(_stringProps[i] as StringEditor, panel, prop);
                }
                else
                {
                    Debug.LogError("Property " + propName + " not found");
                }
            }
        }
    }
    public static void CreateProperty(StringEditor _editor, object target, PropertyInfo strongPropery)
    {
        if (_editor != null)
        {
            ILocalization localization = IOC.Resolve<ILocalization>();
            _editor.Init(target, strongPropery, localization.GetString(_editor.name, _editor.Label.text), true);
        }
    }
    #region Binding by lambda
    /// <summary>
    /// The panels also bind an editor by a lambda naming the property (x => x.Length, or
    /// () => Length inside the panel) instead of a PropertyInfo; these forms find the property
    /// or field from the lambda and bind as the overloads above do.
    /// </summary>
    public static void CreateProperty<T>(this PropertyEditor _editor, T target, Expression<Func<T, object>> property, ILocalization m_localization, string ID, string Name)
    {
        // MemberOf runs only for a non-null editor, and Init receives whatever member the lambda
        // names.
        if (_editor != null)
            _editor.Init(target, MemberOf(property), m_localization.GetString(ID, Name), true);
    }

    /// <summary>
    /// Forwards enableUndo to Init instead of the fixed true the other overloads pass.
    /// </summary>
    public static void CreateProperty<T>(this PropertyEditor _editor, T target, bool enableUndo, Expression<Func<T, object>> property, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), localization.GetString(key, fallback), enableUndo);
    }

    /// <summary>
    /// Resolves ILocalization from IOC on each call instead of taking it as a parameter.
    /// </summary>
    public static void CreateProperty<T>(this PropertyEditor _editor, T target, Expression<Func<T, object>> property, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), IOC.Resolve<ILocalization>().GetString(key, fallback), true);
    }

    /// <summary>
    /// The label goes to Init as given, with no localization lookup.
    /// </summary>
    public static void CreateProperty<T>(this PropertyEditor _editor, T target, Expression<Func<T, object>> property, string label)
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), label, true);
    }

    /// <summary>
    /// Called on the panel: this.CreateProperty(editor, x => x.Length); the label is left as the
    /// editor has it.
    /// </summary>
    public static void CreateProperty<T>(this T target, PropertyEditor _editor, Expression<Func<T, object>> property) where T : PanelManager
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), null, true);
    }

    /// <summary>
    /// The lambda captures no parameter, so target must be the object that owns the named member.
    /// For example, () =&gt; Length written in a panel yields the Length property, and the panel is
    /// passed as target.
    /// </summary>
    public static void CreateProperty(this PropertyEditor _editor, object target, Expression<Func<object>> property, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), localization.GetString(key, fallback), true);
    }

    public static void CreateProperty(PropertyEditor _editor, object target, Expression<Func<object>> property, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, MemberOf(property), IOC.Resolve<ILocalization>().GetString(key, fallback), true);
    }

    public static void CreateProperty(this PropertyEditor _editor, object target, PropertyInfo strongPropery, ILocalization localization, string key, string fallback)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, localization.GetString(key, fallback), true);
    }

    public static void CreateProperty(this PropertyEditor _editor, object target, PropertyInfo strongPropery, string label)
    {
        if (_editor != null)
            _editor.Init(target, strongPropery, label, true);
    }

    /// <summary>
    /// Called on the panel: this.OnEndEditListenerToIF(editor.transform, handler).
    /// </summary>
    public static void OnEndEditListenerToIF(this PanelManager panel, Transform trans, System.Action _action)
    {
        // Forwards with recordAction left false, so no recording listener is added.
        OnEndEditListenerToIF(trans, _action);
    }

    public static void OnEndEditListenerToToggle(this PanelManager panel, Transform trans, System.Action _action)
    {
        OnEndEditListenerToToggle(trans, _action);
    }

    /// <summary>
    /// Goes to the Transform overload, so the dropdown is hooked one frame later.
    /// </summary>
    public static void OnEndEditListenerToEnumField(this PanelManager panel, Transform trans, System.Action _action)
    {
        OnEndEditListenerToEnumField(trans, _action);
    }

    /// <summary>
    /// The property a lambda on the panel names; name is the member's name in the saved data
    /// and is only used when the lambda names no property.
    /// </summary>
    public static PropertyInfo GetStrongPropertyInfo<T>(this T target, Expression<Func<T, object>> property, string name)
    {
        // When the lambda names a field, the as-cast gives null and the lookup falls back to name.
        // That lookup is case-insensitive, covers public and non-public instance properties, and
        // uses the static type T. For example, x => x.length names a field, so
        // GetProperty("Length") is tried. Names that differ only in case raise
        // AmbiguousMatchException.
        return MemberOf(property) as PropertyInfo ?? typeof(T).GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
    }

    private static MemberInfo MemberOf(LambdaExpression property)
    {
        Expression body = property.Body;
        // Func<..., object> boxes value-type members, wrapping the access in Convert nodes. For
        // example, x => x.Width with a float Width becomes Convert(x.Width). The loop peels every
        // such layer.
        while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
        {
            body = ((UnaryExpression)body).Operand;
        }
        // A body that is not a member access throws InvalidCastException here, for example x =>
        // x.GetWidth().
        return ((MemberExpression)body).Member;
    }
    #endregion
}
