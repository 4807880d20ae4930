/*
 * Wraps a LoadTypeParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LoadTypeCommand : AbstractCommand
{
    private LoadTypeParameter mSettings;

    public static event Action<LoadTypeParameter> OnSettingsChanged;

    public LoadTypeCommand (AbstractParameter aObjectSettings) : base (aObjectSettings)
    {
        this.mSettings = aObjectSettings as LoadTypeParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
