// Stand-in for Battlehub.RTCommon.IRTECamera (runtime-editor asset): a camera's command buffer that gizmos fill when it is refreshed.
using System;
using UnityEngine.Rendering;

namespace Battlehub.RTCommon
{
    public interface IRTECamera
    {
        event Action<IRTECamera> CommandBufferRefresh;
        CameraEvent Event { get; set; }
        CommandBuffer CommandBuffer { get; }
        void RefreshCommandBuffer();
    }
}
