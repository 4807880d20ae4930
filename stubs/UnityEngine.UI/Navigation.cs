// Stand-in for UnityEngine.UI.Navigation (Unity UI): how keyboard navigation leaves a selectable; named by the save-load type model only.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct Navigation
    {
    }
}
