using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents a search result progress bar command 
/// </summary>
public class SearchResultsProgressCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchResultsProgressParameter.
    /// </summary>
    SearchResultsProgressParameter mSettings;

    /// <summary>
    /// Event raised when command is excecuted
    /// </summary>
    
    public static event Action<SearchResultsProgressParameter> SettingsChanged;

    public SearchResultsProgressCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchResultsProgressParameter;
    }

    /// <summary>
    /// Execute the command
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        SearchProgressManager progressBarManager = GameObject.FindObjectOfType<SearchProgressManager>(true);
        if(progressBarManager != null)
        {
            progressBarManager.gameObject.SetActive(true);
        }
        SettingsChanged?.Invoke(mSettings);
    }

}
