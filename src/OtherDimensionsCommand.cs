/*
 * Wraps an OtherDimensionsParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class OtherDimensionsCommand : AbstractCommand
{
    private OtherDimensionsParameter mSettings;

    public static event Action<OtherDimensionsParameter> SettingsChanged;

    public OtherDimensionsCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as OtherDimensionsParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
