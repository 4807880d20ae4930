/*
 * Wraps a PrintCaptureParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class PrintCaptureCommand : AbstractCommand
{
    private PrintCaptureParameter mSettings;

    public static event Action<PrintCaptureParameter> OnSettingsChanged;

    public PrintCaptureCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as PrintCaptureParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
