/// <summary>
/// Holds one public static string that any code can read or overwrite.
/// </summary>
public static class CommData
{
    public static string content = "";
}
