using System;
using TalraRix;

/// <summary>
/// Represents a Worksheet Command that on execution raises event and packs worksheet parameters to UI.
/// </summary>
public class WorksheetDataCommand : AbstractCommand
{
    /// <summary>
    /// Null when the constructor receives anything other than a WorksheetDataParameter.
    /// </summary>
    WorksheetDataParameter mSettings;

    /// <summary>
    /// On Settings updation event
    /// </summary>
    public static event Action<WorksheetDataParameter> OnSettingsChanged;

    public WorksheetDataCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as WorksheetDataParameter;
    }

    /// <summary>
    /// Execute the commadn
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        OnSettingsChanged?.Invoke(mSettings);
    }

}
