// Stand-in for UnityEngine.Texture (Unity engine): the size and sampling settings every texture has.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }

        // The texture's pixels for copies between textures (Graphics.Blit, ReadPixels); bottom row first.
        internal virtual Color[] PixelsForCopy() { return new Color[m_Width * m_Height]; }
    }
}
