// Stand-in for UnityEngine.HideInInspector (Unity engine core): hides a field in the inspector (nothing to hide headless).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class HideInInspector : Attribute
    {
    }
}
