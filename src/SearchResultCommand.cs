using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents a search result command 
/// </summary>
public class SearchResultCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchResultParameter.
    /// </summary>
    SearchResultParameter mSettings;

    /// <summary>
    /// Event raised when command is excecuted
    /// </summary>
    
    public static event Action<SearchResultParameter> SettingsChanged;

    public SearchResultCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchResultParameter;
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
