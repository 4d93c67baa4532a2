using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using System.Windows.Media.Imaging;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Provides extension methods for IImageProvider.
    /// </summary>
    public static class ImageProviderExtensions
    {
        /// <summary>
        /// Returns image provider as animation frame by setting duration and position properties.
        /// </summary>
        /// <param name="imageProvider">IImageProvider instance to convert to animation frame.</param>
        /// <param name="duration">Frame duration in milliseconds.</param>
        /// <param name="position">Position offset in pixels.</param>
        public static AnimationFrame AsAnimationFrame(this IImageProvider imageProvider, int duration, Point position = default(Point))
        {
            // An existing AnimationFrame is reused and its duration and position are overwritten,
            // so the caller's frame is changed in place rather than wrapped again.
            AnimationFrame animationFrame = (imageProvider as AnimationFrame) ?? new AnimationFrame(imageProvider);
            animationFrame.Duration = duration;
            animationFrame.Position = position;
            return animationFrame;
        }

        /// <summary>
        /// Sets given image provider as a source for the given image consumer.
        /// </summary>
        /// <param name="provider">Image provider.</param>
        /// <param name="consumer">Image consumer.</param>
        public static TImageConsumer Then<TImageConsumer>(this IImageProvider provider, TImageConsumer consumer) where TImageConsumer : IImageConsumer
        {
            // Returning the consumer lets calls chain, as in provider.Then(filter).Then(renderer).
            consumer.Source = provider;
            return consumer;
        }

        /// <summary>
        /// Renders the given image provider into a WriteableBitmap. If the width or height of the writeable bitmap <paramref name="writeableBitmap"/> is greater than 0, it is used as the output image's dimensions.
        /// </summary>
        /// <param name="imageProvider">Image provider to render.</param>
        /// <param name="writeableBitmap">Writeable bitmap to render the image provider into.</param>
        /// <param name="outputOption">Output option for image rendering.</param>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Async", Justification = "Name follows Windows Phone API guidelines.")]
        public static IAsyncOperation<WriteableBitmap> GetBitmapAsync(
            this IImageProvider imageProvider,
            WriteableBitmap writeableBitmap,
            OutputOption outputOption)
        {
            // The renderer is disposed only after the awaited render finishes, so the bitmap stays
            // usable for the whole render; cancellation is passed to the render task.
            return AsyncInfo.Run(async (cancellationToken) =>
            {
                using (WriteableBitmapRenderer renderer = new WriteableBitmapRenderer(imageProvider, writeableBitmap, outputOption))
                {
                    return await renderer.RenderAsync().AsTask(cancellationToken);
                }
            });
        }
    }
}
