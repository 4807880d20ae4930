/// <summary>
/// Identifies a crane by name and model for a collision message.
/// </summary>
public class CollisionParameter : AbstractParameter {
    public string craneName;

    public string craneModel;
}
