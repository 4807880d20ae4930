// Stand-in for Battlehub.RTCommon.RTECamera (runtime-editor asset): clears its command buffer and lets every subscriber refill it; headless, nothing draws it.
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
            m_commandBuffer.Clear();
            if (CommandBufferRefresh != null)
            {
                CommandBufferRefresh(this);
            }
        }
    }
}
