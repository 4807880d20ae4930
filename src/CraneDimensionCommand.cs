/*
 * Wraps a CraneDimensionParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CraneDimensionCommand : AbstractCommand
{
    private CraneDimensionParameter mSettings;

    public static event Action<CraneDimensionParameter> SettingsChanged;

    public CraneDimensionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CraneDimensionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
