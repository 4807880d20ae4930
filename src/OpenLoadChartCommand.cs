/*
 * Wraps an OpenLoadChartParameter and, on Execute, runs the base step, then raises the static
 * SettingChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class OpenLoadChartCommand : AbstractCommand
{
    private OpenLoadChartParameter mSettings;

    public static event Action<OpenLoadChartParameter> SettingChanged;

    public OpenLoadChartCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as OpenLoadChartParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingChanged?.Invoke (this.mSettings);
    }
}
