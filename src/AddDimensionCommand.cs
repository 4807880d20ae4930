/*
 * Wraps an AddDimensionParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class AddDimensionCommand : AbstractCommand
{
    private AddDimensionParameter mSettings;

    public static event Action<AddDimensionParameter> SettingsChanged;

    public AddDimensionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AddDimensionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
