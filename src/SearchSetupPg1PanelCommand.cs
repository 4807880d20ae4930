using System;
using TalraRix;

/// <summary>
/// Responsible for launching search setup pg1 panel broadcaster command in a0 application.
/// </summary>
public class SearchSetupPg1PanelCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchSetupPg1PanelParameter.
    /// </summary>
    SearchSetupPg1PanelParameter mSettings;

    public static event Action<SearchSetupPg1PanelParameter> SettingsChanged;

    public SearchSetupPg1PanelCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchSetupPg1PanelParameter;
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
