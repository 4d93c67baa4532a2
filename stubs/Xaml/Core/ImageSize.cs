// Stand-in support: reads the pixel size of a PNG or JPEG stream (images are not decoded or drawn).
using System.IO;

namespace StandIn.Xaml.Core
{
    public static class ImageSize
    {
        public static void Read(Stream stream, out int width, out int height)
        {
            width = 0;
            height = 0;
            var header = new byte[32];
            int n = stream.Read(header, 0, header.Length);
            if (n >= 24 && header[0] == 0x89 && header[1] == 'P' && header[2] == 'N' && header[3] == 'G')
            {
                width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
                height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
                return;
            }
            if (n >= 4 && header[0] == 0xFF && header[1] == 0xD8)
            {
                var all = new MemoryStream();
                all.Write(header, 0, n);
                stream.CopyTo(all);
                var b = all.ToArray();
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    byte marker = b[i + 1];
                    int length = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        return;
                    }
                    i += 2 + length;
                }
            }
        }
    }
}
