/*
 * Holds a color mode together with a source buffer and a target buffer. They are set once in the
 * constructor and exposed read-only through the ICustomFilterResponse properties.
 */
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    internal sealed class CustomFilterResponse : ICustomFilterResponse
    {
        /// <summary>
        /// Stores the arguments as given, without checking any of them for null.
        /// </summary>
        public CustomFilterResponse(ColorMode colorMode, IBuffer sourceBuffer, IBuffer targetBuffer)
        {
            ColorMode = colorMode;
            SourceBuffer = sourceBuffer;
            TargetBuffer = targetBuffer;
        }

        #region ICustomFilterResponse implementation

        public ColorMode ColorMode { get; private set; }

        public IBuffer SourceBuffer { get; private set; }

        public IBuffer TargetBuffer { get; private set; }

        #endregion
    }
}
