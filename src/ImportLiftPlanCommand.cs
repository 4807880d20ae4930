/*
 * Wraps an ImportLiftPlanParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ImportLiftPlanCommand : AbstractCommand
{
    private ImportLiftPlanParameter mSettings;

    public static event Action<ImportLiftPlanParameter> SettingsChanged;

    public ImportLiftPlanCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ImportLiftPlanParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
