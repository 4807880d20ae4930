using System;
using TalraRix;

/// <summary>
/// Responsible for launching tilt up openings broadcaster in a0 application.
/// </summary>
public class TiltUpOpeningsCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a TiltUpOpeningsParameter.
    /// </summary>
    TiltUpOpeningsParameter mSettings;

    public static event Action<TiltUpOpeningsParameter> SettingsChanged;

    public TiltUpOpeningsCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as TiltUpOpeningsParameter;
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
