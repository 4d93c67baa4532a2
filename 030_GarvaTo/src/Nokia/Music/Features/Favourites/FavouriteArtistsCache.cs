using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// Concrete cache that wraps favourites services.
    /// </summary>
    public class FavouriteArtistsCache : IFavouriteArtistsCache, IList<FavouriteArtistCacheItem>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Each service call asks for up to 40 relationships, and later calls start at the count
        /// received so far.
        /// </summary>
        private const int PageSize = 40;

        private readonly IMusicClient _musicClient;
        private readonly IDispatcher _dispatcher;
        private readonly IFavouriteStorageProvider _storageProvider;

        private readonly SemaphoreSlim _semaphoreService = new SemaphoreSlim(1);

        private readonly List<FavouriteArtistCacheItem> _batchAdditionSuccess = new List<FavouriteArtistCacheItem>();
        private readonly List<FavouriteArtistCacheItem> _batchAdditionFailure = new List<FavouriteArtistCacheItem>();

        /// <summary>
        /// The default period between background refreshes, read by the refresh loop before each
        /// wait.
        /// </summary>
        private TimeSpan _refreshDelay = TimeSpan.FromHours(12);

        private FavouriteFailurePointEnum _batchAdditionFailurePoint;

        private List<FavouriteArtistCacheItem> _cacheItems;

        /// <summary>
        /// Set by Initialize and BatchAddByArtistIdAsync. While it is null, additions and removals
        /// do nothing.
        /// </summary>
        private IUserId _user;

        private PropertyChangedEventHandler      PropertyChangedEvent;
        private NotifyCollectionChangedEventHandler   CollectionChangedEvent;

        /// <summary>
        /// Initializes a new instance of the FavouriteArtistsCache class.
        /// </summary>
        /// <param name="musicClient">MusicClient for accessing the music service.</param>
        /// <param name="dispatcher">Dispatcher that will be used to call back to the UI thread.</param>
        /// <param name="storageProvider">Storage provider to store favourites locally.</param>
        public FavouriteArtistsCache(IMusicClient musicClient, IDispatcher dispatcher, IFavouriteStorageProvider storageProvider)
        {
            // The list is created first so Count and the enumerator work before Initialize runs.
            _cacheItems = new List<FavouriteArtistCacheItem>();

            if (musicClient == null)
            {
                throw new ArgumentException("musicClient");
            }

            _musicClient = musicClient;

            if (dispatcher == null)
            {
                throw new ArgumentException("dispatcher");
            }

            _dispatcher = dispatcher;

            if (storageProvider == null)
            {
                throw new ArgumentException("storageProvider");
            }

            _storageProvider = storageProvider;
        }

        /// <summary>
        /// Event that can be used by UI elements using Binding to keep their
        /// properties updated. Non UI elements should use lambda event handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEvent = (PropertyChangedEventHandler)Delegate.Combine(
                                            PropertyChangedEvent, value);
            }
            remove
            {
                PropertyChangedEvent = (PropertyChangedEventHandler)Delegate.Remove(
                                            PropertyChangedEvent, value);
            }
        }

        /// <summary>
        /// Event that can be used by UI elements using Binding to keep their
        /// properties updated. Non UI elements should use lambda event handlers.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                CollectionChangedEvent = (NotifyCollectionChangedEventHandler)Delegate.Combine(
                                            CollectionChangedEvent, value);
            }
            remove
            {
                CollectionChangedEvent = (NotifyCollectionChangedEventHandler)Delegate.Remove(
                                                CollectionChangedEvent, value);
            }
        }

        /// <summary>
        /// Event raised if an addition to the collection fails
        /// </summary>
        public event EventHandler<FavouriteFailureEventArgs> AdditionFailure;
        
        /// <summary>
        /// Event raised when batch additions sequence has completed. Success or failure
        /// merely indicate partial status and failed additions should be
        /// re-attempted on unsusccessful completion.
        /// </summary>
        public event EventHandler<FavouriteBatchOutcomeEventArgs> BatchOutcome;

        /// <summary>
        /// Event raised when an addition to the collection has been succesful
        /// </summary>
        public event EventHandler<FavouriteSuccessEventArgs> AdditionSuccess;
        
        /// <summary>
        /// Event raised if a removal to the collection fails
        /// </summary>
        public event EventHandler<FavouriteFailureEventArgs> RemovalFailure;
        
        /// <summary>
        /// Event raised when an remove to the collection has been succesful
        /// </summary>
        public event EventHandler<FavouriteSuccessEventArgs> RemovalSuccess;
        
        /// <summary>
        /// Event raised when a background synchronisation attempt has completed
        /// </summary>
        public event EventHandler<FavouriteBackgroundStatusEventArgs> BackgroundStatusChange;

        /// <summary>
        /// Gets a value indicating whether the cache has been successfully initialized.
        /// </summary>
        public bool IsInitalized { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the cache is currently contacting services or not
        /// </summary>
        public FavouriteBackgroundUpdateStatusEnum BackgroundUpdating { get; private set; }
        
        /// <summary>
        /// Gets or sets the cache refresh period (or how frequently the cache should be refreshed from the backend).
        /// </summary>
        public TimeSpan CacheRefreshPeriod
        {
            get { return _refreshDelay; }
            set { _refreshDelay = value; }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="item">
        /// An instance of (favourite artist) cache item.
        /// </param>
        /// <returns>
        /// Position of artist item if available.
        /// </returns>
        public int IndexOf(FavouriteArtistCacheItem item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Inserts an artist into the cache collection. Not Implemented.
        /// </summary>
        /// <param name="index">Index of item.</param>
        /// <param name="item">Artist.</param>
        public void Insert(int index, FavouriteArtistCacheItem item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Removes an artist at specified index. Not Implemented.
        /// </summary>
        /// <param name="index">
        /// The index of item.
        /// </param>
        public void RemoveAt(int index)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets or sets the favourite artist at given index.
        /// </summary>
        /// <param name="index">index position.</param>
        /// <returns>Artist item.</returns>
        public FavouriteArtistCacheItem this[int index]
        {
            get
            {
                // This reads the live list, which also holds hidden placeholders for additions
                // still in progress.
                return _cacheItems[index];
            }

            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Takes a list of artist ids and attempts to favourite them on the user's behalf.
        /// </summary>
        /// <param name="artistIds">The set of artist ids that are to be favourited.</param>
        /// <param name="user">Favourite user id of user.</param>
        /// <exception cref="System.Exception">User is not initialized</exception>
        /// <returns>Task for used with await.</returns>
        public async Task BatchAddByArtistIdAsync(List<string> artistIds, IUserId user)
        {
            if (user == null)
            {
                throw new Exception("user not initialized");
            }

            // This also sets the user for any later adds. The batch path does not require
            // IsInitalized, unlike AddByArtistId.
            _user = user;

            // Add handlers to capture individual addition event responses
            _batchAdditionSuccess.Clear();
            // Both lists are cleared before the handlers attach, so the outcome reports only
            // results from this batch.
            _batchAdditionFailure.Clear();

            // These handlers hear every addition event while they are attached, including
            // additions started outside this batch.
            AdditionFailure += OnBatchAdditionFailure;
            AdditionSuccess += OnBatchAdditionSuccess;

            // Add one at a time, awaiting each before the next
            foreach (var artistId in artistIds)
            {
                // Artists already cached return without any event, so they appear in neither
                // outcome list.
                await AddByArtistIdAsync(artistId);
            }

            // Remove our additional handlers
            AdditionFailure -= OnBatchAdditionFailure;
            AdditionSuccess -= OnBatchAdditionSuccess;

            // Raise the Completed Event once all have been favourited.
            RaiseServiceBatchAdditionOutcome();
        }

        /// <summary>
        /// adds a favourite ArtistId and awaits
        /// </summary>
        /// <param name="artistId">artist id in format nokia:artist:xxxx</param>
        /// <returns>task to be awaited on.</returns>
        private async Task AddByArtistIdAsync(string artistId)
        {
            await AddByArtistIdInternal(artistId, true);
        }

        /// <summary>
        /// Sends the given artist id to be favourited on the user's behalf.
        /// </summary>
        /// <param name="artistId">Artist ID.</param>
        public void AddByArtistId(string artistId)
        {
            // Ensure we are initialized be completing the load request before performing any actions on the cache
            if (!this.IsInitalized)
            {
                throw new System.Exception("cache not initialized");
            }
            // The caller gets no task back. Results arrive only through the addition events.
            Task.Run(() =>
            {
                return AddByArtistIdInternal(artistId, false);
            });
        }

        private async Task AddByArtistIdInternal(string artistId, bool isAsync)
        {
            // The list is read and changed under _semaphoreService, which a service refresh holds
            // while it reads and replaces the list.
            await _semaphoreService.WaitAsync();

            //Check already in Favourites
            if (_cacheItems.Count(x => x.Id == artistId) > 0)
            {
                Logger.Instance.WriteLog("FavouriteArtistsCache", "AddByArtistId: Cached item for artistId {0} exists, returning", artistId);
                _semaphoreService.Release();
                return;
            }

            if (_user != null)
            {
                // Create temporary hidden item to indicate the start of the process
                var cacheItem = new FavouriteArtistCacheItem(artistId, string.Empty, false, new Uri("http://none"), _user.Id);
                // The placeholder stays in the list, hidden, until Favourite removes it. While it
                // is there, the Id check above drops a second request for the same artist.
                cacheItem.Visible = false;

                Logger.Instance.WriteLog("FavouriteArtistsCache", "AddByArtistId: Adding hidden item to cache");
                // No change notification is raised for the placeholder, so bound views are not
                // told about it. Count and the indexer still include it.
                _cacheItems.Add(cacheItem);
                _semaphoreService.Release();

                // The batch path awaits Favourite so items are sent one after another. The
                // single-add path returns without waiting.
                if (isAsync)
                {
                    await Favourite(cacheItem);
                }
                else 
                {
                    FavouriteFireAndForget(cacheItem);
                }
            }
            else
            {
                _semaphoreService.Release();
            }
        }

        /// <summary>
        /// async void here: nothing awaits Favourite, so its exceptions reach no caller.
        /// </summary>
        private async void FavouriteFireAndForget(FavouriteArtistCacheItem cacheItem)
        {
            await Favourite(cacheItem);
        }

        /// <summary>
        /// Sends the given artist name to be favourited on the user's behalf.
        /// </summary>
        /// <param name="artistName">Artist name.</param>
        public void AddByArtistName(string artistName)
        {
            // Ensure we are initialized be completing the load request before performing any actions on the cache
            if (!this.IsInitalized)
            {
                throw new System.Exception("cache not initialized");
            }

            //Check already in Favourites
            if (_cacheItems.Count(x => String.Equals(x.Name, artistName, StringComparison.CurrentCultureIgnoreCase)) > 0)
            {
                // Names are compared ignoring case under the current culture.
                Logger.Instance.WriteLog("FavouriteArtistsCache", "AddByArtistName: Cached item for artistName {0} exists, returning", artistName);
                return;
            }

            if (_user != null)
            {
                // Create temporary hidden item to indicate the start of the process
                var cacheItemNew = new FavouriteArtistCacheItem(String.Empty, artistName, false, new Uri("http://none"), _user.Id);
                // The placeholder has an empty Id, so Favourite takes the name-based service call
                // for it. The Id-based duplicate check never matches it.
                cacheItemNew.Visible = false;

                Logger.Instance.WriteLog("FavouriteArtistsCache", "AddByArtistId: Adding hidden item to cache");
                _cacheItems.Add(cacheItemNew);

                Task.Run(() =>
                {
                    return Favourite(cacheItemNew);
                });
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="item">Item that will be added.</param>
        public void Add(FavouriteArtistCacheItem item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Clears this cache. Not implemented.
        /// </summary>
        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="item">
        /// An instance of (favourite artist) cache item.
        /// </param>
        /// <returns>
        /// Status whether cache contains the artist item.
        /// </returns>
        public bool Contains(FavouriteArtistCacheItem item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Copies the artist(s) to target array at position specified.
        /// </summary>
        /// <param name="array">Target array.</param>
        /// <param name="arrayIndex">Index position in array.</param>
        public void CopyTo(FavouriteArtistCacheItem[] array, int arrayIndex)
        {
            _cacheItems.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of artists in cache.
        /// </summary>
        public int Count
        {
            get
            {
                return _cacheItems.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cache is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Removes the given artist item from cache.
        /// </summary>
        /// <param name="item">An instance of artist item that is to be removed.</param>
        /// <returns>
        /// Status whether removal was successful or not.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">If the item is null.</exception>
        public bool Remove(FavouriteArtistCacheItem item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }

            if (_user != null)
            {
                // Matching is by Id, so any instance with the same Id removes the cached one. With
                // no match, removalItem is null, nothing is removed, and false is returned.
                var removalItem = _cacheItems.FirstOrDefault(x => x.Id == item.Id);
                
                Logger.Instance.WriteLog("FavouriteArtistsCache", "Remove: Removing item from cache list");
                // The item is removed from memory before the service is asked. Unfavourite puts it
                // back if the service call fails.
                bool done = _cacheItems.Remove(removalItem);

                if (done) 
                {
                    RaiseCollectionChanged();
                    // Unfavourite is not awaited, so a true result means the item was removed
                    // locally. The service outcome arrives later through the removal events.
                    Unfavourite(item);
                }

                return done;
            }

            return false;
        }

        private async void Unfavourite(FavouriteArtistCacheItem item)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "Unfavourite: calling service to unfavourite artist {0} '{1}'", item.Id, item.Name);
            // An empty Id is reported as a Storage failure. The item has already left the list and
            // is not put back on this path.
            if (string.IsNullOrEmpty(item.Id))
            {
                Logger.Instance.WriteException(new System.ArgumentException("FavouriteArtistsCache.Unfavourite() item.Id is null or empty"));
                RaiseRemovalFailure(item, FavouriteFailurePointEnum.Storage);
                return;
            }

            // Unfavouriting is sent to the service as a Deny relationship.
            Response<RelationshipResponse> response = await _musicClient.AddRelationshipAsync(RelationshipTypes.Deny, item.Id);

            if (response.Succeeded)
            {
                // RemoveFromDataStorage raises the removal success or the Storage failure itself.
                await RemoveFromDataStorage(item);
            }
            else
            {
                // A timeout, limited network or no network counts as LimitedInternet. Any other
                // error counts as Service.
                if(response.RequestTimedOut ||
                   response.Error is NetworkLimitedException || response.Error is NetworkUnavailableException)
                {
                    RaiseRemovalFailure(item, FavouriteFailurePointEnum.LimitedInternet);
                }
                else
                {
                    RaiseRemovalFailure(item, FavouriteFailurePointEnum.Service);
                }

                _cacheItems.Add(item);
                RaiseCollectionChanged();
            }
        }

        private void RaiseRemovalSuccess(FavouriteArtistCacheItem item)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "RaiseRemovalSuccess: '{0}'", item.Name);
            if (RemovalSuccess != null)
            {
                RemovalSuccess(this, new FavouriteSuccessEventArgs(item));
            }
        }

        private void RaiseServiceBatchAdditionOutcome()
        {
            var handler = BatchOutcome;
            if (handler != null)
            {
                handler(this, new FavouriteBatchOutcomeEventArgs(_batchAdditionSuccess, _batchAdditionFailure, _batchAdditionFailurePoint));
            }
        }

        private void OnBatchAdditionSuccess(object sender, FavouriteSuccessEventArgs e)
        {
            _batchAdditionSuccess.Add(e.CacheItem);
        }

        private void OnBatchAdditionFailure(object sender, FavouriteFailureEventArgs e)
        {
            _batchAdditionFailure.Add(e.CacheItem);
            // Only the most recent failure point is kept. If one failure is Service and a later
            // one is Storage, the outcome reports Storage.
            _batchAdditionFailurePoint = e.FailurePoint;
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>Enumerator with artist item.</returns>
        public IEnumerator<FavouriteArtistCacheItem> GetEnumerator()
        {
            return _cacheItems.GetEnumerator();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns>Not implemented.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Given a cacheItem will mark the artist as a favourite by calling the song service.
        /// This may fail in which case the 'tempCacheItem' will be removed from the collection and
        /// the correct events will be raised.
        /// </summary>
        /// <param name="tempCacheItem">The favourite artist to be added. Shall only be shown if successfully favourite by the service.</param>
        /// <returns>Task for used with await.</returns>
        private async Task Favourite(FavouriteArtistCacheItem tempCacheItem)
        {
            // The response stays null when the item has neither Id nor Name, and that case is
            // reported as Other below.
            Response<RelationshipResponse> response = null;

            if (!string.IsNullOrEmpty(tempCacheItem.Id))
            {
                response = await _musicClient.AddRelationshipAsync(RelationshipTypes.Allow, tempCacheItem.Id);
            }
            else if(!string.IsNullOrEmpty(tempCacheItem.Name))
            {
                response = await _musicClient.AddRelationshipForNameAsync(RelationshipTypes.Allow, tempCacheItem.Name);
            }
            
            // remove old temp object
            await _semaphoreService.WaitAsync();
            _cacheItems.Remove(tempCacheItem);
            _semaphoreService.Release();

            // The placeholder has already been taken out whatever the outcome. On success a new
            // item, built from the service response, is added by AddToStorage.
            if (response != null && response.Succeeded)
            {
                // A null Result is treated as an artist in the catalogue, and the code goes on to
                // read the relationship.
                if (response.Result != null && !response.Result.IsArtistInCatalogue)
                {
                    RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.Catalogue);
                 }
                 else
                 {
                    Relationship relationship = response.Result != null ? response.Result.Relationship : null;

                    if (relationship == null)
                    {
                        // If we haven't been get a relationship then do a get to get a full artist response.                        
                        Logger.Instance.WriteLog("FavouriteArtistsCache", "Favourite: Calling GetUserRelationshipAsync");
                        // An item added by name has no Id, so it is looked up by its name.
                        Response<RelationshipResponse> resp = !string.IsNullOrEmpty(tempCacheItem.Id)
                            ? await _musicClient.GetUserRelationshipAsync(RelationshipTypes.Allow, tempCacheItem.Id)
                            : await _musicClient.GetUserRelationshipForNameAsync(RelationshipTypes.Allow, tempCacheItem.Name);
                        if (resp.Succeeded && resp.Result != null)
                        {
                            // Any status other than 200 is reported as a catalogue failure, even
                            // when the call succeeded.
                            if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                            {
                                relationship = resp.Result.Relationship;
                            }
                            else
                            {
                                // Raise add fail event
                                RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.Catalogue);
                                return;
                            }
                        }
                        else
                        {
                            RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.Service);
                            return;
                        }
                    }

                    // ConvertToCacheItem returns null when the relationship or its Entity is
                    // missing. AddToStorage then does nothing and raises no event.
                    await AddToStorage(this.ConvertToCacheItem(relationship));
                 }
            }
            else
            {
                if (response != null &&
                    (response.RequestTimedOut ||
                     response.Error is NetworkLimitedException || response.Error is NetworkUnavailableException))
                {
                    RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.LimitedInternet);
                }
                else if (response == null)
                {
                    RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.Other);
                }
                else
                {
                    RaiseAdditionFailure(tempCacheItem, FavouriteFailurePointEnum.Service);
                }
            }
        }

        private void RaiseAdditionFailure(FavouriteArtistCacheItem cacheItem, FavouriteFailurePointEnum failurePoint)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "RaiseAdditionFailure: {0}", failurePoint);
            if (AdditionFailure != null)
            {
                AdditionFailure(this, new FavouriteFailureEventArgs(cacheItem, failurePoint));
            }
        }

        /// <summary>
        /// The item joins the in-memory list only after the local save succeeds. If the save fails,
        /// an addition failure with Storage is raised and the item stays out of the list.
        /// </summary>
        private async Task AddToStorage(FavouriteArtistCacheItem cacheItem)
        {
            if (cacheItem != null)
            {
                Logger.Instance.WriteLog("FavouriteArtistsCache", "AddToStorage: saving cacheItem '{0}' to local storage provider", cacheItem.Name);

                var result = await _storageProvider.SaveAsync(cacheItem);

                if (result)
                {
                    await _semaphoreService.WaitAsync();
                    _cacheItems.Add(cacheItem);
                    _semaphoreService.Release();
                    RaiseCollectionChanged();
                    RaiseAdditionSucess(cacheItem);
                }
                else
                {
                    RaiseAdditionFailure(cacheItem, FavouriteFailurePointEnum.Storage);
                }
            }
        }

        private async Task<bool> RemoveFromDataStorage(FavouriteArtistCacheItem cacheItem)
        {
            // A null item yields false without any event.
            var response = false;

            if (cacheItem != null)
            {
                Logger.Instance.WriteLog("FavouriteArtistsCache", "RemoveFromDataStorage: remove cacheItem '{0}' from local storage provider", cacheItem.Name);
                response = await _storageProvider.DeleteAsync(cacheItem);
                if (response)
                {
                    RaiseRemovalSuccess(cacheItem);
                }
                else
                {
                    RaiseRemovalFailure(cacheItem, FavouriteFailurePointEnum.Storage);
                }

            }

            return response;
        }

        private async Task<bool> BatchSaveToDataStore(IEnumerable<FavouriteArtistCacheItem> cacheItem)
        {
            return await _storageProvider.SaveBatchAsync(cacheItem);
        }

        private async Task<bool> BatchRemoveFromDataStore(IEnumerable<FavouriteArtistCacheItem> cacheItems)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "BatchRemoveFromDataStore");
            return await _storageProvider.DeleteBatchAsync(cacheItems);
        }

        private void RaiseAdditionSucess(FavouriteArtistCacheItem cacheItem)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "RaiseAdditionSucess: '{0}'", cacheItem.Name);
            if (AdditionSuccess != null)
            {
                AdditionSuccess(this, new FavouriteSuccessEventArgs(cacheItem));
            }
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        /// <param name="user">
        /// An instance of (favourite) user data.
        /// </param>
        public async Task Initialize(IUserId user)
        {
            // The user is stored before the null check, so Initialize(null) clears it. After that,
            // adds and removals do nothing, and IsInitalized keeps its earlier value.
            _user = user;

            if (_user == null)
            {
                return;
            }

            _cacheItems.Clear();

            var cacheItems = await _storageProvider.GetAsync(_user);
            // Duplicates from storage, as judged by FavouriteArtistCacheItemComparer, are dropped.
            _cacheItems = cacheItems.Distinct(new FavouriteArtistCacheItemComparer()).ToList();

            // This is set before the service refresh, so the stored favourites can be used while
            // the refresh runs.
            IsInitalized = true;

            RaiseCollectionChanged();
            // The service refresh starts immediately. The engine below only refreshes after its
            // first delay.
            StartRefreshFromService();
            // The loop started here has no exit, and each call to Initialize starts another one.
            StartRefreshEngine();
        }

        /// <summary>
        /// Converts a Relationship to an FavouriteArtistCacheItem.           
        /// </summary>
        /// <param name="relationship">valid relationship.</param>
        /// <returns>FavouriteArtistCacheItem or null if no relationship.</returns>
        private FavouriteArtistCacheItem ConvertToCacheItem(Relationship relationship)
        {
            if (relationship == null || relationship.Entity == null)
            {
                return null;
            }

            bool isAutoFavourite = false;

            // The auto-favourite flag comes from the first Allow FavouriteRelation and defaults to
            // false.
            if (relationship.Relations != null && relationship.Relations.Count > 0)
            {
                var favouriteRelation =
                    relationship.Relations.OfType<FavouriteRelation>().FirstOrDefault(
                        x => x.Type == RelationshipTypes.Allow);

                isAutoFavourite = favouriteRelation != null && favouriteRelation.IsAutoFavourite;
            }

            // The owner is whichever user is current at conversion time.
            return new FavouriteArtistCacheItem(
                                relationship.Entity.Id,
                                relationship.Entity.Name,
                                isAutoFavourite,
                                relationship.Entity.Thumb100Uri,
                                _user.Id);
        }

        private async Task RefreshFromService()
        {
            if (_user != null)
            {
                try
                {
                    // Only one refresh runs at a time, so the first refresh and the timed loop
                    // wait on each other instead of overlapping.
                    await _semaphoreService.WaitAsync();

                    // Signal Starting
                    RaiseBackgroundStatusChange(FavouriteBackgroundUpdateStatusEnum.Updating);

                    var serviceRelationships = new List<Relationship>();

                    ListResponse<Relationship> response =
                        await
                        _musicClient.GetUserRelationshipsAsync(new List<RelationshipTypes> { RelationshipTypes.Allow }, PageSize, 0);
                    if (response.Succeeded)
                    {
                        // Relationships without an Entity are dropped here because
                        // RefreshLocalCollection reads x.Entity.Id on every entry.
                        serviceRelationships.AddRange(response.Result.Where(x => x.Entity != null));

                        // A missing TotalResults, or one no larger than the first page, means the
                        // first page held everything.
                        if (response.TotalResults != null && response.TotalResults > response.Result.Count)
                        {
                            int totalResults = response.TotalResults.Value;
                            // The next offset is the number of items actually returned, not
                            // PageSize, so short pages still line up. With 95 in total, pages of
                            // 40, 40 and 15 start at 0, 40 and 80, and the loop stops at 95.
                            int startIndex = response.Result.Count;

                            bool encounteredBadResult = false;

                            while (startIndex < totalResults)
                            {
                                response = await _musicClient.GetUserRelationshipsAsync(
                                    new List<RelationshipTypes> { RelationshipTypes.Allow }, 
                                    PageSize, 
                                    startIndex);
                                
                                // An empty page ends the loop as well as a failed one, because
                                // startIndex would not advance and the same offset would be
                                // requested forever.
                                if (response.Succeeded && response.Result.Count > 0)
                                {
                                    startIndex += response.Result.Count;
                                    serviceRelationships.AddRange(response.Result.Where(x => x.Entity != null));
                                }
                                else
                                {
                                    // The list is now partial, so RefreshLocalCollection is told
                                    // to skip the storage delete. Otherwise favourites on pages
                                    // never read would be deleted from local storage.
                                    encounteredBadResult = true;
                                    break;
                                }
                            }

                            await RefreshLocalCollection(serviceRelationships, encounteredBadResult);
                        }
                        else
                        {
                            // If we didn't get the total then we have everything from the service already so just update our cache.
                            await RefreshLocalCollection(serviceRelationships, false);
                        }
                    }
                }
                finally
                {
                    // Finished is raised after a failed first page or an exception too, so
                    // BackgroundUpdating never stays at Updating.
                    RaiseBackgroundStatusChange(FavouriteBackgroundUpdateStatusEnum.Finished);
                    _semaphoreService.Release();    
                }
            }
        }

        private async Task RefreshLocalCollection(IEnumerable<Relationship> serviceRelationships, bool refreshAdditionOnly)
        {
            List<FavouriteArtistCacheItem> newFavourites = serviceRelationships.Select(ConvertToCacheItem).Distinct(new FavouriteArtistCacheItemComparer()).ToList();

            // Find entries from the service that aren't in our collection
            var newCacheItems = newFavourites.Where(favouriteArtistCacheItem => favouriteArtistCacheItem != null && _cacheItems.Count(x => x.Id == favouriteArtistCacheItem.Id) == 0).ToList();
            if (newCacheItems.Count > 0)
            {
                await BatchUpdateDataStore(newCacheItems);
            }

            // Find entries in our collection that are no longer in the service
            var oldFavourites = new List<FavouriteArtistCacheItem>();
            // An old favourite is a local item whose Id matches no entity Id in the fetched list.
            oldFavourites.AddRange(_cacheItems.Where(favouriteArtistCacheItem => serviceRelationships.Count(x => x.Entity.Id == favouriteArtistCacheItem.Id) == 0));

            // On a partial fetch the old favourites may stand on pages never read, so they are
            // neither deleted from storage nor dropped from memory below.
            if (oldFavourites.Count > 0 && !refreshAdditionOnly)
            {
                await BatchRemoveDataStore(oldFavourites);
            }

            // Only raise change notification if additions or deletions actually occured
            if (newCacheItems.Count > 0 || (oldFavourites.Count > 0 && !refreshAdditionOnly))
            {
                _cacheItems.Clear();
                // When anything changed, the list becomes the service's view as converted here,
                // and after a full fetch any item held only locally drops out of memory. When
                // nothing changed, the existing list and its instances are kept.
                _cacheItems = newFavourites.Where(x => x != null).ToList();
                if (refreshAdditionOnly)
                {
                    _cacheItems.AddRange(oldFavourites);
                }
                RaiseCollectionChanged();
            }
        }

        private async Task BatchRemoveDataStore(IEnumerable<FavouriteArtistCacheItem> oldFavourites)
        {
            // The list is materialised once, so the delete and the outcome event see the same
            // items.
            var cacheItems = oldFavourites.ToList();
            bool success = await BatchRemoveFromDataStore(cacheItems);

            if (!success)
            {
                RaiseDbBatchOutcome(FavouriteFailurePointEnum.Storage, cacheItems);
            }
            else
            {
                RaiseDbBatchOutcome(FavouriteFailurePointEnum.None, cacheItems);
            }
        }

        private void RaiseRemovalFailure(FavouriteArtistCacheItem favouriteArtistCacheItem, FavouriteFailurePointEnum failurePoint)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "RaiseRemovalFailure: '{0}' {1}", favouriteArtistCacheItem.Name, failurePoint);
            if (RemovalFailure != null)
            {
                RemovalFailure(this, new FavouriteFailureEventArgs(favouriteArtistCacheItem, failurePoint));
            }
        }


        private async Task BatchUpdateDataStore(IEnumerable<FavouriteArtistCacheItem> newfavourites)
        {
            var cacheItems = newfavourites.Distinct(new FavouriteArtistCacheItemComparer()).ToList();
            if (cacheItems.Count > 0)
            {
                bool success = await BatchSaveToDataStore(cacheItems);

                if (!success)
                {
                    RaiseDbBatchOutcome(FavouriteFailurePointEnum.Storage, cacheItems);
                }
                else 
                {
                    RaiseDbBatchOutcome(FavouriteFailurePointEnum.None, cacheItems);
                }
            }
        }

        private void RaiseDbBatchOutcome(FavouriteFailurePointEnum failurePoint, IList<FavouriteArtistCacheItem> newfavourites)
        {
            Logger.Instance.WriteLog("FavouriteArtistsCache", "RaiseBatchAdditionFailure: {0}", failurePoint);
            
            var handler = BatchOutcome;
            if (handler != null)
            {
                // BatchOutcome also carries storage results from refreshes. One of the two lists
                // is null here, so handlers must allow for that.
                if (failurePoint == FavouriteFailurePointEnum.None)
                {
                    handler(this, new FavouriteBatchOutcomeEventArgs(newfavourites, null, failurePoint));
                }
                else
                {
                    handler(this, new FavouriteBatchOutcomeEventArgs(null, newfavourites, failurePoint));
                }
            }
        }

        private void RaiseBackgroundStatusChange(FavouriteBackgroundUpdateStatusEnum status)
        {
            // The other events, unlike RaiseCollectionChanged, are raised on whatever thread is
            // running, not through the dispatcher.
            BackgroundUpdating = status;
            if (BackgroundStatusChange != null)
            {
                BackgroundStatusChange(this, new FavouriteBackgroundStatusEventArgs(status));
            }
        }

        private void RaiseCollectionChanged()
        {
            // Copying the delegate means a handler that unsubscribes between the check and the
            // call cannot leave it null.
            var propertyChangedEvent = PropertyChangedEvent;
            if (propertyChangedEvent != null)
            {
                _dispatcher.ToUi(() =>
                {
                    propertyChangedEvent(this, new PropertyChangedEventArgs("Count"));
                    // Count and Item[] are the property names list bindings listen for when a
                    // collection changes.
                    propertyChangedEvent(this, new PropertyChangedEventArgs("Item[]"));
                });
            }
            
            var collectionChangedEvent = CollectionChangedEvent;
            if (collectionChangedEvent != null)
            {
                _dispatcher.ToUi(() =>
                {
                    // Reset makes views re-read the whole list, since no single added or removed
                    // position is ever reported.
                    collectionChangedEvent(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                });
            }
        }

        private void StartRefreshEngine()
        {
            // StartNew with an async lambda gives a Task<Task> whose outer task completes at the
            // lambda's first await. Nothing keeps or awaits either task.
            Task.Factory.StartNew(async () =>
            {
                await RefreshCollectionEngine();
            });
        }

        private void StartRefreshFromService()
        {
            Task.Factory.StartNew(async () =>
            {
                await RefreshFromService();
            });
        }

        private async Task RefreshCollectionEngine()
        {
            while (true)
            {
                // The loop waits before it refreshes, so the first timed refresh comes one full
                // period after Initialize (12 hours by default). _refreshDelay is read on each
                // pass, so a new CacheRefreshPeriod applies from the next wait.
                await Task.Delay(_refreshDelay);
                await RefreshFromService();
            }
        }
    }
}
