using System;
using TalraRix;

/// <summary>
/// Responsible for launching search setup pg2 panel broadcaster command in a0 application.
/// </summary>
public class SearchSetupPg2PanelCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SearchSetupPg2PanelParameter.
    /// </summary>
    SearchSetupPg2PanelParameter mSettings;

    public static event Action<SearchSetupPg2PanelParameter> SettingChanged;

    public SearchSetupPg2PanelCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SearchSetupPg2PanelParameter;
    }

    /// <summary>
    /// Raises the static event. A mismatched parameter type reaches subscribers as null.
    /// </summary>
    public override void Execute()
    {
        base.Execute();

        SettingChanged?.Invoke(mSettings);
    }
}
