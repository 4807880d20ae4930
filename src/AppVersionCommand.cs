/*
 * Wraps an AppVersionParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class AppVersionCommand : AbstractCommand
{
    private AppVersionParameter mSettings;

    public static event Action<AppVersionParameter> SettingsChanged;

    public AppVersionCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AppVersionParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
