/*
 * Runs the base command, logs the call to the Unity console, then raises the static
 * SearchSettingsUpdated event with the parameter. With no subscribers, only the log line remains.
 */
using System;
using UnityEngine;

public class SearchSettingsCommand : AbstractCommand
{
    private SearchSettingsParameter mSettings;

    public static event Action<SearchSettingsParameter> SearchSettingsUpdated;

    public SearchSettingsCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchSettingsParameter;
    }

    public override void Execute()
    {
        base.Execute();

        Debug.Log("SearchSettingsCommand.Execute()");

        SearchSettingsUpdated?.Invoke(mSettings);
    }
}
