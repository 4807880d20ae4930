/*
 * Draws a distance arrow from StartPosition to EndPosition into a camera command buffer, with a
 * label at the start showing the length in metres or in feet and inches. Awake builds the line
 * mesh once and Start creates the label. Each refresh then stretches the mesh and rewrites the
 * label from the current positions.
 */
using UnityEngine;
using System;
using Battlehub.RTCommon;
using TMPro;

namespace Battlehub.RTMeasurement
{
    public class TranslationInfoGizmo : TransformInfoGizmo
    {
        private Vector3 m_startPosition;
        public Vector3 StartPosition
        {
            get { return m_startPosition; }
            set { m_startPosition = value; }
        }

        private Vector3 m_endPosition;
        public Vector3 EndPosition
        {
            get { return m_endPosition; }
            set { m_endPosition = value; }
        }

        private TextMeshPro m_distanceText;
        private Renderer m_distanceTextRenderer;
        private Mesh m_translationMesh;
        /// <summary>
        /// Lines run from vertex 0 to vertex 1 for the shaft, and from vertex 1 to vertices 2 and 3
        /// for barbs 0.04 to each side and 0.15 back. LineColor is read once here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if(m_translationMesh == null)
            {
                m_translationMesh = new Mesh();
                m_translationMesh.MarkDynamic();
                m_translationMesh.vertices = new Vector3[]
                {
                    new Vector3(0, 0, 0),
                    new Vector3(0, 0, 0),
                    new Vector3(0.04f, 0, -0.15f),
                    new Vector3(-0.04f, 0, -0.15f)
                };
                int[] indices = new int[] {
                    0, 1,
                    1, 2,
                    1, 3
                };

                m_translationMesh.SetIndices(indices, MeshTopology.Lines, 0);
                m_translationMesh.colors = new Color[]
                {
                    LineColor, LineColor, LineColor, LineColor
                };
            }
        }

        protected override void Start()
        {
            base.Start();

            if(TextPrefab != null)
            {
                // The renderer is disabled so the normal render pass skips the label; it is drawn
                // only through the command buffer below.
                m_distanceText = Instantiate(TextPrefab, transform, false);
                m_distanceTextRenderer = m_distanceText.GetComponent<Renderer>();
                m_distanceTextRenderer.enabled = false;
            }
        }

        protected override void OnCommandBufferRefresh(IRTECamera camera)
        {
            base.OnCommandBufferRefresh(camera);

            Vector3 vector = (EndPosition - StartPosition);

            // Mesh.vertices returns a copy, so the edited array must be assigned back.
            Vector3[] vertices = m_translationMesh.vertices;

            Vector3 vertex = vertices[0];
            // Vertex 0 is pulled back by the distance, so once the mesh sits at the end point
            // facing along the vector, it lands on the start. For start (0,0,0) and end (3,0,4)
            // this gives z = -5, and the label reads 5.00 in metric.
            vertex.z = -vector.magnitude;
            vertices[0] = vertex;
            m_translationMesh.vertices = vertices;

            // A zero vector has no look direction, so identity is used and the shaft collapses
            // onto the tip.
            Quaternion rotation = vector != Vector3.zero ? Quaternion.LookRotation(vector) : Quaternion.identity;
            Matrix4x4 matrix = Matrix4x4.TRS(StartPosition + vector, rotation, Vector3.one);

            camera.CommandBuffer.DrawMesh(m_translationMesh, matrix, LinesMaterial, 0, 0, LineProperties);

            if(m_distanceText != null)
            {
                m_distanceText.transform.position = StartPosition;
                m_distanceText.text = Metric ? vector.magnitude.ToString("F2") : UnitsConverter.MetersToFeetInches(vector.magnitude);
                m_distanceText.text += Environment.NewLine + Environment.NewLine;

                camera.CommandBuffer.DrawRenderer(m_distanceTextRenderer, m_distanceTextRenderer.sharedMaterial);
            }
        }
    }
}
