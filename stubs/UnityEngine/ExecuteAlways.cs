// Stand-in for UnityEngine.ExecuteAlways (Unity engine core): runs a script in the editor too (no editor headless).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteAlways : Attribute
    {
    }
}
