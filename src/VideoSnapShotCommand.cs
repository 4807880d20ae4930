using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents a video snapshot command that on execution rasies event with its parameters.
/// </summary>
public class VideoSnapShotCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a VideoSnapShotParameter.
    /// </summary>
    VideoSnapShotParameter mSettings;

    /// <summary>
    /// Event raised when command is excecuted
    /// </summary>
    public static event Action<VideoSnapShotParameter> OnSettingsChanged;

    public VideoSnapShotCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as VideoSnapShotParameter;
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
