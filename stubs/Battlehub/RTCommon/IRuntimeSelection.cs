// Stand-in for Battlehub.RTCommon.IRuntimeSelection (runtime-editor asset): the editor's selection.
using UnityEngine;

namespace Battlehub.RTCommon
{
    public interface IRuntimeSelection
    {
        event RuntimeSelectionChanged SelectionChanged;
        event RuntimeSelectionChanged SelectionMade;

        Object activeObject { get; }
        GameObject activeGameObject { get; }
        Object[] objects { get; set; }
        GameObject[] gameObjects { get; }

        void Select(Object activeObject, Object[] selection);
    }
}
