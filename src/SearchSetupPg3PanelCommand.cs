using System;
using TalraRix;

/// <summary>
/// Responsible for launching search setup pg3 panel broadcaster command in a0 application.
/// </summary>
public class SearchSetupPg3PanelCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchSetupPg3PanelParameter.
    /// </summary>
    SearchSetupPg3PanelParameter mSettings;

    public static event Action<SearchSetupPg3PanelParameter> SettingsChanged;

    public SearchSetupPg3PanelCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchSetupPg3PanelParameter;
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
