// Stand-in for the Unity engine's PNG encoder (used by Texture2D.EncodeToPNG and Application.CaptureScreenshot),
// not the engine: writes a valid RGBA PNG (stored, uncompressed deflate blocks).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    internal static class Png
    {
        internal static byte[] Encode(int width, int height, Color32[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels != null && y * width + x < pixels.Length ? pixels[y * width + x] : new Color32(0, 0, 0, 255);
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            byte[] data = raw.ToArray();
            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x01);
            int pos = 0;
            do
            {
                int n = Math.Min(65535, data.Length - pos);
                z.WriteByte((byte)(pos + n >= data.Length ? 1 : 0));
                z.WriteByte((byte)(n & 0xff)); z.WriteByte((byte)(n >> 8));
                z.WriteByte((byte)(~n & 0xff)); z.WriteByte((byte)((~n >> 8) & 0xff));
                z.Write(data, pos, n);
                pos += n;
            } while (pos < data.Length);
            uint a = 1, b = 0;
            foreach (byte d in data) { a = (a + d) % 65521; b = (b + a) % 65521; }
            WriteBE(z, (b << 16) | a);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)width); WriteBE(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (byte x in t) crc = Crc(crc, x);
            foreach (byte x in data) crc = Crc(crc, x);
            WriteBE(s, crc ^ 0xffffffff);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
