/*
 * Replaces the runtime editor's default layout with one that holds only a Scene window. The
 * override is registered both when the editor is created and when it already exists; in the second
 * case, the layout is also applied at once if the editor is open.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.DockPanels;
using UnityEngine;

public class RTELayoutOverride3DLPNova : EditorExtension
{
    protected override void OnEditorCreated(object obj)
    {
        OverrideDefaultLayout();
    }

    protected override void OnEditorExist()
    {
        OverrideDefaultLayout();

        if (IOC.Resolve<IRuntimeEditor>().IsOpened)
        {
            IOC.Resolve<IWindowManager>().SetLayout(DefaultLayout, RuntimeWindowType.Scene.ToString());
        }
    }

    private void OverrideDefaultLayout()
    {
        IOC.Resolve<IWindowManager>().OverrideDefaultLayout(DefaultLayout, RuntimeWindowType.Scene.ToString());
    }

    private static LayoutInfo DefaultLayout(IWindowManager wm)
    {
        WindowDescriptor wd;
        GameObject win;
        bool created;
        // Creates a single Scene window and wraps its transform in the returned LayoutInfo.
        wm.CreateWindow(RuntimeWindowType.Scene.ToString(), out wd, out win, out created);
        
        return new LayoutInfo(win.transform, null, null, true, true);
    }
}
