// Stand-in for UnityEngine.RenderTexture (Unity engine): a texture cameras and Graphics.Blit draw into. Headless, it
// holds a CPU pixel buffer: Blit copies real pixels into it, a camera's Render leaves it as it is (blank).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_Temporaries = new List<RenderTexture>();
        Color[] m_Pixels;
        bool m_InUse;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
            m_Pixels = new Color[width * height];
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;

        public bool Create() { return true; }

        // Headless there is no GPU copy to free; the pixel buffer stays, as Unity recreates a released texture on use.
        public void Release() { }

        internal override Color[] PixelsForCopy() { return m_Pixels; }

        // Reuses a released temporary of the same size and format, else makes a new one.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            foreach (RenderTexture t in s_Temporaries)
            {
                if (!t.m_InUse && t != null && t.m_Width == width && t.m_Height == height && t.format == format)
                {
                    t.m_InUse = true;
                    t.depth = depthBuffer;
                    return t;
                }
            }
            RenderTexture rt = new RenderTexture(width, height, depthBuffer, format, readWrite);
            rt.m_InUse = true;
            s_Temporaries.Add(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if ((object)temp != null) temp.m_InUse = false;
        }
    }
}
