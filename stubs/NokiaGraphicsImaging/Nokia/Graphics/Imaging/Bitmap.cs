// Stand-in for Nokia.Graphics.Imaging.Bitmap (imaging SDK): an image in memory, in a pixel layout, over a buffer (one
// plane; Bgra8888 is what the stand-in reads and writes).
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using StandIn.Imaging;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public sealed class Bitmap
    {
        public Bitmap(Size dimensions, ColorMode colorMode)
            : this(dimensions, colorMode, (uint)dimensions.Width * 4, new byte[(int)dimensions.Width * (int)dimensions.Height * 4].AsBuffer())
        {
        }

        public Bitmap(Size dimensions, ColorMode colorMode, uint scanline, IBuffer buffer)
        {
            Dimensions = dimensions;
            ColorMode = colorMode;
            Scanlines = new[] { scanline };
            Buffers = new[] { buffer };
        }

        public Size Dimensions { get; private set; }

        public ColorMode ColorMode { get; private set; }

        public uint[] Scanlines { get; private set; }

        public IBuffer[] Buffers { get; private set; }

        internal Frame ReadFrame()
        {
            int width = (int)Dimensions.Width;
            int height = (int)Dimensions.Height;
            var bytes = BufferBytes.Read(Buffers[0]);
            int stride = (int)Scanlines[0];
            if (stride == width * 4)
            {
                return Frame.FromBytes(width, height, bytes);
            }

            var packed = new byte[width * height * 4];
            for (int y = 0; y < height && (y * stride) < bytes.Length; y++)
            {
                System.Buffer.BlockCopy(bytes, y * stride, packed, y * width * 4, Math.Min(width * 4, bytes.Length - (y * stride)));
            }

            return Frame.FromBytes(width, height, packed);
        }

        internal void WriteFrame(Frame frame)
        {
            int stride = (int)Scanlines[0];
            var bytes = frame.ToBytes();
            if (stride == frame.Width * 4)
            {
                BufferBytes.Write(bytes, Buffers[0]);
                return;
            }

            var rows = new byte[stride * frame.Height];
            for (int y = 0; y < frame.Height; y++)
            {
                System.Buffer.BlockCopy(bytes, y * frame.Width * 4, rows, y * stride, frame.Width * 4);
            }

            BufferBytes.Write(rows, Buffers[0]);
        }
    }
}
