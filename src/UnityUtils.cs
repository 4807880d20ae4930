using System.Reflection;

/// <summary>
/// Small helpers for the engine's objects and the program's data objects.
/// </summary>
public static class UnityUtils
{
    private static readonly MethodInfo mMemberwiseClone =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// A copy of aObject of the same run-time type with the same field values (a shallow copy:
    /// fields that hold objects point to the same objects). The edit commands keep such a copy
    /// before JSON values are written into the original. Null gives null.
    /// </summary>
    public static T CloneObject<T>(T aObject) where T : class
    {
        if (aObject == null)
        {
            return null;
        }
        return (T)mMemberwiseClone.Invoke(aObject, null);
    }
}
