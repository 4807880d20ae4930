/*
 * Wraps an ExportPlanParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ExportPlanCommand : AbstractCommand
{
    private ExportPlanParameter mSettings;

    public static event Action<ExportPlanParameter> SettingsChanged;

    public ExportPlanCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ExportPlanParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
