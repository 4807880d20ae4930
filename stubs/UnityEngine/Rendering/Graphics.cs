// Stand-in for UnityEngine.Graphics (Unity engine): Blit copies the source's pixels into the target render texture
// (scaled, nearest sample; a material's shader is not run). Other drawing does nothing headless.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            if (source == null || dest == null) return;
            Color[] src = source.PixelsForCopy();
            Color[] dst = dest.PixelsForCopy();
            int sw = source.width, sh = source.height, dw = dest.width, dh = dest.height;
            if (sw == 0 || sh == 0 || src.Length < sw * sh || dst.Length < dw * dh) return;
            for (int y = 0; y < dh; y++)
            {
                int sy = (int)((y + 0.5f) * sh / dh);
                for (int x = 0; x < dw; x++)
                {
                    int sx = (int)((x + 0.5f) * sw / dw);
                    dst[y * dw + x] = src[sy * sw + sx];
                }
            }
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { Blit(source, dest); }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { Blit(source, dest); }
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { Blit(source, dest); }
    }
}
