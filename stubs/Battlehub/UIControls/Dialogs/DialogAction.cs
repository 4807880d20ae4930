// Stand-in for Battlehub.UIControls.Dialogs.DialogAction (runtime-editor asset): a dialog button's handler.
namespace Battlehub.UIControls.Dialogs
{
    public delegate void DialogAction<T>(Dialog sender, T args);
}
