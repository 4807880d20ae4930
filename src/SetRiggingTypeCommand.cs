/*
 * Holds rigging type settings and, when executed, raises a static event with them, so every
 * subscriber hears each executed command.
 */
using System;
using TalraRix;


/// <summary>
/// Responsible for launching SetRiggingTypeBroadcaster in a0 application.
/// </summary>
public class SetRiggingTypeCommand: AbstractCommand
{
    SetRiggingTypeParameter mSettings;

    public static event Action<SetRiggingTypeParameter> SettingsChanged;

    public SetRiggingTypeCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SetRiggingTypeParameter;
    }

    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
