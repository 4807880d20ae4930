// Stand-in for UnityEngine.DisallowMultipleComponent (Unity engine core): AddComponent refuses a second one.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
