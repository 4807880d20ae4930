/*
 * Wraps a DeleteDimensionParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class DeleteDimensionCommand : AbstractCommand
{
    private DeleteDimensionParameter mSettings;

    public static event Action<DeleteDimensionParameter> SettingsChanged;

    public DeleteDimensionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as DeleteDimensionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
