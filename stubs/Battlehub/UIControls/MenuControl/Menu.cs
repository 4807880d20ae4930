// Stand-in for Battlehub.UIControls.MenuControl.Menu (runtime-editor asset): a drop-down menu and its entries.
using UnityEngine;

namespace Battlehub.UIControls.MenuControl
{
    public class Menu : MonoBehaviour
    {
        public MenuItemInfo[] Items = new MenuItemInfo[0];
    }
}
