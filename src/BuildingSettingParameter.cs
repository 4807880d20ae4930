using Sirenix.OdinInspector;
/// <summary>
/// Floors and hollow setting of the selected building, posted together.
/// </summary>
public class BuildingSettingParameter : AbstractParameter
{
    public int floors;
    public bool hollow;
}
