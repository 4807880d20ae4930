/*
 * A list row for one lift plan. SetLiftPlan fills in its index, name, toggle group and callback.
 * Switching its toggle on reports the index and name to that callback.
 */
using TalraRix.Scripts;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PlanImportSelect : MonoBehaviour
{
    private int index;
    private string lpName;
    private Toggle toggle;
    private TextMeshProUGUI liftPlanLabel;

    private Action<int, string> liftPlanSelected;
    void Awake()
    {
        toggle = GetComponentInChildren<Toggle>();
        liftPlanLabel = GetComponentInChildren<TextMeshProUGUI>();
    }
    private void OnEnable()
    {
        // Added on each enable and removed again in OnDisable, so repeated enables do not stack
        // listeners.
        toggle.onValueChanged.AddListener(x => ToggleClicked(x));
    }
    private void OnDisable()
    {
        toggle.onValueChanged.RemoveAllListeners();
    }

    private void ToggleClicked(bool isOn)
    {
        // Only a switch to on reports; a row switched off by its toggle group stays silent.
        if (isOn)
        {
            liftPlanSelected?.Invoke(index, lpName);
        }
    }
    public void SetLiftPlan(int index, string lpName, ToggleGroup toggleGroup, Action<int, string> callback)
    {
        this.index = index;
        this.lpName = lpName;
        liftPlanSelected = callback;
        // Reset before joining the group; any change event this raises carries false and is
        // ignored.
        toggle.isOn = false;
        toggle.group = toggleGroup;
        liftPlanLabel.text = lpName;
    }
}
