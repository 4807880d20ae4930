/*
 * Wraps a LiftPlanInfoParameter and, on Execute, runs the base step, then passes it to
 * SettingsChanged, a public static delegate field rather than an event.
 */
using System;
using UnityEngine;

public class LiftPlanInfoCommand : AbstractCommand
{
    private LiftPlanInfoParameter mSettings;

    public static Action<LiftPlanInfoParameter> SettingsChanged;

    public LiftPlanInfoCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LiftPlanInfoParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
