// Stand-in for Battlehub.UIControls.MenuControl.MenuItemInfo (runtime-editor asset): a menu entry: its path and whether it is shown.
using System;

namespace Battlehub.UIControls.MenuControl
{
    [Serializable]
    public class MenuItemInfo
    {
        public string Path;
        public bool IsVisible = true;
    }
}
