/*
 * Sends a slider's value to a target by SendMessage, either on every change or only on release. It
 * also raises sliderReleased whenever the pointer is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

public class IXTELIXSliderMessenger : MonoBehaviour, IPointerUpHandler
{
    public GameObject target;
    public string targetName;
    public string functionName;
    public bool isAppliedToChildren;
    public event Action<float> sliderReleased;
    Slider slider;
    [SerializeField] bool sendOnMouseUp;

    void Awake()
    {
        slider = GetComponent<Slider>();

        // With sendOnMouseUp off, every value change is sent, and the release still sends once
        // more through OnPointerUp.
        if(!sendOnMouseUp)
        {
            slider.onValueChanged.AddListener(val => OnSliderMoved(val));
        }
    }

    void OnSliderMoved(float val)
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }
        if (!isAppliedToChildren)
        {
            target?.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);

        }
        else
        {
            // In child mode the message goes to each direct child of the target. OnPointerUp
            // ignores this mode and always messages the target itself.
            foreach (Transform child in target.transform)
            {
                child.gameObject.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
            }
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("Slider released");
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }
        if (target != null)
        {
            target?.SendMessage(functionName, slider.value, SendMessageOptions.DontRequireReceiver);
        }

        sliderReleased?.Invoke(slider.value);
    }
}
