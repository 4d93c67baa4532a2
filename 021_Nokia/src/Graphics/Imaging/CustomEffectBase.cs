using System;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI;
using Nokia.InteropServices.WindowsRuntime;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Common base class for custom effects.
    /// </summary>
    public abstract class CustomEffectBase : IImageProvider, IImageConsumer, IDisposable, ICustomEffect
    {
        /// <summary>
        /// Every public image-provider call forwards to this object. It is built with this
        /// instance, so it can call back through the ICustomEffect members at the bottom of the
        /// class.
        /// </summary>
        private DelegatingEffect m_delegatingEffect;

        /// <summary>
        /// When true, target buffer requests are answered with the source array and buffer, so
        /// m_targetPixels and m_targetBuffer are never allocated.
        /// </summary>
        private readonly bool m_isInplace;
        private uint[] m_sourcePixels;
        private IBuffer m_sourceBuffer;
        private uint[] m_targetPixels;
        private IBuffer m_targetBuffer;
        /// <summary>
        /// Set only by ProvideSourceBuffer. Process uses it for both regions, so source and target
        /// are taken to have the same size.
        /// </summary>
        private Size m_size;

        /// <summary>
        /// Method that implements the functionality of the effect. Called when the effect needs to process an
        /// image region.
        /// </summary>
        /// <param name="sourcePixelRegion">The source image region to process.</param>
        /// <param name="targetPixelRegion">The target image region to write data to.</param>
		protected abstract void OnProcess(PixelRegion sourcePixelRegion, PixelRegion targetPixelRegion);

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEffectBase" /> class.
        /// </summary>
        /// <param name="source">
        /// Source of the input image. This parameter can not be <see langword="null"/>.
        /// </param>
        /// <param name="isInplace">
        /// A boolean value (default is <see langword="false"/>) indicating whether the custom effect operates
        /// in-place. This means that the custom effect processes the pixels of the input image directly without
        /// writing them to another (the output) buffer.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="source"/> is <see langword="null"/>.
        /// </exception>
        protected CustomEffectBase(IImageProvider source, bool isInplace = false)
        {
            // Checked before the delegating effect is created, so a null source never reaches it.
            if (source == null) throw new ArgumentNullException("source");
            m_isInplace = isInplace;
            m_delegatingEffect = new DelegatingEffect(source, this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by <see cref="CustomEffectBase"/> and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources;
        /// <see langword="false"/> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The pixel arrays and their buffer wrappers are released only on explicit disposal.
            // The delegating effect is released on both paths.
            if (disposing)
            {
                m_sourcePixels = null;
                m_targetPixels = null;
                DisposableHelper.DisposeAndSetToNull(ref m_sourceBuffer);
                DisposableHelper.DisposeAndSetToNull(ref m_targetBuffer);
            }
            DisposableHelper.DisposeAndSetToNull(ref m_delegatingEffect);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources. The <see cref="Dispose">Dispose</see> method leaves this effect in an unusable state.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the source image provider.
        /// </summary>
        public IImageProvider Source
        {
            get { return m_delegatingEffect.Source; }
            set { m_delegatingEffect.Source = value; }
        }

        /// <summary>
        /// A method that its override may run some asynchronous initialization of the effect. The default
        /// implementation does nothing and returns <see langword="null"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="IAsyncAction"/> object that represents the asynchronous operation.
        /// </returns>
        protected virtual IAsyncAction OnLoadAsync()
        {
            // A null result means there is no asynchronous initialization. ICustomEffect.LoadAsync
            // passes the null on unchanged.
            return null;
        }

        private IAsyncAction LoadAsync()
        {
            return OnLoadAsync();
        }

        private void Process(Rect rect)
        {
            // Both regions use the image width as pitch, because the arrays hold rows with no
            // padding. For a 640x480 image, pixel (x, y) is at index y * 640 + x. Source and
            // target share the same rect.
            OnProcess(
                new PixelRegion(m_sourcePixels, (int)m_size.Width, m_size, rect),
                new PixelRegion(m_isInplace ? m_sourcePixels : m_targetPixels, (int)m_size.Width, m_size, rect)
                );
        }

        private static IBuffer UpdatePixelsAndBuffer(ref uint[] pixels, ref IBuffer buffer, Size size)
        {
            // One uint per pixel. A 640x480 size gives 307200 elements, or 1228800 bytes.
            // Fractional sizes are truncated by the casts.
            var pixelsLength = (int)size.Width * (int)size.Height;
            // An array is reused only on an exact length match. On a mismatch, the old buffer is
            // disposed before the new array is wrapped, so the returned buffer always wraps the
            // current array.
            if (pixels == null || pixels.Length != pixelsLength)
            {
                pixels = new uint[pixelsLength];
                DisposableHelper.DisposeAndSetToNull(ref buffer);
                buffer = pixels.AsBuffer();
            }
            return buffer;
        }

        private IBuffer ProvideSourceBuffer(Size size)
        {
            // Recorded here because Process needs the size later. An in-place target request
            // passes through here too.
            m_size = size;
            return UpdatePixelsAndBuffer(ref m_sourcePixels, ref m_sourceBuffer, size);
        }

        private IBuffer ProvideTargetBuffer(Size size)
        {
            if (m_isInplace) return ProvideSourceBuffer(size);
            return UpdatePixelsAndBuffer(ref m_targetPixels, ref m_targetBuffer, size);
        }

        /// <summary>
        /// A helper method for converting the uint32 pixel values to Windows.UI.Color values.
        /// </summary>
        /// <param name="uintColor">Pixel value in uint32 format.</param>
        public static Color ToColor(uint uintColor)
        {
            // Alpha sits in the top byte, followed by red, green and blue. 0xFF102030 gives A=255,
            // R=0x10, G=0x20, B=0x30.
            var alpha = (byte)((uintColor >> 24) & 0xff);
            var red = (byte)((uintColor >> 16) & 0xff);
            var green = (byte)((uintColor >> 8) & 0xff);
            var blue = (byte)((uintColor >> 0) & 0xff);

            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// A helper method for converting the Windows.UI.Color pixel values to UInt32 format.
        /// </summary>
        /// <param name="color">Pixel value in Windows.UI.Color format.</param>
        public static uint FromColor(Color color)
        {
            // This is the inverse of ToColor. The shifts are done on int, so A >= 128 gives a
            // negative int. In the default unchecked context the cast to uint keeps the bits, so
            // 255,16,32,48 returns 0xFF102030.
            return (uint)((color.B) | (color.G << 8) | (color.R << 16) | (color.A << 24));
        }

        /// <inheritdoc/>
        public IAsyncAction PreloadAsync()
        {
            return m_delegatingEffect.PreloadAsync();
        }

        /// <inheritdoc/>
        public IAsyncOperation<ImageProviderInfo> GetInfoAsync()
        {
            return m_delegatingEffect.GetInfoAsync();
        }

        /// <inheritdoc/>
        public bool Lock(RenderRequest renderRequest)
        {
            return m_delegatingEffect.Lock(renderRequest);
        }

        /// <inheritdoc/>
        public IAsyncOperation<Bitmap> GetBitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            return m_delegatingEffect.GetBitmapAsync(bitmap, outputOption);
        }

        /// <summary>
        /// These explicit implementations are the callbacks used by the delegating effect. They
        /// stay off the public surface of derived effects.
        /// </summary>
        IAsyncAction ICustomEffect.LoadAsync()
        {
            return LoadAsync();
        }

        IBuffer ICustomEffect.ProvideSourceBuffer(Size imageSize)
        {
            return ProvideSourceBuffer(imageSize);
        }

        IBuffer ICustomEffect.ProvideTargetBuffer(Size imageSize)
        {
            return ProvideTargetBuffer(imageSize);
        }

        void ICustomEffect.Process(Rect rect)
        {
            Process(rect);
        }
    }
}
