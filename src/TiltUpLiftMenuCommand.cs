using System;
using TalraRix;

/// <summary>
/// Responsible for launching tilt up lift menu broadcaster in a0 application.
/// </summary>
public class TiltUpLiftMenuCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a TiltUpLiftMenuParameter.
    /// </summary>
    TiltUpLiftMenuParameter mSettings;

    public static event Action<TiltUpLiftMenuParameter> SettingsChanged;

    public TiltUpLiftMenuCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as TiltUpLiftMenuParameter;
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
