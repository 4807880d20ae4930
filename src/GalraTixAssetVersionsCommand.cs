/*
 * Raises SettingsChanged with the constructor's argument cast to GalraTixAssetVersionsParameter
 * every time Execute runs, after the base command's own Execute.
 */
using System;

public class GalraTixAssetVersionsCommand : AbstractCommand
{
    private GalraTixAssetVersionsParameter mSettings;
    
    public static event Action<GalraTixAssetVersionsParameter> SettingsChanged;

    public GalraTixAssetVersionsCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as GalraTixAssetVersionsParameter;
    }

    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
