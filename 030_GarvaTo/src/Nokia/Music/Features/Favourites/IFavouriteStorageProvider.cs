/*
 * Declares local storage for favourite artists, saving or deleting one item or a batch with each
 * call reporting success as a bool, and loading a user's list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;

namespace Nokia.Music.Features.Favourites
{
    public interface IFavouriteStorageProvider
    {
        Task<bool> SaveAsync(FavouriteArtistCacheItem artist);

        Task<bool> SaveBatchAsync(IEnumerable<FavouriteArtistCacheItem> artists);

        Task<bool> DeleteAsync(FavouriteArtistCacheItem artist);

        Task<bool> DeleteBatchAsync(IEnumerable<FavouriteArtistCacheItem> artists);

        Task<List<FavouriteArtistCacheItem>> GetAsync(IUserId user);
    }
}
