// Stand-in for Battlehub.UIControls.Dialogs.DialogCancelArgs (runtime-editor asset): lets a dialog's OK or Cancel handler keep the dialog open.
namespace Battlehub.UIControls.Dialogs
{
    public class DialogCancelArgs
    {
        public bool Cancel { get; set; }
    }
}
