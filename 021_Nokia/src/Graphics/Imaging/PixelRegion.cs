using System;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// A pixel region of an image. Used as input/output on the CustomImageSourceBase's OnProcess method. 
    /// </summary>
    public class PixelRegion
    {
        private Rect m_bounds;

        /// <summary>
        /// A delegate used with <see cref="ForEachRow(ProcessRowAction)" />.
        /// </summary>
        /// <param name="startIndex">The row start index.</param>
        /// <param name="width">The row width.</param>
        /// <param name="startPosition">The starting row position (x,y) inside the image.</param>
        public delegate void ProcessRowAction(int startIndex, int width, Point startPosition);

        /// <summary>
        /// A delegate used with <see cref="ForEachRow(PixelRegion,ProcessRowWithSourceAction)" />.
        /// </summary>
        /// <param name="sourceStartIndex">The source row start index.</param>
        /// <param name="targetStartIndex">The target row start index.</param>
        /// <param name="width">The row width.</param>
        /// <param name="startPosition">The starting row position (x,y) inside the image area.</param>
        public delegate void ProcessRowWithSourceAction(int sourceStartIndex, int targetStartIndex, int width, Point startPosition);

        /// <summary>
        /// The pixels of the image. Format: 32-bit BGRA, each color component is an 8 bit integer.
        /// </summary>
        public uint[] ImagePixels { get; private set; }

        /// <summary>
        /// Gets or sets the size of the image.
        /// </summary>
        public Size ImageSize { get; internal set; }

        /// <summary>
        /// Gets or sets the process area rectangle.
        /// </summary>
        public Rect Bounds
        {
            get
            {
                return m_bounds;
            }

            internal set
            {
                m_bounds = value;
            }
        }

        /// <summary>
        /// Gets the pixel start index of first pixel in rows which are not 0 width and height.
        /// </summary>
        public int StartIndex { get; internal set; }

        /// <summary>
        /// Gets or sets the target pitch (pixel count per row).
        /// </summary>
        public int Pitch { get; internal set; }

        /// <summary>
        /// Pitch, size, bounds and StartIndex stay zero, so ForEachRow calls its action zero times.
        /// </summary>
        internal PixelRegion(uint[] imagePixels)
        {
            ImagePixels = imagePixels;
            Pitch = 0;
            ImageSize = new Size();
            Bounds = new Rect();
        }

        internal PixelRegion(uint[] imagePixels, int pitch, Size imageSize, Rect bounds)
        {
            // Dimensions are truncated to int first, so a width of 0.6 counts as zero and is
            // rejected.
            if ((int)imageSize.Width <= 0 || (int)imageSize.Height <= 0)
            {
                throw new ArgumentOutOfRangeException("imageSize", "The image size must be positive and non-zero.");
            }
            // Rows sit Pitch entries apart in ImagePixels; a pitch above the width leaves unused
            // entries at the end of each row.
            if (pitch < (int)imageSize.Width)
            {
                throw new ArgumentOutOfRangeException("pitch", "The pitch must be equal to or greater than the image width.");
            }

            // Right and Bottom are exclusive, so they may equal the image width and height.
            if ((int)bounds.Left < 0 || (int)bounds.Right > (int)imageSize.Width || (int)bounds.Top < 0 || (int)bounds.Bottom > (int)imageSize.Height)
            {
                throw new ArgumentOutOfRangeException("bounds", "The bounds must fit inside the image area.");
            }

            ImagePixels = imagePixels;
            Pitch = pitch;
            ImageSize = imageSize;
            Bounds = bounds;
            // Index of the top-left bounds pixel. For example, bounds at (10, 4) with pitch 100
            // gives 10 + 4 * 100 = 410.
            StartIndex = (int)m_bounds.Left + (int)m_bounds.Top * Pitch;
        }

        /// <summary>
        /// Calls delegate for each row. Row start index, width and position's Y coordinates are incremented and X coordinate is kept unchanged.
        /// </summary>
        /// <param name="rowAction">The action called for each row.</param>
        public void ForEachRow(ProcessRowAction rowAction)
        {
            var position = new Point(Bounds.X, Bounds.Y);
            var width = (int)Bounds.Width;
            var startIndex = StartIndex;
            // One call per row; zero-height bounds make no calls.
            for (int i = 0; i < (int)Bounds.Height; ++i)
            {
                rowAction(startIndex, width, position);
                startIndex += Pitch;
                ++position.Y;
            }
        }

        /// <summary>
        /// Calls delegate for each row. Source's and target's start index is incremented by their pitch.
        /// Row position's Y coordinates are incremented and X coordinate is kept unchanged.
        /// </summary>
        /// <param name="sourcePixelRegion">The source pixel region.</param>
        /// <param name="rowAction">The action called for each row.</param>
        public void ForEachRow(PixelRegion sourcePixelRegion, ProcessRowWithSourceAction rowAction)
        {
            var position = new Point(Bounds.X, Bounds.Y);
            var targetStartIndex = StartIndex;
            // Each region steps by its own pitch, so the two may have different row layouts; width
            // and row count come from this region's bounds only.
            var sourceStartIndex = sourcePixelRegion.StartIndex;
            var width = (int)Bounds.Width;
            var count = (int)Bounds.Height;
            for (int i = 0; i < count; ++i)
            {
                rowAction(sourceStartIndex, targetStartIndex, width, position);
                sourceStartIndex += sourcePixelRegion.Pitch;
                targetStartIndex += Pitch;
                ++position.Y;
            }
        }
    }
}
