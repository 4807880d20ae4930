/*
 * Editor extension that replaces the runtime editor's default layout with a welcome window beside
 * showcase and explore windows stacked on top of each other, and widens the UI margins on mobile.
 * The layout is registered both when the editor is created and when one already exists. In the
 * second case it is also applied at once if the editor is open.
 */
using Battlehub.RTEditor;
using System;
using UnityEngine;
using Battlehub.UIControls.DockPanels;
using Battlehub.RTCommon;

public class RTELayoutOverrideProductLauncher : EditorExtension
{
    public RectTransform uiBackgroundRect;
    public RectTransform uiMaskRect;

    protected override void OnEditorCreated(System.Object obj)
    {
        OverrideDefaultLayout();
    }

    protected override void OnEditorExist()
    {
        OverrideDefaultLayout();

        IRuntimeEditor editor = IOC.Resolve<IRuntimeEditor>();
        // IsOpened is read through the IRTE interface, so the resolved editor is cast to it.
        if (((IRTE)editor).IsOpened)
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
    /// Builds the layout tree. The root split gives the welcome window 0.45 of the width and the
    /// right panel 0.55; the right panel gives showcase the top 0.6 and explore the bottom 0.4. The
    /// first constructor argument picks a vertical split.
    /// </summary>
    private static LayoutInfo DefaultLayout(IWindowManager wm)
    {
        bool createIfDoesNotExist;
        WindowDescriptor welcomeWD;
        GameObject welcome;
        wm.CreateWindow(RuntimeWindowType.Welcome.ToString(), out welcomeWD, out welcome, out createIfDoesNotExist);
        WindowDescriptor showcaseWD;
        GameObject showcase;
        wm.CreateWindow(RuntimeWindowType.Showcase.ToString(), out showcaseWD, out showcase, out createIfDoesNotExist);
        WindowDescriptor exploreWD;
        GameObject explore;
        wm.CreateWindow(RuntimeWindowType.Explore.ToString(), out exploreWD, out explore, out createIfDoesNotExist);
        LayoutInfo viewLeft;
        LayoutInfo viewTop;
        LayoutInfo viewBottom;
        LayoutInfo panelCenter;
        LayoutInfo panelRight;
        LayoutInfo layoutInfo;
        string welcomeToolTip = "This tab has all available TalraRix products";

        viewLeft = new LayoutInfo(new LayoutInfo[]{
                                wm.CreateLayoutInfo(welcome.transform, welcomeWD.Header, welcomeWD.Icon, welcomeToolTip),
            });
        viewTop = new LayoutInfo(new LayoutInfo[]{
                                wm.CreateLayoutInfo(showcase.transform, showcaseWD.Header, showcaseWD.Icon, ""),
            });
        viewBottom = new LayoutInfo(new LayoutInfo[]{
                                wm.CreateLayoutInfo(explore.transform, exploreWD.Header, exploreWD.Icon, ""),
            });
        panelRight = new LayoutInfo(true, viewTop, viewBottom, .6f);

        panelCenter = new LayoutInfo(false, viewLeft, panelRight, .45f);

        layoutInfo = panelCenter;
        return layoutInfo;

    }

    private void AdjustUIForMobile()
    {
        // On mobile, both the background and mask rects get 50 on the left and 20 on the right.
        if (Utilities.IsMobile)
        {
            uiBackgroundRect.Left(50);
            uiBackgroundRect.Right(20);
            uiMaskRect.Left(50);
            uiMaskRect.Right(20);
        }
    }
}
