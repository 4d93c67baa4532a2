/*
 * Adapts the favourite-artist cache to the injected repository. Each public method converts
 * between FavouriteArtistCacheItem and the repository's FavouriteArtistData row type, then
 * forwards one synchronous repository call. Results come back as already-completed tasks, so
 * awaiting them does no asynchronous work. The repository property must be assigned before any
 * method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Platform;

namespace Nokia.Media.AudioAgent.Core.Data
{
    public class FavouriteStorageProvider : IFavouriteStorageProvider
    {
        /// <summary>
        /// Filled by property injection and readable only inside this class. If it is never
        /// assigned, the first call throws a NullReferenceException.
        /// </summary>
        [Inject]
        public IFavouriteDataRepository FavouriteDataRepository { private get; set; }

        #region IFavouriteStorageProvider Members

        public Task<bool> DeleteAsync(FavouriteArtistCacheItem artist)
        {
            var deleteResult = FavouriteDataRepository.Remove(ConvertToFavouriteArtistData(artist));

            return Task.FromResult(deleteResult);
        }

        public Task<bool> DeleteBatchAsync(IEnumerable<FavouriteArtistCacheItem> artists)
        {
            // ToList converts every item before the repository receives the batch.
            var deleteResult = FavouriteDataRepository.RemoveBatch(artists.Select(ConvertToFavouriteArtistData).ToList());
            
            return Task.FromResult(deleteResult);
        }

        public Task<List<FavouriteArtistCacheItem>> GetAsync(IUserId user)
        {
            // A null user throws here, before the repository is touched.
            var userId = user.Id;
            var usersFavourites = FavouriteDataRepository.GetAllCachedFavourites(userId);
            var usersCachedFavouriteArtists =ConvertToFavouriteArtistCacheItem(usersFavourites, userId);
            
            return Task.FromResult(usersCachedFavouriteArtists);
        }

        public Task<bool> SaveAsync(FavouriteArtistCacheItem artist)
        {
            var saveResult = FavouriteDataRepository.Insert(ConvertToFavouriteArtistData(artist));

            return Task.FromResult(saveResult);
        }

        public Task<bool> SaveBatchAsync(IEnumerable<FavouriteArtistCacheItem> artists)
        {
            var saveResult = FavouriteDataRepository.InsertBatch(artists.Select(ConvertToFavouriteArtistData).ToList());
            
            return Task.FromResult(saveResult);
        }

        /// <summary>
        /// Rebuilds cache items from stored rows and stamps each one with the caller's userId. The
        /// stored thumbnail string is turned back into a Uri: a null string stays null, and a
        /// string that is not an absolute URI makes new Uri throw.
        /// </summary>
        private List<FavouriteArtistCacheItem> ConvertToFavouriteArtistCacheItem(IList<IFavouriteArtistData> cachedFavourites, string userId)
        {
            var returnList = new List<FavouriteArtistCacheItem>();
            Uri artistThumb100Uri = null;
            foreach (var cachedFavourite in cachedFavourites)
            {
                artistThumb100Uri = cachedFavourite.Thumb100Uri == null ? null : new Uri(cachedFavourite.Thumb100Uri);

                returnList.Add(new FavouriteArtistCacheItem(cachedFavourite.ArtistId, cachedFavourite.ArtistName, cachedFavourite.IsAutoFavourite, artistThumb100Uri, userId));
            }
            return returnList;
        }

        private IFavouriteArtistData ConvertToFavouriteArtistData(FavouriteArtistCacheItem artist)
        {
            // Returns a FavouriteArtistData, which is the concrete type the repository casts to;
            // Insert and Remove ignore any other implementation. The thumbnail is stored as its
            // AbsoluteUri string so the reader above can rebuild it.
            return new FavouriteArtistData
                {
                    ArtistId = artist.Id,
                    ArtistName = artist.Name,
                    IsAutoFavourite = artist.IsAutoFavourite,
                    Thumb100Uri = artist.Thumb100Uri == null ? null : artist.Thumb100Uri.AbsoluteUri,
                    UserId = artist.UserId,
                };
        }

        #endregion
    }
}
