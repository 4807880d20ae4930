/*
 * Wraps a CraneConfigurationMenuParameter and, on Execute, runs the base step, then raises the
 * static SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CraneConfigurationMenuCommand : AbstractCommand
{
    private CraneConfigurationMenuParameter mSettings;

    public static event Action<CraneConfigurationMenuParameter> SettingsChanged;

    public CraneConfigurationMenuCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CraneConfigurationMenuParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }

}
