/*
 * Wraps an ImportRiggingParameter and, on Execute, runs the base step, then raises the static
 * SettingsChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class ImportRiggingCommand : AbstractCommand
{
    private ImportRiggingParameter mSettings;

    public static event Action<ImportRiggingParameter> SettingsChanged;

    public ImportRiggingCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as ImportRiggingParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        SettingsChanged?.Invoke (this.mSettings);
    }
}
