/*
 * Wraps a QuickLiftSetupPg3Parameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickLiftSetupPg3Command : AbstractCommand
{
    private QuickLiftSetupPg3Parameter mSettings;

    public static event Action<QuickLiftSetupPg3Parameter> OnSettingsChanged;

    public QuickLiftSetupPg3Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickLiftSetupPg3Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
