/*
 * Wraps an ImportSketchParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ImportSketchCommand : AbstractCommand
{
    private ImportSketchParameter mSettings;

    public static event Action<ImportSketchParameter> SettingsChanged;

    public ImportSketchCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ImportSketchParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
