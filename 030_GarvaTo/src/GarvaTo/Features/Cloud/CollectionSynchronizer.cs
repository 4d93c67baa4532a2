/*
 * Keeps a local music library in step with the user's cloud collection and pushes local add and
 * remove requests back to the service. Initialisation first initialises the library. With no
 * stored ETag it does a full fetch of the collection. With an ETag it does a delta update that
 * downloads only songs absent from the local database. Both paths store the returned ETag. Add and
 * Remove persist a pending change, notify the cooldown timer and start a background loop; the
 * IsBusy flag, set by that loop, makes later calls skip starting another one while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using GarvaTo.Private.Types.Collection;
using GarvaTo.Types;

namespace GarvaTo.Features.Cloud
{
    public class CollectionSynchronizer
    : InitialisableLockBase, ICollectionSynchronizer
    {
        #region Fields (7) 

        private readonly IMusicClient _musicClient;

        private readonly ILibrary _library;
        private readonly ILibraryDataContext _dataContext;
        private readonly ICooldownTimer _cooldownTimer;

        private bool _isBusy;
        private bool _isInitialising;

        private static TimeSpan _cooldownPeriod = TimeSpan.FromSeconds(10);
        private static TimeSpan _cooldownWaitPeriod = TimeSpan.FromSeconds(2.1); // 1 sec margin on a 1 second resolution

        #endregion Fields 

        #region Constructors (1) 

        public CollectionSynchronizer(IMusicClient musicClient,
            ILibrary library, ILibraryDataContext dataContext, ICooldownTimer cooldownTimer, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _library = library;
            _dataContext = dataContext;

            _cooldownTimer = cooldownTimer;
            // Configured once here, so every later Receive and Wait call uses these two periods.
            _cooldownTimer.Set(_cooldownPeriod, _cooldownWaitPeriod);
        }

        #endregion Constructors 

        #region Properties (2) 

        public bool IsBusy
        {
            get { return _isBusy; }
            // Routed through SetProperty instead of plain assignment so the base class sees the
            // change.
            set { SetProperty(ref _isBusy, value); }
        }

        public bool IsInitialising
        {
            get { return _isInitialising; }
            set { SetProperty(ref _isInitialising, value); }
        }

        #endregion Properties 

        #region Methods (8) 

        // Protected Methods (2) 

        protected override async Task<bool> InitialiseCore()
        {
            IsInitialising = true; // this can stay high forever on guest downloads

            bool success = await _library.InitialiseAsync();
            // On this path IsInitialising is left true, because only the update and fetch paths
            // clear it.
            if (!success)
            {
                Logger.Warning(this, "Failed to initialise library");
                return false;
            }

            // A stored ETag means a collection was fetched before, so only the difference is
            // needed; a null ETag forces the full fetch.
            if (_library.ETag != null)
            {
                return await UpdateLibrary();
            }

            return await FetchLibrary();
        }

        /// <summary>
        /// Fetches the user collection from the service and compares the result to the local collection.
        /// Updates the library data context to get in sync with the last collection update.
        /// </summary>
        private async Task<bool> UpdateLibrary()
        {
            var response = await _musicClient.GetUserCollectionAsync(false, _library.ETag);
            // When the request fails, nothing is saved and the ETag is kept, yet the method still
            // returns true, so initialisation counts as done with the existing local data.
            if (response.Succeeded)
            {
                // want to retrieve anything that's missing from the local database
                var songIds = _dataContext.FindSongsNotInDatabase(response.Result.Select(x => x.Id).ToArray());
                // An empty result skips the catalogue requests entirely.
                if (songIds.Length > 0)
                {
                    Logger.Debug(this, "{0} tracks are missing from database", songIds.Length);
                    await FetchMissingEntities(songIds);
                }

                // Recorded only after the missing songs have been handled, so the ETag reflects
                // what was processed.
                _library.UpdateLibraryInfo(response.ETag);
            }

            IsInitialising = false;

            return true;
        }

        /// <summary>
        /// Fetches the specified IDs and adds them to the local database if they are not already present.
        /// </summary>
        /// <param name="ids">The IDs of the entities to fetch.</param>
        /// <returns>Returns Task</returns>
        private async Task FetchMissingEntities(string[] ids)
        {
            var response = await _musicClient.GetCatalogueItemsAsync(ids);
            if (response.Succeeded)
            {
                // Every catalogue result is treated as a Product here; Cast throws if one is not.
                var products = response.Result.Cast<Product>().ToArray();

                // fetch the artists
                var performers = products.Select(x => x.TakenFrom.Id).ToArray();
                // Union removes duplicates across both lists, e.g. two tracks from album X by
                // artist Y give [X, X] and [Y, Y], which merge to [X, Y].
                performers = performers.Union(products.Where(x => x.Performers.Length > 0).Select(x => x.Performers[0].Id)).ToArray();

                // Songs are saved only when this second request also succeeds, so a song is not
                // stored without its album and artist lookups.
                var artistsResponse = await _musicClient.GetCatalogueItemsAsync(performers);
                if (artistsResponse.Succeeded)
                {
                    // save the objects
                    foreach (var song in response.Result)
                    {
                        // Iterates the original results, which are the same items as products.
                        _dataContext.SaveSong(Song.FromProduct(song as Product));
                    }

                    // The second request returns a mix: Products become albums, API artists become
                    // artists, and anything else is ignored.
                    foreach (var performer in artistsResponse.Result)
                    {
                        var product = performer as Product;
                        if (product != null)
                        {
                            _dataContext.SaveAlbum(Album.FromProduct(product));
                            continue;
                        }

                        var artist = performer as GarvaTo.Types.Artist;
                        if (artist != null)
                        {
                            _dataContext.SaveArtist(Library.Types.Artist.FromApiArtist(artist));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the user collection from the service and populates the database with the objects returned.
        /// </summary>
        private async Task<bool> FetchLibrary()
        {
            var response = await _musicClient.GetUserCollectionAsync(true, _library.ETag);
            if (response.Succeeded)
            {
                foreach (var music in response.Result)
                {
                    var product = music as Product;
                    if (product != null)
                    {
                        // Only tracks, albums and singles are stored; other categories are logged
                        // and skipped.
                        if (product.Category == Category.Track)
                        {
                            _dataContext.SaveSong(Song.FromProduct(product));
                        }
                        else if (product.Category == Category.Album || product.Category == Category.Single)
                        {
                            _dataContext.SaveAlbum(Album.FromProduct(product));
                        }
                        else
                        {
                            Logger.Warning(this, "Unsupported product category in collection: {0} (id:{1}, name:{2})", product.Category, product.Id, product.Name);
                        }

                        // Skips the artist check, since an item already matched as a Product needs
                        // nothing more.
                        continue;
                    }

                    var artist = music as GarvaTo.Types.Artist;
                    if (artist != null)
                    {
                        _dataContext.SaveArtist(Library.Types.Artist.FromApiArtist(artist));
                        continue;
                    }

                    Logger.Warning(this, "Unsupported item type in collection: (id:{0}, name:{1})", music.Id, music.Name);
                }

                // The ETag is stored only after every item has been saved.
                _library.UpdateLibraryInfo(response.ETag);
            }

            IsInitialising = false;

            // Unlike the delta update, a failed full fetch makes initialisation report failure.
            return response.Succeeded;
        }

        /// <summary>
        /// Queues a song for addition to the user's collection.
        /// </summary>
        /// <param name="songs"></param>
        public void Add(params ISong[] songs)
        {
            // The change is persisted before the loop is started, because the loop reads its work
            // from the data context, not from this call.
            _dataContext.SavePendingCollectionChange(new PendingCollectionChange
            {
                Action = CollectionAction.Add,
                ItemIds = songs.Select(p => p.Id).ToArray(),
                Timestamp = DateTime.UtcNow,
            });

            // Telling the timer about each new change lets the loop's Wait account for recent
            // activity before sending.
            _cooldownTimer.Receive();

            StartSynchrotronIfNecessary();
        }

        /// <summary>
        /// Queues a song for removal from the user's collection.
        /// </summary>
        /// <param name="songs"></param>
        public void Remove(params ISong[] songs)
        {
            _dataContext.SavePendingCollectionChange(new PendingCollectionChange
            {
                Action = CollectionAction.Remove,
                ItemIds = songs.Select(p => p.Id).ToArray(),
                Timestamp = DateTime.UtcNow,
            });

            _cooldownTimer.Receive();

            StartSynchrotronIfNecessary();
        }

        public void Reset()
        {
            // Unsent queued changes are discarded, and clearing IsInitialised makes the next
            // initialisation repeat the sync.
            _dataContext.DeleteAllPendingCollectionChanges();

            IsInitialised = false;
        }

        internal void StartSynchrotronIfNecessary()
        {
            // IsBusy is only raised inside the loop itself, after it has been dispatched.
            if (IsBusy)
            {
                // already busy, let the existing one complete its processing
                return;
            }

            Dispatch.ToBackground(Synchrotron);
        }

        /// <summary>
        /// Continuously processes the queue of changes to the collection.
        /// </summary>
        private async Task Synchrotron()
        {
            Logger.Info(this, "Synchrotron starting");
            IsBusy = true;

            // Pending changes are read only after this wait, so several Add or Remove calls made
            // meanwhile go out in one request.
            await _cooldownTimer.Wait();

            var changes = _dataContext.GetPendingCollectionChanges();

            while (changes.Length > 0)
            {
                Logger.Debug(this, "Processing {0} changes", changes.Length);

                // Every pending change is sent in a single request, converted to its API form.
                var response = await _musicClient.UpdateUserCollectionAsync(changes.Select(c => c.ToApiType()).ToArray());
                if (!response.Succeeded)
                {
                    Logger.Error(this, "Collection update request failed: {0}", response.Error);
                    // A failed request leaves the changes stored, so the next Add or Remove
                    // retries them together with the new ones.
                    break;
                }

                // Deletes exactly the batch that was sent, so changes queued during the request
                // survive.
                _dataContext.DeletePendingCollectionChanges(changes);
 
                // Re-reading picks up changes queued while the request was in flight; the cooldown
                // is applied again before each further batch.
                changes = _dataContext.GetPendingCollectionChanges();
                if (changes.Length > 0)
                {
                    await _cooldownTimer.Wait();
                }
            }

            // Clearing IsBusy lets the next Add or Remove start a new loop.
            IsBusy = false;
            Logger.Info(this, "Synchrotron finished");
        }

    }
}
#endregion Methods 
