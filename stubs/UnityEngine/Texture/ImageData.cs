// Stand-in helper for the Unity engine's image loading: tells PNG and JPEG data apart and reads a JPEG's size
// (no JPEG pixels are decoded: a JPEG loads as a blank texture of its size). Not an engine type.
namespace UnityEngine
{
    internal static class ImageData
    {
        public static bool IsPng(byte[] d) { return d != null && d.Length > 8 && d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71; }
        public static bool IsJpeg(byte[] d) { return d != null && d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8; }
        public static bool IsImage(byte[] d) { return IsPng(d) || IsJpeg(d); }

        // Walks the JPEG markers to the first start-of-frame and reads its height and width.
        public static bool TryJpegSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (!IsJpeg(d)) return false;
            int p = 2;
            while (p + 4 <= d.Length)
            {
                if (d[p] != 0xFF)
                {
                    p++;
                    continue;
                }
                int marker = d[p + 1];
                if (marker == 0xFF)
                {
                    p++;
                    continue;
                }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    p += 2;
                    continue;
                }
                int len = (d[p + 2] << 8) | d[p + 3];
                bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (sof && p + 9 <= d.Length)
                {
                    height = (d[p + 5] << 8) | d[p + 6];
                    width = (d[p + 7] << 8) | d[p + 8];
                    return width > 0 && height > 0;
                }
                p += 2 + len;
            }
            return false;
        }
    }
}
