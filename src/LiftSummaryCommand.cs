/*
 * Wraps a LiftSummaryParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LiftSummaryCommand : AbstractCommand
{
    private LiftSummaryParameter mSettings;

    public static event Action<LiftSummaryParameter> SettingsChanged;

    public LiftSummaryCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LiftSummaryParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
