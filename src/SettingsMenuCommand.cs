using System;
using TalraRix;

/// <summary>
/// Responsible for launching settings menu broadcaster in a0 application.
/// </summary>
public class SettingsMenuCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a SettingsMenuParameter.
    /// </summary>
    SettingsMenuParameter mSettings;

    public static event Action<SettingsMenuParameter> SettingsChanged;

    public SettingsMenuCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SettingsMenuParameter;
    }

    /// <summary>
    /// Raises the static event. A mismatched parameter reaches subscribers as null.
    /// </summary>
    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
