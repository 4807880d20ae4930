using Battlehub.RTCommon;
using System;
using UnityEngine;

namespace Battlehub.RTMeasurement
{
    /// <summary>
    /// Draws two rays from Position, with Up turned by StartRotation and by EndRotation, and labels
    /// the angle between them in degrees.
    /// </summary>
    public class RotationInfoGizmo : TransformInfoGizmo
    {
        private Vector3 m_position;
        public Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        private Quaternion m_startRotation;
        public Quaternion StartRotation
        {
            get { return m_startRotation; }
            set { m_startRotation = value; }
        }

        private Quaternion m_endRotation;
        public Quaternion EndRotation
        {
            get { return m_endRotation; }
            set { m_endRotation = value; }
        }

        private Vector3 m_up;
        public Vector3 Up
        {
            get { return m_up; }
            set { m_up = value; }
        }

        private TMPro.TextMeshPro m_angleText;
        private Renderer m_angleTextRenderer;
        private Mesh m_angleMesh;
        
        protected override void Awake()
        {
            base.Awake();

            if (m_angleMesh == null)
            {
                m_angleMesh = new Mesh();
                m_angleMesh.MarkDynamic();
                // Vertices 0 and 1 are the ray tips and vertex 2 is the shared origin. The indices
                // make the two segments 0-2 and 1-2.
                m_angleMesh.vertices = new Vector3[] { new Vector3(0, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0) };

                int[] indexes = new int[] { 0, 2, 1, 2 };
                m_angleMesh.SetIndices(indexes, MeshTopology.Lines, 0);
                m_angleMesh.colors = new Color[] { LineColor, LineColor, LineColor };
            }
        }

        protected override void Start()
        {
            base.Start();
            if (TextPrefab != null)
            {
                m_angleText = Instantiate(TextPrefab, transform, false);
                m_angleTextRenderer = m_angleText.GetComponent<Renderer>();
                m_angleTextRenderer.enabled = false;
            }
        }

        protected override void OnCommandBufferRefresh(IRTECamera camera)
        {
            base.OnCommandBufferRefresh(camera);

            // The ray tips are recomputed on every refresh and scaled by screen scale, so the rays
            // keep a steady on-screen length.
            float screenScale = RTCommon.GraphicsUtility.GetScreenScale(Position, Window.Camera);

            Vector3[] vertices = m_angleMesh.vertices;
            vertices[0] = StartRotation * Up * screenScale;
            vertices[1] = EndRotation * Up * screenScale;
            m_angleMesh.vertices = vertices;

            // The rays are already rotated in world orientation, so only translation is applied.
            Matrix4x4 localToWorldMatrix = Matrix4x4.TRS(Position, Quaternion.identity, Vector3.one);
            camera.CommandBuffer.DrawMesh(m_angleMesh, localToWorldMatrix, LinesMaterial, 0, 0, LineProperties);

            if (m_angleText != null)
            {
                // The label sits 10% beyond the tip of the end ray.
                m_angleText.transform.position = Position + EndRotation * Up * screenScale * 1.1f;
                // Quaternion.Angle returns 0..180 degrees, shown with one decimal, e.g. "90.0".
                m_angleText.text = Quaternion.Angle(StartRotation, EndRotation).ToString("F1");
                m_angleText.text += Environment.NewLine + Environment.NewLine;
                camera.CommandBuffer.DrawRenderer(m_angleTextRenderer, m_angleTextRenderer.sharedMaterial);
            }
        }
    }
}
