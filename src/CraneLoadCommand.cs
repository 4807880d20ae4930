/*
 * Wraps a CraneLoadParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class CraneLoadCommand : AbstractCommand
{
    private CraneLoadParameter mSettings;

    public static event Action<CraneLoadParameter> SettingsChanged;

    public CraneLoadCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CraneLoadParameter;
    }


    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
