using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Favourites.Database
{
    /// <summary>
    /// The cached favourite artists in the local database.
    /// </summary>
    internal interface IFavouritesDataContext : IInitialisable
    {
        Task<string> GetArtistThumbnailPathAsync(string artist);

        Task<int> CreateFavouriteArtistsCachedAsync(IEnumerable<FavouriteDatabaseArtist> favouriteArtists);

        Task<List<FavouriteDatabaseArtist>> ReadFavouriteArtistsAsync();

        Task<int> DeleteFavouriteArtistsAsync();

        Task<int> ReadFavouriteArtistCountAsync();

        Task<FavouriteDatabaseArtist> ReadFavouriteArtistByPathAsync(string path);

        Task<FavouriteDatabaseArtist> ReadFavouriteArtistByIdAsync(string id);
    }
}
