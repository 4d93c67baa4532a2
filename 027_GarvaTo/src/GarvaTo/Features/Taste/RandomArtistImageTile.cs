using System;

namespace GarvaTo.Features.Taste
{
    /// <summary>
    /// One tile of an artist picture wall: the artist's image and which part of it the tile shows.
    /// </summary>
    public class RandomArtistImageTile
    {
        public Uri ArtistImage { get; set; }

        public TileSection Section { get; set; }
    }
}
