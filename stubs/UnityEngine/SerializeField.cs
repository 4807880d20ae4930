// Stand-in for UnityEngine.SerializeField (Unity engine core): marks a private field the engine saves and copies.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute
    {
    }
}
