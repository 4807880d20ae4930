// Stand-in for UnityEngine.Texture2D (Unity engine): a CPU-side texture holding real pixels (bottom row first).
// 8-bit formats keep 8 bits a channel and formats without alpha read alpha 1, as the engine does.
// EncodeToPNG/LoadImage use a real PNG codec (PngCodec); EncodeToJPG writes PNG bytes (no JPEG encoder), which
// LoadImage reads back. A JPEG's pixels are not decoded: LoadImage gives a blank texture of its size (a placeholder).
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Format = textureFormat;
            Allocate(width, height);
        }

        void Allocate(int width, int height)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must be positive.");
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
            Color blank = Store(new Color(1f, 1f, 1f, 1f));
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = blank;
        }

        bool HasAlpha
        {
            get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.DXT1; }
        }

        static float Q8(float v) { return Mathf.Round(Mathf.Clamp01(v) * 255f) / 255f; }

        // A colour as this format stores it.
        Color Store(Color c)
        {
            c = new Color(Q8(c.r), Q8(c.g), Q8(c.b), HasAlpha ? Q8(c.a) : 1f);
            return c;
        }

        internal override Color[] PixelsForCopy() { return m_Pixels; }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            if (m_Format == TextureFormat.DXT1)
            {
                Debug.LogError("Unsupported texture format - Texture2D::SetPixels needs an uncompressed format.");
                return;
            }
            if (colors == null) throw new ArgumentNullException("colors");
            if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Store(colors[i]);
        }

        public void Apply()
        {
        }

        // Copies a rectangle of the active RenderTexture (or the blank headless screen) to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int srcW = rt != null ? rt.width : Screen.width;
            int srcH = rt != null ? rt.height : Screen.height;
            Color[] src = rt != null ? rt.PixelsForCopy() : null;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            if (sx < 0 || sy < 0 || sx + w > srcW || sy + h > srcH)
            {
                Debug.LogError("Trying to read pixel out of bounds");
            }
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    int x = sx + i, y = sy + j, dx = destX + i, dy = destY + j;
                    if (dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
                    Color c = Color.black;
                    if (x >= 0 && y >= 0 && x < srcW && y < srcH && src != null) c = src[y * srcW + x];
                    m_Pixels[dy * m_Width + dx] = Store(c);
                }
            }
        }

        // ---- image files (ImageConversion) ----

        public byte[] EncodeToPNG()
        {
            return PngCodec.Encode(m_Width, m_Height, m_Pixels, HasAlpha);
        }

        // PNG bytes stand in for JPEG (no JPEG encoder here); LoadImage reads them back.
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        public byte[] EncodeToJPG(int quality)
        {
            return PngCodec.Encode(m_Width, m_Height, m_Pixels, false);
        }

        // Replaces size, format and pixels with the image's; false (texture unchanged) when the data is no image.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            Color[] pixels;
            bool alpha;
            if (ImageData.TryJpegSize(data, out w, out h))
            {
                m_Format = TextureFormat.RGB24;
                Allocate(w, h);
                return true;
            }
            if (!PngCodec.TryDecode(data, out w, out h, out pixels, out alpha)) return false;
            m_Format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            m_Width = w;
            m_Height = h;
            m_Pixels = new Color[w * h];
            for (int i = 0; i < pixels.Length; i++) m_Pixels[i] = Store(pixels[i]);
            return true;
        }

        internal override Object InstantiateCopy()
        {
            Texture2D copy = (Texture2D)base.InstantiateCopy();
            copy.m_Pixels = (Color[])m_Pixels.Clone();
            return copy;
        }
    }
}
