/// <summary>
/// A single field, name, holding an array of strings.
/// </summary>
public class LiftPlanDTOModel : AbstractParameter {
    public string[] name;
}
