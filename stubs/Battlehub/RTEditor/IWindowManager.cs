// Stand-in for Battlehub.RTEditor.IWindowManager (runtime-editor asset): creates the editor's windows and lays them out, and shows dialogs.
using System;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.DockPanels;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public interface IWindowManager
    {
        event Action<IWindowManager> AfterLayout;
        event Action<Transform> WindowCreated;

        Transform CreateWindow(string windowTypeName, out WindowDescriptor wd, out GameObject content, out bool isDialog);
        LayoutInfo CreateLayoutInfo(Transform content, string header, Sprite icon, string tooltip = null);
        Transform GetWindow(string windowTypeName);
        Transform[] GetWindows(string windowTypeName);

        void OverrideDefaultLayout(Func<IWindowManager, LayoutInfo> buildLayoutCallback, string activateWindowOfType = null);
        void SetLayout(Func<IWindowManager, LayoutInfo> buildLayoutCallback, string activateWindowOfType = null);

        Dialog Dialog(string header, Transform content, DialogAction<DialogCancelArgs> ok, DialogAction<DialogCancelArgs> cancel, string okText = "OK", string cancelText = "Cancel");
        Dialog Confirmation(string header, string text, DialogAction<DialogCancelArgs> ok, DialogAction<DialogCancelArgs> cancel, string okText = "OK", string cancelText = "Cancel");
    }
}
