using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Nokia.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// An abstract base class for custom implementations of 32-bit BGRA image sources. 
    /// </summary>
    public abstract class CustomImageSourceBase : IImageProvider, IDisposable, ICustomImageSource, IImageSize
    {
        /// <summary>
        /// The internal image source which is used to implement various abstract methods.
        /// </summary>
        private DelegatingImageSource m_delegatingImageSource;

        /// <summary>
        /// Pixels container.
        /// </summary>
        private uint[] m_pixels;

        /// <summary>
        /// Buffer container for pixels.
        /// </summary>
        private IBuffer m_buffer;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomImageSourceBase"/> class.
        /// </summary>
        /// <param name="size">The output size.</param>
        protected CustomImageSourceBase(Size size)
        {
            // Delegating image source is used to handle most of the interface so
            // that the actual implementation needs to worry about only a couple of things.
            m_delegatingImageSource = new DelegatingImageSource(size, this);
        }

        /// <summary>
        /// When overridden in a derived class, handles the processing of the image.
        /// </summary>
        /// <param name="pixelRegion">The pixel region input/output.</param>
        protected abstract void OnProcess(PixelRegion pixelRegion);

        /// <summary>
        /// Disposes resources.
        /// </summary>
        /// <param name="disposing">Is it called by IDisposable or destructor?</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed fields are cleared only on the Dispose() path; the delegating source is
            // disposed on either path.
            if (disposing)
            {
                m_pixels = null;
                m_buffer = null;
            }

            // After this the field is null, so the members that forward to it must not be called
            // on a disposed instance; a second Dispose skips this block.
            if (m_delegatingImageSource != null)
            {
                m_delegatingImageSource.Dispose();
                m_delegatingImageSource = null;
            }
        }

        /// <summary>
        /// Disposes resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Lets a derived class add a finalizer that calls Dispose(false) without it running
            // after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating whether output can be resized.
        /// </summary>
        public bool CanSetSize
        {
            get
            {
                return m_delegatingImageSource.CanSetSize;
            }
        }

        /// <summary>
        /// Sets the size of the output.
        /// </summary>
        public Size Size
        {
            get
            {
                return m_delegatingImageSource.Size;
            }

            set
            {
                m_delegatingImageSource.Size = value;
            }
        }

        /// <summary>
        /// When implemented in a derived class, asynchronously initializes the image source.
        /// </summary>
        /// <returns>Returns a task to wait on.</returns>
        protected virtual IAsyncAction OnLoadAsync()
        {
            // Completes at once; override to load data before OnProcess is first called.
            return Task.FromResult<bool>(true).AsAsyncAction();
        }

        /// <summary>
        /// Asynchronously initializes the image source.
        /// </summary>
        /// <returns>Returns a task to wait on.</returns>
        IAsyncAction LoadAsync()
        {
            return OnLoadAsync();
        }

        /// <summary>
        /// Provides the buffer.
        /// </summary>
        /// <param name="size">The image dimensions.</param>
        /// <returns>The buffer containing <paramref name="size"/>.Width * size.Height pixels.</returns>
        IBuffer ProvideBuffer(Size size)
        {
            // The same buffer is returned while the pixel count is unchanged, so earlier contents
            // of m_pixels survive.
            return UpdatePixelsAndBuffer(ref m_pixels, ref m_buffer, size);
        }

        /// <summary>
        /// Processes the specified buffer.
        /// </summary>
        /// <param name="rect">The process rectangle.</param>
        void Process(Rect rect)
        {
            // Pitch equals the width because the array from ProvideBuffer holds Width * Height
            // pixels with no row padding. m_pixels must already have been sized for the current
            // Size by ProvideBuffer.
            OnProcess(new PixelRegion(m_pixels, (int)Size.Width, Size, rect));
        }

        /// <summary>
        /// Updates the pixel container and the buffer with the specified size.
        /// </summary>
        /// <param name="pixels">The array container for the pixels.</param>
        /// <param name="buffer">The buffer container for the pixels.</param>
        /// <param name="size">The new size.</param>
        /// <returns>The buffer for the pixels associated to the container.</returns>
        static IBuffer UpdatePixelsAndBuffer(ref uint[] pixels, ref IBuffer buffer, Size size)
        {
            // Fractional dimensions are truncated: 640.7 x 480.2 gives 640 * 480 = 307200 pixels.
            var pixelCount = ((int)size.Width) * ((int)size.Height);
            // Only a change in pixel count reallocates; resizing 100x200 to 200x100 keeps the same
            // array and buffer.
            if (pixels == null)
            {
                pixels = new uint[pixelCount];
                buffer = pixels.AsBuffer();
            }
            else if (pixels.Length != pixelCount)
            {
                // Array.Resize puts a new array in pixels, so the buffer is rebuilt from it rather
                // than kept.
                Array.Resize(ref pixels, pixelCount);
                buffer = pixels.AsBuffer();
            }

            return buffer;
        }

        /// <summary>
        /// Makes a 32-bit pixel (BGRA) from a ARGB color. Use this method instead of explicit
        /// conversions of for example <see cref="Windows.UI.Color"/> if you use
        /// Color.A/R/G/B properties.
        /// </summary>
        /// <param name="color">Color to be converted.</param>
        /// <returns>A 32-bit pixel (BGRA) from an ARGB color.</returns>
        public static uint FromColor(Windows.UI.Color color)
        {
            // Packs A, R, G, B from high byte to low, so in little-endian memory the bytes read B,
            // G, R, A. For example, A=255, R=0x12, G=0x34, B=0x56 gives 0xFF123456.
            return ((uint)color.B) | ((uint)color.G << 8) | ((uint)color.R << 16) | ((uint)color.A << 24);
        }

        /// <summary>
        /// Asynchronously preloads the image source so that rendering does not need to wait for the preloading to complete.
        /// <example>Use GetInfoAsync to determine the ImageProviderInfo.IsPreloadNecessary flag.</example>
        /// </summary>
        public IAsyncAction PreloadAsync()
        {
            return m_delegatingImageSource.PreloadAsync();
        }

        /// <summary>
        /// Asynchronously resolves the specific image provider information, like image size.
        /// </summary>
        /// <returns>An asynchronous operation that returns image provider information.</returns>
        public IAsyncOperation<ImageProviderInfo> GetInfoAsync()
        {
            return m_delegatingImageSource.GetInfoAsync();
        }

        /// <summary>
        /// Notifies the source that its pixels are going to be read.
        /// </summary>
        /// <param name="renderRequest">Render request for the rendering.</param>
        /// <returns><c>true</c> if the locking was successful, otherwise <c>false</c>.</returns>
        public bool Lock(RenderRequest renderRequest)
        {
            return m_delegatingImageSource.Lock(renderRequest);
        }

        /// <summary>
        /// Invalidates the source, i.e. all the image data must be updated.
        /// </summary>
        public void Invalidate()
        {
            m_delegatingImageSource.Invalidate();
        }

        /// <summary>
        /// Asynchronously gets a bitmap object which represents the image source.
        /// </summary>
        /// <param name="bitmap"><see cref="Bitmap"/> to be used as a container for the image output.</param>
        /// <param name="outputOption"><see cref="OutputOption"/> that determines smart bitmap allocation policy.</param>
        /// <returns>An asynchronous action which returned the resultant bitmap on completion.</returns>
        public IAsyncOperation<Bitmap> GetBitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            return m_delegatingImageSource.GetBitmapAsync(bitmap, outputOption);
        }

        /// <summary>
        /// Asynchronously initializes the image source.
        /// </summary>
        /// <returns>Returns a task to wait on.</returns>
        IAsyncAction ICustomImageSource.LoadAsync()
        {
            // Explicit implementation keeps these members off the public surface; callers reach
            // them only through ICustomImageSource, and they forward to the private helpers above.
            return LoadAsync();
        }

        /// <summary>
        /// Provides the buffer.
        /// </summary>
        /// <param name="imageSize">The image dimensions.</param>
        /// <returns>The buffer containing <paramref name="imageSize"/>.Width * imageSize.Height pixels.</returns>
        IBuffer ICustomImageSource.ProvideBuffer(Size imageSize)
        {
            return ProvideBuffer(imageSize);
        }

        /// <summary>
        /// Processes the specified buffer.
        /// </summary>
        /// <param name="rect">The process rectangle.</param>
        void ICustomImageSource.Process(Rect rect)
        {
            Process(rect);
        }
    }
}
