/*
 * Wraps an ObjectImageParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ObjectImageCommand : AbstractCommand
{
    private ObjectImageParameter mSettings;

    public static event Action<ObjectImageParameter> SettingsChanged;

    public ObjectImageCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ObjectImageParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
