/*
 * On Execute, runs the base step, then raises the parameterless static OnSettingsChanged event, so
 * subscribers never receive the stored ResetWorksheetParameter.
 */
using System;
using UnityEngine;

public class ResetWorksheetCommand : AbstractCommand
{
    private ResetWorksheetParameter mSettings;

    public static event Action OnSettingsChanged;

    public ResetWorksheetCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ResetWorksheetParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke ();
    }
}
