// Stand-in for Nova.ItemVisuals (Nova UI asset): the typed fields (blocks, controls) of one list item or control, held by its ItemView.
using System;

namespace Nova
{
    [Serializable]
    public abstract class ItemVisuals
    {
        protected static T FindObjectOfType<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
