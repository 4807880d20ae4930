/*
 * Abstract base for text-field components. It finds its Nova TextField and TextFieldSelector among
 * its children, inactive ones included, on first use, and hooks their focus and text events in
 * Awake, unhooking them in OnDestroy. Subclasses supply units, display formatting and text-change
 * handling through virtual hooks. On focus the base class strips the units so the raw number is
 * edited; it calls UpdateDisplayValue on focus loss and after SetValue. Tab and Shift+Tab move
 * focus through every field of this type in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraRix.Utilities;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.InputSystem;

public abstract class IXTELIXInputField : MonoBehaviour, IHaveLabel
{
    protected TextField textField;
    private TextFieldSelector fieldSelector;
    private string startValue = "";
    protected bool interactable = true;

    [SerializeField]protected string _labelText;
    [SerializeField]protected string _inputValue;
    [SerializeField]protected TextBlock label;

    public TextField TextField
    {
        get
        {
            if (textField == null)
            {
                textField = GetComponentInChildren<TextField>(true);
            }
            return textField;
        }
        set { textField = value; }
    }
    public TextFieldSelector FieldSelector
    {
        get
        {
            if (fieldSelector == null)
            {
                fieldSelector = GetComponentInChildren<TextFieldSelector>(true);
            }
            return fieldSelector;
        }
        set { fieldSelector = value; }
    }
    public bool Interactable
    {
        // The getter reads the Interactable on the TextField's object. The setter changes the
        // first Interactable found among all children and dims the ClipMask tint to half alpha
        // when disabled.
        get { return TextField.GetComponent<Nova.Interactable>().enabled; }
        set
        {
            interactable = value;
            GetComponentInChildren<Nova.Interactable>(true).enabled = interactable;
            ClipMask mask = GetComponent<ClipMask>();
            var color = mask.Tint;
            color.a = (interactable) ? 1.0f : .5f;
            mask.Tint = color;
        }
    }
    public TextBlock Label => label;
    protected virtual void Awake()
    {
        FieldSelector.OnFocused += OnFocused;
        FieldSelector.OnFocusLost += OnFocusLost;
        TextField.OnTextChanged += OnTextChanged;
    }
    protected virtual void OnDestroy()
    {
        FieldSelector.OnFocused -= OnFocused;
        FieldSelector.OnFocusLost -= OnFocusLost;
        TextField.OnTextChanged -= OnTextChanged;
    }
    protected virtual void OnTextChanged()
    {
    }
    protected virtual void OnFocused()
    {
        Debug.Log("Got Focus");
        IXTELIXFieldTabbing.ActiveIXTELIXInputField = this;
        string CurrentUnits = GetUnits();
        // Strips the unit suffix before editing: with units "ft", a text of "10ft" becomes "10".
        // The base GetUnits returns an empty string, so nothing is stripped unless a subclass
        // overrides it.
        if (!string.IsNullOrEmpty(CurrentUnits) && TextField.Text.Contains(CurrentUnits))
        {
            TextField.Text = TextField.Text.Replace(CurrentUnits, "");
        }
        startValue = TextField.Text;
        FieldSelector.SelectAllText();
    }
    protected virtual void OnFocusLost()
    {
        UpdateDisplayValue();
        FieldSelector.UnSelectAllText();
    }

    public virtual void SetValue(string value, bool sendNotification = false)
    {
        TextField.Text = value;
        UpdateDisplayValue();
        
    }
    protected virtual void UpdateDisplayValue()
    {
        
    }

    protected virtual string GetLabel()
    {
        return "";
    }

    protected virtual string GetUnits()
    {
        return "";
    }

    protected virtual void ShowTooltip()
    {
    }

    protected float GetNumbersOnly(string text)
    {
        // Keeps only digits and dots, then drops dots from the right until one remains. For
        // example, "1.2.3 m" becomes "1.23" and parses as 1.23; text with no digits or dots gives
        // 0.
        string input = new string(text.Where(c => char.IsDigit(c)||c =='.').ToArray());
        while (input.Count(x => x == '.') > 1)
        {
            input = input.Remove(input.LastIndexOf('.'), 1);
        }
        return (string.IsNullOrEmpty(input)) ? 0 : float.Parse(input);
    }

    public void SetLabel(string text)
    {
        label.Text = text;
    }

    private void OnValidate()
    {
        // Runs when the inspector values are loaded or changed, pushing any non-empty serialized
        // value and label text into the field.
        if (!string.IsNullOrEmpty(_inputValue))
        {
            SetValue(_inputValue);
        }

        if (!string.IsNullOrEmpty(_labelText))
        {
            SetLabel(_labelText);
        }
    }

    protected void Tab()
    {
        // Shift must be held while Tab goes down this frame to move backward; Tab alone moves
        // forward.
        if(InputUtils.GetKey(Key.LeftShift) && InputUtils.GetKeyDown(Key.Tab))
        {
            SelectPreviousField();
            Debug.Log("Shift Tab");
        }
        else if(InputUtils.GetKeyDown(Key.Tab))
        {
            SelectNextField();
            Debug.Log("Shift only");
        }
    }

    protected void SelectNextField()
    {
        IXTELIXInputField[] fields = FindObjectsOfType<IXTELIXInputField>();
        FieldSelector.RemoveFocus();
        // The order is whatever FindObjectsOfType returns. With three fields, the one at index 2
        // wraps to index 0, and a field missing from the array (index -1) also sends focus to
        // index 0.
        int index = Array.IndexOf(fields, this);
        if (index < fields.Length - 1)
            fields[index + 1].FieldSelector.GetFocus();
        else
            fields[0].FieldSelector.GetFocus();
    }

    protected void SelectPreviousField()
    {
        IXTELIXInputField[] fields = FindObjectsOfType<IXTELIXInputField>();
        FieldSelector.RemoveFocus();
        int index = Array.IndexOf(fields, this);
        if (index > 0)
            fields[index - 1].FieldSelector.GetFocus();
        else
            fields[fields.Length - 1].FieldSelector.GetFocus();
    }


}
