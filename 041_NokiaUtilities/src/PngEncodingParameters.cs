using Nokia.Utilities.Compression;

using CompressionLevel = Nokia.Utilities.Compression.CompressionLevel;

namespace Nokia.Utilities
{
    /// <summary>
    /// Provides file encoding parameters for PNG files.
    /// </summary>
    public class PngEncodingParameters
    {
        public PngEncodingParameters()
        {
            // The defaults give 75 DPI, which is saved in the file, and gamma 2.2, which is not
            // saved unless SaveGamma is set.
            CompressionLevel = CompressionLevel.Default;
            HorizontalResolution = VerticalResolution = 75;
            Gamma = 2.2;

            SaveResolution = true;
            SaveGamma = false;
        }

        /// <summary>
        /// Gets or sets the zLib compression level for the Png's underlying file-format.
        /// </summary>
        public CompressionLevel CompressionLevel { get; set; }

        /// <summary>
        /// Gets or sets the gamma value for the underlying Png file.
        /// </summary>
        public double Gamma { get; set; }

        /// <summary>
        /// Gets or sets the horizontal DPI resolution for the underlying Png file.
        /// </summary>
        public int HorizontalResolution { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="Gamma"/> value should be stored in the file.
        /// </summary>
        public bool SaveGamma { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="VerticalResolution"/> and <see cref="HorizontalResolution"/> should be stored in the file.
        /// </summary>
        public bool SaveResolution { get; set; }

        /// <summary>
        /// Gets or sets the vertical DPI resolution for the underlying Png file.
        /// </summary>
        public int VerticalResolution { get; set; }
    }
}
