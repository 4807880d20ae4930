// Stand-in for the runtime-editor asset's localization (Battlehub): no string tables ship with the program, so a key reads as its fallback text, or as itself.
using System.Collections.Generic;
using Battlehub.RTEditor;

namespace Battlehub
{
    public class Localization : ILocalization
    {
        private readonly List<PropertyEditor> m_editors = new List<PropertyEditor>();
        public List<PropertyEditor> Editors
        {
            get { return m_editors; }
        }

        public string GetString(string key, string fallback = null)
        {
            return fallback ?? key;
        }
    }
}
