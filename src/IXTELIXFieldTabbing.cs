/*
 * Moves keyboard focus between IXTELIXInputField objects with Tab, and backwards with Shift+Tab or
 * Command+Tab, wrapping at both ends. Setting ActiveIXTELIXInputField records the focused field
 * and rebuilds a shared list of the fields in the scene. The list is ordered from top to bottom,
 * then from left to right. Update checks the keys each frame, except while the rigging designer
 * sub-app is active.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using TalraRix.Utilities;

public class IXTELIXFieldTabbing : MonoBehaviour
{
    /// <summary>
    /// These are static, so every instance shares one active field and one field order.
    /// </summary>
    private static IXTELIXInputField activeIXTELIXInputField;
    private static IXTELIXInputField[] fields;
    public static IXTELIXInputField ActiveIXTELIXInputField
    {
        get
        {
            return activeIXTELIXInputField;
        }
        set
        {
            activeIXTELIXInputField = value;
            // Only active fields are found, and they are found again on every assignment. Higher y
            // comes first, and fields at equal height are ordered by smaller x.
            fields = FindObjectsOfType<IXTELIXInputField>().
                OrderByDescending(f => f.transform.position.y).
                ThenBy(f => f.transform.position.x).
                ToArray();
            // The value is still stored when it is not in the list; only a warning is logged.
            if (fields.Length == 0 || !Array.Exists(fields, f => f == activeIXTELIXInputField))
            {
                Debug.LogWarning("Active field is not part of the current fields.");
            }
        }
    }

    void Update()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            Tab();
        }
    }

    protected void Tab()
    {
        if (activeIXTELIXInputField == null) return;

        else if ((InputUtils.GetKey(Key.LeftShift) && InputUtils.GetKeyDown(Key.Tab)) || (InputUtils.GetKey(Key.LeftCommand) && InputUtils.GetKeyDown(Key.Tab)))
        {
            SelectPreviousField();
            Debug.Log("Shift+Tab or Command+Tab pressed");
        }
        else if (InputUtils.GetKeyDown(Key.Tab))
        {
            SelectNextField();
            Debug.Log("Tab pressed");
        }
    }

    protected void SelectNextField()
    {
        if (activeIXTELIXInputField == null || fields == null || fields.Length == 0) return;

        activeIXTELIXInputField.FieldSelector.RemoveFocus();
        // If the active field is missing from the list, IndexOf returns -1, and the check below
        // moves focus to the first field.
        int index = Array.IndexOf(fields, activeIXTELIXInputField);
        // The last field wraps to the first. With three fields, index 2 moves to index 0.
        if (index < fields.Length - 1)
        {
            fields[index + 1].FieldSelector.GetFocus();
            activeIXTELIXInputField = fields[index + 1];
        }
        else
        {
            fields[0].FieldSelector.GetFocus();
            activeIXTELIXInputField = fields[0];
        }
    }

    protected void SelectPreviousField()
    {
        if (activeIXTELIXInputField == null || fields == null || fields.Length == 0) return;
        activeIXTELIXInputField.FieldSelector.RemoveFocus();
        int index = Array.IndexOf(fields, activeIXTELIXInputField);
        // Index 0 wraps to the last field. A missing field, with index -1, also lands on the last
        // one.
        if (index > 0)
        {
            fields[index - 1].FieldSelector.GetFocus();
            activeIXTELIXInputField = fields[index - 1];
        }
        else
        {
            fields[fields.Length - 1].FieldSelector.GetFocus();
            activeIXTELIXInputField = fields[fields.Length - 1];
        }
    }
}
