/*
 * Wraps a QuickLiftSetupPg5Parameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickLiftSetupPg5Command : AbstractCommand
{
    private QuickLiftSetupPg5Parameter mSettings;

    public static event Action<QuickLiftSetupPg5Parameter> OnSettingsChanged;

    public QuickLiftSetupPg5Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickLiftSetupPg5Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
