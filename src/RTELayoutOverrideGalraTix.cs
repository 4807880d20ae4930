/*
 * Replaces the runtime editor's default window layout with a console and scene view in one split,
 * nested with an inspector in an outer split. Both editor hooks register DefaultLayout as the
 * default builder under the inspector window type. When the editor already exists and is open, the
 * same builder is also applied at once through SetLayout. DefaultLayout creates the three windows,
 * wraps each in a single-tab LayoutInfo and nests them in two non-vertical splits.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.DockPanels;
using UnityEngine;

public class RTELayoutOverrideGalraTix : EditorExtension
{
    public RectTransform uiBackgroundRect;
    public RectTransform uiMaskRect;

    protected override void OnEditorCreated(object obj)
    {
        OverrideDefaultLayout();
    }


    protected override void OnEditorExist()
    {
        OverrideDefaultLayout();
        // An open editor already shows a layout, so the builder is passed to SetLayout as well; a
        // closed editor only gets the registered default.
        var wm = IOC.Resolve<IWindowManager>();
        if (IOC.Resolve<IRuntimeEditor>().IsOpened)
        {
            wm.SetLayout(DefaultLayout, RuntimeWindowType.Inspector.ToString());
        }
    }

    private void OverrideDefaultLayout()
    {
        var wm = IOC.Resolve<IWindowManager>();
        
        wm.OverrideDefaultLayout(DefaultLayout, RuntimeWindowType.Inspector.ToString());
    }

    private static Battlehub.UIControls.DockPanels.LayoutInfo DefaultLayout(IWindowManager wm)
    {
        GameObject consoleWindow;
        GameObject sceneWindow;
        GameObject inspectorWindow;
        WindowDescriptor consoleWd;
        WindowDescriptor sceneWd;
        WindowDescriptor inspectorWd;

        bool ignore;

        // Each call fills a descriptor, whose header and icon label the tab below, and the window
        // object whose transform is docked; the last out value is discarded.
        wm.CreateWindow(RuntimeWindowType.ConsoleWindow.ToString(), out consoleWd, out consoleWindow, out ignore);
        wm.CreateWindow(RuntimeWindowType.SceneWindow.ToString(), out sceneWd, out sceneWindow, out ignore);
        wm.CreateWindow(RuntimeWindowType.Inspector.ToString(), out inspectorWd, out inspectorWindow, out ignore);

        var consoleLayout = new Battlehub.UIControls.DockPanels.LayoutInfo(new[] {
            wm.CreateLayoutInfo(consoleWindow.transform, consoleWd.Header, consoleWd.Icon, "")
        });

        var sceneViewLayout = new Battlehub.UIControls.DockPanels.LayoutInfo(new[] {
            wm.CreateLayoutInfo(sceneWindow.transform, sceneWd.Header, sceneWd.Icon, "")
        });

        var topPanel = new Battlehub.UIControls.DockPanels.LayoutInfo(false, consoleLayout, sceneViewLayout, 0f);

        var inspector = new Battlehub.UIControls.DockPanels.LayoutInfo(new[] {
            wm.CreateLayoutInfo(inspectorWindow.transform, inspectorWd.Header, inspectorWd.Icon, "")
        });

        // This is the split ratio given to the outer LayoutInfo: 0.25 normally, 0.22 on mobile.
        float inspectorSize = 0.25f;
        if (Utilities.IsMobile)
        {
            inspectorSize = 0.22f;
        }

        return new Battlehub.UIControls.DockPanels.LayoutInfo(false, topPanel, inspector, inspectorSize);
    }
    /// <summary>
    /// On mobile, applies Left(35) and Right(12) to both the background and mask rects; on other
    /// platforms nothing changes.
    /// </summary>
    void AdjustUIForMobile()
    {
        if (Utilities.IsMobile)
        {
            uiBackgroundRect.Left(35);
            uiBackgroundRect.Right(12);
            uiMaskRect.Left(35);
            uiMaskRect.Right(12);
        }
    }
}
