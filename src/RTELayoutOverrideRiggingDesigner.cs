/*
 * Replaces the runtime editor's default window layout with a rigging-designer layout. That layout
 * pairs the Scene view with the RiggingBlockDesigner panel. The override is applied both when the
 * editor is created and when it already exists. In the second case, an editor that is already open
 * also gets the layout applied at once. Each override also adjusts the background and mask rects
 * on mobile.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.DockPanels;
using UnityEngine;
using CrossPlatformInput;

public class RTELayoutOverrideRiggingDesigner : EditorExtension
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
        // Overriding the default only affects layouts built later, so an open editor needs
        // SetLayout to switch now.
        if (IOC.Resolve<IRuntimeEditor>().IsOpened)
        {
            IOC.Resolve<IWindowManager>().SetLayout(RiggingDesignerLayout, RuntimeWindowType.Scene.ToString());
        }
    }

    void OverrideDefaultLayout()
    {
        IOC.Resolve<IWindowManager>().OverrideDefaultLayout(RiggingDesignerLayout, RuntimeWindowType.Scene.ToString());
        AdjustUIForMobile();
    }

    private static Battlehub.UIControls.DockPanels.LayoutInfo DefaultLayout(IWindowManager wm)
    {
        bool isFloating;
        WindowDescriptor descTop;
        GameObject top;
        wm.CreateWindow(RuntimeWindowType.Scene.ToString(), out descTop, out top, out isFloating);

        WindowDescriptor descBottom;
        GameObject bottom;
        wm.CreateWindow(RuntimeWindowType.Inspector.ToString(), out descBottom, out bottom, out isFloating);

        // Builds a two-way split of the Inspector and Scene windows with 0.16 passed as the split
        // ratio.
        return new LayoutInfo(false, wm.CreateLayoutInfo(bottom.transform, descBottom.Header, descBottom.Icon), wm.CreateLayoutInfo(top.transform, descTop.Header, descTop.Icon), 0.16f);
    }

    private static Battlehub.UIControls.DockPanels.LayoutInfo RiggingDesignerLayout(IWindowManager wm)
    {
        bool isFloating;
        WindowDescriptor descTop;
        GameObject top;
        wm.CreateWindow(RuntimeWindowType.Scene.ToString(), out descTop, out top, out isFloating);

        WindowDescriptor descBottom;
        GameObject bottom;
        wm.CreateWindow(RuntimeWindowType.RiggingBlockDesigner.ToString(), out descBottom, out bottom, out isFloating);

        // Despite the descTop/descBottom names, topLayout wraps the RiggingBlockDesigner window
        // and bottomLayout wraps the Scene window. They are combined with a 0.2 ratio.
        LayoutInfo topLayout = new LayoutInfo(new[]
        {
            wm.CreateLayoutInfo(bottom.transform, descBottom.Header, descBottom.Icon)
        });
        LayoutInfo bottomLayout = new LayoutInfo(new[]
        {
            wm.CreateLayoutInfo(top.transform, descTop.Header, descTop.Icon)
        });
        float topRatio = 0.2f;
        return new LayoutInfo(false, topLayout, bottomLayout, topRatio);
    }

    private void AdjustUIForMobile()
    {
        if (Utilities.IsMobile)
        {
            // Both rects get the same insets, 35 on the left and 12 on the right, so the mask
            // keeps matching the background.
            uiBackgroundRect.Left(35);
            uiBackgroundRect.Right(12);
            uiMaskRect.Left(35);
            uiMaskRect.Right(12);
        }
    }
}
