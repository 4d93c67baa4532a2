using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Windows.Media.Imaging;
using Windows.Foundation;
using Nokia.InteropServices.WindowsRuntime;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Renders the processed content in a <see cref="IImageProvider" /> to a <see cref="WriteableBitmap" />.
    /// When the rendering operation completes, the processed <see cref="WriteableBitmap" /> is available.
    /// </summary>
    /// <remarks>
    /// An exception is thrown if trying to use <see cref="OutputOption.PreserveAspectRatio" />
    /// as it requires resizing of the <see cref="WriteableBitmap" />.
    /// </remarks>
    /// <seealso cref="Source" />
    /// <seealso cref="OutputOption" />
    /// <seealso cref="WriteableBitmap" />
    public sealed class WriteableBitmapRenderer : IDisposable, IImageConsumer
    {
        /// <summary>
        /// The processed content.
        /// </summary>
        private WriteableBitmap m_WriteableBitmap;

        /// <summary>
        /// The bitmap renderer.
        /// </summary>
        /// <seealso cref="BitmapRenderer" />
        private BitmapRenderer m_BitmapRenderer;

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteableBitmapRenderer" /> class.
        /// </summary>
        public WriteableBitmapRenderer()
        {
            m_BitmapRenderer = new BitmapRenderer();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteableBitmapRenderer" /> class
        /// with a source.
        /// </summary>
        /// <param name="source">The source to render.</param>
        /// <exception cref="ArgumentNullException"><paramref name="source" /> is null.</exception>
        public WriteableBitmapRenderer(IImageProvider source)
            : this()
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Only reached after the parameterless constructor has created m_BitmapRenderer.
            m_BitmapRenderer.Source = source;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteableBitmapRenderer" /> class
        /// with a source and a target instance.
        /// </summary>
        /// <param name="source">The source to render.</param>
        /// <param name="writeableBitmap">The target to render to.</param>
        /// <param name="outputOption">The option how to fit the source into the rendering target.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="source" /> is null.
        ///
        /// -or-
        ///
        /// <paramref name="writeableBitmap" /> is null.
        /// </exception>
        /// <seealso cref="OutputOption" />
        public WriteableBitmapRenderer(
            IImageProvider source,
            WriteableBitmap writeableBitmap,
            OutputOption outputOption = OutputOption.Default)
            : this(source)
        {
            if (writeableBitmap == null)
            {
                throw new ArgumentNullException("writeableBitmap");
            }

            // Goes through the property setter so that the inner renderer's Bitmap is set as well.
            this.WriteableBitmap = writeableBitmap;
            this.m_BitmapRenderer.OutputOption = outputOption;
        }

        /// <summary>
        /// Gets or sets the image provider to render.
        /// </summary>
        /// <value>
        /// The image provider to render. The default is null.
        /// </value>
        /// <exception cref="InvalidOperationException">When assigning while rendering.</exception>
        /// <seealso cref="BitmapRenderer.Source" />
        public IImageProvider Source
        {
            get
            {
                return m_BitmapRenderer.Source;
            }
            set
            {
                m_BitmapRenderer.Source = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="OutputOption" />. The default is <see cref="OutputOption.Default" />.
        /// </summary>
        /// <value>The <see cref="OutputOption" /> value of the rendering.</value>
        /// <exception cref="ArgumentException"><paramref name="value" /> is <see cref="OutputOption.PreserveAspectRatio" />.</exception>
        /// <seealso cref="BitmapRenderer.OutputOption" />
        public OutputOption OutputOption
        {
            get
            {
                return m_BitmapRenderer.OutputOption;
            }
            set
            {
               // This option will never be used by WriteableBitmapRenderer, for instance, if it was the
               // case, WriteableBitmapRenderer would internally have to call
               // Resize(Unit.Pixel, WriteableBitmap.PixelWidth, WriteableBitmap.PixelHeight)), which would
               // assign a new internal buffer to the ImageBuffer member of the WriteableBitmap and the UI
               // that bounded the WriteableBitmap would no longer reflect changes after the first call
               // to RenderAsync.
               if (value == OutputOption.PreserveAspectRatio)
               {
                  throw new ArgumentException("OutputOption");
               }

               m_BitmapRenderer.OutputOption = value;
            }
        }

        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>
        /// The target to render the processed content to.
        /// </value>
        /// <exception cref="ArgumentNullException">When assigning null.</exception>
        /// <exception cref="InvalidOperationException">When assigning while rendering.</exception>
        public WriteableBitmap WriteableBitmap
        {
            get
            {
                return m_WriteableBitmap;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("WriteableBitmap");
                }

                // Skips rewrapping when the same instance is assigned again, leaving the inner
                // renderer's Bitmap unchanged.
                if (m_WriteableBitmap == value)
                {
                    return;
                }

                m_WriteableBitmap = value;
                this.OnWriteableBitmapChanged();
            }
        }

        /// <summary>
        /// Is called when <see cref="WriteableBitmap" /> changes.
        /// </summary>
        /// <exception cref="InvalidOperationException">When renderer is rendering.</exception>
        private void OnWriteableBitmapChanged()
        {
            // The inner renderer draws into the WriteableBitmap's own pixels through this wrapper,
            // so the bitmap already holds the result when rendering finishes.
            m_BitmapRenderer.Bitmap = m_WriteableBitmap.AsBitmap();
        }

        /// <summary>
        /// Renders the content.
        /// </summary>
        /// <returns>
        /// WriteableBitmap to render to.
        ///
        /// Does not set this instance's <see cref="WriteableBitmap"/>. Either use the returned instance or
        /// get the instance from <see cref="WriteableBitmap"/>.
        /// </returns>
        /// <exception cref="NullReferenceException"><see cref="Source"/> is null.</exception>
        /// <exception cref="NullReferenceException"><see cref="WriteableBitmap"/> is null.</exception>
        /// <exception cref="InvalidOperationException">Renderer is already rendering.</exception>
        public IAsyncOperation<WriteableBitmap> RenderAsync()
        {
            // Checked here so the error surfaces synchronously instead of inside the async
            // operation.
            if (this.Source == null)
            {
                throw new NullReferenceException("No Source set.");
            }

            // The target size comes from this bitmap; without one there is nothing to render into.
            if (m_WriteableBitmap == null)
            {
                throw new NullReferenceException("No WriteableBitmap set. Use BitmapRenderer to render without knowing the image size.");
            }

            // The cancellation token from the returned IAsyncOperation is passed to the inner
            // render.
            return AsyncInfo.Run<WriteableBitmap>(cancellationToken => this.RenderInternalAsync(cancellationToken));
        }

        private async Task<WriteableBitmap> RenderInternalAsync(CancellationToken cancellationToken)
        {
            // The rendered pixels are already in m_WriteableBitmap, so the inner result is not
            // needed.
            await m_BitmapRenderer.RenderAsync().AsTask(cancellationToken);
            // Returns the current field, which a setter call made while rendering could have
            // changed.
            return m_WriteableBitmap;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <exception cref="InvalidOperationException">When called while rendering.</exception>
        public void Dispose()
        {
            // The null check lets Dispose be called more than once.
            if (m_BitmapRenderer != null)
            {
                // Dispose the inner renderer before dropping it so its resources are freed.
                m_BitmapRenderer.Dispose();
                m_BitmapRenderer = null;
            }

            m_WriteableBitmap = null;
        }
    }
}
