/*
 * Wraps a CustomRiggingParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CustomRiggingCommand : AbstractCommand
{
    private CustomRiggingParameter mSettings;

    public static event Action<CustomRiggingParameter> SettingsChanged;

    public CustomRiggingCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CustomRiggingParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }

}
