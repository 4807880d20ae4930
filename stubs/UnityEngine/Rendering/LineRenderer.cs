// Stand-in for UnityEngine.LineRenderer (Unity engine): the line's points, widths and colours; bounds from the points.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2] { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.GetPosition index out of bounds!");
                return Vector3.zero;
            }
            return m_Positions[index];
        }

        // Sets as many points as fit in positionCount, as the engine does.
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }

        public int GetPositions(Vector3[] positions)
        {
            if (positions == null) return 0;
            int n = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(m_Positions, positions, n);
            return n;
        }

        Bounds PointBounds()
        {
            if (m_Positions.Length == 0) return new Bounds();
            Bounds b = new Bounds(m_Positions[0], Vector3.zero);
            foreach (Vector3 p in m_Positions) b.Encapsulate(p);
            b.Expand(Mathf.Max(startWidth, endWidth));
            return b;
        }

        internal override bool TryGetWorldBounds(out Bounds world)
        {
            world = PointBounds();
            return useWorldSpace;
        }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = PointBounds();
            return true;
        }
    }
}
