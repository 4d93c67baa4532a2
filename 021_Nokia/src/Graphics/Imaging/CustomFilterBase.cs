using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Storage.Streams;
using Nokia.InteropServices.WindowsRuntime;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Common base class for custom filters.
    /// </summary>
    public abstract class CustomFilterBase : ICustomFilter, IFilter, IDisposable
    {
        /// <summary>
        /// The full set of modes a filter may declare. The constructor rejects anything outside it.
        /// </summary>
        private static readonly ColorMode[] AllowedColorModes = new[] { ColorMode.Bgra8888, ColorMode.Ayuv4444 };

        private DelegatingFilter m_delegatingFilter;

        private uint[] m_sourcePixels;
        private IBuffer m_sourceBuffer;
        private uint[] m_targetPixels;
        private IBuffer m_targetBuffer;
        /// <summary>
        /// The same two instances are passed to every OnProcess call and are rewritten before each
        /// block. Their contents are valid only during that call.
        /// </summary>
        private PixelRegion m_sourcePixelRegion;
        private PixelRegion m_targetPixelRegion;
        /// <summary>
        /// Kept so ProcessBlock can work out the source height from the byte length.
        /// </summary>
        private uint m_requestedSourceBufferLength;
        /// <summary>
        /// Non-empty, without duplicates, and only Bgra8888 or Ayuv4444. The first entry is the
        /// fallback when the requested mode is unsupported.
        /// </summary>
        private ColorMode[] m_supportedColorModes;

        /// <summary>
        /// A method implementing the functionality of the filter. Called when the filter needs
        /// to process an image region.
        /// </summary>
        /// <param name="sourcePixelRegion">The source image region to process.</param>
        /// <param name="targetPixelRegion">The target image region.</param>
		protected abstract void OnProcess(PixelRegion sourcePixelRegion, PixelRegion targetPixelRegion);

        /// <summary>
        /// Gets the image size.
        /// </summary>
        protected Size ImageSize { get; private set; }

        /// <summary>
        /// The constructor for the filter.
        /// </summary>
        /// <param name="blockMargins">
        /// The <see cref="Margins"/> of the required margins for the block that the filter processes.
        /// </param>
        /// <param name="wrapBorders">
        /// The boolean value indicating whether the block borders
        /// are required to be wrapped to form a circle (where the left edge of the block immediately
        /// follows the right edge and the top edge of the block immediately follows the bottom edge).
        /// </param>
        /// <param name="supportedColorModes">
        /// The parameter is supported for signaling that this filter only supports certain color modes for the pixel content.
        /// This parameter expects one or multiple color modes, between the ones currently are supported:
        /// <see cref="ColorMode.Bgra8888"/> and <see cref="ColorMode.Ayuv4444"/>.
        /// This parameter can't be <see langword="null"/> or empty. If only one color mode is supported then one item should be passed in as parameter.
        /// </param>
        /// <example>
        /// In the example below only supported <see cref="ColorMode.Bgra8888"/> and <see cref="ColorMode.Ayuv4444"/> color modes:
        /// <code>
        /// <![CDATA[
        ///   // Supported color mode
        ///   public BlackAndWhiteFilter()
        ///     : base(new Margins(0, 0),
        ///            false,
        ///            new[] { ColorMode.Bgra8888, ColorMode.Ayuv4444 })
        ///   {
        ///   }
        /// ]]>
        /// </code>
        /// </example>
        /// <exception cref="System.ArgumentNullException"><paramref name="supportedColorModes"/> is <see langword="null"/>.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="supportedColorModes"/> is empty.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Some unsupported color mode is passed in parameter.</exception>
		protected CustomFilterBase(Margins blockMargins, bool wrapBorders, IEnumerable<ColorMode> supportedColorModes)
        {
            // A null supportedColorModes throws ArgumentNullException from Distinct inside
            // InitializeSupportedColorModes, as the constructor documentation states.
            m_delegatingFilter = new DelegatingFilter(this) { BlockMargins = blockMargins, WrapBorders = wrapBorders };
            InitializeSupportedColorModes(supportedColorModes);
        }

        private void InitializeSupportedColorModes(IEnumerable<ColorMode> supportedColorModes)
        {
            // Duplicates are dropped, so { Bgra8888, Bgra8888 } becomes a single entry.
            m_supportedColorModes = supportedColorModes.Distinct().ToArray();
            if (!m_supportedColorModes.Any())
            {
                throw new ArgumentException("No color modes specified.", "supportedColorModes");
            }

            // Any mode not in AllowedColorModes leaves a non-empty difference and is rejected.
            if (m_supportedColorModes.Except(AllowedColorModes).Any())
            {
                throw new ArgumentOutOfRangeException("supportedColorModes", "Only Bgra8888 and Ayuv4444 are supported.");
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by <see cref="CustomFilterBase"/>
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources;
        /// <see langword="false"/> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Same split as in CustomEffectBase. The delegating filter is released whether or not
            // disposing is true.
            if (disposing)
            {
                m_sourcePixels = null;
                m_targetPixels = null;
                DisposableHelper.DisposeAndSetToNull(ref m_sourceBuffer);
                DisposableHelper.DisposeAndSetToNull(ref m_targetBuffer);
            }
            DisposableHelper.DisposeAndSetToNull(ref m_delegatingFilter);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources. The <see cref="Dispose">Dispose</see> method leaves this <see cref="CustomFilterBase"/> in an unusable state.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// A method that its override may run some asynchronous initialization of the filter.
        /// The default implementation does nothing and returns <see langword="null"/>.
        /// </summary>
        /// <returns>The <see cref="IAsyncAction"/> object that represents the asynchronous operation.</returns>
        protected virtual IAsyncAction OnPrepareAsync()
        {
            // A null result means no preparation step. ICustomFilter.PrepareAsync passes it on
            // unchanged.
            return null;
        }

        private static IBuffer UpdatePixelsAndBuffer(ref uint[] pixels, ref IBuffer buffer, uint bufferLength)
        {
            // The length is in bytes at 4 bytes per uint pixel, so 4000 bytes gives 1000 elements.
            // A remainder below 4 bytes is dropped.
            var pixelsLength = bufferLength / 4;
            // Unlike the effect, an array at least as large as needed is reused. The wrapper then
            // covers the whole array, so it can be longer than the requested length.
            if (pixels == null || pixels.Length < pixelsLength)
            {
                pixels = new uint[pixelsLength];
                DisposableHelper.DisposeAndSetToNull(ref buffer);
                buffer = pixels.AsBuffer();
            }
            return buffer;
        }

        IAsyncAction ICustomFilter.PrepareAsync()
        {
            return OnPrepareAsync();
        }

        ICustomFilterResponse ICustomFilter.BeginProcessing(ICustomFilterRequest request)
        {
            ImageSize = request.ImageSize;

            // Stored for the height calculation in ProcessBlock.
            m_requestedSourceBufferLength = request.SourceBufferLength;
            var sourceBuffer = UpdatePixelsAndBuffer(ref m_sourcePixels, ref m_sourceBuffer, request.SourceBufferLength);
            var targetBuffer = UpdatePixelsAndBuffer(ref m_targetPixels, ref m_targetBuffer, request.TargetBufferLength);

            // Created after both arrays are updated, so the regions refer to the arrays behind the
            // buffers just returned.
            m_sourcePixelRegion = new PixelRegion(m_sourcePixels);
            m_targetPixelRegion = new PixelRegion(m_targetPixels);

            // The mode in the response is the one the pixel data will use. An unsupported
            // preference falls back to the first declared mode.
            ColorMode colorMode = request.PreferredColorMode;
            if (!m_supportedColorModes.Contains(request.PreferredColorMode))
            {
                //Use first of the supported color modes (default behavior)
                colorMode = m_supportedColorModes.First();
            }

            return new CustomFilterResponse(colorMode, sourceBuffer, targetBuffer);
        }

        void ICustomFilter.ProcessBlock(CustomFilterBlockParameters blockParameters)
        {
            // extract the source block position and image size
            var x = blockParameters.SourceStartIndex % blockParameters.SourcePitch;
            // SourceStartIndex and SourcePitch count pixels. With a pitch of 100, index 2050 gives
            // x = 50, y = 20. A zero SourcePitch throws DivideByZeroException at the modulo above.
            var y = blockParameters.SourceStartIndex / blockParameters.SourcePitch;
            var sizeW = blockParameters.SourcePitch;
            // Rows = bytes / (4 * pitch). A 40000-byte buffer with a pitch of 100 gives 100 rows.
            var sizeH = m_requestedSourceBufferLength / (4 * (uint)blockParameters.SourcePitch);

            m_sourcePixelRegion.StartIndex = (int)blockParameters.SourceStartIndex;
            m_sourcePixelRegion.Pitch = blockParameters.SourcePitch;
            m_sourcePixelRegion.Bounds = new Rect(x, y, blockParameters.Width, blockParameters.Height);
            m_sourcePixelRegion.ImageSize = new Size(width: sizeW, height: sizeH);

            // The target block is written densely from index 0, with pitch equal to the block
            // width, so it carries no margins.
            m_targetPixelRegion.StartIndex = 0;
            m_targetPixelRegion.Pitch = blockParameters.Width;
            m_targetPixelRegion.Bounds = new Rect(0, 0, blockParameters.Width, blockParameters.Height);
            m_targetPixelRegion.ImageSize = new Size(blockParameters.Width, blockParameters.Height);

            OnProcess(m_sourcePixelRegion, m_targetPixelRegion);
        }

        #region Implementation of IFilter
        /// <summary>
        /// The IFilter members forward to the delegating filter. The ICustomFilter members above
        /// are its callbacks.
        /// </summary>
        IAsyncAction IFilter.PrepareAsync()
        {
            return m_delegatingFilter.PrepareAsync();
        }

        void IFilter.Apply(IFilterEffect filterEffect)
        {
            m_delegatingFilter.Apply(filterEffect);
        }

        bool IFilter.Lock(RenderRequest renderRequest)
        {
            return m_delegatingFilter.Lock(renderRequest);
        }
        #endregion
    }
}
