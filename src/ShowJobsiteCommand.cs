/*
 * Keeps its parameter as a ShowJobsiteParameter; Execute does only what the base command does.
 */
using UnityEngine;

public class ShowJobsiteCommand : AbstractCommand
{
    private ShowJobsiteParameter mComplexParam;
    GameObject mComplexObject;

    public ShowJobsiteCommand(AbstractParameter aParam) : base(aParam)
    {
        mComplexParam = aParam as ShowJobsiteParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
