using Battlehub.RTCommon;
using UnityEngine;
using UnityEngine.Rendering;

namespace Battlehub.RTMeasurement
{
    /// <summary>
    /// Base for the measurement gizmos. It holds the shared line material and a per-instance
    /// property block, and hooks drawing into an RTE camera's command buffer.
    /// </summary>
    public class TransformInfoGizmo : RTEComponent
    {
        [SerializeField]
        private bool m_metric = true;
        public bool Metric
        {
            get { return m_metric; }
            set { m_metric = value; }
        }

        /// <summary>
        /// Transforms to calc bounds
        /// </summary>
        public Transform[] Targets
        {
            get; set;
        }

        private IRTECamera m_rteCamera;
        protected IRTECamera RTECamera
        {
            get { return m_rteCamera; }
        }

        private MaterialPropertyBlock m_lineProperties;
        protected MaterialPropertyBlock LineProperties
        {
            get { return m_lineProperties; }
        }

        [SerializeField]
        private Color m_lineColor = Color.yellow;
        private static Material s_linesMaterial;
        protected static Material LinesMaterial
        {
            get { return s_linesMaterial; }
        }

        public Color LineColor
        {
            get { return m_lineColor; }
            set { m_lineColor = value; }
        }

        private TMPro.TextMeshPro m_textPrefab;
        public TMPro.TextMeshPro TextPrefab
        {
            get { return m_textPrefab; }
            set { m_textPrefab = value; }
        }

        protected virtual void OnEnable()
        {
            // With no Targets set before enabling, the gizmo measures its own transform.
            if(Targets == null)
            {
                Targets = new Transform[] { transform };
            }

            // The line material is static and shared by every gizmo; it is created on the first
            // enable.
            if (s_linesMaterial == null)
            {
                s_linesMaterial = new Material(Shader.Find("Battlehub/RTCommon/LineBillboard"));
                s_linesMaterial.color = Color.white;
                s_linesMaterial.SetFloat("_Scale", 1.0f);     
            }

            m_lineProperties = new MaterialPropertyBlock();

            // The camera is taken from the window's graphics layer, then from IRTEGraphics for
            // Window.Camera, and finally from an RTECamera added to that camera. AfterForwardAlpha
            // draws after transparent geometry.
            IRTEGraphicsLayer graphicsLayer = Window.IOCContainer.Resolve<IRTEGraphicsLayer>();
            if (graphicsLayer != null)
            {
                m_rteCamera = graphicsLayer.Camera;
            }

            if (m_rteCamera == null && Window.Camera != null)
            {
                IRTEGraphics rteGraphics = IOC.Resolve<IRTEGraphics>();
                if (rteGraphics != null)
                {
                    m_rteCamera = rteGraphics.GetOrCreateCamera(Window.Camera, CameraEvent.AfterForwardAlpha);   
                }

                if (m_rteCamera == null)
                {
                    m_rteCamera = Window.Camera.gameObject.AddComponent<RTECamera>();
                    m_rteCamera.Event = CameraEvent.AfterForwardAlpha;
                }
                
            }

            if (m_rteCamera != null)
            {
                // Subscribing here and unsubscribing in OnDisable keeps one handler per enabled
                // period.
                m_rteCamera.CommandBufferRefresh += OnCommandBufferRefresh;
            }
        }

        protected virtual void OnDisable()
        {
            if (m_rteCamera != null)
            {
                m_rteCamera.CommandBufferRefresh -= OnCommandBufferRefresh;
                // Rebuilds the buffer without this gizmo so its lines vanish at once.
                m_rteCamera.RefreshCommandBuffer();
            }
        }

        public virtual void Refresh()
        {
            // Needs a camera found in OnEnable, since m_rteCamera is otherwise null.
            m_rteCamera.RefreshCommandBuffer();
        }

        /// <summary>
        /// Overrides add draw commands to camera.CommandBuffer, and this runs each time that buffer
        /// is rebuilt.
        /// </summary>
        protected virtual void OnCommandBufferRefresh(IRTECamera camera)
        {
            
        }
    }
}
