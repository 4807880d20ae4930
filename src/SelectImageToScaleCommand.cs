/*
 * Runs the base command, then raises the static OnScaleImage event with the SelectImageParameter,
 * so every subscriber receives it.
 */
using System;

public class SelectImageToScaleCommand : AbstractCommand
{
    private SelectImageParameter mParam;
    public static event Action<SelectImageParameter> OnScaleImage;
    public SelectImageToScaleCommand(AbstractParameter aParam) : base(aParam)
    {
        mParam = aParam as SelectImageParameter;
    }

    public override void Execute()
    {
        base.Execute();

        OnScaleImage?.Invoke(mParam);
    }
}
