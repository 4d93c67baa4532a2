/*
 * Reads and writes favourite-artist rows through the Context inherited from
 * RadioDataRepositoryBase, with each operation inside a using block on Context.BeginLock(). Reads
 * are filtered by user and create the database if it does not yet exist. Inserts and batch deletes
 * refresh the tracked table, queue their changes and commit with SubmitChanges. Deletes look rows
 * up by artist ID and fall back to artist name. Only GetAllCachedFavourites and RemoveBatch catch
 * and log exceptions; the other methods let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Utilities.Logging;

namespace Nokia.Media.AudioAgent.Core.Data
{
    public class FavouritesDataRepository : RadioDataRepositoryBase, IFavouriteDataRepository
    {
        public FavouritesDataRepository(IRadioDataContextFactory radioDataContextFactory)
            : base(radioDataContextFactory)
        {
        }

        /// <summary>
        /// Every failure, including database creation, is logged and becomes an empty list, so
        /// callers cannot tell an error apart from a user with no favourites.
        /// </summary>
        public IList<IFavouriteArtistData> GetAllCachedFavourites(string userId)
        {
            IList<IFavouriteArtistData> favouriteArtists = null;
            try
            {
                using (Context.BeginLock())
                {
                    // Creates the database on first read, so a fresh store returns an empty list
                    // instead of failing.
                    if (!this.Context.DatabaseExists())
                    {
                        this.Context.CreateDatabase();
                    }
                    // ToList runs the query while the lock is held. Returning the lazy query would
                    // run it later, outside the lock.
                    favouriteArtists = this.Context.FavouriteArtists
                        .Where(x => x.UserId == userId)
                        .Cast<IFavouriteArtistData>()
                        .ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, "GetAllCachedFavourites: {0}", e.Message);
            }
            return favouriteArtists ?? new List<IFavouriteArtistData>();
        }

        public bool Insert(IFavouriteArtistData favouriteArtistsCache)
        {
            // Only the concrete row type can be inserted. Anything else, including null, returns
            // false without touching the database.
            var favouriteArtist = favouriteArtistsCache as FavouriteArtistData;
            var returnValue = false;

            if (favouriteArtist != null)
            {
                using (Context.BeginLock())
                {
                    // KeepChanges reloads database values into the tracked entities but keeps
                    // pending local edits, so the commit starts from the current stored state.
                    this.Context.Refresh(RefreshMode.KeepChanges, this.Context.FavouriteArtists);
                    this.Context.FavouriteArtists.InsertOnSubmit(favouriteArtist);
                    this.Context.SubmitChanges();
                    returnValue = true;
                }
            }
            return returnValue;
        }

        public bool InsertBatch(IEnumerable<IFavouriteArtistData> favouriteArtistsCacheList)
        {
            // Cast throws InvalidCastException on the first element that is not a
            // FavouriteArtistData, and this happens before the lock is taken.
            var favouriteArtistsDataList = favouriteArtistsCacheList.Cast<FavouriteArtistData>().ToList();
            var returnValue = false;
            if (favouriteArtistsDataList != null)
            {
                using (Context.BeginLock())
                {
                    this.Context.Refresh(RefreshMode.KeepChanges, this.Context.FavouriteArtists);
                    this.Context.FavouriteArtists.InsertAllOnSubmit(favouriteArtistsDataList);
                    this.Context.SubmitChanges();
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Deletes every row whose artist ID matches, and only when none match, every row with the
        /// same artist name. Example: for an item with ID "a1" and name "Foo", if no row has ID
        /// "a1", all rows named "Foo" are removed. Returns false when nothing matched.
        /// </summary>
        public bool Remove(IFavouriteArtistData favouriteArtistsCache)
        {
            var favouriteArtist = favouriteArtistsCache as FavouriteArtistData;
            var returnValue = false;

            if (favouriteArtist != null)
            {
                IQueryable<FavouriteArtistData> removeArtists;
                using (Context.BeginLock())
                {
                    removeArtists = this.Context.FavouriteArtists.Where(x => x.ArtistId == favouriteArtist.ArtistId);
                    // The query is lazy, so Any and DeleteAllOnSubmit each evaluate it against the
                    // database.
                    if (!removeArtists.Any())
                    {
                        removeArtists = this.Context.FavouriteArtists.Where(x => x.ArtistName == favouriteArtist.ArtistName);
                    }
                    if (removeArtists.Any())
                    {
                        this.Context.FavouriteArtists.DeleteAllOnSubmit(removeArtists);
                        this.Context.SubmitChanges();
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike Remove, this takes at most one row per input item: the first match by ID,
        /// otherwise the first match by name. Items with no match are skipped, and the method
        /// returns true even when none matched. An exception inside the lock is logged and yields
        /// false.
        /// </summary>
        public bool RemoveBatch(IEnumerable<IFavouriteArtistData> favouriteArtistsCacheList)
        {
            var favouriteArtists = favouriteArtistsCacheList.Cast<FavouriteArtistData>().ToList();
            var returnValue = false;

            if (favouriteArtists != null)
            {
                try
                {
                    using (Context.BeginLock())
                    {
                        var previouslySavedCacheItems = new List<FavouriteArtistData>();
                        foreach (var favouriteArtistItem in favouriteArtists)
                        {
                            var removeItem = this.Context.FavouriteArtists
                                .FirstOrDefault(x => x.ArtistId == favouriteArtistItem.ArtistId);
                            if (removeItem == null)
                            {
                                // try get the item saved with the artist name (fallback)
                                removeItem = this.Context.FavouriteArtists
                                    .FirstOrDefault(x => x.ArtistName == favouriteArtistItem.ArtistName);

                            }
                            if (removeItem != null)
                            {
                                previouslySavedCacheItems.Add(removeItem);
                            }
                        }

                        // The refresh runs after all lookups and before the collected rows are
                        // queued for deletion.
                        this.Context.Refresh(RefreshMode.KeepChanges, this.Context.FavouriteArtists);
                        this.Context.FavouriteArtists.DeleteAllOnSubmit(previouslySavedCacheItems);
                        this.Context.SubmitChanges();
                        returnValue = true;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, "RemoveBatch: {0}", e.Message);
                }
            }
            return returnValue;
        }

    }
}
