using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTMeasurement
{
    /// <summary>
    /// Draws dimension lines and per-axis size labels for the combined bounds of Targets, in the
    /// frame set by Position and Rotation.
    /// </summary>
    public class DimensionsInfoGizmo : TransformInfoGizmo
    {
        private Vector3 m_position;
        public Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        private Quaternion m_rotation;
        public Quaternion Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        private Bounds m_bounds;
        private Mesh m_dimensionsMesh;
        private TMPro.TextMeshPro m_xSizeText;
        private Renderer m_xSizeTextRenderer;
        private Vector3 m_xSizePos;
        private TMPro.TextMeshPro m_ySizeText;
        private Renderer m_ySizeTextRenderer;
        private Vector3 m_ySizePos;
        private TMPro.TextMeshPro m_zSizeText;
        private Renderer m_zSizeTextRenderer;
        private Vector3 m_zSizePos;

        private bool m_xAxisVisible;
        private bool m_yAxisVisible;
        private bool m_zAxisVisible;

        protected override void Awake()
        {
            base.Awake();

            if (m_dimensionsMesh == null)
            {
                // Last 6 vertices are labels. First 12 - 6 sided box
                m_dimensionsMesh = new Mesh();
                m_dimensionsMesh.MarkDynamic();
                // UpdateDimensionsMesh writes vertices 0..17 and colours by those indices, so the
                // count must stay 18. The 18 sequential indices form 9 line segments.
                m_dimensionsMesh.vertices = new Vector3[18];
                int[] indexes = new int[m_dimensionsMesh.vertexCount];
                for(int i = 0; i < indexes.Length; ++i)
                {
                    indexes[i] = i;
                }

                m_dimensionsMesh.SetIndices(indexes, MeshTopology.Lines, 0);

                Color[] colors = new Color[m_dimensionsMesh.vertexCount];
                for(int i = 0; i < colors.Length; ++i)
                {
                    colors[i] = LineColor;
                }

                m_dimensionsMesh.colors = colors;
            }
        }

        /// <summary>
        /// One label per axis. Their renderers are disabled so the labels appear only through the
        /// command buffer.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            if(TextPrefab != null)
            {
                m_xSizeText = Instantiate(TextPrefab, transform, false);
                MeasureToolText text = m_xSizeText.GetComponentInChildren<MeasureToolText>();
                if(text != null)
                {
                    text.Window = Window;
                }

                m_xSizeTextRenderer = m_xSizeText.GetComponent<Renderer>();
                m_xSizeTextRenderer.enabled = false;

                m_ySizeText = Instantiate(TextPrefab, transform, false);
                text = m_ySizeText.GetComponentInChildren<MeasureToolText>();
                if (text != null)
                {
                    text.Window = Window;
                }

                m_ySizeTextRenderer = m_ySizeText.GetComponent<Renderer>();
                m_ySizeTextRenderer.enabled = false;

                m_zSizeText = Instantiate(TextPrefab, transform, false);
                text = m_zSizeText.GetComponentInChildren<MeasureToolText>();
                if (text != null)
                {
                    text.Window = Window;
                }
                m_zSizeTextRenderer = m_zSizeText.GetComponent<Renderer>();
                m_zSizeTextRenderer.enabled = false;
            }
        }

        public override void Refresh()
        {
            // The bounds are computed before the mesh, which reads them. base.Refresh then
            // rebuilds the command buffer that draws the mesh.
            m_bounds = DimensionsHelper.GetLocalSpaceBounds(Targets, Position, Rotation);
            UpdateDimensionsMesh();
            base.Refresh();
        }

        protected override void OnCommandBufferRefresh(IRTECamera camera)
        {
            // A zero-size box means nothing resolved to bounds, so neither lines nor labels are
            // drawn.
            if (m_bounds.size == Vector3.zero)
            {
                return;
            }

            Matrix4x4 localToWorldMatrix = Matrix4x4.TRS(Position, Rotation, Vector3.one);
            camera.CommandBuffer.DrawMesh(m_dimensionsMesh, localToWorldMatrix, LinesMaterial, 0, 0, LineProperties);

            if (m_xSizeText != null && m_xAxisVisible)
            {
                // Metric shows metres with two decimals, e.g. 1.234 becomes "1.23". The decimal
                // separator follows the current culture.
                m_xSizeText.text = Metric ? m_bounds.size.x.ToString("F2") : UnitsConverter.MetersToFeetInches(m_bounds.size.x);
                m_xSizeText.transform.position = localToWorldMatrix.MultiplyPoint(m_xSizePos);
                camera.CommandBuffer.DrawRenderer(m_xSizeTextRenderer, m_xSizeTextRenderer.sharedMaterial);
            }

            if (m_ySizeText != null && m_yAxisVisible)
            {
                m_ySizeText.text = Metric ? m_bounds.size.y.ToString("F2") : UnitsConverter.MetersToFeetInches(m_bounds.size.y);
                m_ySizeText.transform.position = localToWorldMatrix.MultiplyPoint(m_ySizePos);
                camera.CommandBuffer.DrawRenderer(m_ySizeTextRenderer, m_ySizeTextRenderer.sharedMaterial);
            }

            if (m_zSizeText != null && m_zAxisVisible)
            {
                m_zSizeText.text = Metric ? m_bounds.size.z.ToString("F2") : UnitsConverter.MetersToFeetInches(m_bounds.size.z);
                m_zSizeText.transform.position = localToWorldMatrix.MultiplyPoint(m_zSizePos);
                camera.CommandBuffer.DrawRenderer(m_zSizeTextRenderer, m_zSizeTextRenderer.sharedMaterial);
            }
        }

        private void UpdateDimensionsMesh()
        {
            Camera camera = Window.Camera;
            float x = m_bounds.extents.x;
            float y = m_bounds.extents.y;
            float z = m_bounds.extents.z;

            // The offsets scale with screen scale so the guides keep a similar on-screen size.
            // offsetZ is the mean of the other two; for example, screenScale 2 gives 0.3, 0.5 and
            // 0.4.
            float screenScale = RTCommon.GraphicsUtility.GetScreenScale(Position, camera);

            float offsetY = screenScale * 0.15f;
            float offsetX = screenScale * 0.25f;
            float offsetZ = (offsetX + offsetY) * 0.5f;

            Vector3[] vertices = m_dimensionsMesh.vertices;
            Matrix4x4 wtl = Matrix4x4.TRS(Position, Rotation, Vector3.one).inverse;

            Vector3 cameraPos;
            Vector3 cameraDir;
            if(!camera.orthographic)
            {
                cameraPos = wtl.MultiplyPoint(camera.transform.position);
                cameraDir = cameraPos.normalized;
            }
            else
            {
                cameraDir = -wtl.MultiplyVector(camera.transform.forward).normalized;
            }

            float dx = Vector3.Dot(cameraDir, Vector3.right);
            float dy = Vector3.Dot(cameraDir, Vector3.up);
            float dz = Vector3.Dot(cameraDir, Vector3.forward);

            // For each guide, the offset runs along whichever perpendicular axis the camera sees
            // less head-on, so the ticks stay spread on screen. Ties go to the look axis.
            float lookX = (Mathf.Abs(dx) >= Mathf.Abs(dy)) ? 1.0f : 0.0f;
            float eyeX = (Mathf.Abs(dx) >= Mathf.Abs(dy)) ? 0.0f : 1.0f;
            float lookY = (Mathf.Abs(dx) >= Mathf.Abs(dz)) ? 1.0f : 0.0f;
            float eyeY = (Mathf.Abs(dx) >= Mathf.Abs(dz)) ? 0.0f : 1.0f;
            float lookZ = (Mathf.Abs(dz) >= Mathf.Abs(dy)) ? 1.0f : 0.0f;
            float eyeZ = (Mathf.Abs(dz) >= Mathf.Abs(dy)) ? 0.0f : 1.0f;
            // The signs move each guide to the side of the box facing the camera. Mathf.Sign gives
            // 1 for 0.
            float signX = Mathf.Sign(dx);
            float signY = Mathf.Sign(dy);
            float signZ = Mathf.Sign(dz);

            // Vertices 0-3 are tick lines at the X ends, 4-7 at the Z ends and 8-11 at the Y ends,
            // each running from offsetY to offsetX outside the box. Vertices 12-17 join each pair
            // of ticks at offsetZ, between those two.
            vertices[0] = m_bounds.center + new Vector3(-x, (-y - offsetY * lookZ) * signY, (z + offsetY * eyeZ) * signZ);
            vertices[1] = m_bounds.center + new Vector3(-x, (-y - offsetX * lookZ) * signY, (z + offsetX * eyeZ) * signZ);
            vertices[2] = m_bounds.center + new Vector3(x, (-y - offsetY * lookZ) * signY, (z + offsetY * eyeZ) * signZ);
            vertices[3] = m_bounds.center + new Vector3(x, (-y - offsetX * lookZ) * signY, (z + offsetX * eyeZ) * signZ);

            vertices[4] = m_bounds.center + new Vector3((-x - offsetX * eyeX) * signX, (y + offsetX * lookX) * signY, -z);
            vertices[5] = m_bounds.center + new Vector3((-x - offsetY * eyeX) * signX, (y + offsetY * lookX) * signY, -z);
            vertices[6] = m_bounds.center + new Vector3((-x - offsetX * eyeX) * signX, (y + offsetX * lookX) * signY, z);
            vertices[7] = m_bounds.center + new Vector3((-x - offsetY * eyeX) * signX, (y + offsetY * lookX) * signY, z);

            vertices[8] = m_bounds.center + new Vector3((x + offsetX * eyeY) * signX, y, (z + offsetX * lookY) * -signZ);
            vertices[9] = m_bounds.center + new Vector3((x + offsetY * eyeY) * signX, y, (z + offsetY * lookY) * -signZ);
            vertices[10] = m_bounds.center + new Vector3((x + offsetX * eyeY) * signX, -y, (z + offsetX * lookY) * -signZ);
            vertices[11] = m_bounds.center + new Vector3((x + offsetY * eyeY) * signX, -y, (z + offsetY * lookY) * -signZ);

            vertices[12] = m_bounds.center + new Vector3(-x, (-y - offsetZ * lookZ) * signY, (z + offsetZ * eyeZ) * signZ);
            vertices[13] = m_bounds.center + new Vector3(x, (-y - offsetZ * lookZ) * signY, (z + offsetZ * eyeZ) * signZ);

            vertices[14] = m_bounds.center + new Vector3((-x - offsetZ * eyeX) * signX, (y + offsetZ * lookX) * signY, -z);
            vertices[15] = m_bounds.center + new Vector3((-x - offsetZ * eyeX) * signX, (y + offsetZ * lookX) * signY, z);

            vertices[16] = m_bounds.center + new Vector3((x + offsetZ * eyeY) * signX, y, (z + offsetZ * lookY) * -signZ);
            vertices[17] = m_bounds.center + new Vector3((x + offsetZ * eyeY) * signX, -y, (z + offsetZ * lookY) * -signZ);

            m_dimensionsMesh.vertices = vertices;

            // Each label sits three times offsetZ outward and is centred on its axis. Example:
            // offsetZ 0.4 places it 1.2 out.
            m_xSizePos = m_bounds.center + new Vector3(0, (-y - offsetZ * 3 * lookZ) * signY, (z + offsetZ * 3 * eyeZ) * signZ);
            m_zSizePos = m_bounds.center + new Vector3((-x - offsetZ * 3 * eyeX) * signX, (y + offsetZ * 3 * lookX) * signY, 0);
            m_ySizePos = m_bounds.center + new Vector3((x + offsetZ * 3 * eyeY) * signX, 0, (z + offsetZ * 3 * lookY) * -signZ);

            // An axis seen almost end-on (within about 11.5 degrees of the view direction) would
            // collapse on screen. Its lines get a transparent colour and its label is skipped.
            m_xAxisVisible = Mathf.Abs(dx) < 0.98f;
            m_zAxisVisible = Mathf.Abs(dz) < 0.98f;
            m_yAxisVisible = Mathf.Abs(dy) < 0.98f;

            Color[] colors = m_dimensionsMesh.colors;
            // These colour groups must match the vertex groups: X uses 0-3, 12 and 13; Z uses 4-7,
            // 14 and 15; Y uses 8-11, 16 and 17.
            colors[0] =
                colors[1] =
                colors[2] =
                colors[3] =
                colors[12] =
                colors[13] = m_xAxisVisible ? LineColor : new Color(0, 0, 0, 0);

            colors[4] =
                colors[5] =
                colors[6] =
                colors[7] =
                colors[14] =
                colors[15] = m_zAxisVisible ? LineColor : new Color(0, 0, 0, 0);

            colors[8] =
                colors[9] =
                colors[10] =
                colors[11] =
                colors[16] =
                colors[17] = m_yAxisVisible ? LineColor : new Color(0, 0, 0, 0);

            m_dimensionsMesh.colors = colors;
        }
    }
}
