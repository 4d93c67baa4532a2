using System;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// Simple poco to wrap the real image url and quality type
    /// </summary>
    public class BackgroundImage : IEquatable<BackgroundImage>
    {
        public BackgroundImage(BackgroundImageType type, Uri url)
        {
            this.Type = type;
            this.Url = url;
        }

        public BackgroundImageType Type { get; private set; }

        public Uri Url { get; private set; }

        /// <summary>
        /// Two images are equal only if both type and URL match, so the same URL under a different
        /// quality type still counts as a change.
        /// </summary>
        public bool Equals(BackgroundImage other)
        {
            return this.Type == other.Type && this.Url.Equals(other.Url);
        }
    }
}
