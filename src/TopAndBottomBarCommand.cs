using System;
using TalraRix;

/// <summary>
/// Responsible for launching top and bottom bar broadcaster in a0 application.
/// </summary>
public class TopAndBottomBarCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a TopAndBottomBarParameter.
    /// </summary>
    TopAndBottomBarParameter mSettings;

    public static event Action<TopAndBottomBarParameter> SettingsChanged;

    public TopAndBottomBarCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as TopAndBottomBarParameter;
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
