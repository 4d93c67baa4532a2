namespace Nokia.Media.MusicClient.Models.Radio.Artist
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a radio artist.
    /// </summary>
    public class RadioArtist : IRadioArtist
    {
        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        public string DisplayImageUrl 
        { 
            // May be null or empty; Play skips such seeds when it chooses a station thumbnail.
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the artist name.
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the artist name parts.
        /// </summary>
        public IEnumerable<string> DisplayNameParts
        {
            get;
            set;
        }
    }
}
