/*
 * Wraps a PurchasedObjectsParameter and, on Execute, runs the base step, then raises the static
 * SettingChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class PurchasedObjectsCommand : AbstractCommand
{
    private PurchasedObjectsParameter mSettings;

    public static event Action<PurchasedObjectsParameter> SettingChanged;

    public PurchasedObjectsCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as PurchasedObjectsParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingChanged?.Invoke (this.mSettings);
    }
}
