/*
 * Does nothing beyond the base command's Execute for its parameter.
 */
using UnityEngine;

public class EditIncrementCommand : AbstractCommand
{
    public EditIncrementCommand(AbstractParameter aParam) : base(aParam)
    {
    }

    public override void Execute()
    {
        base.Execute();
    }
}
