/*
 * Keeps its parameter as a CraneLoadChartNotesParameter; Execute does only what the base command
 * does.
 */
using Crane;
using UnityEngine;

public class CraneLoadChartNotesCommand : AbstractCommand
{
    CraneLoadChartNotesParameter param;
    public CraneLoadChartNotesCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneLoadChartNotesParameter;
    }

    public override void Execute()
    {
        base.Execute();
        
    }
}
