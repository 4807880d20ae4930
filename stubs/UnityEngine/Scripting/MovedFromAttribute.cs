// Stand-in for UnityEngine.Scripting.APIUpdating.MovedFromAttribute (Unity engine core): an old type location (kept, not used headless).
using System;

namespace UnityEngine.Scripting.APIUpdating
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class MovedFromAttribute : Attribute
    {
        public MovedFromAttribute(bool autoUpdateAPI, string sourceNamespace = null, string sourceAssembly = null, string sourceClassName = null)
        {
            this.sourceNamespace = sourceNamespace;
        }

        public MovedFromAttribute(string sourceNamespace) { this.sourceNamespace = sourceNamespace; }

        public string sourceNamespace { get; }
    }
}
