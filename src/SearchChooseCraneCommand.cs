using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents a choose crane search command that on execution raises an event with its parameters.
/// </summary>
public class SearchChooseCraneCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchChooseCraneParameter.
    /// </summary>
    SearchChooseCraneParameter mSettings;

    /// <summary>
    /// Event raised when command is excecuted
    /// </summary>
    public static event Action<SearchChooseCraneParameter> SettingsChanged;

    public SearchChooseCraneCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchChooseCraneParameter;
    }

    /// <summary>
    /// Execute the command
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        SettingsChanged?.Invoke(mSettings);
    }

}
