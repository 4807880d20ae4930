using Sirenix.OdinInspector;
/// <summary>
/// The latest released version, as the version check reads it.
/// </summary>
public class AppVersionParameter : AbstractParameter
{
    public string standaloneWinVersion;
}
