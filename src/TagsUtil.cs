/// <summary>
/// The tags the program gives its scene objects.
/// </summary>
public static class TagsUtil
{
    public const string GroundObject = "GroundObject";
}
