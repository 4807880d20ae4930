/*
 * Wraps an AdvancedLiftSetupPg3Parameter and, on Execute, runs the base step, then raises the
 * static SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class AdvancedLiftSetupPg3Command : AbstractCommand
{
    private AdvancedLiftSetupPg3Parameter mSettings;

    public static event Action<AdvancedLiftSetupPg3Parameter> SettingsChanged;

    public AdvancedLiftSetupPg3Command (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AdvancedLiftSetupPg3Parameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
