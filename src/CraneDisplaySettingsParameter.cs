using Sirenix.OdinInspector;
/// <summary>
/// Crane display settings. The panels send them to the page through MyAPIName, which answers
/// with the command of the same name; the settings manager copies the fields into the settings.
/// </summary>
public class CraneDisplaySettingsParameter : AbstractParameter
{
    public const string MyAPIName = "CraneDisplaySettingsEdited";

    public bool ShowLoadChartRadius;
}
