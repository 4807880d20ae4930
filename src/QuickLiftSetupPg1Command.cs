/*
 * Wraps a QuickLiftSetupPg1Parameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickLiftSetupPg1Command : AbstractCommand
{
    private QuickLiftSetupPg1Parameter mSettings;

    public static event Action<QuickLiftSetupPg1Parameter> OnSettingsChanged;

    public QuickLiftSetupPg1Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickLiftSetupPg1Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
