/*
 * Makes a button activate on hover. When the pointer enters, a coroutine fills the child image
 * step by step. Once the image is full, the coroutine sends a string to a target by SendMessage,
 * either once or every frame while the pointer stays. Leaving stops the coroutine and empties the
 * fill, so a hover that ends before the fill is complete sends nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;



public class IXTELIXSelectJoystickConfigLookAt : MonoBehaviour
{
    [Header("Basic Info")]
    public GameObject target;
    public string targetName;
    public string functionName;
    Image normalImage;
    Image pressedImage;
    UnityEngine.EventSystems.EventTrigger trigger;
    bool isPressed = false;

    //Coroutines
    public float fillRate = 0.05f;
    [Header("Message Control")]
    public bool bSendSingleMessage = false;
    public bool resetFill = false;
    Coroutine buttonPressCo = null;

    //Send a parameter
    [Header("Send a parameter")]
    public string stringValue = "";

    void Awake ()
    {
        normalImage = GetComponent<Image>();
        // The fill image must be the first child's Image. An EventTrigger is added if the object
        // has none.
        pressedImage = transform.GetChild(0).gameObject.GetComponent<Image>();
        trigger = gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (trigger == null)
            trigger = gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        Utilities.AddListener(trigger, UnityEngine.EventSystems.EventTriggerType.PointerEnter, OnPointerEnter);
        Utilities.AddListener(trigger, UnityEngine.EventSystems.EventTriggerType.PointerExit, OnPointerExit);
    }

    private void OnPointerEnter(BaseEventData data)
    {
        isPressed = true;
        // Any running fill is stopped first, so entering again never runs two coroutines at once.
        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }
        buttonPressCo = StartCoroutine(OnButtonPress());
    }

    private void OnPointerExit(BaseEventData data)
    {
        isPressed = false;
        pressedImage.fillAmount = 0;
        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }
    }

    IEnumerator OnButtonPress()
    {
        //If there is no target find it yourself
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }
        // If no target can be found by name, the coroutine ends without filling or sending.
        if (target != null)
        {
            // Each step waits fillRate seconds and adds fillRate to the fill. With 0.05, twenty
            // steps take about one second, followed by one more 0.05 s pause before sending.
            while (pressedImage.fillAmount < 1f)
            {
                yield return new WaitForSeconds(fillRate);
                pressedImage.fillAmount += fillRate;
            }
            yield return new WaitForSeconds(fillRate);
            if (!bSendSingleMessage)
            {
                // Sends once per frame until OnPointerExit clears isPressed and stops the
                // coroutine.
                while (isPressed)
                {
                    yield return null;
                    SendMessage();
                }
            }
            else
            {
                if (resetFill)
                {
                    pressedImage.fillAmount = 0f;
                }
                SendMessage();
            }
        }

    }

    void SendMessage()
    {
        target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
    }
}
