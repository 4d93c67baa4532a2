using System;
using System.IO;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Image source which gets image data from a stream. The stream is used when the source is
    /// activated, e.g. by IImageConsumer to which the source is attached to within a filter. 
    /// </summary>
    public sealed class StreamImageSource : IImageProvider, IActiveFrame, IDisposable
    {
        /// <summary>
        /// The actual source.
        /// </summary>
        BufferProviderImageSource m_bufferProviderImageSource;

        /// <summary>
        /// Stream which is used as the source. 
        /// </summary>
        Stream m_originalStream;

        /// <summary>
        /// Stream buffer provider from a stream.
        /// </summary>
        StreamBufferProvider m_streamBufferProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamImageSource"/> class.
        /// </summary>
        /// <param name="stream">A stream containing encoded image data.</param>
        /// <param name="imageFormat">Optional image format.</param>
        public StreamImageSource(Stream stream, ImageFormat imageFormat = default(ImageFormat))
        {
            // Must run before ImageFormat is set, since the Stream setter is what creates
            // m_bufferProviderImageSource.
            Stream = stream;
            m_bufferProviderImageSource.ImageFormat = imageFormat;
        }

        /// <summary>
        /// Gets or sets the input stream.
        /// </summary>
        public Stream Stream
        {
            get
            {
                return m_originalStream;
            }

            set
            {
                // Rejecting null means the buffer source exists from construction until Dispose.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // same value
                if (value == m_originalStream)
                {
                    // Keeping the current provider reuses the buffer already read from this
                    // stream.
                    return;
                }

                // ImageFormat and FrameIndex set on the old source are not copied to the new one.
                DisposableHelper.DisposeAndSetToNull(ref m_bufferProviderImageSource);

                // make new buffer provider to be used
                m_streamBufferProvider = new StreamBufferProvider(value);
                // The StreamBufferProvider constructor does not read the stream; reading starts at
                // its first GetAsync call.
                m_bufferProviderImageSource = new BufferProviderImageSource(m_streamBufferProvider);
                m_originalStream = value;
            }
        }

        /// <summary>
        /// Gets or sets the image format.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get
            {
                return m_bufferProviderImageSource.ImageFormat;
            }

            set
            {
                m_bufferProviderImageSource.ImageFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the zero-based frame index determining the frame which the source provides on rendering.
        /// Index is zero unless the source does not support multiple frames.
        /// </summary>
        public uint FrameIndex
        {
            get
            {
                return m_bufferProviderImageSource.FrameIndex;
            }

            set
            {
                m_bufferProviderImageSource.FrameIndex = value;
            }
        }

        /// <summary>
        /// Asynchronously preloads the image source so that rendering does not need to wait for the preloading to complete.
        /// <example>Use GetInfoAsync to determine the ImageProviderInfo.IsPreloadNecessary flag.</example>
        /// </summary>
        public IAsyncAction PreloadAsync()
        {
            return m_bufferProviderImageSource.PreloadAsync();
        }

        /// <summary>
        /// Asynchronously gets a bitmap object which represents the image source.
        /// </summary>
        /// <param name="bitmap"><see cref="Bitmap"/> to be used as a container for the image output.</param>
        /// <param name="outputOption"><see cref="OutputOption"/> that determines smart bitmap allocation policy.</param>
        /// <returns>An asynchronous action which returned the resultant bitmap on completion.</returns>
        public IAsyncOperation<Bitmap> GetBitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            return m_bufferProviderImageSource.GetBitmapAsync(bitmap, outputOption);
        }

        /// <summary>
        /// Asynchronously resolves the specific image provider information, like image size.
        /// </summary>
        /// <returns>An asynchronous operation that returns image provider information.</returns>
        public IAsyncOperation<ImageProviderInfo> GetInfoAsync()
        {
            return m_bufferProviderImageSource.GetInfoAsync();
        }

        /// <summary>
        /// Notifies the source that its pixels are going to be read.
        /// If the environment knows the size of the buffer which is needed for rendering, it has
        /// the option to lock the source's actual buffer.
        /// The operation might succeed or not, depending on the source's ability to lock the buffer.
        /// If the source does not provide a buffer (at least in a form the environment understands)
        /// or if the source provides the buffer from different source while the renderer expects it to
        /// provide it from that source, the method returns <c>false</c> and in this case there is a backup-plan
        /// for transferring the buffer to the environment.
        /// </summary>
        /// <param name="renderRequest">Render request for the rendering.</param>
        /// <returns><c>true</c> if the locking was successful, otherwise <c>false</c>.</returns>
        public bool Lock(RenderRequest renderRequest)
        {
            return m_bufferProviderImageSource.Lock(renderRequest);
        }

        /// <summary>
        /// Disposes unmanaged and managed resources.
        /// </summary>
        public void Dispose()
        {
            // The image source goes first, before the provider it uses is disposed; afterwards the
            // forwarding members must not be called.
            DisposableHelper.DisposeAndSetToNull(ref m_bufferProviderImageSource);
            // The caller keeps ownership of the stream; it is dropped here, not closed.
            m_originalStream = null;
            DisposableHelper.DisposeAndSetToNull(ref m_streamBufferProvider);
        }
    }
}
