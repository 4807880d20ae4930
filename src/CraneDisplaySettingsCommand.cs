using System;
using UnityEngine;

/// <summary>
/// Notifies local listeners first, then hands the settings to the settings manager.
/// </summary>
public class CraneDisplaySettingsCommand : AbstractCommand
{
    private CraneDisplaySettingsParameter mSettings;

    public static event Action<CraneDisplaySettingsParameter> OnCraneDisplaySettingsChanged;

    public CraneDisplaySettingsCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as CraneDisplaySettingsParameter;
    }

    /// <summary>
    /// Throws if no SettingsManager exists in the scene, after subscribers have already been
    /// notified.
    /// </summary>
    public override void Execute ()
    {
        base.Execute ();

        // Trigger events for subscribers who are waiting for this
        // command to be executed so they can execute their own code.
        OnCraneDisplaySettingsChanged?.Invoke (this.mSettings);

        // Tell the settings manager to send the request
        GameObject.FindFirstObjectByType<SettingsManager> ().SetCraneDisplaySettings (this.mSettings);
    }
}
