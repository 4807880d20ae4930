// Stand-in for Nova.ItemView (Nova UI asset): the component holding the visuals of one list item.
using UnityEngine;

namespace Nova
{
    public class ItemView : MonoBehaviour
    {
        public ItemVisuals Visuals;
    }
}
