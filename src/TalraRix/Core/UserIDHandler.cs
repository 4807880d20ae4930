namespace TalraRix.Core
{
    /// <summary>
    /// Named by the files' using static directives; they call none of its members.
    /// </summary>
    public static class UserIDHandler
    {
    }
}
