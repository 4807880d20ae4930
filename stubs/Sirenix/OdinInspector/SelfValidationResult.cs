// Stand-in for Sirenix.OdinInspector.SelfValidationResult (Odin Inspector asset): collects the errors and warnings a self-validator reports.
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    public class SelfValidationResult
    {
        private readonly List<string> errors = new List<string>();
        private readonly List<string> warnings = new List<string>();

        public void AddError(string message)
        {
            errors.Add(message);
        }

        public void AddWarning(string message)
        {
            warnings.Add(message);
        }
    }
}
