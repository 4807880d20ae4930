// Stand-in helper for the Unity engine's image conversion (ImageConversion PNG support): a small real PNG
// encoder (8-bit RGB/RGBA, zlib through System.IO.Compression) and decoder (non-interlaced, grey, RGB,
// palette, grey+alpha and RGBA at 1-16 bits). Pixels are Unity's order, bottom row first.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngCodec
    {
        static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] s_CrcTable;

        public static byte[] Encode(int width, int height, Color[] pixels, bool alpha)
        {
            int channels = alpha ? 4 : 3;
            int stride = width * channels;
            byte[] raw = new byte[(stride + 1) * height];
            for (int row = 0; row < height; row++)
            {
                int y = height - 1 - row;
                int o = row * (stride + 1);
                raw[o++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw[o++] = ToByte(c.r);
                    raw[o++] = ToByte(c.g);
                    raw[o++] = ToByte(c.b);
                    if (alpha) raw[o++] = ToByte(c.a);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(s_Signature, 0, s_Signature.Length);
            byte[] ihdr = new byte[13];
            WriteUInt(ihdr, 0, (uint)width);
            WriteUInt(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
            {
                zs.Write(raw, 0, raw.Length);
            }
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte ToByte(float v) { return (byte)Mathf.Round(Mathf.Clamp01(v) * 255f); }

        static void WriteUInt(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24);
            b[o + 1] = (byte)(v >> 16);
            b[o + 2] = (byte)(v >> 8);
            b[o + 3] = (byte)v;
        }

        static uint ReadUInt(byte[] b, int o)
        {
            return ((uint)b[o] << 24) | ((uint)b[o + 1] << 16) | ((uint)b[o + 2] << 8) | b[o + 3];
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteUInt(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xffffffffu, t), data) ^ 0xffffffffu;
            byte[] c = new byte[4];
            WriteUInt(c, 0, crc);
            s.Write(c, 0, 4);
        }

        static uint Crc(uint crc, byte[] data)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            foreach (byte b in data) crc = s_CrcTable[(crc ^ b) & 0xff] ^ (crc >> 8);
            return crc;
        }

        public static bool TryDecode(byte[] data, out int width, out int height, out Color[] pixels, out bool hasAlpha)
        {
            width = height = 0;
            pixels = null;
            hasAlpha = false;
            try
            {
                return Decode(data, out width, out height, out pixels, out hasAlpha);
            }
            catch (Exception)
            {
                return false;
            }
        }

        static bool Decode(byte[] data, out int width, out int height, out Color[] pixels, out bool hasAlpha)
        {
            width = height = 0;
            pixels = null;
            hasAlpha = false;
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != s_Signature[i]) return false;
            int bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null, trns = null;
            MemoryStream idat = new MemoryStream();
            int p = 8;
            while (p + 8 <= data.Length)
            {
                int len = (int)ReadUInt(data, p);
                string type = Encoding.ASCII.GetString(data, p + 4, 4);
                int d = p + 8;
                if (len < 0 || d + len > data.Length) return false;
                if (type == "IHDR")
                {
                    width = (int)ReadUInt(data, d);
                    height = (int)ReadUInt(data, d + 4);
                    bitDepth = data[d + 8];
                    colorType = data[d + 9];
                    interlace = data[d + 12];
                }
                else if (type == "PLTE")
                {
                    palette = new byte[len];
                    Array.Copy(data, d, palette, 0, len);
                }
                else if (type == "tRNS")
                {
                    trns = new byte[len];
                    Array.Copy(data, d, trns, 0, len);
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, d, len);
                }
                else if (type == "IEND")
                {
                    break;
                }
                p = d + len + 4;
            }
            // Adam7-interlaced images are refused here, so such a PNG fails to load, though
            // Unity's image loading decodes it.
            if (width <= 0 || height <= 0 || interlace != 0) return false;
            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            if (colorType == 3 && palette == null) return false;
            int bitsPerPixel = channels * bitDepth;
            int stride = (width * bitsPerPixel + 7) / 8;
            int bpp = Math.Max(1, bitsPerPixel / 8);
            byte[] raw;
            idat.Position = 0;
            using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress))
            {
                MemoryStream o = new MemoryStream();
                zs.CopyTo(o);
                raw = o.ToArray();
            }
            if (raw.Length < (stride + 1) * height) return false;
            byte[] prev = new byte[stride];
            byte[] cur = new byte[stride];
            pixels = new Color[width * height];
            hasAlpha = colorType == 4 || colorType == 6 || trns != null;
            float max = (1 << bitDepth) - 1;
            for (int row = 0; row < height; row++)
            {
                int o = row * (stride + 1);
                int filter = raw[o];
                Array.Copy(raw, o + 1, cur, 0, stride);
                Unfilter(filter, cur, prev, bpp);
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    Color c;
                    if (colorType == 3)
                    {
                        int idx = Sample(cur, x, 0, 1, bitDepth);
                        c = idx * 3 + 2 < palette.Length
                            ? new Color(palette[idx * 3] / 255f, palette[idx * 3 + 1] / 255f, palette[idx * 3 + 2] / 255f, trns != null && idx < trns.Length ? trns[idx] / 255f : 1f)
                            : Color.black;
                    }
                    else
                    {
                        float[] s = new float[channels];
                        int[] si = new int[channels];
                        for (int ch = 0; ch < channels; ch++)
                        {
                            si[ch] = Sample(cur, x, ch, channels, bitDepth);
                            s[ch] = si[ch] / max;
                        }
                        switch (colorType)
                        {
                            case 0:
                                c = new Color(s[0], s[0], s[0], trns != null && trns.Length >= 2 && si[0] == ((trns[0] << 8) | trns[1]) ? 0f : 1f);
                                break;
                            case 2:
                                bool clear = trns != null && trns.Length >= 6 && si[0] == ((trns[0] << 8) | trns[1]) && si[1] == ((trns[2] << 8) | trns[3]) && si[2] == ((trns[4] << 8) | trns[5]);
                                c = new Color(s[0], s[1], s[2], clear ? 0f : 1f);
                                break;
                            case 4: c = new Color(s[0], s[0], s[0], s[1]); break;
                            default: c = new Color(s[0], s[1], s[2], s[3]); break;
                        }
                    }
                    pixels[y * width + x] = c;
                }
                byte[] t = prev;
                prev = cur;
                cur = t;
            }
            return true;
        }

        static int Sample(byte[] row, int x, int channel, int channels, int bitDepth)
        {
            if (bitDepth == 8) return row[x * channels + channel];
            if (bitDepth == 16)
            {
                int o = (x * channels + channel) * 2;
                return (row[o] << 8) | row[o + 1];
            }
            int bit = (x * channels + channel) * bitDepth;
            int b = row[bit >> 3];
            int shift = 8 - bitDepth - (bit & 7);
            return (b >> shift) & ((1 << bitDepth) - 1);
        }

        static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
        {
            for (int i = 0; i < cur.Length; i++)
            {
                int a = i >= bpp ? cur[i - bpp] : 0;
                int b = prev[i];
                int c = i >= bpp ? prev[i - bpp] : 0;
                int v;
                switch (filter)
                {
                    case 1: v = a; break;
                    case 2: v = b; break;
                    case 3: v = (a + b) >> 1; break;
                    case 4:
                        int pp = a + b - c, pa = Math.Abs(pp - a), pb = Math.Abs(pp - b), pc = Math.Abs(pp - c);
                        v = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                        break;
                    default: v = 0; break;
                }
                cur[i] = (byte)(cur[i] + v);
            }
        }
    }
}
