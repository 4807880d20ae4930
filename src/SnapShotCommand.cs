using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents a snapshot command that on execution rasies event to save an image of 3D view of the jobsite.
/// </summary>
public class SnapShotCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SnapShotParameter.
    /// </summary>
    SnapShotParameter mSettings;

    /// <summary>
    /// Event raised when command is excecuted
    /// </summary>
    public static event Action<SnapShotParameter> OnSettingsChanged;

    public SnapShotCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SnapShotParameter;
    }

    /// <summary>
    /// Execute the command
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        OnSettingsChanged?.Invoke(mSettings);
    }

}
