// Stand-in for Sirenix.OdinInspector.ValueDropdownAttribute (Odin Inspector asset): names the member that lists a field's choices in the editor; no editor here.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter)
        {
        }
    }
}
