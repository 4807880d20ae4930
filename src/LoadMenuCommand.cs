/*
 * Wraps a LoadMenuParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LoadMenuCommand : AbstractCommand
{
    private LoadMenuParameter mSettings;

    public static event Action<LoadMenuParameter> OnSettingsChanged;

    public LoadMenuCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LoadMenuParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
