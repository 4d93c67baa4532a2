/*
 * Sits between a media player and the active playlist provider: it supplies the player with tracks
 * on request, and it turns player events into analytics, advertising updates, notifications and
 * its own re-raised events. It also keeps one shared PlayerDetails snapshot current. Initialise
 * must run first, because it creates that snapshot and subscribes to the player; Launch then
 * builds and initialises a provider from a JSON playable, and Restore relaunches the stored one.
 * Skip permission combines the provider's restriction with a skip-limit model, and those figures
 * are copied into the snapshot whenever skips, configuration or the provider change. Several
 * handlers run work on thread-pool tasks, so the provider can become null between calls.
 */
namespace GarvaTo.Features.Playback
{
    using System;
    using System.Threading.Tasks;
    using GarvaTo.Features.Advertising;
    using GarvaTo.Features.Analytics;
    using GarvaTo.Features.Analytics.Collectors;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Player;
    using GarvaTo.Features.Playables;
    using GarvaTo.Features.Account;
    using GarvaTo.Features.Playlists.PlaylistProviders;
    using GarvaTo.Features.Thumbs;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private.Commands;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Playlists;
    using Nokia.Music.Types;
    using GarvaTo.Features.Playlists.Types;
    using Newtonsoft.Json.Linq;

    public class PlayerProcess
    {
        /// <summary>
        /// Number of back-to-back errors the provider may absorb before one is surfaced: with 5,
        /// errors one to four each skip forward and the fifth raises Error. The count resets only
        /// when playback starts.
        /// </summary>
        private const int ConsecutiveErrorLimit = 5;
        private readonly IAdvertisingController _advertisingController;
        private IUserConfig _userConfig;

        private IDeviceDetails _deviceDetails;

        private IPlaylistProviderFactory _playlistProviderFactory;
        private IAccount _account;
        private IAnalyticsProperties _analyticsProperties;
        private IPlayableRestore _playableRestore;
        private IPlayableFactory _playableFactory;
        private IPlaybackAnalyticsCollector _playbackAnalyticsCollector;
        private IPlaybackNotifications _notifications;
        /// <summary>
        /// Set at the end of the background task in InitializeUser, after which further calls
        /// return at once.
        /// </summary>
        private bool _userInitialized = false;
        private IBacgkroundTimingCollectionFactory _backgroundTimingCollectionFactory;
        /// <summary>
        /// True once playback has actually started for the current mix; Launch reads it to decide
        /// whether stopping the old mix is reported as a Stop action, then clears it.
        /// </summary>
        private bool _playSessionInProgress;
        private IFileOperations _fileOperations;

        /// <summary>
        /// Counts errors the provider accepted since playback last started; compared against
        /// ConsecutiveErrorLimit in MediaPlayer_Error.
        /// </summary>
        private int _consecutiveErrorCount;

        public event EventHandler<ErrorServiceEventArgs> Error;
        public event EventHandler<MediaPlayerEventArgs<PlayerState>> PlayerStateChanged;
        public event EventHandler<MediaPlayerEventArgs<IPlaylistItem>> CurrentTrackChanged;
        public event EventHandler UserConfigUpdated;
        public event EventHandler TrackEnd;
        public event EventHandler PlaybackStarted;
        public event EventHandler<MediaPlayerEventArgs<int>> BpmChanged;

        public event EventHandler NextTrackArtworkChanged;

        public event EventHandler<ThumbsEventArgs> PreferencesChanged;

        /// <summary>
        /// Only stores the dependencies; no player events are hooked and no player details exist
        /// until Initialise is called.
        /// </summary>
        public PlayerProcess(
            IMediaPlayer mediaPlayer,
            IAdvertisingController advertisingController,
            IUserConfig userConfig,
            IBacgkroundTimingCollectionFactory backgroundTimingCollectionFactory,
            IDeviceDetails deviceDetails,
            IPlaylistProviderFactory playlistProviderFactory,
            ISkipLimitModel skipLimitModel,
            IAccount account,
            IAnalyticsProperties analyticsProperties,
            IPlayableRestore playableRestore,
            IPlayableFactory playableFactory,
            IPlaybackAnalyticsCollector playbackAnalyticsCollector,
            IPlaybackNotifications notifications,
            IThumbs preferencesModel,
            IFileOperations fileOperations)
        {
            MediaPlayer = mediaPlayer;
            _advertisingController = advertisingController;
            _userConfig = userConfig;
            _backgroundTimingCollectionFactory = backgroundTimingCollectionFactory;
            _deviceDetails = deviceDetails;
            _playlistProviderFactory = playlistProviderFactory;
            SkipLimitModel = skipLimitModel;
            _account = account;
            _analyticsProperties = analyticsProperties;
            _playableRestore = playableRestore;
            _playableFactory = playableFactory;
            _playbackAnalyticsCollector = playbackAnalyticsCollector;
            _notifications = notifications;
            PreferencesModel = preferencesModel;
            _fileOperations = fileOperations;
        }

        public IPlaylistProvider PlaylistProvider { get; protected set; }

        public IMediaPlayer MediaPlayer { get; protected set; }

        /// <summary>
        /// Mutable snapshot written only by this class; PlayerDetails exposes the same object
        /// through its read-only interface.
        /// </summary>
        public PlayerDetails CurrentPlayerDetails { get; protected set; }

        public IPlayerDetails PlayerDetails
        {
            get
            {
                return CurrentPlayerDetails;
            }
        }

        public IThumbs PreferencesModel { get; protected set; }

        public IPlayable CurrentPlayable { get; protected set; }

        public ISkipLimitModel SkipLimitModel { get; protected set; }

        /// <summary>
        /// Restricted only when the skip-limit model says so and the provider either is absent or
        /// reports restriction; a provider whose IsSkipRestricted is false lifts every limit. With
        /// no provider, the model alone decides.
        /// </summary>
        public bool IsSkipRestricted
        {
            get
            {
                return (PlaylistProvider == null || PlaylistProvider.IsSkipRestricted) && SkipLimitModel.IsSkipRestricted(PlayerDetails);
            }
        }

        /// <summary>
        /// Must be called before Launch, Stop or any handler runs, because those dereference
        /// CurrentPlayerDetails. Each call subscribes the handlers again, so a second call would
        /// make them run twice per event.
        /// </summary>
        public void Initialise(IDispatcher dispatcher = null)
        {
            // this player details object can be accessed from outside of the play thread and therefore
            // needs to be marshalled
            CurrentPlayerDetails = dispatcher == null ? new PlayerDetails() : new PlayerDetails(dispatcher);

            var theMediaPlayer = MediaPlayer;

            // desired buffer size in milliseconds.
            theMediaPlayer.NetBufferLength = 10000;

            // milliseconds of audio data to preload before starting the stream.
            theMediaPlayer.NetPreBufferLength = 20;

            // milliseconds before a read from the stream stops with a timeout error.
            theMediaPlayer.ReadTimeout = 10000;

            theMediaPlayer.StateChanged += MediaPlayer_StateChanged;
            theMediaPlayer.Error += MediaPlayer_Error;
            theMediaPlayer.TrackEnd += MediaPlayer_TrackEnd;
            theMediaPlayer.CurrentTrackChanged += MediaPlayer_CurrentTrackChanged;
            theMediaPlayer.PlaybackStarted += MediaPlayer_PlaybackStarted;
            theMediaPlayer.PlaybackTrackRequested += MediaPlayer_PlaybackTrackRequested;
            theMediaPlayer.CacheTrackRequested += MediaPlayer_CacheTrackRequested;
            theMediaPlayer.BpmChanged += MediaPlayer_BpmChanged;
            // The delegate calls GetCurrentPlayPosition, so the advertising controller reads
            // whichever MediaPlayer is current at the time it asks.
            _advertisingController.RegisterPlayPostionMethod(() => GetCurrentPlayPosition());
            _notifications.Clear();
            PreferencesModel.OnThumbChange += PreferencesModel_OnThumbChange;
            PreferencesModel.OnSkip += PreferencesModel_OnSkip;
        }

        /// <summary>
        /// Only thumb changes that carry an action are recorded; the action value is cast straight
        /// to PlayerAction, so the two enums must share numeric values. The notification refresh
        /// and the re-raised event follow the analytics record.
        /// </summary>
        void PreferencesModel_OnThumbChange(object sender, ThumbsEventArgs e)
        {
            if (e.Action.HasValue)
            {
                this._playbackAnalyticsCollector.RecordPlayerActionChange(
                    (PlayerAction)e.Action.Value,
                    this.PlayerDetails,
                    TimeSpan.Zero,
                    PlaylistProvider);
                if (MediaPlayer != null)
                {
                    _notifications.Update(BuildInfo(MediaPlayer.CurrentTrack), true);
                }

                PreferencesChanged.SafeInvoke(this, e);
            }
        }

        /// <summary>
        /// Skip requests from the preferences model are dropped when restricted; SkipForward checks
        /// again and also needs a loaded track.
        /// </summary>
        void PreferencesModel_OnSkip(object sender, EventArgs e)
        {
            if (!IsSkipRestricted)
            {
                this.SkipForward();
            }
        }

        public void MediaPlayer_BpmChanged(object sender, MediaPlayerEventArgs<int> e)
        {
            BpmChanged.SafeInvoke(this, e);
        }

        /// <summary>
        /// The player asks for the upcoming item ahead of time; the task is left null when no
        /// provider is set.
        /// </summary>
        void MediaPlayer_CacheTrackRequested(object sender, TaskEventArgs<IPlaylistItem> e)
        {
            if (PlaylistProvider == null)
            {
                e.Task = null;
                return;
            }

            e.Task = PlaylistProvider.FetchNextAsync();
        }

        /// <summary>
        /// Supplies the task the player awaits for its next track: a restore of the stored track,
        /// the previous item or the next one, in that order of precedence.
        /// </summary>
        void MediaPlayer_PlaybackTrackRequested(object sender, TrackEventArgs e)
        {
            if (PlaylistProvider == null)
            {
                e.Task = null;
                return;
            }

            // if we're restoring the track, check to see if we have that specific track in the queue first
            if (e.IsRestoring)
            {
                e.Task = _playableRestore.RestoreTrackAsync(PlaylistProvider);
            }
            else
            {
                // otherwise fetch the next track in the queue
                e.Task = e.Previous ? PlaylistProvider.PreviousAsync() : PlaylistProvider.NextAsync();
            }

            // AutoPlay is a delegate, so the provider's value is read when the player calls it
            // rather than now.
            e.AutoPlay = () => PlaylistProvider.AutoPlayTrack;
        }

        /// <summary>
        /// A successful start clears the error streak, marks the session as in progress for Launch,
        /// and records a Play action before listeners are told.
        /// </summary>
        void MediaPlayer_PlaybackStarted(object sender, EventArgs e)
        {
            this._consecutiveErrorCount = 0;
            this._playSessionInProgress = true;
            FirePlayerAction(PlayerAction.Play);
            PlaybackStarted.SafeInvoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Notifications and listeners are updated before the advertising controller hears of the
        /// new state.
        /// </summary>
        void MediaPlayer_StateChanged(object sender, MediaPlayerEventArgs<PlayerState> e)
        {
                Logger.Debug(this, "MediaPlayer_StateChanged");
                this.OnPlayerStateChanged(e.Data, e.IsRestoring);
                this.RaiseAdvertisingActionChange(PlayerDetails, e.Data);
        }

        void MediaPlayer_Error(object sender, MediaPlayerEventArgs<MediaPlayerError> e)
        {
            // Configuration errors are only logged; listeners never see them.
            if (e.Data.ErrorState == ErrorState.Configuration)
            {
                // we can treat configuration errors internally.
                Logger.Warning(this, "MediaPlayer_Error, Configuration error occured. code: {0}", e.Data.Code);
                return;
            }

            // When the provider accepts the error, playback moves on to the next track instead of
            // surfacing it, up to the limit. The count rises even if SkipForward then refuses to
            // skip because of restrictions or no loaded track.
            if (this.PlaylistProvider != null && this.PlaylistProvider.HandleError(e.Data.ErrorState))
            {
                // we trust the playlist to handle the error internally.
                var count = ++this._consecutiveErrorCount;
                if (count < ConsecutiveErrorLimit)
                {
                    Logger.Info(this, "Playlist provider was able to recover from error.");

                    this.SkipForward();
                    return;
                }

                // Falls through to raise the error; the count stays at or above the limit until
                // playback starts again, so later accepted errors also surface.
                Logger.Info(this, "Too many consecutive recoverable errors occurred - showing error");
            }

            this.OnError(e.Data.ErrorState, e.Data.Code);
        }

        /// <summary>
        /// Records completion first; with a next item the player advances, otherwise it rewinds to
        /// zero and stays paused on the last track.
        /// </summary>
        void MediaPlayer_TrackEnd(object sender, EventArgs e)
        {
            FirePlayerAction(PlayerAction.Complete);
            TrackEnd.SafeInvoke(this, EventArgs.Empty);
            if (this.PlaylistProvider.HasNext)
            {
                this.MediaPlayer.SkipNext();
                return;
            }

            MediaPlayer.CurrentPosition = 0;
            MediaPlayer.Pause();
        }

        /// <summary>
        /// Thumbs are reset before listeners hear of the change, so they never see the previous
        /// track's thumb state; metadata and the timing collector follow. The store and refresh
        /// tasks are not awaited, so the catch only covers exceptions thrown before those tasks are
        /// returned.
        /// </summary>
        void MediaPlayer_CurrentTrackChanged(object sender, MediaPlayerEventArgs<IPlaylistItem> e)
        {
            try
            {
                PreferencesModel.Reset();
                
                this.CurrentTrackChanged.SafeInvoke(this, e);
                UpdateTrackMetadata(e.Data, e.IsRestoring);

                _playableRestore.StoreTrackAsync(e.Data);
                
                PlaylistProvider.RefreshAsync(false, false);
            }
            catch (System.Exception exception)
            {
                Logger.Error(
                    this,
                    "Exception during PlaylistProvider.RefreshAsync: {0}",
                    exception);
            }
        }

        /// <summary>
        /// A restored track updates the notification with the flag cleared and does not start the
        /// timing collector, so a restore is not timed as a fresh track.
        /// </summary>
        private void UpdateTrackMetadata(IPlaylistItem playlistItem, bool isRestoring = false)
        {
            PlaybackNotificationInfo info = this.BuildInfo(playlistItem, true);
            this._notifications.Update(info, !isRestoring);
            if (!isRestoring)
            {
                this.SafeStartTrackCollector();
            }
        }

        /// <summary>
        /// Mix name and skip-back fall back to null and false without a provider; artwork is
        /// requested only when asked for and an item exists.
        /// </summary>
        private PlaybackNotificationInfo BuildInfo(IPlaylistItem playlistItem, bool loadArtwork = false)
        {
            return new PlaybackNotificationInfo
                       {
                           State = MediaPlayer.State,
                           PlaylistItem = playlistItem,
                           MixName = this.PlaylistProvider != null ? this.PlaylistProvider.Name : null,
                           IsSkipBackEnabled = this.PlaylistProvider != null && this.PlaylistProvider.HasPrevious,
                           TrackLength = this.MediaPlayer.CurrentTrackLength,
                           TrackPosition = this.MediaPlayer.CurrentPosition,
                           PreferenceState = this.PreferencesModel.ThumbState,
                           IsAdvert = this.PlayerDetails.Advert != null,
                           IsSkipRestricted = this.IsSkipRestricted,
                           LoadArtwork = loadArtwork && playlistItem != null
                       };
        }

        /// <summary>
        /// The work runs on a thread-pool task that is not awaited, so callers continue before the
        /// account state is ensured. Only background player processes ensure the anonymous state;
        /// the config subscription happens in both cases.
        /// </summary>
        public void InitializeUser(bool isBackgroundPlayerProcess = true)
        {
            if (this._userInitialized)
            {
                return;
            }

            // if not on the main thread, we don't want to block
            Task.Run(
                  async () =>
                  {
                      this._userConfig.ConfigurationUpdated += this.OnUserConfigUpdated;

                      if (isBackgroundPlayerProcess)
                      {
                          await this._account.EnsureAnonStateAsync();
                      }

                      this._userInitialized = true;
                  });
        }

        /// <summary>
        /// Virtual so subclasses can change how errors are reported; isFatal defaults to false, and
        /// Launch is the caller here that passes true.
        /// </summary>
        protected virtual void OnError(ErrorState errorState, string errorCode, bool isFatal = false)
        {
            Logger.Error(
                    this,
                    "OnError {0}, State: {1}, Error code: {2}", errorState,
                    this.MediaPlayer.State,
                    errorCode);
            Error.SafeInvoke(
                this,
                new ErrorServiceEventArgs(errorState, errorCode, isFatal));
        }

        /// <summary>
        /// Timing starts in UpdateTrackMetadata on the track change and ends here when Playing is
        /// reached, so the measured span runs from the change to actual playback.
        /// </summary>
        protected virtual void OnPlayerStateChanged(PlayerState playerState, bool isRestoring = false)
        {
            // the CurrentTrackChanged event will not be called again. so this is the next entry point
            // where we are ready to record a track has started.
            if (playerState == PlayerState.Playing)
            {
                this.SafeStopTrackCollector();
            }

            this._notifications.Update(BuildInfo(MediaPlayer.CurrentTrack), !isRestoring);
            // The forwarded event always carries false for its restoring flag, whatever the player
            // reported.
            this.PlayerStateChanged.SafeInvoke(
                this,
                new MediaPlayerEventArgs<PlayerState>(playerState, false));
        }

        /// <summary>
        /// On success the playable is stored for a later Restore, a PlaySession action is recorded
        /// for fresh streaming sessions with a session id, and BPM listeners are reset to 0. A
        /// failed restore deletes the stored playable so the next Restore does not retry it; a null
        /// provider returns false without touching storage.
        /// </summary>
        private async Task<bool> InitialisePlaylistProvider(JObject playable, bool isRestoring)
        {
            this.UnhookOldPlaylistProviderEvents();
            // Assigned before initialisation succeeds, so a provider that fails stays current and
            // Launch can read its ErrorState.
            this.PlaylistProvider = this._playlistProviderFactory.Build(playable);
            Logger.Debug(this, "PlaylistProvider: {0}", this.PlaylistProvider);
            
            if (PlaylistProvider != null)
            {
                this.PlaylistProvider.PlaylistUpdated += this.OnPlaylistChanged;
                this.PlaylistProvider.IsRestoring = isRestoring;

                var success = await this.PlaylistProvider.InitialiseAsync();
                if (success)
                {
                    // store the playable for the next initialisation
                    this.CurrentPlayable = this._playableFactory.Build(playable);
                    await this._playableRestore.StoreAsync(CurrentPlayable);
                    
                    if (!isRestoring && this.PlaylistProvider.IsStreamingPlaylist && !String.IsNullOrEmpty(this.PlaylistProvider.SessionId))
                    {
                        this._playbackAnalyticsCollector.RecordPlayerActionChange(PlayerAction.PlaySession, this.PlayerDetails, TimeSpan.Zero, PlaylistProvider);
                    }
                    BpmChanged.SafeInvoke(this, new MediaPlayerEventArgs<int>(0,false));
                    return true;
                }
                else if (isRestoring)
                {
                    await _playableRestore.RemoveAsync();
                }
            }

            return false;
        }

        /// <summary>
        /// A null item clears the snapshot before provider fields are written, and skip permissions
        /// are recomputed last so they reflect both the item and the provider.
        /// </summary>
        public IPlayerDetails BuildPlayerDetailsMessage(IPlaylistItem playlistItem, IPlaylistProvider playlistProvider)
        {
            // this should be the only place where the player adds to this message.
            if (CurrentPlayerDetails == null)
            {
                CurrentPlayerDetails = new PlayerDetails();
            }

            if (playlistItem == null)
            {
                CurrentPlayerDetails.Clear();
            }
            else
            {
                PopulatePlayerDetails(playlistItem);
            }

            PopulatePlayerDetails(playlistProvider);
            UpdatePlayerDetailsSkipPermissions();

            return PlayerDetails;
        }

        /// <summary>
        /// A null provider resets the provider fields, but HasNext keeps its previous value in that
        /// case.
        /// </summary>
        private void PopulatePlayerDetails(IPlaylistProvider playlistProvider)
        {
            if (playlistProvider != null)
            {
                CurrentPlayerDetails.PlaylistName = playlistProvider.Name;
                CurrentPlayerDetails.IsLoaded = playlistProvider.IsInitialised;
                CurrentPlayerDetails.IsPlayMe = playlistProvider.Seeds.AnySafe(x => x.Type == SeedType.ArtistGarvaTo);
                CurrentPlayerDetails.IsStreaming = playlistProvider.IsStreamingPlaylist;
                CurrentPlayerDetails.PlaySessionId = playlistProvider.SessionId;
                CurrentPlayerDetails.IsPreReleaseContent = playlistProvider.IsPreReleaseContent;
                CurrentPlayerDetails.HasNext = playlistProvider.HasNext;
            }
            else
            {
                CurrentPlayerDetails.PlaylistName = string.Empty;
                CurrentPlayerDetails.IsLoaded = false;
                CurrentPlayerDetails.IsPlayMe = false;
                CurrentPlayerDetails.IsStreaming = false;
                CurrentPlayerDetails.PlaySessionId = string.Empty;
                CurrentPlayerDetails.IsPreReleaseContent = false;
            }
        }

        /// <summary>
        /// A null item is swapped for NullPlaylistItem.Instance so every field is still written.
        /// Position and duration come from the media player, not the item.
        /// </summary>
        private void PopulatePlayerDetails(IPlaylistItem playlistItem)
        {
            if (playlistItem == null)
            {
                playlistItem = NullPlaylistItem.Instance;
            }

            CurrentPlayerDetails.SongId = playlistItem.StoreId;
            CurrentPlayerDetails.SongName = playlistItem.Name;
            CurrentPlayerDetails.ArtistId = playlistItem.ArtistId;
            CurrentPlayerDetails.ArtistName = playlistItem.ArtistName;
            CurrentPlayerDetails.AlbumId = playlistItem.AlbumId;
            CurrentPlayerDetails.GenreName = playlistItem.GenreName;
            CurrentPlayerDetails.PlayPosition = TimeSpan.FromMilliseconds(this.GetCurrentPlayPosition());
            CurrentPlayerDetails.Duration = GetTrackDuration();
            CurrentPlayerDetails.ParentalAdvisory = playlistItem.ParentalAdvisory;            

            // Artwork references become full native URIs through the file operations; a missing
            // reference stays null.
            CurrentPlayerDetails.Artwork = playlistItem.Artwork?.ConvertToFullNativeUri(this._fileOperations);
            CurrentPlayerDetails.ArtworkForNextTrack = playlistItem.NextArtwork?.ConvertToFullNativeUri(this._fileOperations);
            // Uses the current provider field; when reached from BuildPlayerDetailsMessage the
            // name is overwritten straight after from the provider passed there.
            CurrentPlayerDetails.PlaylistName = this.PlaylistProvider?.Name;
            CurrentPlayerDetails.Quality = playlistItem.Quality;
            // Advert and Product are set only for those item types and cleared for every other
            // item, so they never linger from an earlier track.
            var vastAdPlaylistItem = playlistItem as VastAdPlaylistItem;

            CurrentPlayerDetails.Advert = vastAdPlaylistItem != null ? vastAdPlaylistItem.Ad : null;
            var productPlaylistItem = playlistItem as ProductPlaylistItem;
            CurrentPlayerDetails.Product = productPlaylistItem != null ? productPlaylistItem.Product : null;
        }

        /// <summary>
        /// Work runs on a thread-pool task so the provider's event is not held up. The next item's
        /// artwork is compared with the snapshot and the event fires only when it differs, e.g.
        /// from null to a URI or from one URI to another.
        /// </summary>
        private void OnPlaylistChanged(object sender, EventArgs e)
        {
            // wrapped to avoid waiting on the task.
            Task.Run(async () =>
            {
                // due to the nature of second based polling, this may be invoked after the player is reset or closed,
                // and as a result the playlist is already null.
                if (CurrentPlayerDetails != null && PlaylistProvider != null && PlaylistProvider.IsInitialised)
                {
                    var nextPlaylistItem = await PlaylistProvider.FetchNextAsync();
                    if (nextPlaylistItem != null)
                    {
                        // we have the artwork for the next track
                        var newArtwork = nextPlaylistItem.Artwork?.ConvertToFullNativeUri(_fileOperations);

                        if (CurrentPlayerDetails.ArtworkForNextTrack != newArtwork)
                        {
                            CurrentPlayerDetails.ArtworkForNextTrack = newArtwork;
                            NextTrackArtworkChanged?.Invoke(this, new EventArgs());
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Must run before PlaylistProvider is replaced or cleared, or the old provider keeps
        /// calling OnPlaylistChanged.
        /// </summary>
        private void UnhookOldPlaylistProviderEvents()
        {
            if (this.PlaylistProvider != null)
            {
                this.PlaylistProvider.PlaylistUpdated -= this.OnPlaylistChanged;
            }
        }

        /// <summary>
        /// Returns zero when no track is loaded; CurrentTrackLength is read as milliseconds.
        /// </summary>
        private TimeSpan GetTrackDuration()
        {
            if (!MediaPlayer.HasTrack)
            {
                return TimeSpan.Zero;
            }

            return TimeSpan.FromMilliseconds(MediaPlayer.CurrentTrackLength);
        }

        /// <summary>
        /// The removed handlers are detached before Stop and Dispose, so they don't run for
        /// anything those calls raise; afterwards MediaPlayer is null.
        /// </summary>
        public void DisposeMediaPlayer()
        {
            MediaPlayer.StateChanged -= this.MediaPlayer_StateChanged;
            MediaPlayer.Error -= this.MediaPlayer_Error;
            MediaPlayer.TrackEnd -= this.MediaPlayer_TrackEnd;
            MediaPlayer.CurrentTrackChanged -= this.MediaPlayer_CurrentTrackChanged;
            MediaPlayer.PlaybackTrackRequested -= this.MediaPlayer_PlaybackTrackRequested;
            MediaPlayer.CacheTrackRequested -= this.MediaPlayer_CacheTrackRequested;
            MediaPlayer.Stop();
            MediaPlayer.Dispose();
            MediaPlayer = null;
        }

        /// <summary>
        /// Records a Stop action after pausing, so the logged position is where playback paused.
        /// </summary>
        public void Pause()
        {
            MediaPlayer.Pause();
            FirePlayerAction(PlayerAction.Stop);
        }

        public void Play()
        {
            this.MediaPlayer.Play();
        }

        /// <summary>
        /// Runs only when nothing is loaded yet. The stored playable is relaunched in restoring
        /// mode, which skips the stop and skip reset in Launch and raises no error; the player
        /// restores its track only if initialisation succeeded.
        /// </summary>
        public async Task Restore()
        {
            if (this.CurrentPlayable == null && this.PlaylistProvider == null)
            {
                var restored = await this._playableRestore.RestoreAsync();
                if (restored != null)
                {
                    var initialised = await this.Launch(restored.ToJson(), true);
                    if (initialised)
                    {
                        await this.MediaPlayer.Restore();
                    }
                }
            }
        }

        public void SkipBackward()
        {
            this.MediaPlayer.SkipPrevious();
        }

        /// <summary>
        /// Ignored without a loaded track or when restricted. The skip is counted and the snapshot
        /// updated before the action is recorded, so analytics see the remaining skips after this
        /// one.
        /// </summary>
        public void SkipForward()
        {
            if (!this.MediaPlayer.HasTrack || this.IsSkipRestricted)
            {
                return;
            }

            this.SkipLimitModel.RecordSkip();
            this.UpdatePlayerDetailsSkipPermissions();
            FirePlayerAction(PlayerAction.SkipForwards);
            this.MediaPlayer.SkipNext();
        }

        /// <summary>
        /// The Stop action is recorded first, while the snapshot still describes the track; then
        /// the provider and snapshot are cleared and AutoPlay is turned back on.
        /// </summary>
        public void Stop(bool sendEvent = true)
        {
            if (sendEvent)
            {
                FirePlayerAction(PlayerAction.Stop);
            }

            this.UnhookOldPlaylistProviderEvents();
            this.PlaylistProvider = null;
            this.MediaPlayer.Stop();
            this.MediaPlayer.AutoPlay = true;
            this.CurrentPlayerDetails.Clear();
        }

        public void ReStart()
        {
            MediaPlayer.CurrentPosition = 0;
        }

        /// <summary>
        /// Returns whether a provider was built and initialised. A fresh launch stops the old mix,
        /// reporting Stop only if AutoPlay was on and a session had started, and resets skip
        /// counts; restores skip this so skip counts carry over.
        /// </summary>
        public async Task<bool> Launch(JObject playable, bool isRestoring = false)
        {
            // new mix? reset skip state.
            if (!isRestoring)
            {
                this.Stop(this.MediaPlayer.AutoPlay && this._playSessionInProgress);
                this._playSessionInProgress = false;
                this.SkipLimitModel.ResetSkips();
                this.CurrentPlayerDetails.IsSkipforwardRestricted = false;
            }
            
            // Prepare notifications
            this._notifications.Initialize();
            // Skip figures are copied before initialisation so the snapshot holds them even if it
            // fails.
            this.CurrentPlayerDetails.AllowedSkips = this.SkipLimitModel.AllowedSkips;
            this.CurrentPlayerDetails.SkipsRemaining = this.SkipLimitModel.SkipsRemaining;

            var isInitialized = false;
            try
            {
                Logger.Debug(this, "Initialising playlist provider...");
                // With ConfigureAwait(false), the rest of Launch may continue on a thread other
                // than the caller's.
                isInitialized = await this.InitialisePlaylistProvider(
                                        playable,
                                        isRestoring)
                                        .ConfigureAwait(false);
                if (isInitialized)
                {
                    this.CurrentPlayerDetails.IsSkipbackEnabled = this.PlaylistProvider.HasPrevious;
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, e.ToString());
            }
            finally
            {
                // Any failure, including an exception from initialisation, clears notifications
                // and, unless restoring, raises a fatal error.
                if (!isInitialized)
                {
                    this._notifications.Clear();

                    if (!isRestoring)
                    {
                        // Prefers the provider's own error state when it has one; otherwise
                        // NotConnected or UnexpectedPlayerIssue depending on the network.
                        this.OnError(
                            this.PlaylistProvider != null && this.PlaylistProvider.ErrorState != ErrorState.None
                            ? this.PlaylistProvider.ErrorState
                            : this.GetFallbackErrorState(),
                            "BGA2",
                            true);
                    }

                    Logger.Error(this, "Failed to initialize playlist provider.");
                }
            }

            return isInitialized;
        }

        /// <summary>
        /// The position is a double in milliseconds; the cast truncates toward zero, e.g. 1234.9
        /// becomes 1234.
        /// </summary>
        public long GetCurrentPlayPosition()
        {
            return(long)this.MediaPlayer.CurrentPosition;
        }

        public string GetCurrentLevels()
        {
            return this.MediaPlayer.CurrentLevel;
        }

        public async Task RefreshAccountState()
        {
            await this._account.ResetAsync();
        }

        /// <summary>
        /// Reloads configuration, then recomputes skip permissions before listeners are told.
        /// </summary>
        public async Task RefreshConfiguration()
        {
            await this._userConfig.LoadConfigAsync(true);
            this.UpdatePlayerDetailsSkipPermissions();
            UserConfigUpdated.SafeInvoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// No-op without a provider; otherwise passes true as the first flag, unlike the refresh
        /// after a track change, which passes false for both.
        /// </summary>
        public async Task RefreshPlaylistProvider(bool newSession)
        {
            if (this.PlaylistProvider == null)
            {
                return;
            }

            await this.PlaylistProvider.RefreshAsync(true, newSession);
        }

        /// <summary>
        /// Errors from building the playable are logged and swallowed, so a failed prefetch never
        /// stops playback.
        /// </summary>
        public void PrefetchPlaylist(JObject playable)
        {
            try
            {
                var playableToFetch = this._playableFactory.Build(playable);
                this.PrefetchPlaylist(playableToFetch);
            }
            catch (Exception exception)
            {
                Logger.Error(
                    this,
                    "Exception when trying to pre-fetch a playlist. Continuing without cache. Exception: {0}",
                    exception);
            }
        }

        /// <summary>
        /// Catches its own errors, so the JSON overload's catch only sees failures from building
        /// the playable.
        /// </summary>
        public void PrefetchPlaylist(IPlayable playable)
        {
            try
            {
                this._playlistProviderFactory.PrefetchPlaylist(playable);
            }
            catch (Exception exception)
            {
                Logger.Error(
                    this,
                    "Exception when trying to pre-fetch a playlist. Continuing without cache. Exception: {0}",
                    exception);
            }
        }

        public void SourceChanged()
        {
            if (this.PlaylistProvider != null)
            {
                this.PlaylistProvider.SourceChanged();
            }
        }

        public string GetLogContent()
        {
            return Logger.LoggerInstance.GetContent(100);
        }

        public void SetSessionId(string sessionId)
        {
            _analyticsProperties.SessionId = sessionId;
        }

        /// <summary>
        /// Restriction is computed before the counts are copied; provider-derived flags change only
        /// when a provider exists. Forward skipping is marked restricted when limits apply or there
        /// is no next item, e.g. skips remaining but HasNext false still disables it.
        /// </summary>
        private void UpdatePlayerDetailsSkipPermissions()
        {
            var isRestricted = this.IsSkipRestricted;
            this.CurrentPlayerDetails.AllowedSkips = this.SkipLimitModel.AllowedSkips;
            this.CurrentPlayerDetails.SkipsRemaining = this.SkipLimitModel.SkipsRemaining;

            if (this.PlaylistProvider != null)
            {
                this.CurrentPlayerDetails.HasNext = this.PlaylistProvider.HasNext;
                this.CurrentPlayerDetails.IsSkipbackEnabled = this.PlaylistProvider.HasPrevious;
                this.CurrentPlayerDetails.IsSkipforwardRestricted = isRestricted || !this.PlaylistProvider.HasNext;
            }
        }
        /// <summary>
        /// Empty string, not null, until a provider has been initialised.
        /// </summary>
        public string SessionId
        {
            get
            {
                return PlaylistProvider == null || PlaylistProvider.IsInitialised == false ? string.Empty : PlaylistProvider.SessionId;
            }
        }

        /// <summary>
        /// Null until a provider has been initialised.
        /// </summary>
        public SeedCollection Seeds
        {
            get
            {
                return PlaylistProvider == null || PlaylistProvider.IsInitialised == false ? null : PlaylistProvider.Seeds;
            }
        }

        /// <summary>
        /// Subscribed by InitializeUser; configuration can change skip limits, so the snapshot is
        /// refreshed before the notification and listeners.
        /// </summary>
        private void OnUserConfigUpdated(object sender, EventArgs eventArgs)
        {
            this.UpdatePlayerDetailsSkipPermissions();

            if (PlaylistProvider != null)
            {
                _notifications.Update(BuildInfo(MediaPlayer.CurrentTrack), true);
            }
            UserConfigUpdated.SafeInvoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// NotConnected only when the device reports no network connection; every other case maps
        /// to UnexpectedPlayerIssue.
        /// </summary>
        private ErrorState GetFallbackErrorState()
        {
            var errorState = ErrorState.UnexpectedPlayerIssue;

            if (this._deviceDetails.NetworkConnectionType == ConnectionType.None)
            {
                errorState = ErrorState.NotConnected;
            }

            return errorState;
        }

        /// <summary>
        /// Position falls back to 0 once the player has been disposed; nothing is recorded until
        /// Initialise has created the snapshot.
        /// </summary>
        private void FirePlayerAction(PlayerAction playerAction)
        {
            var position = (double)0;
            if (MediaPlayer != null)
            {
                position = MediaPlayer.CurrentPosition;
            }

            if (PlayerDetails != null)
            {
                Logger.Debug(this, "=======FirePlayerAction():{0}", playerAction);
                _playbackAnalyticsCollector.RecordPlayerActionChange(
                    playerAction,
                    PlayerDetails,
                    TimeSpan.FromMilliseconds(position),
                    PlaylistProvider);
            }
        }

        private void RaiseAdvertisingActionChange(IPlayerDetails playerDetails, PlayerState playerState)
        {
           _advertisingController.PlayerProcessPlayStateChanged(playerDetails, playerState, !MediaPlayer.AutoPlay);         
        }

        /// <summary>
        /// Timing starts only when AutoPlay is on and a provider exists; streaming and plain
        /// playlists use separate collectors so their timings don't mix.
        /// </summary>
        private void SafeStartTrackCollector()
        {
            if (this.MediaPlayer.AutoPlay && PlaylistProvider != null)
            {
                UserEventTarget trackTarget = this.PlaylistProvider.IsStreamingPlaylist
                                                  ? UserEventTarget.StreamingTrack
                                                  : UserEventTarget.PlaylistTrack;
                this._backgroundTimingCollectionFactory.GetCollector(trackTarget).StartTiming();
            }
        }

        /// <summary>
        /// Ends timing on the collector matching the provider type and adds the snapshot's audio
        /// quality to the user data; unlike the start, AutoPlay is not checked.
        /// </summary>
        private void SafeStopTrackCollector()
        {
            if (PlaylistProvider != null)
            {
                UserEventTarget trackTarget = this.PlaylistProvider.IsStreamingPlaylist
                                                  ? UserEventTarget.StreamingTrack
                                                  : UserEventTarget.PlaylistTrack;

                this._backgroundTimingCollectionFactory.GetCollector(trackTarget)
                .EndTiming(userData =>
                {
                    userData.AudioQuality = PlayerDetails.Quality;
                    return userData;
                });
            }
        }
    }
}
