// Stand-in for Nokia.Graphics.Imaging.JpegTools (imaging SDK): resizes encoded images to JPEG.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public static class JpegTools
    {
        /// <summary>
        /// The image scaled down (never up) to fit the configuration's largest size keeping proportions, but no smaller
        /// than its smallest size, encoded at the lowest quality allowed from 1.0 down that fits the byte limit.
        /// </summary>
        public static IAsyncOperation<IBuffer> AutoResizeAsync(IBuffer data, AutoResizeConfiguration configuration)
        {
            return Task.Run(() => AutoResize(data, configuration)).AsAsyncOperation();
        }

        private static IBuffer AutoResize(IBuffer data, AutoResizeConfiguration configuration)
        {
            if (data == null || configuration == null)
            {
                throw new ArgumentNullException(data == null ? "data" : "configuration");
            }

            var frame = Frame.Decode(BufferBytes.Read(data));
            double scale = 1.0;
            if (configuration.MaxImageSize.Width > 0 && configuration.MaxImageSize.Height > 0)
            {
                scale = Math.Min(1.0, Math.Min(configuration.MaxImageSize.Width / frame.Width, configuration.MaxImageSize.Height / frame.Height));
            }

            double minScale = Math.Max(configuration.MinImageSize.Width / frame.Width, configuration.MinImageSize.Height / frame.Height);
            scale = Math.Min(1.0, Math.Max(scale, minScale));
            var resized = frame.Resized(Math.Max(1, (int)Math.Round(frame.Width * scale)), Math.Max(1, (int)Math.Round(frame.Height * scale)));

            byte[] encoded = null;
            for (double quality = 1.0; quality >= configuration.MinJpegQuality - 0.0001; quality -= 0.1)
            {
                encoded = resized.EncodeJpeg((int)Math.Round(quality * 100));
                if ((uint)encoded.Length <= configuration.MaxBufferSize)
                {
                    break;
                }
            }

            return encoded.AsBuffer();
        }
    }
}
