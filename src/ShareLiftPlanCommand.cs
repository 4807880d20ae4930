using System;
using TalraRix;

/// <summary>
/// Responsible for launching share lift plan broadcaster command in a0 application.
/// </summary>
public class ShareLiftPlanCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a ShareLiftPlanParameter.
    /// </summary>
    ShareLiftPlanParameter mSettings;

    public static event Action<ShareLiftPlanParameter> SettingsChanged;

    public ShareLiftPlanCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as ShareLiftPlanParameter;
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
