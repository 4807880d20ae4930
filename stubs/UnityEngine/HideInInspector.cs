// Stand-in for UnityEngine.HideInInspector (Unity engine core): hides a field (or, as the files put it, a property) in the inspector (nothing to hide headless).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class HideInInspector : Attribute
    {
    }
}
