/*
 * Wraps a CurrentWorksheetParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CurrentWorksheetCommand : AbstractCommand
{
    private CurrentWorksheetParameter mSettings;

    public static event Action<CurrentWorksheetParameter> OnSettingsChanged;

    public CurrentWorksheetCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CurrentWorksheetParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
