/// <summary>
/// Named by a file's using static directive; it calls none of its members.
/// </summary>
public static class EnumScript
{
}
