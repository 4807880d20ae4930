using System;
using TalraRix;
using UnityEngine;

/// <summary>
/// Responsible for launching contact us broadcaster command in a0 application.
/// </summary>
public class SupportEmailCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SupportEmailParameter.
    /// </summary>
    SupportEmailParameter mSettings;

    public static event Action<SupportEmailParameter> SettingsChanged;

    public SupportEmailCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SupportEmailParameter;
    }

    /// <summary>
    /// Raises the static event. A mismatched parameter type reaches subscribers as null.
    /// </summary>
    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
