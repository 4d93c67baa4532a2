using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Private.Types.Advertising.Vast;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Private.Types.Radio;
using Nokia.Music.Types;

namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    /// <summary>
    /// Streams a radio mix through a play session of the music service. The session is started
    /// from the mix's seeds (or its share id), remembered in the music database so the same mix
    /// resumes the same session, and read a few tracks at a time into a queue. Adverts the
    /// session carries are queued between the tracks. A provider can be prepared ahead of use
    /// (InitialiseForCache) and handed out later (MakeActive).
    /// </summary>
    public sealed class DynamicApiPlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        private const int DefaultQueueSize = 5;
        private const int OfflineQueueSize = 50;

        /// <summary>
        /// How many recently played tracks are kept out of a refreshed queue.
        /// </summary>
        private const int RecentEntityCount = 5;

        private readonly IMusicDataContext _dataContext;
        private readonly IMusicClient _musicClient;
        private readonly IAccount _account;
        private readonly IAccountInfo _accountInfo;
        private readonly ISoundQualitySelector _soundQualitySelector;
        private readonly IErrorLogStore _errorLogStore;
        private readonly IAdvertisingController _advertisingController;
        private readonly IPlaylistBufferFactory _bufferFactory;
        private readonly SemaphoreSlim _queueLock = new SemaphoreSlim(1);

        private IList<IPlaylistItem> _queue;
        private List<string> _recentEntities = new List<string>();
        private int _queueSize = DefaultQueueSize;

        /// <summary>
        /// Set when the service gave no more tracks: the session has ended.
        /// </summary>
        private bool _sessionEnded;
        private SoundQuality _quality = SoundQuality.High;
        private bool _isOffline;
        private string _shareId;

        public DynamicApiPlaylistProvider(IDispatcher dispatcher, IMusicDataContext dataContext, IMusicClient musicClient, IAccount account, IAccountInfo accountInfo,
            ISoundQualitySelector soundQualitySelector, IErrorLogStore errorLogStore, IAdvertisingController advertisingController = null, IPlaylistBufferFactory bufferFactory = null)
            : base(dispatcher)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException("dataContext");
            }

            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _dataContext = dataContext;
            _musicClient = musicClient;
            _account = account;
            _accountInfo = accountInfo;
            _soundQualitySelector = soundQualitySelector;
            _errorLogStore = errorLogStore;
            _advertisingController = advertisingController;
            _bufferFactory = bufferFactory ?? new DefaultPlaylistBufferFactory();
            _queue = _bufferFactory.Create();
        }

        public event EventHandler<EventArgs> PlaylistUpdated;

        /// <summary>
        /// Gets a copy of the tracks queued to play next.
        /// </summary>
        public IReadOnlyList<IPlaylistItem> Queue
        {
            get { return _queue.ToList(); }
        }

        public ErrorState ErrorState { get; private set; }

        public string Name { get; private set; }

        public bool IsPreReleaseContent { get; private set; }

        public string SessionId { get; private set; }

        public SeedCollection Seeds { get; private set; }

        public Uri Thumb200Uri { get; private set; }

        public bool IsStreamingPlaylist
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether skips count against the user's skip limit; they do for radio.
        /// </summary>
        public bool IsSkipRestricted
        {
            get { return true; }
        }

        public bool IsRestoring { get; set; }

        /// <summary>
        /// Gets whether the session can give another track (a radio session can until it fails or
        /// the service has no more).
        /// </summary>
        public bool HasNext
        {
            get { return ErrorState == ErrorState.None && !_sessionEnded; }
        }

        public bool AutoPlayTrack
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether the provider can go back; radio sessions only go forward.
        /// </summary>
        public bool HasPrevious
        {
            get { return false; }
        }

        public UserEventPlayType PlayType
        {
            get { return _isOffline ? UserEventPlayType.Offline : UserEventPlayType.Radio; }
        }

        /// <summary>
        /// Gets whether this provider is the one playing (rather than one prepared in advance).
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Takes the mix to play: its seeds (or share id), name, artwork and whether it is being
        /// taken offline.
        /// </summary>
        public void SetPlayable(RadioPlayable playable)
        {
            if (playable == null)
            {
                return;
            }

            Seeds = playable.Data;
            _shareId = playable.ShareId;
            Name = playable.Name;
            Thumb200Uri = playable.Thumb200Uri;
            IsPreReleaseContent = playable.PreRelease;
            _isOffline = playable.IsOfflineDownload;
            IsActive = true;
        }

        /// <summary>
        /// Prepares the session and the first tracks before the provider is needed; the provider
        /// stays inactive until <see cref="MakeActive"/>.
        /// </summary>
        public async Task InitialiseForCache()
        {
            IsActive = false;
            try
            {
                await InitialiseAsync();
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Preparing the radio session failed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Hands a prepared provider to the player.
        /// </summary>
        public void MakeActive()
        {
            IsActive = true;
            OnPlaylistUpdated();
        }

        public async Task<IPlaylistItem> FetchNextAsync()
        {
            await _queueLock.WaitAsync();
            try
            {
                if (_queue.Count == 0)
                {
                    await RefreshQueueCoreAsync(DefaultQueueSize);
                }

                IPlaylistItem item = _queue.FirstOrDefault(i => i.IsValid);
                ChooseDesiredQuality(item);
                return item;
            }
            finally
            {
                _queueLock.Release();
            }
        }

        public async Task<IPlaylistItem> NextAsync()
        {
            try
            {
                await _queueLock.WaitAsync();
                try
                {
                    IPlaylistItem item = DequeueNextValidTrack();
                    if (item == null)
                    {
                        Logger.Warning(this, "NextAsync: no tracks queued, refreshing from the service");
                        await RefreshQueueCoreAsync(DefaultQueueSize);
                        item = DequeueNextValidTrack();
                    }

                    if (item != null)
                    {
                        _recentEntities = _recentEntities.Concat(new[] { item.StoreId }).Reverse().Take(RecentEntityCount).Reverse().ToList();
                        ChooseDesiredQuality(item);
                    }

                    return item;
                }
                finally
                {
                    _queueLock.Release();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "NextAsync raised exception: {0}", ex);
                if (_errorLogStore != null)
                {
                    Dispatch.ToBackground(() => _errorLogStore.LogAsync(ex, ErrorCategory.UnobservedTaskException, false, new KeyValuePair<string, string>("Tag", "DynamicApiPlaylistProvider")));
                }

                return null;
            }
        }

        public Task<IPlaylistItem> PreviousAsync()
        {
            // A radio session has no way back.
            return Task.FromResult<IPlaylistItem>(null);
        }

        public async Task RefreshAsync(bool forceRefresh = false, bool newSession = false)
        {
            await _queueLock.WaitAsync();
            try
            {
                if (newSession && !string.IsNullOrEmpty(SessionId))
                {
                    ClearCurrentSession();
                }

                if (newSession)
                {
                    _sessionEnded = false;
                }

                if (forceRefresh || newSession)
                {
                    _queue.Clear();
                }

                await RefreshQueueCoreAsync(DefaultQueueSize);
            }
            finally
            {
                _queueLock.Release();
            }
        }

        public void Reset()
        {
            _queue.Clear();
            _queueSize = DefaultQueueSize;
        }

        public async Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            await _queueLock.WaitAsync();
            try
            {
                if (_queue.Count < peekSize)
                {
                    await RefreshQueueCoreAsync(peekSize);
                }

                return _queue.Take(peekSize).ToList();
            }
            finally
            {
                _queueLock.Release();
            }
        }

        /// <summary>
        /// The restored track was playing when the app stopped; it is kept out of the next tracks.
        /// </summary>
        public void SetRestoredItem(IPlaylistItem item)
        {
            if (item != null && !string.IsNullOrEmpty(item.StoreId))
            {
                _recentEntities.Add(item.StoreId);
            }
        }

        /// <summary>
        /// The sound quality allowed may have changed (e.g. Wi-Fi lost), so queued links are
        /// dropped and fetched again.
        /// </summary>
        public void SourceChanged()
        {
            _queue.Clear();
        }

        /// <summary>
        /// An expired stream is handled by fetching the queue again.
        /// </summary>
        public bool HandleError(ErrorState error)
        {
            if (error == ErrorState.StreamExpired)
            {
                _queue.Clear();
                return true;
            }

            return false;
        }

        protected override async Task<bool> InitialiseCore()
        {
            await _queueLock.WaitAsync();
            try
            {
                await RefreshQueueCoreAsync(_isOffline ? OfflineQueueSize : DefaultQueueSize);
                return _queue.Count > 0;
            }
            finally
            {
                _queueLock.Release();
            }
        }

        private IPlaylistItem DequeueNextValidTrack()
        {
            IPlaylistItem track = _queue.FirstOrDefault();
            while (track != null)
            {
                _queue.Remove(track);
                if (track.IsValid)
                {
                    return track;
                }

                Logger.Warning(this, "Track '{0}' is not valid - skipping", track.Name);
                track = _queue.FirstOrDefault();
            }

            return null;
        }

        private async Task RefreshQueueCoreAsync(int size)
        {
            if (_sessionEnded)
            {
                return;
            }

            AuthResult auth = await _account.ToStateAsync(AccountStateRequirement.Anonymous);
            if (auth == null || auth.Status != AuthStatus.Ok)
            {
                Logger.Warning(this, "No account to play radio with");
                ErrorState = ErrorState.AccessDenied;
                return;
            }

            _quality = _soundQualitySelector != null ? _soundQualitySelector.RequestQuality(SoundQuality.High) : SoundQuality.High;
            if (!string.IsNullOrWhiteSpace(SessionId) && !_isOffline)
            {
                await GetCurrentSessionAsync(size, false);
            }
            else
            {
                await StartSessionAsync(size, false);
            }
        }

        private async Task GetCurrentSessionAsync(int size, bool isRetryAttempt)
        {
            // The step tells the service how many tracks were taken since the last page it gave, so
            // the stored session moves on to where playback has reached.
            int step = _queueSize - _queue.Count;
            if (step <= 0 && _queue.Count > 0)
            {
                return;
            }

            var response = await _musicClient.GetAdsPlaySessionStateAsync(SessionId, size, Math.Max(step, 0), _quality);
            if (response.Succeeded)
            {
                if (response.Result.PlaySessionItems == null || !response.Result.PlaySessionItems.Any())
                {
                    // The service has no more tracks for this session: it ends here.
                    Logger.Info(this, "Dynamic session {0} has no more tracks", SessionId);
                    _sessionEnded = true;
                    ClearCurrentSession();
                }

                UpdateQueue(response.Result.PlaySessionItems);
                return;
            }

            if (response.Error is ApiCallCancelledException)
            {
                return;
            }

            var failure = response.Error as ApiCallFailedException;
            if (failure != null && failure.StatusCode == HttpStatusCode.NotFound)
            {
                // The service has dropped the session: a new one is started from the same seeds.
                ClearCurrentSession();
                await StartSessionAsync(size, false);
            }
            else if (!isRetryAttempt && failure != null && failure.StatusCode == HttpStatusCode.Unauthorized)
            {
                Logger.Warning(this, "Session failed due to invalid token - refreshing and retrying");
                await GetCurrentSessionAsync(size, true);
            }
            else
            {
                ErrorState = response.AsGarvaToError();
            }
        }

        private async Task StartSessionAsync(int size, bool isRetryAttempt)
        {
            if (!string.IsNullOrEmpty(SessionId))
            {
                return;
            }

            var stationInfo = _isOffline ? null : _dataContext.GetDynamicStation(_accountInfo, Seeds, _shareId);
            if (stationInfo != null && !string.IsNullOrEmpty(stationInfo.SessionId))
            {
                Logger.Debug(this, "Resuming dynamic session {0}", stationInfo.SessionId);
                SessionId = stationInfo.SessionId;
                Name = Name ?? stationInfo.Name;
                _queueSize = 0;
                await GetCurrentSessionAsync(size, false);
                return;
            }

            int queueSize = _isOffline ? OfflineQueueSize : size;
            AdParams adTargeting = _advertisingController == null ? null : await _advertisingController.GetAdParams();
            var response = !string.IsNullOrEmpty(_shareId)
                ? await _musicClient.StartAdsPlaySessionAsync(queueSize, _shareId, _quality, _isOffline)
                : await _musicClient.StartAdsPlaySessionAsync(queueSize, Seeds, adTargeting, _quality, _isOffline);

            if (response.Succeeded)
            {
                SessionId = response.Result.SessionId;
                Name = Name ?? response.Result.Name;
                Thumb200Uri = Thumb200Uri ?? response.Result.Thumb200Uri;
                if (!_isOffline)
                {
                    _dataContext.CreateDynamicStation(SessionId, _accountInfo, Seeds, _shareId, Name);
                }

                UpdateQueue(response.Result.PlaySessionItems);
                return;
            }

            var failure = response.Error as ApiCallFailedException;
            if (!isRetryAttempt && failure != null && failure.StatusCode == HttpStatusCode.Unauthorized)
            {
                Logger.Warning(this, "New session failed due to invalid token - retrying");
                await StartSessionAsync(size, true);
            }
            else
            {
                ErrorState = response.AsGarvaToError();
            }
        }

        private void ClearCurrentSession()
        {
            var session = _dataContext.RemoveDynamicStation(SessionId);
            if (session != null)
            {
                Seeds = session.Seeds ?? Seeds;
                _shareId = session.ShareId ?? _shareId;
            }

            SessionId = string.Empty;
        }

        private void UpdateQueue(IEnumerable<IPlaySessionItem> tracks)
        {
            List<IPlaylistItem> items = (tracks ?? Enumerable.Empty<IPlaySessionItem>())
                .Select(ToPlaylistItem)
                .Where(i => i != null)
                .ToList();
            _queue = _bufferFactory.Create(items.Where(i => !_recentEntities.Contains(i.StoreId)));
            _queueSize = items.Count > 0 ? items.Count : DefaultQueueSize;
            ErrorState = ErrorState.None;
            OnPlaylistUpdated();
        }

        private IPlaylistItem ToPlaylistItem(IPlaySessionItem track)
        {
            if (track == null || track.Metadata == null)
            {
                return null;
            }

            var product = track.Metadata as Product;
            if (product != null)
            {
                return new ProductPlaylistItem(product, _quality);
            }

            var ad = track.Metadata as VastAd;
            return ad != null ? new VastAdPlaylistItem(ad, Name) : null;
        }

        private void ChooseDesiredQuality(IPlaylistItem item)
        {
            if (item != null)
            {
                item.ChangeQuality(_soundQualitySelector != null ? _soundQualitySelector.RequestQuality(_quality) : _quality);
            }
        }

        private void OnPlaylistUpdated()
        {
            EventHandler<EventArgs> handler = PlaylistUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
