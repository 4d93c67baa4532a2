using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Nokia.Graphics.Imaging;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.UI.Resolution;
using Windows.Foundation;
using Windows.Storage.Streams;
using Size = Windows.Foundation.Size;

namespace Nokia.Media.MusicClient.Models.Imaging
{
    /// <summary>
    /// Produces the player background from cover art: resize, centre crop, colour boost, two blurs,
    /// resize to the screen, then blend with the dot overlay. Results are cached for seven days by
    /// input URI.
    /// </summary>
    public class ImageProcessor : IImageProcessor
    {
        private static readonly TimeSpan CacheItemTimespan = TimeSpan.FromDays(7);

        private const string DotOverlayImage = "Theme/Resources/dots.screen-{0}.png";

        /// <summary>
        /// Sets the resize box relative to the logical screen height, so the crop has room on every
        /// side.
        /// </summary>
        private const double ScaleFactor = 1.22;

        /// <summary>
        /// Scales both blur radii, which become 14 and 22.
        /// </summary>
        private const double Blurriness = 0.45;

        private readonly Nokia.Media.AudioAgent.Core.Models.Caching.IMediaCache _mediaCache;

        private readonly Nokia.Utilities.Serialisation.ISerialiser _serialiser;

        private readonly IMusicClientLogger _musicClientLogger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageProcessor"/> class.
        /// </summary>
        /// <param name="mediaCache">Media cache service.</param>
        /// <param name="serialiser">Serialisation service.</param>
        /// <param name="musicClientLogger">Music client logger service.</param>
        public ImageProcessor(
            IMediaCache mediaCache,
            ISerialiser serialiser,
            IMusicClientLogger musicClientLogger)
        {
            _mediaCache = mediaCache;
            _serialiser = serialiser;
            _musicClientLogger = musicClientLogger;
        }

        /// <summary>
        /// Try to process an image to be applied as a background by Player page. The image is cropped, colour
        /// boosted, blurred and blended with a dot overlay. A cached result is returned when available.
        /// </summary>
        /// <param name="inputImageUri">Path to the image to be processed</param>
        /// <param name="logicalScreenSize">Dictates the cropping aspect ratio to take place.</param>
        /// <param name="actualScreenSize">Dictates the size of the output image.</param>
        /// <param name="currentResolution">The current resolution, used to chose the dot image overlay.</param>
        /// <returns>
        /// When complete the method will retrieve a processed stream
        /// If an error occurs it will retrieve a null result.
        /// </returns>
        public async Task<Stream> TryGeneratePackshotBackgroundAsync(
            string inputImageUri,
            Size logicalScreenSize,
            Size actualScreenSize,
            ScreenResolution currentResolution)
        {
            // The cache key holds only the input URI. A hit is returned whatever screen sizes or
            // resolution are passed, for up to seven days.
            PlayerBackgroundCacheItem cacheItem = this.BuildCacheItem(inputImageUri);
            CacheItemBase cachedItemBase = await this._mediaCache.Fetch(cacheItem);
            if (cachedItemBase != null)
            {
                return _serialiser.CreateMemoryStream(cachedItemBase.CachedUri);
            }

            MemoryStream ms = _serialiser.CreateMemoryStream(inputImageUri);
            if (ms == null)
            {
                // Nothing is cached when the input cannot be read, so the next call tries again.
                return null;
            }

            // Only generation is guarded. A failure in the cache fetch or in reading the input
            // propagates to the caller instead of yielding null.
            try
            {
                return await this.GeneratePackshotBackgroundAsync(
                    inputImageUri,
                    ms,
                    logicalScreenSize,
                    actualScreenSize,
                    currentResolution);
            }
            catch (Exception ex)
            {
                Logger.Warning(
                    this,
                    "Exception when generating background image from packshot: {0}",
                    ex);
                return null;
            }
        }

        /// <summary>
        /// Build a cache item for the input image URI.
        /// </summary>
        /// <param name="inputImageUri">The URI to build cache item for.</param>
        /// <returns>The cache item.</returns>
        private PlayerBackgroundCacheItem BuildCacheItem(string inputImageUri)
        {
            return new PlayerBackgroundCacheItem(CacheItemTimespan, inputImageUri);
        }


        /// <summary>
        /// Generates a background from a given packshot image.
        /// </summary>
        /// <param name="inputImageUri">Path to the image to be processed</param>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="logicalScreenSize">Dictates the cropping aspect ratio to take place.</param>
        /// <param name="actualScreenSize">Dictates the size of the output image.</param>
        /// <param name="currentResolution">The current resolution, used to chose the dot image overlay.</param>
        /// <returns>When complete the method will retrieve a processed stream</returns>
        private async Task<Stream> GeneratePackshotBackgroundAsync(
            string inputImageUri,
            Stream inputStream,
            Size logicalScreenSize,
            Size actualScreenSize,
            ScreenResolution currentResolution)
        {
            // Resize the image to speed up and save memory as it will be cropped anyway.
            var resizedImageTask =
                this.ResizeImageAsync(
                    inputStream,
                    logicalScreenSize.Height * ScaleFactor,
                    logicalScreenSize.Height * ScaleFactor);

            IBuffer inputBuffer = await resizedImageTask;

            using (var source = new BufferImageSource(inputBuffer))
            {
                using (var filters = new FilterEffect(source))
                {
                    ImageProviderInfo imageInfo = await source.GetInfoAsync();
                    double originalHeight = imageInfo.ImageSize.Height;
                    double originalWidth = imageInfo.ImageSize.Width;

                    // The crop rectangle is centred on the resized art. For example, with a 480 by
                    // 800 logical screen and art resized to 976 by 976, it starts at x = (976 -
                    // 480) / 2 = 248 and y = (976 - 800) / 2 = 88. The rectangle is only inside
                    // the image when the resized art is at least as large as the logical screen on
                    // both sides.
                    filters.Filters = new IFilter[]
                    {
                        // Crop the image to the logical screen size
                        new CropFilter(
                            new Windows.Foundation.Rect(
                                (originalWidth - logicalScreenSize.Width) / 2,
                                (originalHeight - logicalScreenSize.Height) / 2,
                                logicalScreenSize.Width,
                                logicalScreenSize.Height)),

                        new ColorBoostFilter(0.2),
                        new BlurFilter(Convert.ToInt32(Blurriness * 30)),
                        new BlurFilter(Convert.ToInt32(Blurriness * 50)),
                    };

                    using (var renderer = new JpegRenderer(filters))
                    {
                        // The blurred crop is rendered to JPEG before the second resize, so the
                        // blend works on a decoded copy at screen size.
                        IBuffer outputBuffer = await renderer.RenderAsync();
                        IBuffer resizeOutputBuffer = await this.ResizeToActualScreenSizeAsync(
                            outputBuffer, actualScreenSize, currentResolution);
                        // The same stream is handed to the cache and then returned to the caller.
                        // Both see whatever position Inject leaves it at.
                        Stream stream = resizeOutputBuffer.AsStream();
                        PlayerBackgroundCacheItem cacheItem = this.BuildCacheItem(inputImageUri);
                        await this._mediaCache.Inject(cacheItem, stream, null);
                        return stream;
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the image to required resolution.
        /// </summary>
        /// <param name="inputBuffer">The buffer.</param>
        /// <param name="actualScreenSize">Size of the actual screen.</param>
        /// <param name="currentResolution">The current resolution, used to chose the dot image overlay.</param>
        /// <returns>Task that resolves to IBuffer that contains resized image</returns>
        private async Task<IBuffer> ResizeToActualScreenSizeAsync(
            IBuffer inputBuffer,
            Size actualScreenSize,
            ScreenResolution currentResolution)
        {
            // Width and height are both the actual screen height, so the output fits within a
            // square of that side before the dots are blended on.
            var resizedImage = await this.ResizeImageAsync(inputBuffer, actualScreenSize.Height, actualScreenSize.Height);

            using (var resizedSource = new BufferImageSource(resizedImage))
            {
                // The overlay file is picked by the lower-cased enum name of the resolution. Every
                // resolution value needs a matching dots.screen resource, or GetResourceStream
                // fails and the whole background yields null.
                string overlayImagePath = string.Format(DotOverlayImage, currentResolution.ToString().ToLowerInvariant());

                using (Stream dotsImageStream = Application.GetResourceStream(new Uri(overlayImagePath, UriKind.RelativeOrAbsolute)).Stream)
                {
                    // Create the Stream image source from the resource.
                    using (var blendSource = new StreamImageSource(dotsImageStream, ImageFormat.Undefined))
                    {
                        // Blend the current image with the dot image and save the output to a Stream.
                        using (var blendFilter = new FilterEffect(resizedSource))
                        {
                            blendFilter.Filters = new IFilter[] { new BlendFilter(blendSource) };
                            using (var blendRenderer = new JpegRenderer(blendFilter))
                            {
                                return await blendRenderer.RenderAsync();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert bitmap stream to an image instance.
        /// </summary>
        /// <param name="stream">Bitmap as stream.</param>
        /// <returns>The image instance.</returns>
        private BitmapImage ImageFromStream(Stream stream)
        {
            var img = new BitmapImage();
            img.SetSource(stream);
            return img;
        }

        /// <summary>
        /// This overload turns a stream into a buffer and then applies the same fit-to-box resize
        /// as the buffer overload.
        /// </summary>
        private async Task<IBuffer> ResizeImageAsync(Stream inputImage, double width, double height)
        {
            IBuffer inputImageBuffer = this.StreamToBuffer(inputImage);
            return await this.ResizeImageAsync(inputImageBuffer, width, height);
        }

        private async Task<IBuffer> ResizeImageAsync(IBuffer inputBuffer, double width, double height)
        {
            // uint.MaxValue puts no practical cap on the output byte size. Images are kept no
            // smaller than 100 by 100 and are encoded as JPEG at quality 0.8 in YUV 4:2:0.
            var autoResizeConfiguration = new AutoResizeConfiguration(
                uint.MaxValue,
                new Size(width, height),
                new Size(100, 100),
                AutoResizeMode.FitToSpecifiedDimensions,
                0.8,
                ColorSpace.Yuv420);

            return await JpegTools.AutoResizeAsync(inputBuffer, autoResizeConfiguration);
        }

        private IBuffer StreamToBuffer(Stream stream)
        {
            // For a MemoryStream the whole underlying buffer is used, whatever its Position.
            MemoryStream ms = stream as MemoryStream;

            if (ms != null)
            {
                return ms.GetWindowsRuntimeBuffer();
            }

            using (ms = new MemoryStream())
            {
                // Any other stream must be seekable, because copying always starts from the
                // beginning.
                stream.Position = 0;
                stream.CopyTo(ms);

                try
                {
                    // A failure to flush the source is ignored; the copied data is already in ms.
                    stream.Flush();
                }
                catch (Exception)
                {
                }

                return ms.GetWindowsRuntimeBuffer();
            }
        }
    }
}
