using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music.Features.Data;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Radio;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists
{
    /// <summary>
    /// Plays tracks from a PlayMe dynamic session
    /// PlayMe represents its playlist to the UI with the RecentlyPlayed mixes and PlayMe mixes
    /// </summary>
    public sealed class PlayMePlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        private const int QueueSize = 5;

        private const int OfflineQueueSize = 50;

        private string _localisedPlayMeName = string.Empty;

        private ICommonMusicDataContext _dataContext;

        private IMusicClient _musicClient;

        private SoundQuality _quality;

        private IUserId _userId;

        private bool _isOffline;

        private IPlaylistBufferFactory _bufferFactory;

        private IPlaylistBuffer _queue;

        /// <summary>
        /// Initializes a new instance of the PlayMePlaylistProvider class
        /// </summary>
        /// <param name="dispatcher">The dispatcher to use for cross thread interactions</param>
        /// <param name="dataContext">Data context instance</param>
        /// <param name="musicClient">Client instance for making service requests.</param>
        /// <param name="userId">The userId to use for session requests</param>
        /// <param name="shareId">The sharedId to use for session requests</param>
        /// <param name="sessionId">The session id to use in the request to get the next track from</param>
        /// <param name="quality">The preferred sound quality to use</param>
        /// <param name="localisedPlayMeName">Localised PlayMe name</param>
        /// <param name="isOffline">Indicates if session is in offline</param>
        /// <param name="bufferFactory">Buffering strategy</param>
        public PlayMePlaylistProvider(
            IDispatcher dispatcher,
            ICommonMusicDataContext dataContext,
            IMusicClient musicClient,
            IUserId userId,
            string shareId,
            string sessionId,
            SoundQuality quality,
            string localisedPlayMeName,
            bool isOffline,
            IPlaylistBufferFactory bufferFactory) : base(dispatcher)
        {
            SetCommonValues(dataContext, musicClient, userId, quality, localisedPlayMeName, sessionId, isOffline, bufferFactory);
            // ShareId is set after the common values. Only this constructor takes a share id, and
            // the other one takes seeds instead.
            ShareId = shareId;
        }

        private string ShareId { get; set; }

        /// <summary>
        /// Initializes a new instance of the PlayMePlaylistProvider class
        /// </summary>
        /// <param name="dispatcher">The dispatcher to use for cross thread interactions</param>
        /// <param name="dataContext">Data context instance</param>
        /// <param name="musicClient">Client instance for making service requests.</param>
        /// <param name="userId">The userId to use for session requests</param>
        /// <param name="quality">The preferred sound quality to use</param>
        /// <param name="localisedPlayMeName">Localised PlayMe name</param>
        /// <param name="sessionId">The session id to use in the request to get the next track from</param>
        /// <param name="isOffline">Indicates if session is in offline</param>
        /// <param name="bufferFactory">Buffering strategy</param>
        /// <param name="seeds">A seed collection.</param>
        public PlayMePlaylistProvider(
            IDispatcher dispatcher,
            ICommonMusicDataContext dataContext,
            IMusicClient musicClient,
            IUserId userId,
            SoundQuality quality,
            string localisedPlayMeName,
            string sessionId = null,
            bool isOffline = false,
            IPlaylistBufferFactory bufferFactory = null,
            SeedCollection seeds = null) : base(dispatcher)
        {
            SetCommonValues(dataContext, musicClient, userId, quality, localisedPlayMeName, sessionId, isOffline, bufferFactory);
            Seeds = seeds;
        }

        private void SetCommonValues(
            ICommonMusicDataContext dataContext,
            IMusicClient musicClient,
            IUserId userId,
            SoundQuality quality,
            string localisedPlayMeName,
            string sessionId,
            bool isOffline,
            IPlaylistBufferFactory bufferFactory)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException("dataContext");
            }

            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            if (userId == null)
            {
                throw new ArgumentNullException("userId");
            }

            // The name is shown as the playlist Name, so whitespace-only names are rejected as
            // well.
            if (string.IsNullOrWhiteSpace(localisedPlayMeName))
            {
                throw new ArgumentException("PlayMe name cannot be empty");
            }

            _dataContext = dataContext;
            _musicClient = musicClient;
            _userId = userId;
            SessionId = sessionId;
            _localisedPlayMeName = localisedPlayMeName;
            // The default buffer factory is used when none is supplied. _queue is never null after
            // construction.
            _bufferFactory = bufferFactory ?? new DefaultPlaylistBufferFactory();
            _queue = _bufferFactory.Create();
            _quality = quality;
            _isOffline = isOffline;
            // -1 marks this as a streaming playlist with no stored id.
            Id = -1; // Don't ever save to DroneSongPersistorData.PlaylistIdKey.
        }

        /// <summary>
        /// Gets currently buffered up playlist items
        /// </summary>
        public IReadOnlyList<IPlaylistItem> Queue
        {
            get
            {
                // This returns a snapshot copy, so callers cannot change the live buffer and the
                // list does not change when the buffer is later replaced.
                return _queue.ToList();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the playlist is a streaming playlist that queries the server for 
        /// the tracks.Streaming playlists only support NextAsync and CurrentAsync methods.
        /// </summary>
        public bool IsStreamingPlaylist
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the playlist user can skip restricted.
        /// </summary>
        public bool IsSkipRestricted
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user can shuffle the playlist when it is played.
        /// </summary>
        public bool CanShuffle
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has set the playlist as shuffled.
        /// </summary>
        public bool IsShuffled
        {
            get
            {
                return false;
            }

            set
            {
                // Streaming playlists have no fixed order to shuffle, so setting this always
                // throws.
                throw new NotSupportedException("IsShuffled Not supported");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user can set the playlist to replay when it is played.
        /// </summary>
        public bool CanRepeat
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has set the playlist as replaying.
        /// </summary>
        public bool IsRepeating
        {
            get
            {
                return false;
            }

            set
            {
                // Repeat has no meaning for a server-driven stream, so setting this always throws.
                throw new NotSupportedException("IsRepeating Not supported");
            }
        }

        /// <summary>
        /// Gets the PlayMe session id to use in server requests
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Gets Id of this Playlist. For a StreamingPlaylist this value will be -1
        /// </summary>
        public int Id { get; private set; }

        /// <summary>Gets friendly name for this Playlist.</summary>
        public string Name
        {
            get
            {
                return _localisedPlayMeName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether if there is a next track
        /// </summary>
        public bool HasNext
        {
            get
            {
                // Online, the server can always supply another track, so this is always true.
                // Offline, only the tracks already buffered can be played.
                return !_isOffline || _queue.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether if there is a previous track
        /// </summary>
        public bool HasPrevious
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the error state of the most recent service request.
        /// </summary>
        public GarvaToErrorState ErrorState { get; private set; }

        /// <summary>
        /// Gets the Seeds for this playlist.
        /// </summary>
        public SeedCollection Seeds { get; private set; }

        /// <summary>
        /// Gets next track to play
        /// </summary>
        /// <returns>
        /// The next track in the playlist.
        /// </returns>
        public async Task<IPlaylistItem> NextAsync()
        {
            try
            {
                // Next and Current share one sync object, so a refresh started by one cannot
                // overlap a refresh started by the other.
                using (new PlayMeNextSemaphoreSync())
                {
                    // With no session id, null is returned instead of a new session being started.
                    // A session is first established through initialisation or RefreshAsync.
                    if (string.IsNullOrEmpty(this.SessionId))
                    {
                        return null;
                    }

                    return await GetNextTrack();
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }

            return null;
        }

        /// <summary>
        /// Gets current track
        /// </summary>
        /// <returns>
        /// The current track in the playlist.
        /// </returns>
        public async Task<IPlaylistItem> CurrentAsync()
        {
            try
            {
                using (new PlayMeNextSemaphoreSync())
                {
                    if (string.IsNullOrEmpty(this.SessionId))
                    {
                        return null;
                    }

                    // The current track is the head of the queue and is not removed. The queue is
                    // refreshed only when it is empty.
                    if (_queue.Count == 0)
                    {
                        await RefreshQueue();
                    }

                    return _queue.FirstOrDefault();
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }

            return null;
        }

        /// <summary>
        /// Previous track is unsupported by streaming playlists.
        /// </summary>
        /// <returns>Nothing.</returns>
        public Task<IPlaylistItem> PreviousAsync()
        {
            // Played tracks are popped from the buffer and not kept, so there is nothing to go
            // back to.
            throw new NotSupportedException("PreviousAsync");
        }

        /// <summary>
        /// Reset to beginning of playlist
        /// </summary>
        public void Reset()
        {
            // The buffer may have been replaced or left unset, so one is created before clearing.
            // After this, the next request refetches from the server.
            if (_queue == null)
            {
                _queue = _bufferFactory.Create();
            }

            _queue.Clear();
        }

        private async Task<IPlaylistItem> GetNextTrack()
        {
            // A track is popped first, and the server is called only when the queue is empty. If
            // the refresh yields nothing, null is returned.
            var track = this.PopQueueTrack();
            if (track == null)
            {
                Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog(
                    "PlayMePlaylistProvider", 
                    "GetNextTrack: Not enough tracks in queue, refreshing from service");
                await this.RefreshQueue();
                track = PopQueueTrack();
            }

            if (track != null)
            {
                Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog(
                    "PlayMePlaylistProvider",
                    "GetNextTrack: Next track is '{0}' by {1}",
                    track.Name,
                    track.ArtistName);
            }
            else
            {
                Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog(
                    "PlayMePlaylistProvider",
                    "GetNextTrack: Next track is 'NULL' by NULL");
            }

            return track;
        }

        private IPlaylistItem PopQueueTrack()
        {
            using (var sync = new SemaphoreLock<List<IPlaylistItem>>())
            {
                var track = _queue.FirstOrDefault();
                if (track != null)
                {
                    _queue.Remove(track);
                }

                return track;
            }
        }

        private async Task RefreshQueue()
        {
            // Offline sessions always start a fresh session rather than resuming one, so each
            // refresh gets a full batch of OfflineQueueSize tracks.
            if (string.IsNullOrWhiteSpace(SessionId) || _isOffline)
            {
                await this.StartNewDynamicSession();
            }
            else
            {
                await this.GetCurrentSession();
            }
        }

        private async Task GetCurrentSession()
        {
            // Tracks to request from the session state, ordered by how many tracks have been taken
            // off the queue since the server's last batch. With InitialCount 5 and Count 2, step
            // is 3, so three played tracks are reported. A buffer with no InitialCount asks for a
            // full QueueSize of 5.
            int step = _queue.InitialCount > 0 ? _queue.InitialCount - _queue.Count : QueueSize;

            Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog(
                "PlayMePlaylistProvider",
                "RefreshQueue: step={0}", 
                step);

            // A step of zero means nothing has been taken since the last batch, so no request is
            // made and the queue stays as it is.
            if (step > 0)
            {
                var response = await _musicClient.GetPlaySessionStateAsync(SessionId, QueueSize, step, this._quality);

                if (response.Succeeded)
                {
                    this.UpdateQueue(response.Result.Songs);
                }
                else
                {
                    var ex = response.Error as ApiCallFailedException;

                    // A 404 means the server no longer knows this session. The cached station is
                    // dropped and a new one is started, so that playback resumes without the
                    // caller seeing an error.
                    if (ex != null && ex.StatusCode == HttpStatusCode.NotFound)
                    {
                        // This has to run before StartNewDynamicSession, because that method does
                        // nothing while SessionId is non-empty. ClearCurrentSession sets SessionId
                        // to empty and restores Seeds and ShareId for the restart.
                        await ClearCurrentSession();
                        await StartNewDynamicSession();
                    }
                    else
                    {
                        // Only the error state is recorded. The queue is not touched, so whatever
                        // tracks are still buffered can still be played.
                        this.ErrorState = (GarvaToErrorState)response.AsGarvaToError();
                    }
                }
            }
        }

        private async Task ClearCurrentSession()
        {
            // Reset these so we start a new dynamic station again
            var data = await _dataContext.RemoveDynamicStationAsync(SessionId);
            Seeds = data.Seeds;
            ShareId = data.ShareId;
            SessionId = String.Empty;
        }

        private void UpdateQueue(IEnumerable<Product> tracks)
        {
            try
            {
                using (var sync = new SemaphoreLock<List<IPlaylistItem>>())
                {
                    var products = tracks.ToList();
                    Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog(
                        "PlayMePlaylistProvider",
                        "UpdateQueue called with {0} tracks: {1}", 
                        products.Count,
                        string.Join("|", products.Select(t => t.Name)));

                    // The buffer is replaced, not appended to. Any tracks still queued are
                    // discarded in favour of the server's list, and the new buffer's InitialCount
                    // is the basis for the next step calculation.
                    this._queue = _bufferFactory.Create(products.Select(this.ConvertProductToIPlaylistItem));
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }
        }

        private IPlaylistItem ConvertProductToIPlaylistItem(Product track)
        {
            return new ProductPlaylistItem(track, _quality);
        }

        private async Task StartNewDynamicSession()
        {
            // This does nothing while a session id is set. Callers that need a new session must
            // clear SessionId first.
            if (string.IsNullOrEmpty(SessionId))
            {
                string sessionId = await this._dataContext.GetDynamicStationAsync(this._userId, this.Seeds, this.ShareId);

                // Restart existing session
                if (!string.IsNullOrEmpty(sessionId) && !_isOffline)
                {
                    Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog("PlayMePlaylistProvider", "Restarting existing dynamic session {0}", sessionId);
                    SessionId = sessionId;
                    // Session state is fetched only when nothing is buffered. This keeps a resumed
                    // session from replacing tracks that are already queued.
                    if (_queue.IsNullOrEmpty())
                    {
                        // Get the queued tracks but skip any reported in this request
                        await GetCurrentSession();
                    }
                }
                else
                {
                    Nokia.Music.Features.Utilities.Logging.Logger.Instance.WriteLog("PlayMePlaylistProvider", "Starting new dynamic session");

                    // Offline asks for 50 tracks and online for 5. The offline batch has to last
                    // because HasNext then depends only on the buffer.
                    var count = _isOffline ? OfflineQueueSize : QueueSize;
                    Response<PlaySessionResponse> response;
                    // A share id takes precedence over seeds when starting a session.
                    if (!string.IsNullOrEmpty(this.ShareId))
                    {
                        response =
                            await this._musicClient.StartPlaySessionAsync(
                                count,
                                ShareId,
                                this._quality,
                                _isOffline);
                    }
                    else
                    {
                        response =
                            await this._musicClient.StartPlaySessionAsync(
                                count,
                                this.Seeds,
                                this._quality,
                                _isOffline);
                    }

                    if (response.Succeeded)
                    {
                        // Add SessionId to cache, SessionId has been changed by server.
                        await this._dataContext.CreateDynamicStationAsync(response.Result.SessionId, this._userId, this.Seeds, this.ShareId);

                        Logger.Instance.WriteLog("PlayMePlaylistProvider", "SessionId: {0}", response.Result.SessionId);

                        this.SessionId = response.Result.SessionId;
                        this.UpdateQueue(response.Result.Songs);
                    }
                    else
                    {
                        ErrorState = (GarvaToErrorState)response.AsGarvaToError();
                    }
                }
            }
        }

        /// <summary>
        /// Performs internal initialisation on a background thread, returns true when complete
        /// </summary>
        /// <returns>
        /// Returns true when completed
        /// </returns>
        protected override async Task<bool> InitialiseCore()
        {
            await RefreshQueue();
            // Initialisation succeeds only if at least one track was buffered. A failed service
            // call leaves ErrorState set and returns false.
            return !_queue.IsNullOrEmpty();
        }

        /// <summary>
        /// Refreshes the queue
        /// </summary>
        /// <returns>
        /// Task that represents this operation
        /// </returns>
        public async Task RefreshAsync()
        {
            // Unlike Next and Current, this is not wrapped in the PlayMe sync object or in
            // exception handling.
            await RefreshQueue();
        }
    }
}
