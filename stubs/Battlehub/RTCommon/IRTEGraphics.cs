// Stand-in for Battlehub.RTCommon.IRTEGraphics (runtime-editor asset): hands out the RTE camera of a Unity camera.
using UnityEngine;
using UnityEngine.Rendering;

namespace Battlehub.RTCommon
{
    public interface IRTEGraphics
    {
        IRTECamera GetOrCreateCamera(Camera camera, CameraEvent cameraEvent);
    }
}
