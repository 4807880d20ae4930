using Sirenix.OdinInspector;
/// <summary>
/// The plan's name, customer, description and whether it is public; isPublicEnabled is false when
/// the account may not publish plans.
/// </summary>
public class LiftPlanInfoParameter : AbstractParameter
{
    public string liftPlanName;
    public string customer;
    public string description;
    public bool isPublic;
    public bool isPublicEnabled;
}
