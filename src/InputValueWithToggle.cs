/*
 * Wraps a toggle, a label and a text input as one row. Its properties read and write those UI
 * components directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InputValueWithToggle : MonoBehaviour
{
    [SerializeField]private Toggle toggle;
    [SerializeField]private TextMeshProUGUI label;
    [SerializeField]private TMP_InputField _value;

    public bool IsOn
    {
        get => toggle.isOn;
        set => toggle.isOn = value;
    }
    
    public string Label
    {
        get => label.text;
        set => label.text = value;
    }
    
    public string Value
    {
        get => _value.text;
        set => _value.text = value;
    }

    /// <summary>
    /// The two interactable properties can only be set, not read.
    /// </summary>
    public bool ToggleInteractable
    {
        set => toggle.interactable = value;
    }
    
    public bool ValueInteractable
    {
        set => _value.interactable = value;
    }
}
