using Nokia.Music.Features;
using Nokia.Music.Types;
using System;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.ViewModels.Taste
{
    /// <summary>
    /// Used to represent an artist image tile
    /// </summary>
    public class ArtistTile
    {
        /// <summary>
        /// Gets or sets the artist.
        /// </summary>
        public MusicItem Artist { get; set; }

        /// <summary>
        /// Gets the artist image.
        /// </summary>
        public Uri ArtistImage
        {
            get
            {
                // Gives null when Artist is null instead of throwing, so a tile with no artist
                // simply has no image.
                return Artist.NullOrValue(a => a.Thumb200Uri);
            }
        }

        /// <summary>
        /// Gets or sets the tile section.
        /// </summary>
        public TileSection Section { get; set; }
    }
}
