using System;
using TalraRix;


/// <summary>
/// Responsible for launching upload image broadcaster in a0 application.
/// </summary>
public class UploadImageCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than an UploadImageParameter.
    /// </summary>
    UploadImageParameter mSettings;

    public static event Action<UploadImageParameter> SettingsChanged;

    public UploadImageCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as UploadImageParameter;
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
