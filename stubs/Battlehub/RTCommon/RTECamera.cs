// Stand-in for Battlehub.RTCommon.RTECamera (runtime-editor asset): lets every subscriber refill its command buffer on refresh; headless, nothing draws it.
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Battlehub.RTCommon
{
    public class RTECamera : MonoBehaviour, IRTECamera
    {
        public event Action<IRTECamera> CommandBufferRefresh;

        public CameraEvent Event { get; set; }

        private readonly CommandBuffer m_commandBuffer = new CommandBuffer();
        public CommandBuffer CommandBuffer
        {
            get { return m_commandBuffer; }
        }

        public void RefreshCommandBuffer()
        {
            if (CommandBufferRefresh != null)
            {
                CommandBufferRefresh(this);
            }
        }
    }
}
