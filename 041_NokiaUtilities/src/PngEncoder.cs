namespace Nokia.Utilities
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Media.Imaging;
    using Bcl = System.IO.Compression;
    using CompressionLevel = Nokia.Utilities.Compression.CompressionLevel;

    /// <summary>
    /// Writes a bitmap as a PNG file (8-bit RGBA, no interlacing), e.g. for live tile images.
    /// </summary>
    public static class PngEncoder
    {
        private static readonly byte[] Signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        private static readonly uint[] CrcTable = BuildCrcTable();

        public static void SavePng(this WriteableBitmap bitmap, Stream stream)
        {
            SavePng(bitmap, stream, new PngEncodingParameters());
        }

        /// <summary>
        /// Writes the bitmap's pixels (premultiplied ARGB) as straight RGBA. The resolution chunk is written when
        /// SaveResolution is set (dots per inch turned into dots per metre), the gamma chunk when SaveGamma is.
        /// </summary>
        public static void SavePng(this WriteableBitmap bitmap, Stream stream, PngEncodingParameters parameters)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            int width = bitmap.PixelWidth;
            int height = bitmap.PixelHeight;
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("The bitmap has no pixels.", "bitmap");
            }

            stream.Write(Signature, 0, Signature.Length);

            var header = new byte[13];
            WriteUInt32(header, 0, (uint)width);
            WriteUInt32(header, 4, (uint)height);
            header[8] = 8; // bits per channel
            header[9] = 6; // RGBA
            WriteChunk(stream, "IHDR", header);

            if (parameters.SaveResolution)
            {
                var physical = new byte[9];
                WriteUInt32(physical, 0, (uint)Math.Round(parameters.HorizontalResolution / 0.0254));
                WriteUInt32(physical, 4, (uint)Math.Round(parameters.VerticalResolution / 0.0254));
                physical[8] = 1; // unit: metre
                WriteChunk(stream, "pHYs", physical);
            }

            if (parameters.SaveGamma)
            {
                var gamma = new byte[4];
                WriteUInt32(gamma, 0, (uint)Math.Round(100000 / parameters.Gamma));
                WriteChunk(stream, "gAMA", gamma);
            }

            WriteChunk(stream, "IDAT", Compress(bitmap.Pixels, width, height, parameters.CompressionLevel));
            WriteChunk(stream, "IEND", new byte[0]);
        }

        private static byte[] Compress(int[] pixels, int width, int height, CompressionLevel level)
        {
            using (var compressed = new MemoryStream())
            {
                using (var zlib = new Bcl.ZLibStream(compressed, ToBclLevel(level), true))
                {
                    var row = new byte[1 + (width * 4)];
                    for (int y = 0; y < height; y++)
                    {
                        row[0] = 0; // filter: none
                        for (int x = 0; x < width; x++)
                        {
                            int argb = pixels[(y * width) + x];
                            int a = (argb >> 24) & 0xFF;
                            int r = (argb >> 16) & 0xFF;
                            int g = (argb >> 8) & 0xFF;
                            int b = argb & 0xFF;
                            if (a != 0 && a != 255)
                            {
                                // Silverlight pixels are premultiplied by alpha; PNG stores straight colour.
                                r = Math.Min(255, (r * 255) / a);
                                g = Math.Min(255, (g * 255) / a);
                                b = Math.Min(255, (b * 255) / a);
                            }

                            int offset = 1 + (x * 4);
                            row[offset] = (byte)r;
                            row[offset + 1] = (byte)g;
                            row[offset + 2] = (byte)b;
                            row[offset + 3] = (byte)a;
                        }

                        zlib.Write(row, 0, row.Length);
                    }
                }

                return compressed.ToArray();
            }
        }

        private static Bcl.CompressionLevel ToBclLevel(CompressionLevel level)
        {
            if (level == CompressionLevel.None)
            {
                return Bcl.CompressionLevel.NoCompression;
            }

            if (level <= CompressionLevel.Level3)
            {
                return Bcl.CompressionLevel.Fastest;
            }

            return level >= CompressionLevel.BestCompression ? Bcl.CompressionLevel.SmallestSize : Bcl.CompressionLevel.Optimal;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var length = new byte[4];
            WriteUInt32(length, 0, (uint)data.Length);
            stream.Write(length, 0, 4);

            var typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);

            uint crc = UpdateCrc(0xFFFFFFFF, typeBytes);
            crc = UpdateCrc(crc, data) ^ 0xFFFFFFFF;
            var crcBytes = new byte[4];
            WriteUInt32(crcBytes, 0, crc);
            stream.Write(crcBytes, 0, 4);
        }

        private static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint UpdateCrc(uint crc, byte[] data)
        {
            foreach (var b in data)
            {
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc;
        }

        private static uint[] BuildCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
