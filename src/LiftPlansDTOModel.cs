/// <summary>
/// One lift plan's owner, plan name, name, description, customer and public flag.
/// </summary>
public class LiftPlansDTOModel : AbstractParameter {
    public string liftPlanUsername;
    public string liftPlanName;
    public string name;
    public string description;
    public string customer;
    public bool isPublic;
}
