/*
 * Wraps a RiggingHardwareParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class RiggingHardwareCommand : AbstractCommand
{
    private RiggingHardwareParameter mSettings;

    public static event Action<RiggingHardwareParameter> SettingsChanged;

    public RiggingHardwareCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as RiggingHardwareParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
