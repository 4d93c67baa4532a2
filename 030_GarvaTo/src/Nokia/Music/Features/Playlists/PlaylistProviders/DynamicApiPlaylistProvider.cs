namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Nokia.Music.Features.Account;
    using global::Nokia.Music.Features.Advertising;
    using global::Nokia.Music.Features.ClientSpecific;
    using global::Nokia.Music.Features.Environment;
    using global::Nokia.Music.Features.Errors;
    using global::Nokia.Music.Features.Extensions;
    using global::Nokia.Music.Features.Playlists.Types;
    using global::Nokia.Music.Features.Player;
    using global::Nokia.Music.Features.RadioData;
    using global::Nokia.Music.Features.Utilities;
    using global::Nokia.Music.Features.Utilities.Collections;
    using global::Nokia.Music.Features.Utilities.Logging;
    using global::Nokia.Music.Private.Commands;
    using global::Nokia.Music.Private.Types.Advertising;
    using global::Nokia.Music.Private.Types.Advertising.Vast;
    using global::Nokia.Music.Private.Types.Radio;
    using global::Nokia.Music.Types;

    public sealed class DynamicApiPlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        private const int DefaultQueueSize = 5;
        private const int OfflineQueueSize = 50;
        private readonly IErrorLogStore _errorLogStore;

        private string _localisedPlayMeName = string.Empty;

        private int _queueSize = DefaultQueueSize;
        private Uri _thumb200Uri;
        private IMusicDataContext _dataContext;
        private IMusicClient _musicClient;
        private SoundQuality _quality;
        private IAccount _account;
        private bool _isOffline;
        private IAdvertisingController _advertisingController;
        private IDeviceDetails _deviceDetails;
        private ICurrentStoreConfiguration _storeConfiguration;
        private CancellationTokenSource _cancellationTokenSource;
        private IPlaylistBufferFactory _bufferFactory;
        private IList<IPlaylistItem> _queue;
        private IList<string> _recentEntities;
        private string _playmeTranslation;
        private string _mixShareTitleTranslation;
        private string _advertisingTitle;

        public DynamicApiPlaylistProvider(IDispatcher dispatcher, IMusicDataContext dataContext, IMusicClient musicClient, IAccount account, IDeviceDetails deviceDetails, ICurrentStoreConfiguration storeConfiguration, string shareId, string sessionId, string localisedPlayMeName, bool isOffline, IErrorLogStore errorLogStore, string playmeTranslation, string mixShareTitleTranslation, string advertisingTitle, IPlaylistBufferFactory bufferFactory = null)
            : base(dispatcher)
        {
            // The share constructor passes no advertising controller, so share sessions start
            // without ad targeting.
            this.SetCommonValues(dataContext, musicClient, account, deviceDetails, storeConfiguration, localisedPlayMeName, sessionId, isOffline, bufferFactory, null);
            this._errorLogStore = errorLogStore;
            this._playmeTranslation = playmeTranslation;
            this._mixShareTitleTranslation = mixShareTitleTranslation;
            this._advertisingTitle = advertisingTitle;


            this.ShareId = shareId;
        }
        /// <summary>
        /// Gets or sets the ID of the share that this instance is playing. Used when current session state is lost, and we need to resume later.
        /// </summary>
        private string ShareId { get; set; }
        public DynamicApiPlaylistProvider(IDispatcher dispatcher, IMusicDataContext dataContext, IMusicClient musicClient, IAccount account, IDeviceDetails deviceDetails, ICurrentStoreConfiguration storeConfiguration, string localisedPlayMeName, IErrorLogStore errorLogStore, string playmeTranslation, string mixShareTitleTranslation, string advertisingTitle, string sessionId = null, bool isOffline = false, IPlaylistBufferFactory bufferFactory = null, SeedCollection seeds = null, Uri thumb200Uri = null, IAdvertisingController advertisingController = null)
            : base(dispatcher)
        {
            this.SetCommonValues(dataContext, musicClient, account, deviceDetails, storeConfiguration, localisedPlayMeName, sessionId, isOffline, bufferFactory, advertisingController);
            this.Seeds = seeds;
            this._thumb200Uri = thumb200Uri;
            this._advertisingController = advertisingController;
            this._errorLogStore = errorLogStore;
            this._playmeTranslation = playmeTranslation;
            this._mixShareTitleTranslation = mixShareTitleTranslation;
            this._advertisingTitle = advertisingTitle;

        }

        // Assigns common private values and properties between the 2 diferent constructors.
        private void SetCommonValues(IMusicDataContext dataContext, IMusicClient musicClient, IAccount account, IDeviceDetails deviceDetails, ICurrentStoreConfiguration storeConfiguration, string localisedPlayMeName, string sessionId, bool isOffline, IPlaylistBufferFactory bufferFactory, IAdvertisingController advertisingController)
        {
            // The dependencies checked here are required by both constructors. The other arguments
            // may be null.
            if (dataContext == null)
            {
                throw new ArgumentNullException("dataContext");
            }
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }
            if (deviceDetails == null)
            {
                throw new ArgumentNullException("deviceDetails");
            }
            if (storeConfiguration == null)
            {
                throw new ArgumentNullException("storeConfiguration");
            }
            this._dataContext = dataContext;
            this._musicClient = musicClient;
            this._account = account;
            this._deviceDetails = deviceDetails;
            this._advertisingController = advertisingController;
            this._storeConfiguration = storeConfiguration;
            this.SessionId = sessionId;
            this._localisedPlayMeName = localisedPlayMeName;
            // Falls back to the default buffer factory, so _bufferFactory is never null after
            // construction.
            this._bufferFactory = bufferFactory ?? new DefaultPlaylistBufferFactory();
            this._queue = this._bufferFactory.Create();
            this._recentEntities = new List<string>();
            // Medium is the starting quality until the first refresh reads the store setting.
            this._quality = SoundQuality.Medium;
            this._isOffline = isOffline;
            // -1 marks a playlist that has no numeric ID.
            this.Id = -1;
        }

        #region IPlaylist

        /// <summary>
        /// Gets a list of all the items in the queue.
        /// </summary>
        public IReadOnlyList<IPlaylistItem> Queue
        {
            get
            {
                // Returns a copy, so callers cannot change the live queue and later changes don't
                // show up in their list.
                return this._queue.ToList();
            }
        }

        /// <summary>
        /// Gets a value denoting if the playlist is dynamic.
        /// </summary>
        public bool IsStreamingPlaylist
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value denoting it skip should be restricted.
        /// </summary>
        public bool IsSkipRestricted
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value denoting whether the playlist can be shuffled.
        /// </summary>
        public bool CanShuffle
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value denoting whether the playlist is currently shuffled.
        /// Shuffling is not supported.
        /// </summary>
        public bool IsShuffled
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException("IsShuffled Not supported");
            }
        }

        /// <summary>
        /// Gets a value denoting whether this playlist can be repeated.
        /// </summary>
        public bool CanRepeat
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value denoting whether the playlist is repeating.
        /// </summary>
        public bool IsRepeating
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException("IsRepeating Not supported");
            }
        }

        /// <summary>
        /// Gets the session ID.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Gets the ID of the play list.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the name of the playlist.
        /// </summary>
        public string Name
        {
            get
            {
                return this._localisedPlayMeName;
            }
        }

        /// <summary>
        /// Gets a value denoting whether there is a next track in the playlist.
        /// </summary>
        public bool HasNext
        {
            get
            {
                // Always have next if online
                // If offline, only have next if we have tracks queued
                return !this._isOffline || this._queue.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value denoting whether there is a previous track in the playlist.
        /// </summary>
        public bool HasPrevious
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the stream error state
        /// </summary>
        public ErrorState ErrorState { get; private set; }

        /// <summary>
        /// Gets the seeds for this dynamic station.
        /// </summary>
        public SeedCollection Seeds { get; private set; }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns>A task that denotes whether the operation was successful.</returns>
        protected override async Task<bool> InitialiseCore()
        {
            // Fill the queue to start off
            await this.RefreshQueueAsync(DefaultQueueSize);
            // Initialisation succeeds only if the first refresh produced at least one queued item.
            return !this._queue.IsNullOrEmpty();
        }



        /// <summary>
        /// Gets the next track in the playlist.
        /// </summary>
        /// <returns>A task that denotes whether the track is ready to be played.</returns>
        public async Task<IPlaylistItem> NextAsync()
        {
            IPlaylistItem item = null;

            try
            {
                using (var sync = new PlayMeNextSemaphoreSync())
                {
                    // Without a session ID, null is returned without contacting the service.
                    if (!string.IsNullOrEmpty(this.SessionId))
                    {
                        item = await this.GetNextTrackAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "NextAsync raised exception: {0} {1}", ex, ex.StackTrace);
                // Error logging is optional. A null store only skips the background log.
                if (this._errorLogStore != null)
                {
                    // Silent background logging
                    this.Dispatch.ToBackground(() => this._errorLogStore.LogAsync(ex, ErrorCategory.UnobservedTaskException, false, new KeyValuePair<string, string>("Tag", "DynamicApiPlaylistProvider"), new KeyValuePair<string, string>("Bug", "145211")));
                }
                // Helpful when examining log crash files
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }
            // Any exception is logged and turns into a null result. Callers never see the
            // exception.
            return item;
        }

        /// <summary>
        /// Gets the current track in the playlist.
        /// </summary>
        /// <returns>A task that denotes whether the track is ready to be played.</returns>
        public async Task<IPlaylistItem> CurrentAsync()
        {
            IPlaylistItem item = null;

            try
            {
                using (var sync = new PlayMeNextSemaphoreSync())
                {
                    if (!string.IsNullOrEmpty(this.SessionId))
                    {
                        // Current can be asked for before any Next call, for example after the app
                        // is reopened, so the queue is filled first.
                        if (this._queue.Count == 0)
                        {
                            // Current before call to next - can happen after app is closed/reopened (WP.91136)
                            await this.RefreshQueueAsync();
                        }
                        // Current only peeks and does not remove the item, so a following
                        // NextAsync returns the same item.
                        item = this._queue.FirstOrDefault();
                        this.ChooseDesiredQuality(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "CurrentAsync raised exception: {0}", ex);
                if (this._errorLogStore != null)
                {
                    // Silent background logging
                    this.Dispatch.ToBackground(() => this._errorLogStore.LogAsync(ex, ErrorCategory.UnobservedTaskException, false, new KeyValuePair<string, string>("Tag", "DynamicApiPlaylistProvider")));
                }
                // Helpful when examining log crash files
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }
            return item;
        }

        /// <summary>
        /// Gets the previous track in the playlist.
        /// </summary>
        /// <returns>A task that denotes whether the track is ready to be played.</returns>
        public Task<IPlaylistItem> PreviousAsync()
        {
            // Previous not supported for dynamic
            throw new NotSupportedException("PreviousAsync");
        }

        /// <summary>
        /// Resets the playlist to the beginning.
        /// </summary>
        public void Reset()
        {
            // The queue is recreated if missing, so Clear never runs on null.
            if (this._queue == null)
            {
                this._queue = this._bufferFactory.Create();
            }
            this._queue.Clear();
            // The size is restored to the default so the next step is computed from a full batch.
            this._queueSize = DefaultQueueSize;
        }

        public async Task RefreshAsync()
        {
            // Fill the queue
            await this.RefreshQueueAsync(DefaultQueueSize);
        }



        /// <summary>
        /// Peeks at the next track in the playlist.
        /// </summary>
        /// <param name="peekSize">The number of tracks to peek at.</param>
        /// <returns>A task, upon completion will hold an array of tracks upcoming.</returns>
        public async Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            // Peek triggers a refresh with the requested size, and may replace the queue, before
            // returning a copy.
            await this.RefreshQueueAsync(peekSize);

            return this._queue.ToList();
        }

        private async Task<IPlaylistItem> GetNextTrackAsync()
        {
            // Ensure we have a track queued
            var item = this.PopQueueTrack();

            // Track is null if queue became empty for some reason
            if (item == null)
            {
                // The queue ran dry, so one full refresh is done, and then the pop is tried once
                // more.
                Logger.Warning(this, "GetNextTrack: Not enough tracks in queue, refreshing from service");
                await this.RefreshQueueAsync(DefaultQueueSize);
                item = this.PopQueueTrack();
            }

            // Track may still be null (I.e. an empty queue was received from service)
            if (item != null)
            {
                Logger.Debug(this, "GetNextTrack: Next track is '{0}' by {1} (id:{2})", item.Name, item.ArtistName, item.StoreId);

                this.ChooseDesiredQuality(item);
            }
            else
            {
                Logger.Warning(this, "GetNextTrack: Next track is 'NULL' by NULL");
            }

            return item;
        }

        private IPlaylistItem PopQueueTrack()
        {
            // Check that the requested track is available
            using (var spinLock = new SemaphoreLock<List<IPlaylistItem>>())
            {
                // Cancel any ongoing refresh operation - current position is now wrong
                if (this._cancellationTokenSource != null)
                {
                    Logger.Info(this, "Cancelling ongoing refresh operation, as step value is now wrong");
                    // Consuming a track changes the position the in-flight refresh was computed
                    // from, so that request is abandoned.
                    this._cancellationTokenSource.Cancel();
                }


                // Get correct track
                var track = this.DequeueNextValidTrack();

                if (track != null)
                {
                    // Keep track of the recent previously served tracks for ensuring we don't get them back from the service
                    this._recentEntities = this._recentEntities.Take(4).Concat(new[] { track.StoreId }).ToList();
                }

                return track;
            }
        }

        /// <summary>
        /// Gets the next available track within the queue.
        /// Invalid tracks are skipped (I.E. they may have no URI, which can occur when a video is missing, for example).
        /// </summary>
        /// <returns>The next valid track, or null if none is left.</returns>
        private IPlaylistItem DequeueNextValidTrack()
        {
            IPlaylistItem track = this.DequeueNextTrack();

            // Invalid items are dropped from the queue as they are skipped, so they are never
            // returned again.
            while (track != null && !track.IsValid)
            {
                Logger.Warning(this, "Track '{0}' is not valid - skipping", track.Name);
                track = this.DequeueNextTrack();
            }

            return track;
        }

        private IPlaylistItem DequeueNextTrack()
        {
            // Get correct track
            IPlaylistItem track = this._queue.FirstOrDefault();

            if (track != null)
            {
                // Remove it
                this._queue.Remove(track);
            }

            return track;
        }

        private async Task RefreshQueueAsync(int size = DefaultQueueSize)
        {
            // Lets make sure that we're authenticated first
            if (await this._account.EnsureAnonStateAsync())
            {
                // Ensure that the quality is correct
                this._quality = this._storeConfiguration.IsHighQualityAudioEnabled ? SoundQuality.High : SoundQuality.Medium;
                // An existing online session is resumed. Offline mode, or no session ID, always
                // goes through the new-session path.
                if (!string.IsNullOrWhiteSpace(this.SessionId) && !this._isOffline)
                {
                    // Do we have a current session available we can reconnect to?
                    await this.GetCurrentSessionAsync(size);
                }
                else
                {
                    // No session - start a new one
                    await this.StartNewDynamicSessionAsync(size);
                }
            }
        }

        private async Task GetCurrentSessionAsync(int size, bool isRetryAttempt = false)
        {
            // Ensure we have some cached state to load
            if (this.Seeds.AnySafe())
            {
                // Ensure that the current session is still valid
                // There is a chance accounts may change, in which case the session can't be used anymore (I.E. if playlists have a different set of seeds)
                Seed userSeed = this.Seeds.FirstOrDefault(s => s.Type == SeedType.User);
                // A user seed that doesn't match the signed-in account means the stored session
                // belongs to someone else. The session is replaced by a new one seeded from the
                // current user.
                if ((userSeed != null) && (userSeed.Id != this._account.Id))
                {
                    Logger.Warning(this, "Play me session no longer valid after user account changed - restarting new session");
                    this.ClearCurrentSession();
                    // ClearCurrentSession restores the stored seeds, which are then overwritten
                    // here, so the new session is seeded only from the current account.
                    this.Seeds = new SeedCollection(new[] { Seed.FromUserId(this._account.Id) });
                    // Restart
                    await this.StartNewDynamicSessionAsync(size);
                    return;
                }
            }

            // The gap between the last batch size and what is still queued. With _queueSize 5 and
            // 2 items left, step is 3. An empty queue always fetches, even when _queueSize was
            // forced to 0 and step is not positive.
            int step = this._queueSize - this._queue.Count;
            if (step > 0 || this._queue.Count == 0)
            {
                Logger.Debug(this, "RefreshQueue: step={0}", step);

                // The token is kept in a field so PopQueueTrack can cancel this request if a track
                // is consumed while it is in flight, because the step sent would then be stale.
                this._cancellationTokenSource = new CancellationTokenSource();

                // The step value tells the service where playback has reached, so the stored
                // session advances by the items consumed since the last fetch. Medium is always
                // OR-ed into the requested qualities so a medium stream is available when
                // ChooseDesiredQuality drops High off Wi-Fi.
                var response = await this._musicClient.GetAdsPlaySessionStateAsync(this.SessionId, size, this._queueSize - this._queue.Count, this._quality | SoundQuality.Medium, this._cancellationTokenSource.Token);

                // The field is cleared after the await so a later pop does not cancel a token that
                // belongs to a finished request.
                this._cancellationTokenSource = null;

                if (response.Succeeded)
                {
                    this.UpdateQueue(response.Result.PlaySessionItems);
                }
                else
                {
                    Logger.Debug(this, "Refresh failed: {0}", response.Error);
                  
                    // A cancelled call comes from PopQueueTrack, and the next refresh recomputes
                    // the step. Nothing is recorded, so ErrorState is not set.
                    if ((response.Error is ApiCallCancelledException))
                    {
                        // Silently ignore
                    }
                    else
                    {
                        var apiCallFailedException = response.Error as ApiCallFailedException;
                        if (apiCallFailedException != null
                            && apiCallFailedException.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Session not found - start a new one
                            this.ClearCurrentSession();
                            // The server no longer knows this session. The stored station is
                            // removed, then a fresh session is started with the seeds and share ID
                            // read back from it.
                            await this.StartNewDynamicSessionAsync(size);
                        }
                        else if (!isRetryAttempt && apiCallFailedException != null && apiCallFailedException.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // WP.91804 -  obvious cause = token expiry
                            Logger.Warning(this, "Session failed due to invalid token - forcing token refresh and retry");
                            // Try a token refresh, and retry
                            if (await this._account.EnsureAnonStateAsync())
                            {
                                // The retry runs only if the token refresh reports success.
                                // Otherwise the call ends quietly, leaving the queue and
                                // ErrorState unchanged.
                                await this.GetCurrentSessionAsync(size, true);
                            }
                        }
                        else
                        {
                            this.ErrorState = response.AsGarvaToError();
                        }
                    }
                }
            }
        }

        private void ClearCurrentSession()
        {
            // Clear session
            var session = this._dataContext.RemoveDynamicStation(this.SessionId);
            // Seeds and ShareId are taken from the removed station so StartNewDynamicSessionAsync
            // can rebuild the same station without the old ID.
            this.Seeds = session.Seeds;
            this.ShareId = session.ShareId;
            // Clear ID
            this.SessionId = string.Empty;
        }

        private void UpdateQueue(IEnumerable<IPlaySessionItem> tracks)
        {
            try
            {
                using (var spinLock = new SemaphoreLock<List<IPlaylistItem>>())
                {
                    var newPlaylistItems = tracks.Select(this.ConvertPlaySessionItemToIPlaylistItem).ToList();
                    // Items served recently are dropped, so the queue can end up shorter than the
                    // batch the service returned.
                    var trackQueue = newPlaylistItems.Where(x => !this._recentEntities.Contains(x.StoreId)).ToList();

                    // The queue is replaced by a new buffer, not merged, so any items still queued
                    // before the refresh are discarded in favour of the server's view.
                    this._queue = this._bufferFactory.Create(trackQueue);

                    // The size is taken from the batch before filtering, so the next step matches
                    // what the server sent. An empty batch falls back to 5 so the next step is
                    // still positive.
                    this._queueSize = newPlaylistItems.Count > 0 ? newPlaylistItems.Count : DefaultQueueSize;

                    Logger.Debug(this, "UpdateQueue Queue = {0}", string.Join("|", this._queue));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "UpdateQueue raised exception: {0}", ex);
                if (this._errorLogStore != null)
                {
                    // Silent background logging
                    this.Dispatch.ToBackground(() => this._errorLogStore.LogAsync(ex, ErrorCategory.UnobservedTaskException, false, new KeyValuePair<string, string>("Tag", "DynamicApiPlaylistProvider")));
                }
                // Helpful when examining log crash files
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }
        }

        private IPlaylistItem ConvertPlaySessionItemToIPlaylistItem(IPlaySessionItem track)
        {
            // Items without metadata cannot be converted and abort the whole UpdateQueue call,
            // which is then logged and the old queue kept.
            if (track == null || track.Metadata == null)
            {
                throw new NullReferenceException("track");
            }

            if (track.Metadata is Product)
            {
                return new ProductPlaylistItem(track.Metadata as Product, this._quality);
            }
            else if (track.Metadata is VastAd)
            {
                return new VastAdPlaylistItem(track.Metadata as VastAd, this._quality, this._advertisingTitle);
            }

            // Metadata that is neither a product nor a VAST ad gives no playlist item.
            return null;

        }


        /// <summary>
        /// Starts a new session.
        /// </summary>
        /// <param name="size">The desired track queue size.</param>
        /// <param name="isRetryAttempt">If denoting whether this method has already been called before, and we're trying to rectify an error.</param>
        /// <returns>A task that denotes the completion of the operation.</returns>
        private async Task StartNewDynamicSessionAsync(int size, bool isRetryAttempt = false)
        {
            // Check account for station info for persisted sessions
            if (string.IsNullOrEmpty(this.SessionId))
            {
                // Get station for the account
                var stationInfo = this._dataContext.GetDynamicStation(this._account, this.Seeds, this.ShareId);
                // Offline playback never resumes a stored session. It always starts a new one so
                // the larger offline batch is requested.
                if (stationInfo != null && !string.IsNullOrEmpty(stationInfo.SessionId) && !this._isOffline)
                {
                    // Restart existing
                    Logger.Debug(this, "Restarting existing dynamic session {0}", stationInfo.SessionId);
                    this.SessionId = stationInfo.SessionId;
                    // A name given at construction takes precedence over the stored station name.
                    this._localisedPlayMeName = this._localisedPlayMeName ?? stationInfo.Name;
                    if (this._queue.IsNullOrEmpty())
                    {
                        // No tracks available yet, so need to partially query now, to get the seed data.
                        this._queueSize = 0;
                        await this.GetCurrentSessionAsync(size);
                    }
                }
                else
                {
                    Logger.Debug(this, "Starting new dynamic session");
                    // Offline mode asks for 50 items up front, because no further fetches are made
                    // while offline.
                    int queueSize = this._isOffline ? OfflineQueueSize : size;
                    AdParams adTargeting = this._advertisingController == null ? null : await this._advertisingController.GetAdParams();

                    Response<AdsPlaySessionResponse> response;
                    // A share ID takes precedence over seeds. Ad targeting is only sent on the
                    // seed path.
                    if (!string.IsNullOrEmpty(this.ShareId))
                    {
                        response = await this._musicClient.StartAdsPlaySessionAsync(queueSize, this.ShareId, this._quality | SoundQuality.Medium, this._isOffline);
                    }
                    else
                    {
                        response = await this._musicClient.StartAdsPlaySessionAsync(queueSize, this.Seeds, adTargeting, this._quality | SoundQuality.Medium, this._isOffline);
                    }

                    if (response.Succeeded)
                    {
                        Logger.Debug(this, "SessionId: {0}", response.Result.SessionId);
                        this.SessionId = response.Result.SessionId;
                        this._localisedPlayMeName = this.CreateStationName(response);
                        // The new session is persisted so it can be resumed by ID later.
                        this._dataContext.CreateDynamicStation(response.Result.SessionId, this._account, this.Seeds, this.ShareId, this._localisedPlayMeName);
                        // A thumbnail supplied at construction takes precedence over the one from
                        // the service.
                        this._thumb200Uri = this._thumb200Uri ?? response.Result.Thumb200Uri;
                        this.UpdateQueue(response.Result.PlaySessionItems);
                    }
                    else
                    {
                        var apiCallFailedException = response.Error as ApiCallFailedException;
                        if (!isRetryAttempt && apiCallFailedException != null && apiCallFailedException.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // WP.91888 - an unlikely cause = Bad token in storage
                            // Try a token refresh, and retry
                            Logger.Warning(this, "New session failed due to invalid token - forcing token refresh and retry");
                            if (await this._account.EnsureAnonStateAsync())
                            {
                                // Retried once only, and only if the token refresh succeeds.
                                await this.StartNewDynamicSessionAsync(size, true);
                            }
                        }
                        else
                        {
                            // This shouldn't happen - but in case it does...
                            this.ErrorState = response.AsGarvaToError();
                        }
                    }
                }
            }
        }

        private string CreateStationName(Response<AdsPlaySessionResponse> response)
        {
            var name = this._localisedPlayMeName;

            if (name == null)
            {
                // A share name is wrapped in the share title format. If the service gave no name,
                // the play-me translation is used instead.
                name = !string.IsNullOrEmpty(this.ShareId) ?
                    string.Format(this._mixShareTitleTranslation, response.Result.Name ?? this._playmeTranslation) :
                    response.Result.Name;
            }

            return name;
        }

        /// <summary>
        /// Chooses which sound quality should be used for the given playlist item.
        /// </summary>
        /// <param name="item">The playlist item.</param>
        private void ChooseDesiredQuality(IPlaylistItem item)
        {
            if (item == null)
            {
                return;
            }

            SoundQuality quality = this._quality;

            // High quality is used only on Wi-Fi. Any other connection type downgrades the item to
            // Medium.
            if ((this._quality == SoundQuality.High) && (this._deviceDetails.NetworkConnectionType != ConnectionType.Wifi))
            {
                quality = SoundQuality.Medium;
            }

            item.ChangeQuality(quality);
        }

        #endregion
    }
}
