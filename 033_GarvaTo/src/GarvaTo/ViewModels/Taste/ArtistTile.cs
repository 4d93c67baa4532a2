/*
 * Holds an artist item and its tile section for display, and takes the image URI from the artist's
 * Thumb200Uri on each read.
 */
using Nokia.Music.Types;
using System;
using GarvaTo.Features.Extensions;

namespace GarvaTo.ViewModels.Taste
{
    public class ArtistTile
    {
        public MusicItem Artist { get; set; }
        public Uri ArtistImage
        {
            get { return Artist.NullOrValue(a => a.Thumb200Uri); }
        }
        public TileSection Section { get; set; }
    }
}
