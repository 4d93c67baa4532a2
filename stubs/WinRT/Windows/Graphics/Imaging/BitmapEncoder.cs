// Stand-in for Windows.Graphics.Imaging.BitmapEncoder (Windows Runtime): transcoding writes the decoded
// picture to the output as it is: the stand-in has no image codec, so the transform (scaling,
// clipping) is not applied.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public sealed class BitmapEncoder
    {
        private readonly IRandomAccessStream output;
        private readonly BitmapDecoder source;

        private BitmapEncoder(IRandomAccessStream output, BitmapDecoder source)
        {
            this.output = output;
            this.source = source;
            this.BitmapTransform = new BitmapTransform();
        }

        public BitmapTransform BitmapTransform { get; private set; }

        public static IAsyncOperation<BitmapEncoder> CreateForTranscodingAsync(IRandomAccessStream stream, BitmapDecoder bitmapDecoder)
        {
            return AsyncInfo.Run(token => Task.FromResult(new BitmapEncoder(stream, bitmapDecoder)));
        }

        public IAsyncAction FlushAsync()
        {
            return AsyncInfo.Run(async token =>
            {
                this.output.Size = 0;
                this.output.Seek(0);
                await this.output.WriteAsync(this.source.Encoded.AsBuffer()).AsTask(token);
                await this.output.FlushAsync().AsTask(token);
            });
        }
    }
}
