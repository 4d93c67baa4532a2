namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Database;
    using Logging;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Private.Types.Relationships;
    using Nokia.Music.Private.Views;
    using Networking;
    using Nokia.Music;
    using Nokia.Music.Types;


    /// <summary>
    /// Represents the users chosen artists.
    /// </summary>
    internal sealed class Favouriter : NotifyPropertyChangedBase, IFavouriter
    {
        /// <summary>
        /// Allows changes in the favourited artists to be signaled to any subscribing objects.
        /// </summary>
        public event Action UserFavouritesChanged;

        #region Properties

        /// <summary>
        /// Gets a collection containing all of the users chosen artists.
        /// </summary>
        public OptimisedObservableCollection<IFavouriteItem> FavouriteArtists { get; private set; }

        /// <summary>
        /// Gets or sets the music client.
        /// </summary>
        [Inject]
        public IMusicClient MusicClient { private get; set; }

        /// <summary>
        /// Account that provides UserId and authentication tokens to be used by the Favouriter.
        /// </summary>
        [Inject]
        public IAccount Account
        {
            private get { return _account; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _account = value;
                // Records the starting state so the first account update can detect an Online to
                // Offline change.
                _previousAccountState = Account.AccountState;

                _account.UserAccountUpdated += OnUserAccountUpdated;
            }
        }

        /// <summary>
        /// Provides tools to convert the Favourite Artists to the
        /// Database objects (and vice-versa).
        /// </summary>
        [Inject]
        public IFavouriterConverter FavouriterConverter { private get; set; }

        /// <summary>
        /// Provides access to the database for the Favourite Artists stored locally.
        /// </summary>
        [Inject]
        public Database.IFavouritesDataContext FavouritesDataContext { private get; set; }

        /// <summary>
        /// Provides network connectivity information. Used to determine if Favourites should
        /// be hydrated from the (local) database or from the server.
        /// </summary>
        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation
        {
            private get { return _deviceNetworkInformation; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A second injection would subscribe a second handler and run update checks twice
                // on each reconnect.
                if (_deviceNetworkInformation != null)
                {
                    throw new InvalidOperationException("NetworkInformation should be set once by injection");
                }

                _deviceNetworkInformation = value;
                _deviceNetworkInformation.IsNetworkAvailableChanged += OnIsNetworkAvailableChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the FavouriteArtists collection has anything other than the placeholder
        /// </summary>
        public bool HasArtists 
        {
            get 
            {
                return _hasArtists;
            }

            private set
            {
                SetProperty(ref _hasArtists, value, ExtractPropertyName(() => HasArtists));
            }
        }

        #endregion


        private const int PageRequestSize = 50;
        private const int MaxFavouritesToPull = 250;

        private readonly IList<Relationship> _favourites;
        private bool _hasArtists;
        private IDeviceNetworkInformation _deviceNetworkInformation;
        private IAccount _account;
        private AccountState _previousAccountState;

        public Favouriter(IDispatcher dispatcher)
            : base(dispatcher)
        {
            _favourites = new List<Relationship>();
            FavouriteArtists = new OptimisedObservableCollection<IFavouriteItem>() { new FavouriteArtistPlaceholder() };
        }

        #region Public Methods
        
        /// <summary>
        /// Persists all of the chosen artists.
        /// </summary>
        public async Task UpdateCachedArtistsAsync()
        {
            var favoriteArtists =
                FavouriterConverter.ConvertToFavouriteArtistCached(FavouriteArtists);

            // Materialised once so the converted sequence is not enumerated again during the
            // awaits.
            var list = favoriteArtists as IList<FavouriteDatabaseArtist> ?? favoriteArtists.ToList();

            // The cache is replaced as a whole, delete then create. If creation fails, the cache
            // is left empty.
            await FavouritesDataContext.DeleteFavouriteArtistsAsync();
            await FavouritesDataContext.CreateFavouriteArtistsCachedAsync(list);
        }

        /// <summary>
        /// Adds the given artist to the Favourites list.
        /// </summary> 
        /// <param name="artist">The artist to add.</param>
        public async Task AddAsync(Artist artist)
        {
            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                // An artist with no Id is looked up by name. That lookup can return null or an
                // empty string, which is then passed to the service unchanged.
                var id = !String.IsNullOrWhiteSpace(artist.Id)
                             ? artist.Id
                             : await GetArtistIdAsync(artist.Name);

                // This brings the account to a signed-in state before the call, because the
                // relationship is stored against Account.Id.
                if (await Account.ToStateAsync(AccountStateRequirement.SignInRequired))
                {
                    var response = await MusicClient.AddRelationshipAsync(RelationshipTypes.Favourite, id);

                    if (response.Succeeded)
                    {
                        // Reloads from the server instead of inserting the artist directly. This
                        // uses the server's stored Relationship, including its entity data.
                        await UpdatePrivateFavouriteList();
                        // Select the id
                        var relationship = _favourites.FirstOrDefault(x => x.Entity.Id == id);
                        
                        if (relationship != null)
                        {
                            var favouriteArtist = FavouriterConverter.ConvertToFavouriteArtist(relationship);
                            var favouriteArtistList = new List<FavouriteArtist>();
                            favouriteArtistList.Add(favouriteArtist);

                            AddFavouriteArtists(favouriteArtistList);
                            await UpdateCachedArtistsAsync();
                        }
                    }
                }
                else
                {
                    Logger.Error(this, "Account state error");
                }
            }
        }
        
        /// <summary>
        /// Removes the given artist from the Favourites list.
        /// If the artist cannot be found, basically does nothing.
        /// </summary>
        /// <param name="artist">The artist to remove.</param>
        public async Task RemoveAsync(Artist artist)
        {
            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                var id = !String.IsNullOrWhiteSpace(artist.Id)
                             ? artist.Id
                             : await GetArtistIdAsync(artist.Name);

                var result = await MusicClient.DeleteRelationshipAsync(RelationshipTypes.Favourite, id);

                if (result.Succeeded)
                {
                    RemoveFavouriteArtist(id);
                    await UpdateCachedArtistsAsync();
                }
            }
        }

        /// <summary>
        /// Gets the ID of the Artist with the given name from the server.
        /// </summary>
        /// <param name="name">The name of the Artist.</param>
        /// <returns>Awaitable Task returning the ID associated with the given name, or empty string if not found.</returns>
        public async Task<string> GetArtistIdAsync(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var artistsView = new ArtistsView { Id = null, Name = name };
                var result = await MusicClient.GetViewAsync(artistsView);

                // This returns an empty string when the lookup fails and null when no name is
                // given, so callers must handle both.
                return !result.Succeeded ? string.Empty : artistsView.ArtistDetails.Id;
            }

            return null;
        }

        /// <summary>
        /// Gets whether the given artist is in the favourites list or not.
        /// </summary>
        /// <param name="artist">Artist to check.</param>
        /// <returns>True if the artist is known to be a favourite, false otherwise.</returns>
        public bool IsFavourite(Artist artist)
        {
            return artist != null && FavouriteArtists.Any(x => x.Id == artist.Id);
        }


        /// <summary>
        /// Gets whether the given artist is an auto favourite artist or not.
        /// </summary>
        public bool IsAutoFavourite(Artist artist)
        {
            return artist != null && FavouriteArtists.Any(x => x.Id == artist.Id && x.IsAutoFavourite);
        }

        /// <summary>
        /// Checks any local favourites against the server to determine whether there are new or updated favourites.
        /// </summary>
        public async Task CheckForUpdatesAsync()
        {
            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                // Snapshot of the server list before refreshing. It is compared afterwards to find
                // what was added and removed.
                var favouritesBeforeMethodCall = _favourites.Select(FavouriterConverter.ConvertToFavouriteArtist).ToList();
                var favouritesBeforeMethodCallOrdered = favouritesBeforeMethodCall.OrderBy(x => x.Name);

                // Get favourites from Database if we don't have them already.
                if (!favouritesBeforeMethodCallOrdered.Any())
                {
                    var cachedFavourites = await FavouritesDataContext.ReadFavouriteArtistsAsync();

                    favouritesBeforeMethodCallOrdered =
                        FavouriterConverter.ConvertToFavouriteArtist(cachedFavourites).OrderBy(x => x.Name);
                }

                await UpdatePrivateFavouriteList();

                // What's changed?
                var favouritesToRemove =
                    favouritesBeforeMethodCallOrdered.Where(x => !_favourites.Any(y => x.Id == y.Entity.Id)).ToList();
                var favouritesToAdd =
                    _favourites.Where(x => !favouritesBeforeMethodCallOrdered.Any(y => y.Id == x.Entity.Id)).ToList();

                // Remove changed or deleted favourites
                foreach (var favouriteArtist in favouritesToRemove)
                {
                    RemoveFavouriteArtist(favouriteArtist.Id);
                }

                // Re-add new or updated favourites
                foreach (var relationship in favouritesToAdd)
                {
                    var favouriteArtist = FavouriterConverter.ConvertToFavouriteArtist(relationship);
                    var favouriteArtistList = new List<FavouriteArtist>() { favouriteArtist };

                    AddFavouriteArtists(favouriteArtistList);
                }

                // Reset Favourites in DB if anything has changed
                if (favouritesToRemove.Count > 0 || favouritesToAdd.Count > 0)
                {
                    await UpdateCachedArtistsAsync();
                }
            }
        }

        /// <summary>
        /// Clears any stored favourite artists so that the Favourites group 
        /// reverts back to its default (empty) state.
        /// </summary>
        public async Task ClearAsync()
        {
            // Local storage is deleted first. The placeholder is then restored, so the list keeps
            // the shape that AddFavouriteArtists expects.
            if (FavouriteArtists != null && _favourites != null)
            {
                await FavouritesDataContext.DeleteFavouriteArtistsAsync();

                _favourites.Clear();
                FavouriteArtists.Clear();
                FavouriteArtists.Add(new FavouriteArtistPlaceholder());

                UpdateHasArtists();
            }
        }

        /// <summary>
        /// Updates the list of Favourites based on network connectivity.
        /// </summary>
        /// <returns>Asynchronous task.</returns>
        public async Task UpdateFavouritesAsync()
        {
            // When offline, cached artists are added into the current list. Names already present
            // are skipped by AddFavouriteArtists.
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                var cache = await FavouritesDataContext.ReadFavouriteArtistsAsync();

                var favouriteArtists = FavouriterConverter.ConvertToFavouriteArtist(cache);

                if (favouriteArtists.Count > 0)
                {
                    AddFavouriteArtists(favouriteArtists.ToList());
                }
            }
            else
            {
                var serverListComplete = await UpdatePrivateFavouriteList();

                // Artists no longer on the server are dropped before the server list is added,
                // but only when the whole server list was read.
                if (serverListComplete)
                {
                    foreach (var staleArtist in FavouriteArtists
                        .Where(x => !(x is FavouriteArtistPlaceholder) && !_favourites.Any(y => y.Entity.Id == x.Id))
                        .ToList())
                    {
                        RemoveFavouriteArtist(staleArtist.Id);
                    }
                }

                await PopulateFavouriteArtists();
            }
        }
        #endregion

        /// <summary>
        /// Ensures that the complete list of chosen artists has been obtained from the music service.
        /// </summary>
        /// <returns>True when the whole server list was read into _favourites.</returns>
        private async Task<bool> UpdatePrivateFavouriteList()
        {
            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                var result = await GetPageAsync(0);

                if (result.Succeeded && result.Result != null)
                {
                    // Only a successful first page replaces the list. On failure the previous
                    // _favourites is kept and the method returns.
                    _favourites.ReplaceWith(result.Result);
                }
                else
                {
                    return false;
                }

                // With no total count, only the first page is kept.
                if (result.TotalResults == null)
                {
                    return true;
                }

                var resultCount = result.TotalResults.Value;

                var allTasks = new List<Task<ListResponse<Relationship>>>();
                
                // Page 0 has already been fetched, so paging starts at PageRequestSize. Each page
                // must end within MaxFavouritesToPull. With 50 and 250 that gives start indexes 50
                // to 200, at most 250 relationships in total. Any more on the server are never
                // loaded.
                for (var i = PageRequestSize; i < resultCount && i + PageRequestSize <= MaxFavouritesToPull; i += PageRequestSize)
                {
                    var task = GetPageAsync(i);
                    allTasks.Add(task);
                }

                // The pages are requested at the same time. Once they finish, results are appended
                // in the order of their start indexes, not in the order they complete.
                await Task.WhenAll(allTasks);

                // Failed or empty pages are skipped, so a partial failure leaves _favourites
                // short. Nothing is retried.
                foreach (var completedTask in
                    allTasks.Where(
                        page => page.IsCompleted && page.Result != null && page.Result.Succeeded))
                {
                    _favourites.AddRange(completedTask.Result.Result);
                }

                return _favourites.Count >= resultCount;
            }

            return false;
        }

        /// <summary>
        /// Gets the relationships page for a given index.
        /// </summary>
        private async Task<ListResponse<Relationship>> GetPageAsync(int startIndex)
        {
            return
                await
                    MusicClient.GetUserRelationshipsAsync(
                        new List<RelationshipTypes> { RelationshipTypes.Favourite },
                        PageRequestSize, startIndex);
        }

        private void AddFavouriteArtists(
            IList<FavouriteArtist> artists)
        {
            foreach (var artist in artists)
            {
                // The names list is rebuilt on every pass, so an artist inserted earlier in this
                // loop is seen when the next position is worked out. The binary search relies on
                // FavouriteArtists staying sorted by name after the placeholder.
                List<string> currentFavouriteNames = FavouriteArtists
                    .Where(favouriteItem => !String.IsNullOrWhiteSpace(favouriteItem.Name))
                    .Select(favouriteItem => favouriteItem.Name).ToList();

                // FavouriteArtists always holds a placeholder at index 0, and it has no name, so
                // it is filtered out here. Position k in this list therefore maps to position k +
                // 1 in FavouriteArtists.
                var searchIndex = currentFavouriteNames.BinarySearch(artist.Name);

                // A miss gives ~insertionIndex in names, so one is added to skip the placeholder.
                // For names [B, D], adding C gives -2, then ~(-2) = 1, and the insert goes at 2,
                // after the placeholder and B. A name already present gives a non-negative result,
                // so ~n + 1 is zero or less and the artist is skipped, which stops duplicate
                // names.
                var insertionIndex = ~searchIndex + 1;

                if (insertionIndex > 0)
                {
                    FavouriteArtists.Insert(insertionIndex, artist);
                }
            }

            UpdateHasArtists();
        }

        private void RemoveFavouriteArtist(string artistId)
        {
            var currentFavourite = FavouriteArtists.FirstOrDefault(x => x.Id == artistId);

            if (currentFavourite != null)
            {
                FavouriteArtists.Remove(currentFavourite);
                UpdateHasArtists();
            }
        }

        /// <summary>
        /// Populates the list of available favourites.
        /// </summary>
        private async Task PopulateFavouriteArtists()
        {
            var favouriteArtists = FavouriterConverter.ConvertToFavouriteArtist(_favourites).ToList();
            AddFavouriteArtists(favouriteArtists);

            await UpdateCachedArtistsAsync();
        }


        private void UpdateHasArtists()
        {
            // The count includes the placeholder, so a count of 1 means there are no real artists.
            HasArtists = FavouriteArtists.Count > 1;
        }

        #region Event Handlers

        private async void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            // && binds tighter than ||. The list is cleared on a Default state, or on Online
            // changing to Offline. Any other change refreshes the list.
            if (Account.AccountState == AccountState.Default
                || Account.AccountState == AccountState.Offline
                    && _previousAccountState == AccountState.Online)
            {
                await ClearAsync();
            }
            else
            {
                await UpdateFavouritesAsync();
            }

            if (UserFavouritesChanged != null)
            {
                UserFavouritesChanged();
            }

            // This is recorded after the await, so the next event compares against the state this
            // handler acted on.
            _previousAccountState = Account.AccountState;
        }

        private void OnIsNetworkAvailableChanged(bool hasNetwork)
        {
            if (hasNetwork)
            {
                // The network event may arrive off the UI thread. The collection is bound to the
                // UI, so the check runs through the dispatcher.
                Dispatch.ToUiLazy(async () =>
                {
                    await CheckForUpdatesAsync();
                });
            }
        }

        #endregion
    }
}
