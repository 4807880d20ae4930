/*
 * Wraps a LoadChartParameter and, on Execute, runs the base step, then raises the static
 * OnSettingChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LoadChartCommand : AbstractCommand
{
    private LoadChartParameter mSettings;

    public static event Action<LoadChartParameter> OnSettingChanged;

    public LoadChartCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LoadChartParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingChanged?.Invoke (this.mSettings);
    }
}
