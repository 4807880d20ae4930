/*
 * Passes its parameter to the base class only. Execute runs just the base behavior and raises no
 * event.
 */
using UnityEngine;


public class CollisionDetectionCommand : AbstractCommand
{
    private CraneLevelParameters mCraneParam;
    public CollisionDetectionCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
    }

    public override void Execute()
    {
        base.Execute();
    }

}
