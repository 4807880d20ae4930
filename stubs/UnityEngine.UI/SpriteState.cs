// Stand-in for UnityEngine.UI.SpriteState (Unity UI): the sprites a selectable swaps to in each state; named by the save-load type model only.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct SpriteState
    {
    }
}
