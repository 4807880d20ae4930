/*
 * Wraps a PrintSetupParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class PrintSetupCommand : AbstractCommand
{
    private PrintSetupParameter mSettings;

    public static event Action<PrintSetupParameter> OnSettingsChanged;

    public PrintSetupCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as PrintSetupParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
