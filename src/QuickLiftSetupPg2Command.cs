/*
 * Wraps a QuickLiftSetupPg2Parameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickLiftSetupPg2Command : AbstractCommand
{
    private QuickLiftSetupPg2Parameter mSettings;

    public static event Action<QuickLiftSetupPg2Parameter> OnSettingsChanged;

    public QuickLiftSetupPg2Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickLiftSetupPg2Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
