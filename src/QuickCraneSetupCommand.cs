/*
 * Wraps a QuickCraneSetupParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class QuickCraneSetupCommand : AbstractCommand
{
    private QuickCraneSetupParameter mSettings;

    public static event Action<QuickCraneSetupParameter> SettingsChanged;

    public QuickCraneSetupCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as QuickCraneSetupParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
