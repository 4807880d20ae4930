/*
 * Receives a GameObject, reads the colour of its Image with alpha forced to 1, and sends that
 * Color to functionName on target.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXColorPicker : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private void Awake()
    {

    }

    void OnButtonPress(GameObject obj)
    {
        Color val = new Color(obj.GetComponent<Image>().color.r, obj.GetComponent<Image>().color.g, obj.GetComponent<Image>().color.b, 1f);
        target.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
    }
}
