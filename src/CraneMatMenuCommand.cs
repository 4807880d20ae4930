/*
 * Wraps a CraneMatMenuParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CraneMatMenuCommand : AbstractCommand
{
    private CraneMatMenuParameter mSettings;

    public static event Action<CraneMatMenuParameter> SettingsChanged;

    public CraneMatMenuCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CraneMatMenuParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
