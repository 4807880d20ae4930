// Stand-in for Sirenix.Serialization.OdinSerializeAttribute (Odin Serializer asset): marks a member for Odin's serializer; a marker only.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
