namespace RTSaveLoad
{
    /// <summary>
    /// A vector of four components for 4x4 matrix products: v1 to v3 the point, v4 1 for a
    /// point that moves with the matrix's translation, 0 for a direction.
    /// </summary>
    public class CRPP_Vector4
    {
        public float v1;
        public float v2;
        public float v3;
        public float v4;
    }
}
