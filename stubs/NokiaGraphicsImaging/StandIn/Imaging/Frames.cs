// Part of the imaging SDK stand-in: renders any image source to pixels, and puts pixels into a bitmap.
using System;
using System.Threading.Tasks;
using Nokia.Graphics.Imaging;
using Windows.Foundation;

namespace StandIn.Imaging
{
    public static class Frames
    {
        public static async Task<Frame> RenderAsync(IImageProvider provider)
        {
            if (provider == null)
            {
                throw new InvalidOperationException("No source set.");
            }

            var frameSource = provider as IFrameSource;
            if (frameSource != null)
            {
                return await frameSource.RenderFrameAsync().ConfigureAwait(false);
            }

            // An image source of the app: asked for its pixels at its own size.
            var info = await provider.GetInfoAsync().AsTask().ConfigureAwait(false);
            var bitmap = new Bitmap(info.ImageSize, ColorMode.Bgra8888);
            bitmap = await provider.GetBitmapAsync(bitmap, OutputOption.Stretch).AsTask().ConfigureAwait(false);
            return bitmap.ReadFrame();
        }

        /// <summary>
        /// The frame in the bitmap (a new one of the frame's size when there is none): stretched to it, or scaled into
        /// it keeping proportions and centred (PreserveAspectRatio).
        /// </summary>
        public static Bitmap WriteToBitmap(Frame frame, Bitmap bitmap, OutputOption outputOption)
        {
            if (bitmap == null)
            {
                bitmap = new Bitmap(new Size(frame.Width, frame.Height), ColorMode.Bgra8888);
            }

            int width = (int)bitmap.Dimensions.Width;
            int height = (int)bitmap.Dimensions.Height;
            Frame fitted;
            if (outputOption == OutputOption.PreserveAspectRatio)
            {
                double scale = Math.Min((double)width / frame.Width, (double)height / frame.Height);
                int scaledWidth = Math.Max(1, (int)Math.Round(frame.Width * scale));
                int scaledHeight = Math.Max(1, (int)Math.Round(frame.Height * scale));
                var scaled = frame.Resized(scaledWidth, scaledHeight);
                fitted = new Frame(width, height, null);
                int left = (width - scaledWidth) / 2;
                int top = (height - scaledHeight) / 2;
                for (int y = 0; y < scaledHeight && top + y < height; y++)
                {
                    Array.Copy(scaled.Pixels, y * scaledWidth, fitted.Pixels, ((top + y) * width) + left, Math.Min(scaledWidth, width - left));
                }
            }
            else
            {
                fitted = frame.Resized(width, height);
            }

            bitmap.WriteFrame(fitted);
            return bitmap;
        }
    }
}
