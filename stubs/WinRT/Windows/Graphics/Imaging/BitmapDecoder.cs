// Stand-in for Windows.Graphics.Imaging.BitmapDecoder (Windows Runtime): holds the encoded picture it
// was made from (the stand-in has no image codec).
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public sealed class BitmapDecoder
    {
        private BitmapDecoder(byte[] encoded)
        {
            this.Encoded = encoded;
        }

        internal byte[] Encoded { get; private set; }

        public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
        {
            return AsyncInfo.Run(async token =>
            {
                var copy = new MemoryStream();
                await stream.CloneStream().AsStream().CopyToAsync(copy, token);
                return new BitmapDecoder(copy.ToArray());
            });
        }
    }
}
