// Stand-in for SharpDX.WIC.PngBitmapEncoder (SharpDX.Direct2D1): writes the committed frame as a PNG file to its
// stream when the encoder is committed.
using System;

namespace SharpDX.WIC
{
    public class PngBitmapEncoder : ComObject
    {
        private WICStream stream;

        public PngBitmapEncoder(ImagingFactory factory)
        {
        }

        internal byte[] Frame { get; set; }

        public void Initialize(WICStream stream)
        {
            this.stream = stream;
        }

        public void Commit()
        {
            if (this.stream == null || this.Frame == null)
            {
                throw new InvalidOperationException("The encoder needs a stream (Initialize) and a committed frame.");
            }

            this.stream.Stream.Write(this.Frame, 0, this.Frame.Length);
            this.stream.Stream.Flush();
        }
    }
}
