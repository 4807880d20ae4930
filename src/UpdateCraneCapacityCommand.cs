using System;
using GalraTix;
using UnityEngine;

public class UpdateCraneCapacityCommand : AbstractCommand
{
    private UpdateCraneCapacityParameter mSettings;
    
    public static event Action<UpdateCraneCapacityParameter> CraneCapacityUpdated;

    public UpdateCraneCapacityCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as UpdateCraneCapacityParameter;
    }

    public override void Execute()
    {
        base.Execute();
        // Subscribers are notified before the LMI label chart is updated.
        CraneCapacityUpdated?.Invoke(mSettings);
        
        ixtelixLMILabels lmiLabel = GameObject.FindObjectOfType<ixtelixLMILabels>();
        // The chart is updated only when a ixtelixLMILabels object exists in the scene; otherwise
        // this step is skipped.
        if (lmiLabel) lmiLabel.UpdateChartCapacity(mSettings);
    }
}
