using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vertices of a box mesh, grouped by the faces and edges they lie on, so that each group can
/// be moved by an offset: front is +x and back -x, top +y and bottom -y, right +z and left -z. A
/// vertex on several groups takes every offset it is moved by.
/// </summary>
public class VertexList
{
    /// <summary>
    /// The vertices of one face or edge of the box.
    /// </summary>
    public class VertexGroup
    {
        private readonly VertexList mList;
        private readonly List<int> mIndices;

        public VertexGroup(VertexList aList, List<int> aIndices)
        {
            mList = aList;
            mIndices = aIndices;
        }

        /// <summary>
        /// Moves every vertex of the group by aOffset; false (and nothing moved) for a zero
        /// offset or an empty group.
        /// </summary>
        public bool MoveAllBy(Vector3 aOffset)
        {
            if (aOffset == Vector3.zero || mIndices.Count == 0)
            {
                return false;
            }
            foreach (int t_Index in mIndices)
            {
                mList.mVertices[t_Index] += aOffset;
            }
            return true;
        }
    }

    private const float EPSILON = 0.0001f;

    private readonly Vector3[] mVertices;
    private readonly Vector3[] mOriginal;
    private readonly Vector3 mMin;
    private readonly Vector3 mMax;

    public VertexList(Vector3[] aVertices)
    {
        mVertices = (Vector3[])aVertices.Clone();
        mOriginal = (Vector3[])aVertices.Clone();
        mMin = mVertices.Length > 0 ? mVertices[0] : Vector3.zero;
        mMax = mMin;
        foreach (Vector3 t_Vertex in mVertices)
        {
            mMin = Vector3.Min(mMin, t_Vertex);
            mMax = Vector3.Max(mMax, t_Vertex);
        }
    }

    public Vector3[] BackToMeshVertices()
    {
        return (Vector3[])mVertices.Clone();
    }

    public VertexGroup GetTop() { return Group(v => IsTop(v)); }
    public VertexGroup GetTopFront() { return Group(v => IsTop(v) && IsFront(v)); }
    public VertexGroup GetTopBack() { return Group(v => IsTop(v) && IsBack(v)); }
    public VertexGroup GetTopLeft() { return Group(v => IsTop(v) && IsLeft(v)); }
    public VertexGroup GetTopRight() { return Group(v => IsTop(v) && IsRight(v)); }
    public VertexGroup GetBottomFront() { return Group(v => IsBottom(v) && IsFront(v)); }
    public VertexGroup GetBottomBack() { return Group(v => IsBottom(v) && IsBack(v)); }
    public VertexGroup GetBottomLeft() { return Group(v => IsBottom(v) && IsLeft(v)); }
    public VertexGroup GetBottomRight() { return Group(v => IsBottom(v) && IsRight(v)); }
    public VertexGroup GetFrontLeft() { return Group(v => IsFront(v) && IsLeft(v)); }
    public VertexGroup GetFrontRight() { return Group(v => IsFront(v) && IsRight(v)); }
    public VertexGroup GetBackLeft() { return Group(v => IsBack(v) && IsLeft(v)); }
    public VertexGroup GetBackRight() { return Group(v => IsBack(v) && IsRight(v)); }

    private bool IsTop(Vector3 aVertex) { return Mathf.Abs(aVertex.y - mMax.y) < EPSILON; }
    private bool IsBottom(Vector3 aVertex) { return Mathf.Abs(aVertex.y - mMin.y) < EPSILON; }
    private bool IsFront(Vector3 aVertex) { return Mathf.Abs(aVertex.x - mMax.x) < EPSILON; }
    private bool IsBack(Vector3 aVertex) { return Mathf.Abs(aVertex.x - mMin.x) < EPSILON; }
    private bool IsRight(Vector3 aVertex) { return Mathf.Abs(aVertex.z - mMax.z) < EPSILON; }
    private bool IsLeft(Vector3 aVertex) { return Mathf.Abs(aVertex.z - mMin.z) < EPSILON; }

    /// <summary>
    /// The group is taken from the box as it was given, so moving one group does not change
    /// which vertices the next group holds.
    /// </summary>
    private VertexGroup Group(System.Func<Vector3, bool> aTest)
    {
        List<int> t_Indices = new List<int>();
        for (int i = 0; i < mVertices.Length; i++)
        {
            if (aTest(mOriginal[i]))
            {
                t_Indices.Add(i);
            }
        }
        return new VertexGroup(this, t_Indices);
    }
}
