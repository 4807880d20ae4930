/*
 * Wraps a MultiCraneLiftParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class MultiCraneLiftCommand : AbstractCommand
{
    private MultiCraneLiftParameter mSettings;

    public static event Action<MultiCraneLiftParameter> SettingsChanged;

    public MultiCraneLiftCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as MultiCraneLiftParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
