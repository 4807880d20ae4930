/*
 * Keeps a TMP input field's number between min and max. While typing, a value above max is pulled
 * down at once. A value below min is left alone because it may be partial input, and is raised to
 * min when editing ends. Only integer and decimal content types are handled.
 */
using UnityEngine;
using TMPro;

public class IXTELIXInputFieldMinMax : MonoBehaviour
{
    public float min;
    public float max;
    TMP_InputField inputField;

    private void Awake()
    {
        inputField = GetComponent<TMP_InputField>();
        inputField.onValueChanged.AddListener(delegate { SetMinMax(); });
        inputField.onEndEdit.AddListener(delegate { ClampBelowMinOnEndEdit(); });
    }

    // Values below min may be partial input while typing, so they are raised once editing ends.
    private void ClampBelowMinOnEndEdit()
    {
        bool isInt = inputField.contentType == TMP_InputField.ContentType.IntegerNumber;
        if (!isInt && inputField.contentType != TMP_InputField.ContentType.DecimalNumber) return;
        float val;
        if (!float.TryParse(inputField.text, out val)) return;
        // For integer fields the bounds are truncated, so a min of 2.7 gives a lower bound of 2.
        float low = isInt ? (int)min : min;
        if (val >= low) return;
        inputField.text = isInt ? ((int)min).ToString() : min.ToString();
    }

    public void SetMinMax()
    {
        if (inputField.contentType == TMP_InputField.ContentType.IntegerNumber)
        {
            int val;
            if (!int.TryParse(inputField.text, out val)) return;
            // Example with min 10 and max 99: typing 1 is kept while editing, and typing 150
            // becomes 99.
            if (val < (int)min) return;
            val = Mathf.Clamp(val, (int)min, (int)max);
            inputField.text = val.ToString();
        }
        else if (inputField.contentType == TMP_InputField.ContentType.DecimalNumber)
        {
            float val;
            if (!float.TryParse(inputField.text, out val)) return;
            if (val < min) return;
            float clamped = Mathf.Clamp(val, min, max);
            // Skipping the write when nothing changed avoids rewriting text such as 1.50 as 1.5
            // during editing.
            if (clamped == val) return;
            inputField.text = clamped.ToString();
        }
    }
}
