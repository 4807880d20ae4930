/*
 * Wraps an AdvancedLiftSetupPg4Parameter and, on Execute, runs the base step, then raises the
 * static SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class AdvancedLiftSetupPg4Command : AbstractCommand
{
    private AdvancedLiftSetupPg4Parameter mSettings;

    public static event Action<AdvancedLiftSetupPg4Parameter> SettingsChanged;

    public AdvancedLiftSetupPg4Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AdvancedLiftSetupPg4Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
