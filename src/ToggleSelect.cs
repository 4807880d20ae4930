/*
 * Wraps a child Toggle and its TextMeshPro label so that a list can set the label, the group, the
 * selection and a change callback in one call. The radio overload also keeps the RadioButtonModel
 * it was built from, and its name becomes the label.
 */
using static BackendUIModel;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ToggleSelect : MonoBehaviour
{
    private TextMeshProUGUI labelText;
    private Toggle toggle;
    public string label { get { return labelText.text; } }

    public RadioButtonModel radioButtonModel { get; private set; }

    public bool selected
    {
        get { return toggle.isOn; }
        set { toggle.isOn = value; }
    }

    private void OnEnable()
    {
        labelText = GetComponentInChildren<TextMeshProUGUI>();
        toggle = GetComponentInChildren<Toggle>();

        toggle.onValueChanged.AddListener(x =>
        {
            // Assigns back the value the toggle already holds.
            selected = x;
        });
    }

    private void OnDisable()
    {
        // Removes every listener, including the callbacks added by InitializeToggle, so after a
        // disable and re-enable only the OnEnable listener is attached again.
        toggle.onValueChanged.RemoveAllListeners();
    }

    public void InitializeToggle(string label, Action<bool> onValueChanged, ToggleGroup toggleGroup = null)
    {
        // The components are fetched here too, because this may be called before OnEnable has run.
        if (labelText == null)
        {
            labelText = GetComponentInChildren<TextMeshProUGUI>();
        }

        if (toggle == null)
        {
            toggle = GetComponentInChildren<Toggle>();
        }

        if (toggleGroup != null)
        {
            toggle.group = toggleGroup;
        }

        labelText.text = label;

        toggle.onValueChanged.AddListener(x =>
        {
            onValueChanged?.Invoke(x);
        });
    }

    public void InitializeToggle(RadioButtonModel radioButtonModel, Action onValueChanged, ToggleGroup toggleGroup = null)
    {
        if (labelText == null)
        {
            labelText = GetComponentInChildren<TextMeshProUGUI>();
        }

        if (toggle == null)
        {
            toggle = GetComponentInChildren<Toggle>();
        }

        if (toggleGroup != null)
        {
            toggle.group = toggleGroup;
        }

        labelText.text = radioButtonModel.name;
        this.radioButtonModel = radioButtonModel;

        // Fires on both checking and unchecking, and the callback is not given the new state.
        toggle.onValueChanged.AddListener(x =>
        {
            onValueChanged?.Invoke();
        });
    }
}
