/*
 * Wraps an ObstructionDimensionParameter and, on Execute, runs the base step, then raises the
 * static SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ObstructionDimensionCommand : AbstractCommand
{
    private ObstructionDimensionParameter mSettings;

    public static event Action<ObstructionDimensionParameter> SettingsChanged;

    public ObstructionDimensionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ObstructionDimensionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
