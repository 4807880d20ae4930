/*
 * Replaces the runtime editor's default layout with one holding a Scene window and a Library
 * window, and adjusts two UI rects on mobile. Both editor hooks register DefaultLayout with the
 * window manager as the Scene window type's default. When the extension starts after the editor
 * already exists and is open, SetLayout also applies the layout at once.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.DockPanels;
using UnityEngine;

public class RTELayoutOverrideJobsiteDesigner : EditorExtension
{
    /// <summary>
    /// Both rects must be assigned when running on mobile, because AdjustUIForMobile calls Left and
    /// Right on them.
    /// </summary>
    public RectTransform uiBackgroundRect;
    public RectTransform uiMaskRect;

    protected override void OnEditorCreated(object obj)
    {
        OverrideDefaultLayout();
    }

    protected override void OnEditorExist()
    {
        OverrideDefaultLayout();

        IRuntimeEditor editor = IOC.Resolve<IRuntimeEditor>();
        if (editor.IsOpened)
        {
            IWindowManager wm = IOC.Resolve<IWindowManager>();
            wm.SetLayout(DefaultLayout, RuntimeWindowType.Scene.ToString());
        }
    }

    private void OverrideDefaultLayout()
    {
        IWindowManager wm = IOC.Resolve<IWindowManager>();
        wm.OverrideDefaultLayout(DefaultLayout, RuntimeWindowType.Scene.ToString());
        AdjustUIForMobile();
    }

    /// <summary>
    /// Builds the layout tree. Each CreateWindow call makes a window instance, and each window is
    /// wrapped in its own one-tab LayoutInfo. The root then joins the Library group and the Scene
    /// group with 0.22 as the split size.
    /// </summary>
    private static LayoutInfo DefaultLayout(IWindowManager wm)
    {
        bool closeExisting;
        WindowDescriptor sceneWd;
        GameObject scene;
        wm.CreateWindow(RuntimeWindowType.Scene.ToString(), out sceneWd, out scene, out closeExisting);

        WindowDescriptor libraryWd;
        GameObject library;
        wm.CreateWindow(RuntimeWindowType.Library.ToString(), out libraryWd, out library, out closeExisting);

        LayoutInfo sceneLayout = new LayoutInfo(
            new LayoutInfo[]
            {
                wm.CreateLayoutInfo(library.transform, libraryWd.Header, libraryWd.Icon)
            });

        LayoutInfo managerLayout = new LayoutInfo(new[]
        {
            wm.CreateLayoutInfo(scene.transform, sceneWd.Header, sceneWd.Icon)
        });

        float managerLayoutSize = 0.22f;
        LayoutInfo rootLayout =
            new LayoutInfo(false,
                sceneLayout,
                managerLayout,
                managerLayoutSize //size
            );

        return rootLayout;
    }

    private void AdjustUIForMobile()
    {
        if (Utilities.IsMobile)
        {
            uiBackgroundRect.Left(35f);
            uiBackgroundRect.Right(12f);
            uiMaskRect.Left(35f);
            uiMaskRect.Right(12f);
        }
    }
}
