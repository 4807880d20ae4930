/*
 * Cycles keyboard focus through every TMP_InputField in the scene when Tab is pressed. The fields
 * are looked up again on each press, and the position of the focused field in that array decides
 * which field is selected next. Plain Tab steps to the previous array index and Shift+Tab or
 * Meta+Tab steps to the next. Both directions wrap around, and when no field has focus both select
 * the last field.
 */
using TalraRix.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class RDFieldTabbing : MonoBehaviour
{
    void Update()
    {
        // Plain Tab counts only when neither left Shift nor left Meta is held; otherwise the
        // modified branch below handles the press.
        if (false == InputUtils.GetKey(Key.LeftShift) && false == InputUtils.GetKey(Key.LeftMeta) &&
            true ==       InputUtils.GetKeyDown(Key.Tab))
        {
            TMP_InputField[] inputFields = FindObjectsOfType<TMP_InputField>();

            bool focusFound = false;

            // Scans from the end and stops at the first focused field. With three fields and field
            // 0 focused, the wrap below selects field 2.
            for (int i = inputFields.Length - 1; i >= 0; i--)
            {
                if (inputFields[i].isFocused)
                {
                    if (i > 0)
                    {
                        inputFields[i - 1].Select();
                    }
                    else
                    {
                        inputFields[inputFields.Length - 1].Select();
                    }
                    focusFound = true;
                    break;
                }
            }

            // When no field is focused, the last field is selected. This also covers a press made
            // while focus is outside any input field.
            if (!focusFound && inputFields.Length > 0)
            {
                inputFields[inputFields.Length - 1].Select();
            }
        }
        else if ((InputUtils.GetKey(Key.LeftShift) && InputUtils.GetKeyDown(Key.Tab)) ||
                 (InputUtils.GetKey(Key.LeftMeta) && InputUtils.GetKeyDown(Key.Tab)))
        {
            TMP_InputField[] inputFields = FindObjectsOfType<TMP_InputField>();

            bool focusFound = false;

            // Steps toward higher indices. With three fields and field 2 focused, the wrap below
            // selects field 0.
            for (int i = 0; i < inputFields.Length; i++)
            {
                if (inputFields[i].isFocused)
                {
                    if (i < inputFields.Length - 1)
                    {
                        inputFields[i + 1].Select();
                    }
                    else
                    {
                        inputFields[0].Select();
                    }
                    focusFound = true;
                    break;
                }
            }

            // With no focused field this branch also selects the last field.
            if (!focusFound && inputFields.Length > 0)
            {
                inputFields[inputFields.Length - 1].Select();
            }
        }
    }
}
