/*
 * Raises SettingsChanged with the constructor's argument cast to CraneControlsParameter each time
 * Execute runs, after the base command's own Execute.
 */
using System;

public class CraneControlsCommand : AbstractCommand
{
    private CraneControlsParameter mSettings;
    
    public static Action<CraneControlsParameter> SettingsChanged;

    public CraneControlsCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as CraneControlsParameter;
    }

    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
