// Stand-in for Battlehub.RTCommon.RuntimeSelectionChanged (runtime-editor asset): the selection event's handler, given the objects that were selected before.
namespace Battlehub.RTCommon
{
    public delegate void RuntimeSelectionChanged(UnityEngine.Object[] unselectedObjects);
}
