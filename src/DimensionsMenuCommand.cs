/*
 * Wraps a DimensionsMenuParameter and, on Execute, runs the base step, then raises the static
 * OnSettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class DimensionsMenuCommand : AbstractCommand
{
    private DimensionsMenuParameter mSettings;

    public static event Action<DimensionsMenuParameter> OnSettingsChanged;

    public DimensionsMenuCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as DimensionsMenuParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
