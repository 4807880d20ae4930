/*
 * Wraps a JobsiteTypeParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class JobsiteTypeCommand : AbstractCommand
{
    private JobsiteTypeParameter mSettings;

    public static event Action<JobsiteTypeParameter> SettingsChanged;

    public JobsiteTypeCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as JobsiteTypeParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
