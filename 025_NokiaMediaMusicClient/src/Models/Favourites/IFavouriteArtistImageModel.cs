using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Favourites
{
    /// <summary>
    /// ArtistImageSet fires once GenerateFavouriteArtistImage has produced a new image.
    /// </summary>
    public interface IFavouriteArtistImageModel
    {
        event EventHandler<Uri> ArtistImageSet;

        Uri ArtistImage { get; }

        /// <summary>
        /// Generates a new tile image for an artist based on the user's favourited artists
        /// </summary>
        Task GenerateFavouriteArtistImage();
    }
}
