using System;
using UnityEngine;

/// <summary>
/// Pen mode of the jobsite tools. StartAction turns it on and CancelAction off; the pen button
/// and the edit panel follow it through penModeToggled.
/// </summary>
public class PenManager : MonoBehaviour
{
    public static event Action<bool> penModeToggled;

    private bool inPenMode;

    public void StartAction()
    {
        inPenMode = true;
        penModeToggled?.Invoke(inPenMode);
    }

    public void CancelAction()
    {
        if (!inPenMode)
        {
            return;
        }
        inPenMode = false;
        penModeToggled?.Invoke(inPenMode);
    }
}
