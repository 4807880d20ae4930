// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine core): runs a script in the editor (no editor headless).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
