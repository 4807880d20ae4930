/*
 * Moves the runtime scene camera to one of nine preset views, each backed by the GameObject in
 * cameraViews at the same index as its Views value. The Views value picks the gizmo changes:
 * perspective views turn off orthographic mode and the top view forces the gizmo axis to up. Every
 * case then focuses on and looks at the chosen object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    public enum Views
    {
        Iso_1,
        Iso_2,
        Iso_3,
        Iso_4,

        _2D_Right,
        _2D_Back,
        _2D_Left,
        _2D_Front,
        _2D_Top
    }

    /// <summary>
    /// Must be ordered like Views and be long enough for any index passed in; for example, _2D_Top
    /// is index 8, so it needs nine entries.
    /// </summary>
    public List<GameObject> cameraViews;

    public void SetToIso1View()
    {
        SetCameraView((int)Views.Iso_1);
    }

    public void SetTopDown2DView()
    {
        SetCameraView((int)Views._2D_Top);
    }

    public void SetDefaultCameraView()
    {
        SetCameraView((int)Views.Iso_1);
    }

    /// <summary>
    /// Rigging designer defaults to Iso_2; every other sub-app uses Iso_1.
    /// </summary>
    public void SetDefaultCameraView1()
    {
        SetCameraView(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner ? (int)Views.Iso_2 : (int)Views.Iso_1);
    }

    public void SetCameraView(int _viewIndex)
    {
        // The int is cast without a range check, so a value outside 0 to 8 falls to default, which
        // still indexes cameraViews and throws if there is no such entry.
        switch ((Views)_viewIndex)
        {
            case Views.Iso_1:
            case Views.Iso_2:
            case Views.Iso_3:
            case Views.Iso_4:
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = false;
                // Focusing first and then calling CameraLookAt points the camera at the same view
                // object.
                IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(cameraViews[_viewIndex], 0f, true);
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.CameraLookAt(cameraViews[_viewIndex]);
                break;

            // The side views leave IsOrthographic and OverrideAxis as an earlier call left them.
            case Views._2D_Right:
            case Views._2D_Back:
            case Views._2D_Left:
            case Views._2D_Front:
                IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(cameraViews[_viewIndex], 0f, true);
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.CameraLookAt(cameraViews[_viewIndex]);
                break;

            case Views._2D_Top:
                // Only this case sets OverrideAxis, and no other case resets it, so the up axis
                // stays in force after switching to another view.
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.OverrideAxis = Vector3.up;
                IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(cameraViews[_viewIndex], 0f, true);
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.CameraLookAt(cameraViews[_viewIndex]);

                break;

            default:
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = false;
                IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(cameraViews[_viewIndex], 0f, true);
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.CameraLookAt(cameraViews[_viewIndex]);
                break;
        }
    }
}
