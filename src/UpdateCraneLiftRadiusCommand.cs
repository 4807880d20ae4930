/*
 * Runs the base command, then raises the static CraneLiftRadiusUpdated event with the parameter,
 * so every subscriber receives each update from any instance.
 */
using System;

public class UpdateCraneLiftRadiusCommand : AbstractCommand
{
    private UpdateCraneLiftRadiusParameter mSettings;

    public static event Action<UpdateCraneLiftRadiusParameter> CraneLiftRadiusUpdated;

    public UpdateCraneLiftRadiusCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as UpdateCraneLiftRadiusParameter;
    }

    public override void Execute()
    {
        base.Execute();

        CraneLiftRadiusUpdated?.Invoke(mSettings);
    }
}
