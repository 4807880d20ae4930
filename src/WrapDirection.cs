/// <summary>
/// How a basket or choker hitch wraps the load: across the load's X or Z side, or along the side
/// the second or third sling of a pre-engineered rig takes (Sling2 for beams and lattice
/// sections, Sling3 for other loads).
/// </summary>
public enum WrapDirection
{
    X,
    Z,
    Sling2,
    Sling3
}
