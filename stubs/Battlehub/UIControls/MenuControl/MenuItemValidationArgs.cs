// Stand-in for Battlehub.UIControls.MenuControl.MenuItemValidationArgs (runtime-editor asset): what a menu item's validation handler decides: enabled and shown.
namespace Battlehub.UIControls.MenuControl
{
    public class MenuItemValidationArgs
    {
        public bool IsValid { get; set; } = true;
        public bool IsVisible { get; set; } = true;
    }
}
