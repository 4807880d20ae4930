// Stand-in for UnityEngine.UI.AnimationTriggers (Unity UI): the animator triggers a selectable fires in each state; named by the save-load type model only.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public class AnimationTriggers
    {
    }
}
