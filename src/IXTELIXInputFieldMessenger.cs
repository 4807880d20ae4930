/*
 * Hides an InputField's placeholder text as soon as the field is pressed. Awake adds a PointerDown
 * entry to an EventTrigger on the same object, and a press disables a visible placeholder through
 * ClearField.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IXTELIXInputFieldMessenger : MonoBehaviour
{
    public enum State
    {
        RENAME = 0,
        CLEAR_FIELD,
        RESET,
    }

    /// <summary>
    /// Pairs a target object with a State, and is serializable so the list can be edited in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public class Fields
    {
        public GameObject target;
        public State state;
    }

    public List<Fields> fields;
    private InputField inputField;
    private EventTrigger trigger;

    private void Awake()
    {
        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        
        Utilities.AddListener(trigger, EventTriggerType.PointerDown, OnPointerDown);
        inputField = GetComponent<InputField>();
    }

    private void OnPointerDown(BaseEventData data)
    {
        // Only acts while the placeholder Text is active and enabled, so repeated presses do
        // nothing more.
        if (inputField.placeholder.gameObject.GetComponent<Text>().isActiveAndEnabled)
        {
            ClearField();
        }
    }

    public void ClearField()
    {
        // Only the Text component is disabled; the placeholder GameObject stays active.
        inputField.placeholder.gameObject.GetComponent<Text>().enabled = false;
    }
}
