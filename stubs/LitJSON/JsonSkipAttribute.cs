// Stand-in for LitJSON.JsonSkipAttribute (a LitJSON variant with skip attributes; the LitJson package used here has none): marks a member to leave out of JSON. The LitJson package's JsonMapper does not read it.
using System;

namespace LitJSON
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class JsonSkipAttribute : Attribute
    {
    }
}
