// Stand-in for Battlehub.ILocalization (runtime-editor asset): the editor's string table, and the property editors a panel registers for relabelling.
using System.Collections.Generic;
using Battlehub.RTEditor;

namespace Battlehub
{
    public interface ILocalization
    {
        List<PropertyEditor> Editors { get; }
        string GetString(string key, string fallback = null);
    }
}
