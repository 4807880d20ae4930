using System;

public static class LiftPlanIOUtils
{
    public static string VarName(string currLine)
    {
        if (!currLine.Contains("="))
            return "";
        // With more than one '=', the value keeps everything after the first; a line without '='
        // yields an empty name.
        return currLine.Split('=')[0].Replace("=", "");
    }

    public static string VarValue(string currLine)
    {
        if (!currLine.Contains("="))
            return "";
        return currLine.Substring(currLine.IndexOf('=') + 1);
    }
}
