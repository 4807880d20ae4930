/*
 * Wraps a LoadDimensionParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LoadDimensionCommand : AbstractCommand
{
    private LoadDimensionParameter mSettings;

    public static event Action<LoadDimensionParameter> SettingsChanged;

    public LoadDimensionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LoadDimensionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
