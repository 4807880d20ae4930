/*
 * Execute runs the base command, then raises the static SettingsChanged event with the parameter;
 * with no subscribers nothing further happens.
 */
using System;

public class CraneColorsCommand : AbstractCommand
{
    CraneColorsParameter param;
    public static event Action<CraneColorsParameter> SettingsChanged;
    public CraneColorsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneColorsParameter;
    }

    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(param);
    }
}
