/*
 * Wraps a QuickLiftSetupPg4Parameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickLiftSetupPg4Command : AbstractCommand
{
    private QuickLiftSetupPg4Parameter mSettings;

    public static event Action<QuickLiftSetupPg4Parameter> OnSettingsChanged;

    public QuickLiftSetupPg4Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickLiftSetupPg4Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
