/*
 * Drives audio playback on iOS by tying a media player, a playlist provider and the native audio
 * session together, and mirrors their state into one shared PlayerDetails object. A launch builds
 * and initialises a playlist provider from a playable and stores the playable for restore. It then
 * pulls the first item through SetupNextTrackAsync and SetupTrack and starts the player through
 * StartPlayback, which a semaphore serialises. Media player events feed back in: a track end
 * advances to the next item, state changes refresh the details, and errors become ErrorOccured
 * events. Audio session interruptions and headphone route changes pause automatically, and
 * _pausedByUser decides whether the end of an interruption resumes playback.
 */
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Module;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using GarvaTo.Types;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarvaTo.Features.Playback.IosProcess
{
    /// <summary>
    /// Serves both the playback commands and the analytics events. Most members check the playlist
    /// provider field, and Stop or a failed launch set it to null so that pending work such as
    /// SetupNextTrackAsync gives up.
    /// </summary>
    public sealed class IosPlayerProcess : IPlayerProcess, IPlayerAnalytics
    {
        private readonly IPlaylistProviderFactory _playlistProviderFactory;
        private readonly ISkipLimitModel _skipLimitModel;
        private readonly IDeviceDetails _deviceDetails;
        private readonly PlayerDetails _playerDetails;
        private readonly IPlayableRestore _playableRestore;
        private readonly IDeviceLocation _deviceLocation;
        private readonly ITimingCollectorFactory _timingCollectorFactory;
        
        /// <summary>
        /// Null before any launch, after Stop and after a failed launch. While it is null,
        /// SessionId, Seeds, IsSkipRestricted and the track timing collectors fall back to empty or
        /// no-op behaviour.
        /// </summary>
        private IPlaylistProvider _currentPlaylistProvider;
        private IAdvertisingController _advertisingController;
        private IErrorLogStore _errorLogStore;
        private IDispatcher _dispatcher;
        /// <summary>
        /// Set by a launch that is not a restore, and by Play. While it is false, SetupTrack
        /// records the item in the details but never hands it to the media player, and Restore only
        /// proceeds while it is false.
        /// </summary>
        private bool _userLaunchedPlayable;      
        /// <summary>
        /// Lets only one StartPlayback body run at a time, so a track end, a skip and a user Play
        /// arriving together cannot interleave their checks and Play calls.
        /// </summary>
        private readonly SemaphoreSlim _playsSemaphore = new SemaphoreSlim(1);
        
        private INativePlayer _iosNativePlayer;
        private IMediaPlayer _mediaPlayer;      
        private IControlCenter _controlCenter;
        private IPlaybackSessionManager _playbackSessionManager;
        /// <summary>
        /// True after a user pause or Stop and false after Play or a launch.
        /// OnAudioSessionInterruptionEnded resumes only while it is false, so an interruption's
        /// automatic pause can resume but a user pause stays paused.
        /// </summary>
        private bool _pausedByUser;

        public event PlayerAnalyticsDelegate PlayerActionChanged;
        /// <summary>
        /// The item last passed to SetupTrack; StartPlayback reloads it after an error, and control
        /// center updates read it.
        /// </summary>
        private IPlaylistItem PlaylistItem { get; set; }
        public IPlayerDetails PlayerDetails { get { return _playerDetails; } }

        public IosPlayerProcess(
            IDispatcher dispatcher,
            IPlaylistProviderFactory playlistProviderFactory,
            ISkipLimitModel skipLimitModel,
            IDeviceDetails deviceDetails,
            IPlayableRestore playableRestore,
            IAdvertisingController advertisingController,
            IErrorLogStore errorLogStore,
            IDeviceLocation deviceLocation,
            ITimingCollectorFactory timingCollectorFactory,
            IMediaPlayerInitialize mediaPlayerInitialize,
            IPlaybackSessionManager playbackSessionManager,
            IControlCenter controlCentre,
            INativePlayer nativePlayer
            )
        {
            _playlistProviderFactory = playlistProviderFactory;
            _deviceDetails = deviceDetails;
            _dispatcher = dispatcher;
            _errorLogStore = errorLogStore;
            _playableRestore = playableRestore;
            _deviceLocation = deviceLocation;
            _timingCollectorFactory = timingCollectorFactory;
            // Created once for the process; every state and metadata update writes into this
            // single instance, and listeners receive clones of it.
            _playerDetails = new PlayerDetails(_dispatcher);

            // The buffer and timeout settings are applied before any handler is attached and
            // before any track is set.
            _mediaPlayer = mediaPlayerInitialize.CreateMediaPlayer();
            _mediaPlayer.NetBufferLength = 10000;
            _mediaPlayer.NetPreBufferLength = 20;
            _mediaPlayer.ReadTimeout = 10000;

            // These handlers drive the playback cycle: PlaybackStarted and TrackEnd release or
            // hold the playback session, StateChanged mirrors state into the details, Error feeds
            // OnErrorOccured and CurrentTrackChanged triggers a playlist refresh.
            _mediaPlayer.StateChanged += MediaPlayer_StateChanged;
            _mediaPlayer.Error += MediaPlayer_Error;
            _mediaPlayer.TrackEnd += MediaPlayer_TrackEnd;
            _mediaPlayer.CurrentTrackChanged += MediaPlayer_CurrentTrackChanged;
            _mediaPlayer.PlaybackStarted += MediaPlayer_PlaybackStarted;

            _skipLimitModel = skipLimitModel;
            _skipLimitModel.SkipConfigUpdated += OnSkipConfigUpdated;

            _advertisingController = advertisingController;
            // The advertising controller calls this delegate whenever it needs a position, so it
            // reads the media player's live position rather than a stored copy.
            _advertisingController.RegisterPlayPostionMethod(() => GetPlayPositionMs());

            _iosNativePlayer = nativePlayer;
            // The start of an interruption and a headphone route change both pause with autoPaused
            // set, which leaves _pausedByUser unchanged so that the end of the interruption can
            // resume.
            _iosNativePlayer.AudioSessionInterruptionBegan += OnAudioSessionInterruptionStart;
            _iosNativePlayer.AudioSessionInterruptionEnded += OnAudioSessionInterruptionEnded;
            _iosNativePlayer.HeadphoneRouteChange += OnAudiorouteChange;

            _controlCenter = controlCentre;
            _playbackSessionManager = playbackSessionManager;
        }

        /// <summary>
        /// Releases the session holder that TrackEnd or SkipForward started, once the next track is
        /// actually playing, then reports Play to analytics.
        /// </summary>
        private void MediaPlayer_PlaybackStarted(object sender, EventArgs e)
        {
            _playbackSessionManager.ReleasePlaybackSessionHolder();

            OnPlayerActionChanged(PlayerAction.Play);
        }

        public event Action<PlayerState> PlayerStateChanged;

        /// <summary>
        /// Writes the state into the details only when it differs from the stored one. On reaching
        /// Playing it marks the details loaded, ends the track timing started in SetupTrack and
        /// re-reads the metadata, which can now include the track length.
        /// </summary>
        private void MediaPlayer_StateChanged(object sender, MediaPlayerEventArgs<PlayerState> e)
        {
            var newState = e.Data;
            Logger.Debug(this, "MediaPlayer_StateChanged: {0}=>{1}", PlayerDetails.PlayerState, newState);

            // While UWP Player updates PlayerDetails via events being fired and subsribed in a centralised way
            // this process still expects players to update PlayerDetails themselves, so this should remain here.
            if (newState != PlayerDetails.PlayerState)
            {
                _controlCenter.Update(PlaylistItem, CurrentPlayable, _mediaPlayer);

                if (newState == PlayerState.Playing)
                {
                    _playerDetails.IsLoaded = true;
                    SafeStopTrackCollector();
                    UpdatePlayerDetailsPlaylistItem(PlaylistItem);
                }

                RaisePlayerStateChanged(newState);
            }
            else
            {
                // A repeated state with a zero duration means the length was unknown at the last
                // metadata copy, so the copy is repeated to pick the length up once the player has
                // the track.
                if (PlayerDetails.Duration == TimeSpan.Zero)
                {
                    UpdatePlayerDetailsPlaylistItem(PlaylistItem);
                }
            }
        }

        private void MediaPlayer_Error(object sender, MediaPlayerEventArgs<MediaPlayerError> e)
        {
            // Media player errors are raised as non-fatal, unlike the launch failure and
            // missing-source errors, which pass isFatal as true.
            OnErrorOccured(e.Data.ErrorState, e.Data.Code);
        }

        /// <summary>
        /// Holds the playback session across the gap between tracks and reports Complete for the
        /// finished track before advancing; MediaPlayer_PlaybackStarted releases the holder again.
        /// </summary>
        private async void MediaPlayer_TrackEnd(object sender, EventArgs e)
        {
            _playbackSessionManager.StartPlaybackSessionHolder();

            OnPlayerActionChanged(PlayerAction.Complete);

            if (_playerDetails != null)
            {
                // A mismatch is only logged. For example, a three-minute duration with a last
                // recorded position of 2:58 logs an error, but the code still moves on to the next
                // track.
                if (_playerDetails.Duration.CompareTo(_playerDetails.PlayPosition) != 0)
                {
                    Logger.Error(this, "End of track, duration {0}, offset {1}", _mediaPlayer.CurrentTrackLength, _playerDetails.PlayPosition);
                }
            }

            // The next item must reach the media player before StartPlayback checks HasTrack. If
            // Stop cleared the provider meanwhile, SetupNextTrackAsync returns without loading
            // anything, and StartPlayback plays only if the state is Paused or Error.
            await SetupNextTrackAsync();
            await StartPlayback();
        }

        private void MediaPlayer_CurrentTrackChanged(object sender, MediaPlayerEventArgs<IPlaylistItem> e)
        {
            // Runs the refresh without awaiting it, so the media player's event handler returns at
            // once; TryRefreshPlaylistAsync catches and logs its own exceptions because nothing
            // observes this task.
            Task.Run(TryRefreshPlaylistAsync);
        }

        /// <summary>
        /// A headphone route change pauses automatically, so a later interruption end can still
        /// resume unless the user had paused.
        /// </summary>
        private async void OnAudiorouteChange(object sender, EventArgs e)
        {
            await Pause(autoPaused: true);
        }

        public Task<bool> Launch(IPlayable playable)
        {
            return LaunchAsync(playable);
        }

        /// <summary>
        /// Does nothing when no provider is active; this refresh is silent, unlike the one started
        /// on a track change.
        /// </summary>
        public async Task ForceRefresh(bool newSession = false)
        {
            if (_currentPlaylistProvider != null)
            {
                await _currentPlaylistProvider.RefreshAsync(silently: true, newSession: newSession);
            }
        }

        private async void OnAudioSessionInterruptionEnded(object sender, EventArgs e)
        {
            // Resumes only if neither a user pause nor Stop happened since the interruption paused
            // playback; Play then sets _userLaunchedPlayable and clears _pausedByUser.
            if (!_pausedByUser)
            {
                Logger .Info(this, "AVAudioSessionInterruption Ended has occurred.  The system has told us we can resume playback");
                await Play();
            }
        }

        private async void OnAudioSessionInterruptionStart(object sender, EventArgs e)
        {
            // Already paused means a user pause or an earlier interruption, so nothing is changed;
            // otherwise the pause is automatic and _pausedByUser stays as it was.
            if (PlayerDetails.PlayerState != PlayerState.Paused)
            {
                Logger.Info(this, "AVAudioSessionInterruption Began has occurred.  Either another app or a phone call has stolen the audio context");
                await Pause(autoPaused: true);
            }
            else
            {
                Logger.Info(this, "AVAudioSessionInterruption Began has occurred.  We are already in a paused state so we will just skip this");
            }
        }

        /// <summary>
        /// True once a provider exists and its session id has been copied into the details by
        /// UpdatePlayerDetailsPlaylistItem. LaunchAsync uses it to decide whether the previous
        /// session needs a Stop action.
        /// </summary>
        private bool HasCurrentPlaylistProviderAndPlayerDetailsInitialised()
        {
            return (_currentPlaylistProvider != null && !String.IsNullOrEmpty(PlayerDetails.PlaySessionId));
        }

        /// <summary>
        /// Returns false and changes nothing when the native audio session cannot be initialised.
        /// Otherwise it resets skips unless restoring, publishes Buffering and replaces the
        /// provider. When initialisation succeeds it stores the playable and sets up the first
        /// item; a restore then waits in Paused instead of starting. A failed build or
        /// initialisation raises a fatal error and clears the details.
        /// </summary>
        private async Task<bool> LaunchAsync(IPlayable playable, bool isRestoring = false)
        {
           
            if (_iosNativePlayer.InitializeAudioSession())
            {
                if (!isRestoring)
                {
                    _userLaunchedPlayable = true;
                }
                _pausedByUser = false;

                // Make sure the media player will notify us when the track ends so
                // that we can start playback of the next track 
                _controlCenter.RegisterNotificationForTrackEnd();

                // Only a previous session that is not paused gets a Stop action here, because
                // Pause already reported Stop when the session entered Paused.
                if (HasCurrentPlaylistProviderAndPlayerDetailsInitialised() && PlayerDetails.PlayerState != PlayerState.Paused)
                {
                    OnPlayerActionChanged(PlayerAction.Stop);
                }

                // A restore leaves the skip model as it is; a fresh launch resets it and clears
                // the restriction flag before the allowance is copied below.
                if (!isRestoring)
                {
                    _skipLimitModel.ResetSkips();
                    _playerDetails.IsSkipRestricted = false;
                }
                _playerDetails.AllowedSkips = _skipLimitModel.AllowedSkips;
                _playerDetails.PlaylistName = playable.Name;
                _playerDetails.IsLoaded = false;

                RaisePlayerStateChanged(PlayerState.Buffering);               

                //it is possible that the audio session was interrupted while building the request for the playables metadata
                //this is because we launched from the lockscreen and the process has been throttled.  This can cause the the current
                //playlist provider to be recreated which would restart the playback
                //this creates a scenario where a random track is launched so we need to ensure that we have an up to date Provider

                Logger.Debug(this, "LaunchAsync | Nulling _currentPlaylistProvider");
                // Clearing the old provider before building the new one makes any
                // SetupNextTrackAsync still running from the previous session find null and give
                // up.
                _currentPlaylistProvider = null;

                Logger.Debug(this, "LaunchAsync  | Building playlist from the provider factory - Playable:  {0}", playable != null); 
                _currentPlaylistProvider = _playlistProviderFactory.Build(playable);
                // Only set when the factory built a provider; a null result reaches the IPP1
                // error path below.
                if (_currentPlaylistProvider != null)
                {
                    _currentPlaylistProvider.IsRestoring = isRestoring;
                }

                if (_currentPlaylistProvider != null && await _currentPlaylistProvider.InitialiseAsync())
                {
                    Logger.Debug(this, "LaunchAsync  | _currentPlaylistProvider:  {0}", _currentPlaylistProvider.Name);
                    // A user launch that arrived while this restore awaited initialisation takes
                    // precedence: the restore returns true without setting CurrentPlayable or
                    // touching the player.
                    if (_userLaunchedPlayable && isRestoring)
                    {
                        Logger.Warning(this, "User has launched a new playable in the time it took us to restore - don't proceed!");
                        _playerDetails.IsLoaded = true;
                        return true;
                    }

                    CurrentPlayable = playable;
                    // Keeps the playable's own name and falls back to the provider's name only
                    // when that is null; UpdatePlayerDetailsPlaylistItem later copies this name
                    // into PlaylistName.
                    CurrentPlayable.Name = (CurrentPlayable.Name ?? _currentPlaylistProvider.Name);

                    // Stored before the first track is set up, so Restore can relaunch this
                    // playable; SetupTrack stores each track separately.
                    await _playableRestore.StoreAsync(CurrentPlayable);
                    await SetupNextTrackAsync(isRestoring);

                    if (!isRestoring)
                    {
                        await StartPlayback();
                    }
                    else
                    {
                        RaisePlayerStateChanged(PlayerState.Paused);
                    }

                    // Marked loaded once the first track is set up, even if
                    // MediaPlayer_StateChanged has not yet reported Playing.
                    _playerDetails.IsLoaded = true;
                    return true;
                }
                // Reached when the factory returned null or InitialiseAsync returned false;
                // DetermineErrorState prefers the provider's own error state when one exists.
                OnErrorOccured(DetermineErrorState(), "IPP1", true);
                LaunchFailurePlayerClear();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Pauses rather than stops the media player, so a loaded track stays in it, while the
        /// provider and details are cleared so later calls see no session.
        /// </summary>
        private void LaunchFailurePlayerClear()
        {
            Logger.Debug(this, "LaunchFailurePlayerClear | Nulling _currentPlaylistProvider");
            _currentPlaylistProvider = null;
            _mediaPlayer.Pause();
            _playerDetails.Clear();
        }

        /// <summary>
        /// Picks SslError when the server time check flags the current date, otherwise NotConnected
        /// when there is no network, otherwise the given default. The date check runs first, so an
        /// offline device with a wrong date reports SslError.
        /// </summary>
        private ErrorState GetFallbackErrorState(ErrorState defaultState = ErrorState.UnexpectedPlayerIssue)
        {
            var errorState = defaultState;
            var serverTime = GarvaTo.Features.Utilities.Timers.ServerTime.UtcNow;

            if (serverTime.IsCurrentDateIncorrect())
            {
                errorState = ErrorState.SslError;
            }
            else if (_deviceDetails.NetworkConnectionType == ConnectionType.NotConnected)
            {
                errorState = ErrorState.NotConnected;
            }

            return errorState;
        }

        /// <summary>
        /// Publishes Buffering, marks the device active and records the item in PlaylistItem and
        /// the details with the position reset. Only after a user launch does it also store the
        /// track for restore, start timing and load the item into the media player, so a restore
        /// shows metadata without loading audio. A null item skips straight to the control center
        /// update, and a null source raises a fatal error and leaves the state at Error.
        /// </summary>
        private async Task SetupTrack(IPlaylistItem playlistItem)
        {
            RaisePlayerStateChanged(PlayerState.Buffering);
            _playbackSessionManager.SetAsActivePlaybackDevice();

            if (playlistItem != null)
            {
                // A new item is copied here and again after the assignment below; a duplicate item
                // is only logged before that shared copy.
                if (playlistItem != PlaylistItem)
                {
                    UpdatePlayerDetailsPlaylistItem(playlistItem);
                }
                else
                {
                    Logger.Info(this, $"Duplicate tracks found: Next playlist item same as current: {PlayerDetailsToString(playlistItem)}");
                }

                PlaylistItem = playlistItem;
                UpdatePlayerDetailsPlaylistItem(PlaylistItem);
                // Reset after the metadata copy, because that copy reads the media player's
                // position, which still belongs to the previous track.
                _playerDetails.PlayPosition = TimeSpan.Zero;

                // A restore stops here without loading the track; StartPlayback reloads
                // PlaylistItem when the user presses play and the player has no track.
                if (!_userLaunchedPlayable)
                {
                    return;
                }

                var sourceUri = playlistItem.Source;
                if (sourceUri == null)
                {
                    OnErrorOccured(ErrorState.ServiceIssue, "IPP8", true);
                    RaisePlayerStateChanged(PlayerState.Error);
                    return;
                }

                // Saved before the item is loaded, so a later restore returns this track.
                await _playableRestore.StoreTrackAsync(playlistItem);

                // Timing starts just before the track is loaded and ends in
                // MediaPlayer_StateChanged when the player reaches Playing.
                SafeStartTrackCollector();
                await _mediaPlayer.SetTrack(playlistItem);
            }

            _controlCenter.Update(playlistItem, CurrentPlayable, _mediaPlayer);
        }

        /// <summary>
        /// Uses the provider's own error state unless there is no provider or that state is the
        /// enum default, in which case GetFallbackErrorState decides.
        /// </summary>
        private ErrorState DetermineErrorState()
        {
            if (_currentPlaylistProvider == null || _currentPlaylistProvider.ErrorState == default(ErrorState))
            {
                return GetFallbackErrorState(ErrorState.UnexpectedPlayerIssue);
            }

            return _currentPlaylistProvider.ErrorState;
        }

        /// <summary>
        /// Copies the item's metadata and the media player's current position and length into the
        /// shared details. Advert and product fields are set from the item's concrete type and
        /// cleared for any other type, and skip permissions are recomputed on every call.
        /// </summary>
        private void UpdatePlayerDetailsPlaylistItem(IPlaylistItem playlistItem)
        {
            Logger.Debug(this, "UpdatePlayerDetailsPlaylistItem  | updating player details");
            _playerDetails.AlbumId = playlistItem.AlbumId;
            _playerDetails.AlbumName = playlistItem.AlbumName;
            _playerDetails.ArtistId = playlistItem.ArtistId;
            _playerDetails.ArtistName = playlistItem.ArtistName;
            _playerDetails.Artwork = playlistItem.Artwork;
            _playerDetails.GenreName = playlistItem.GenreName;
            _playerDetails.ParentalAdvisory = playlistItem.ParentalAdvisory;
            _playerDetails.SongId = playlistItem.StoreId;
            _playerDetails.SongName = playlistItem.Name;
            // Streaming is inferred from the item type alone: only product items count as
            // streaming.
            _playerDetails.IsStreaming = playlistItem is ProductPlaylistItem;
            _playerDetails.PlayPosition = TimeSpan.FromMilliseconds(_mediaPlayer.CurrentPosition);
            // For example, a CurrentTrackLength of 180000 gives a three-minute duration; while the
            // player has no track the duration is zero, which MediaPlayer_StateChanged later
            // detects and refreshes.
            _playerDetails.Duration = _mediaPlayer.HasTrack
                ? TimeSpan.FromMilliseconds(_mediaPlayer.CurrentTrackLength)
                : TimeSpan.FromMilliseconds(0);
            // CurrentPlayable must already be set here, and LaunchAsync sets it before its first
            // SetupNextTrackAsync; SessionId stays empty until the provider is initialised.
            _playerDetails.PlaylistName = CurrentPlayable.Name;
            _playerDetails.PlaySessionId = SessionId;
            _playerDetails.Quality = playlistItem.Quality;

            var vastAdItem = playlistItem as VastAdPlaylistItem;
            Logger.Debug(this, "UpdatePlayerDetailsPlaylistItem | is a VAST ad {0}", vastAdItem != null);
            _playerDetails.Advert = vastAdItem != null ? vastAdItem.Ad : null;

            var productItem = playlistItem as ProductPlaylistItem;
            _playerDetails.Product = productItem != null ? productItem.Product : null;

            UpdatePlayerDetailsSkipPermissions();
            // Called after every field is set, as OnSkipConfigUpdated also does after its skip
            // update.
            _playerDetails.Parse("{}");
        }

        /// <summary>
        /// When restoring, the item comes from the stored track and a missing one ends setup
        /// quietly. Otherwise it comes from the provider's NextAsync, and even a null result goes
        /// on to SetupTrack. A null provider means Stop or a new launch cleared it, so nothing is
        /// set up.
        /// </summary>
        private async Task SetupNextTrackAsync(bool isRestoring = false)
        {
           IPlaylistItem nextPlaylistItem = null;

            if (isRestoring)
            {
                var item = await _playableRestore.RestoreTrackAsync();
                nextPlaylistItem = item;
                if (nextPlaylistItem != null)
                {
                    UpdatePlayerDetailsPlaylistItem(nextPlaylistItem);
                }
            }
            else if (_currentPlaylistProvider != null)
            {
                var item = await _currentPlaylistProvider.NextAsync();
                nextPlaylistItem = item;
            }
            else
            {
                Logger.Debug(this, "SetupNextTrackAsync: Giving up as playlist provider was null - suspect that a subsequent playback session has been launched - let that take over");
                return;
            }

            if (isRestoring && nextPlaylistItem == null)
            {
                return;
            }

            Logger.Debug(this,"SetupNextTrackAsync: isRestoring={0} nextPlaylistItem={1}", isRestoring, nextPlaylistItem);
            await SetupTrack(nextPlaylistItem);
        }

        /// <summary>
        /// Going back does not count against the skip limit and does not call StartPlayback; it
        /// only publishes Buffering and sets up the previous item.
        /// </summary>
        private async Task SetupPreviousTrackAsync()
        {
            RaisePlayerStateChanged(PlayerState.Buffering);

            var item = await _currentPlaylistProvider.PreviousAsync();
            await SetupTrack(item);
        }

        /// <summary>
        /// Keeps the skip allowance in the details in step with the skip model whenever its
        /// configuration changes, without waiting for the next track.
        /// </summary>
        private void OnSkipConfigUpdated(object sender, EventArgs eventArgs)
        {
            UpdatePlayerDetailsSkipPermissions();

            //trigger state change to update ui ect
            _playerDetails.Parse("{}");
        }

        /// <summary>
        /// The restriction comes from IsSkipRestricted, which consults the skip model only when the
        /// provider itself restricts skips.
        /// </summary>
        private void UpdatePlayerDetailsSkipPermissions()
        {
            var limited = IsSkipRestricted;
            _playerDetails.IsSkipRestricted = limited;
            _playerDetails.AllowedSkips = _skipLimitModel.AllowedSkips;
        }

        /// <summary>
        /// Pauses the media player rather than clearing its track and marks the pause as
        /// user-driven, so the end of an interruption will not resume. It drops the provider so
        /// pending track setup gives up. Details are cleared last, so the snapshots taken for the
        /// Stopped state and the Stop action still hold the track.
        /// </summary>
        public Task Stop()
        {
            //stop the track
            _pausedByUser = true;
            _mediaPlayer.Pause();

            //Null this out 
            Logger.Debug(this, "Stop | Nulling _currentPlaylistProvider");
            _currentPlaylistProvider = null;

            _playbackSessionManager.ReleasePlaybackSessionHolder();
            _playbackSessionManager.NotActivePlaybackDevice();

            RaisePlayerStateChanged(PlayerState.Stopped);
            OnPlayerActionChanged(PlayerAction.Stop);
            _playerDetails.Clear();
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// An automatic pause leaves _pausedByUser unchanged so that the end of an interruption can
        /// resume. Stop is reported only on the move into Paused, so repeated pauses report once,
        /// and location tracking stops along with the player.
        /// </summary>
        public Task Pause(bool autoPaused = false)
        {
            if (!autoPaused)
            {
                // record the fact that the user tapped pause so that 
                // we don't start up again if audio session is resumed later
                _pausedByUser = true;
            }

            // Read before RaisePlayerStateChanged below overwrites the state with Paused.
            var shouldCallAnalyticsEnded = !(PlayerDetails.PlayerState == PlayerState.Paused);

            _mediaPlayer.Pause();
            _deviceLocation.Stop();
            _controlCenter.Update(PlaylistItem, CurrentPlayable, _mediaPlayer);
            RaisePlayerStateChanged(PlayerState.Paused);

            if (shouldCallAnalyticsEnded)
                OnPlayerActionChanged(PlayerAction.Stop);

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// A user play counts as a user launch, so StartPlayback can load a restored session's
        /// track. The Play action is sent here only when AutoPlay is off;
        /// MediaPlayer_PlaybackStarted also reports Play when the player starts.
        /// </summary>
        public async Task Play()
        {
            _userLaunchedPlayable = true;
            _pausedByUser = false;
            if (!_mediaPlayer.AutoPlay)
            {
                OnPlayerActionChanged(PlayerAction.Play);
            }
            await StartPlayback(true);
        }

        /// <summary>
        /// Plays only from Paused or Error. That check is taken before any reload, so the Buffering
        /// state published by SetupTrack does not cancel the play. A reloaded track plays at once;
        /// otherwise the player needs a loaded track whose state is neither Buffering nor Error,
        /// and the state becomes Error when that fails.
        /// </summary>
        private async Task StartPlayback(bool userPressedPlay = false)
        {
            _playbackSessionManager.SetAsActivePlaybackDevice();

            try
            {
                await _playsSemaphore.WaitAsync();

                _deviceLocation.Start();
                bool shouldPlay = (_playerDetails == null || _playerDetails.PlayerState == PlayerState.Paused || _playerDetails.PlayerState == PlayerState.Error);
                bool recreated = false;

                // Because && binds tighter than ||, this reads: the user pressed play, and either
                // the state is Error with an item present or the player has no track. For example,
                // a restored session in Paused whose track never reached the player is reloaded
                // here.
                if (userPressedPlay &&
                    (PlayerDetails.PlayerState == PlayerState.Error &&
                    PlaylistItem != null ||
                    !_mediaPlayer.HasTrack))
                {
                    Logger.Info(this, "Player Details are in error state, setup playlistitem");
                    _userLaunchedPlayable = true;
                    recreated = true;
                    await SetupTrack(PlaylistItem);
                }

                if (shouldPlay)
                {
                    //we have a track
                    if (recreated   ||
                       (_mediaPlayer.HasTrack && _mediaPlayer != null && IsReadyToPlay()))
                    {
                        Logger.Info(this, "Should be playing, going to tell the player to play");
                        _mediaPlayer.Play();
                        _controlCenter.Update(PlaylistItem, CurrentPlayable, _mediaPlayer);
                    }
                    else
                    {
                        RaisePlayerStateChanged(PlayerState.Error);
                        Logger.Info(this, "It all failed and we have nothing to play");
                    }
                }
            }
            finally
            {
                _playsSemaphore.Release();
            }
        }

        private bool IsReadyToPlay()
        {
            return _mediaPlayer.State != PlayerState.Buffering && _mediaPlayer.State != PlayerState.Error;
        }

        /// <summary>
        /// Does nothing while skips are restricted or another skip is running. The skip is recorded
        /// and reported before the next item is fetched, and the session is held across the gap.
        /// The restriction is re-read afterwards because the recorded skip may have used up the
        /// allowance. With AutoPlay off the state becomes Paused; otherwise playback starts.
        /// </summary>
        public async Task SkipForward()
        {
            var isRestricted = IsSkipRestricted;

            if (isRestricted || _skipLimitModel.IsSkipping)
            {
                return;
            }

            try
            {
                _playbackSessionManager.StartPlaybackSessionHolder();
                
                RaisePlayerStateChanged(PlayerState.Stopped);

                _skipLimitModel.IsSkipping = true;
                _skipLimitModel.RecordSkip();
                OnPlayerActionChanged(PlayerAction.SkipForwards);

                _playerDetails.AllowedSkips = _skipLimitModel.AllowedSkips;
                await SetupNextTrackAsync();
                _skipLimitModel.IsSkipping = false;

                isRestricted = IsSkipRestricted;
                _playerDetails.IsSkipRestricted = isRestricted;

                if (!_mediaPlayer.AutoPlay)
                {
                    RaisePlayerStateChanged(PlayerState.Paused);
                }
                else
                {
                    await StartPlayback();
                }
            }
            finally
            {
                // Clears the skipping flag even when setting up the next track throws, so later
                // skips are not blocked.
                _skipLimitModel.IsSkipping = false;
            }
        }

        public Task SkipBackward()
        {
            return SetupPreviousTrackAsync();
        }

        /// <summary>
        /// Truncates the player's position to a whole number, for example 1234.9 becomes 1234, and
        /// returns 0 when there is no media player.
        /// </summary>
        public Task<long> GetCurrentPlayPosition()
        {
            if (_mediaPlayer != null)
            {
                return Task.FromResult((long)_mediaPlayer.CurrentPosition);
            }
            return Task.FromResult((long)0);
        }

        public double GetPlayPositionMs()
        {
            return _mediaPlayer.CurrentPosition;
        }

        public Task RefreshAccountState()
        {
            return TaskUtility.NoOperation();
        }

        public Task RefreshConfiguration()
        {
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// This process provides no log content; callers receive null.
        /// </summary>
        public string GetLogContent()
        {
            return null;
        }

        public event Action<ErrorServiceEventArgs> ErrorOccured;

        /// <summary>
        /// False whenever there is no provider or the provider does not restrict skips; only then
        /// does the skip model judge the current details.
        /// </summary>
        private bool IsSkipRestricted
        {
            get
            {
                if (_currentPlaylistProvider == null || !_currentPlaylistProvider.IsSkipRestricted)
                {
                    return false;
                }

                return _skipLimitModel.IsSkipRestricted(_playerDetails);
            }
        }

        /// <summary>
        /// Stops location tracking and publishes Error before raising the event. For a streaming
        /// provider with no network, the state passed in is replaced: a ServiceIssue raised while
        /// offline on a streaming playlist is reported as NotConnected.
        /// </summary>
        private void OnErrorOccured(ErrorState errorState, string errorCode, bool isFatal = false)
        {
            //there was an issue playing the stream via the MediaPlayer
            //most likely this is caused by a loss in connectivity
            _deviceLocation.Stop();
            RaisePlayerStateChanged(PlayerState.Error);

            //if no internet connectivity
            if (!_deviceDetails.IsNetworkAvailable && _currentPlaylistProvider != null && _currentPlaylistProvider.IsStreamingPlaylist)
            {
                errorState = ErrorState.NotConnected;
            }

            ErrorOccured?.Invoke(new ErrorServiceEventArgs(errorState, errorCode, isFatal));
        }

        /// <summary>
        /// Writes the state into the shared details synchronously, so code after this call reads
        /// the new state, and clones them so background listeners see the values as of this call.
        /// PlayerStateChanged and the advertising controller then run through the dispatcher's
        /// background call, with the inverse of AutoPlay passed as the controller's last argument.
        /// </summary>
        private void RaisePlayerStateChanged(PlayerState playerState)
        {
            IPlayerDetailsBase localPlayerDetails = null;
            if (PlayerDetails != null)
            {
                var details = (PlayerDetails)PlayerDetails;
                details.PlayerState = playerState;
                localPlayerDetails = details.Clone();
            }

            _dispatcher.ToBackground(() =>
            {
                if (localPlayerDetails != null)
                {
                    PlayerStateChanged?.Invoke(playerState);

                    _advertisingController
                        .PlayerProcessPlayStateChanged(localPlayerDetails,
                        playerState,
                        !_mediaPlayer.AutoPlay);
                }
                return Task.FromResult(0);
            });
        }

        /// <summary>
        /// Runs without being awaited from MediaPlayer_CurrentTrackChanged, so exceptions are
        /// caught and logged here; when no provider is active the refresh is skipped.
        /// </summary>
        private async Task TryRefreshPlaylistAsync()
        {
            try
            {
                if (_currentPlaylistProvider != null)
                {
                    Logger.Info(this, "Calling RefreshAsync() on current playlist provider");
                    await _currentPlaylistProvider.RefreshAsync(silently: false, newSession: false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Exception during PlaylistProvider.RefreshAsync: {0}", ex);
            }
        }

        /// <summary>
        /// Empty until a provider is initialised; UpdatePlayerDetailsPlaylistItem copies this value
        /// into PlaySessionId, which HasCurrentPlaylistProviderAndPlayerDetailsInitialised tests.
        /// </summary>
        public string SessionId
        {
            get
            {
                if (_currentPlaylistProvider == null || !_currentPlaylistProvider.IsInitialised)
                {
                    return String.Empty;
                }

                return _currentPlaylistProvider.SessionId;
            }
        }

        /// <summary>
        /// Null until a provider exists and has been initialised.
        /// </summary>
        public SeedCollection Seeds
        {
            get
            {
                if (_currentPlaylistProvider == null || !_currentPlaylistProvider.IsInitialised)
                {
                    return null;
                }
                return _currentPlaylistProvider.Seeds;
            }
        }

        /// <summary>
        /// Builds the log line for the duplicate-track case; it reads CurrentPlayable.Name, so
        /// CurrentPlayable must be set when it runs.
        /// </summary>
        private string PlayerDetailsToString(IPlaylistItem playlistItem)
        {
            return String.Format("CurrentPlayable Name: {0}, StoreId: {1}, Name:{2}, Source: {3}, Genre Name: {4}, AlbumId: {5}, Album Name {6}, Artist Id: {7}, Artist Name: {8}, Artwork: {9},  Can Purchase: {10}, Parental Advisory: {11}, PlayerState: {12}, IsSkipRestricted: {13}, PausedByUser: {14})", CurrentPlayable.Name, playlistItem.StoreId, playlistItem.Name, playlistItem.Source, playlistItem.GenreName, playlistItem.AlbumId, playlistItem.AlbumName, playlistItem.ArtistId, playlistItem.ArtistName, playlistItem.Artwork, playlistItem.CanPurchase, playlistItem.ParentalAdvisory, _playerDetails.PlayerState, IsSkipRestricted, !_mediaPlayer.AutoPlay);
        }

        /// <summary>
        /// Reports nothing while a stored-media provider is active. Otherwise the details are
        /// cloned now, and PlayerActionChanged handlers run through the dispatcher's background
        /// call with that snapshot and its position, so the Stop sent by Stop still carries the
        /// track that was playing.
        /// </summary>
        private void OnPlayerActionChanged(PlayerAction playerAction)
        {
            if (_currentPlaylistProvider is StoredMediaPlaylistProvider)
            {
                return;
            }

            Logger.Info(this, "Attempting to fire player action {0}", playerAction);
            IPlayerDetailsBase localPlayerDetails = null;
            if (PlayerDetails != null)
            {
                localPlayerDetails = PlayerDetails.Clone();
            }
            _dispatcher.ToBackground(() =>
            {
                if (localPlayerDetails != null)
                {
                    var events = PlayerActionChanged;
                    if (events != null)
                    {
                        if (localPlayerDetails != null && playerAction == PlayerAction.Play)
                        {
                            Logger.Info(this, "Track duration: {0}", localPlayerDetails.Duration);
                        }
                        events(localPlayerDetails, localPlayerDetails.PlayPosition, playerAction);
                    }
                }
                return Task.FromResult(0);
            });
        }

        /// <summary>
        /// Starts timing only when AutoPlay is on and a provider exists. The collector is chosen by
        /// streaming or offline, and SafeStopTrackCollector must choose the same way to end the
        /// same timing.
        /// </summary>
        private void SafeStartTrackCollector()
        {
            if (_currentPlaylistProvider != null && _mediaPlayer.AutoPlay)
            {
                var timingCollector = _timingCollectorFactory.GetCollector(
                    _currentPlaylistProvider.IsStreamingPlaylist
                        ? UserEventTarget.ForegroundStreaming
                        : UserEventTarget.ForegroundOfflineAc);
                timingCollector.StartTiming();
            }
        }

        /// <summary>
        /// Chooses the collector with the same streaming or offline test as SafeStartTrackCollector
        /// and ends its timing, adding the details' current quality to the recorded data.
        /// </summary>
        private void SafeStopTrackCollector()
        {
            if (_currentPlaylistProvider != null)
            {
                var timingCollector = _timingCollectorFactory.GetCollector(
                    _currentPlaylistProvider.IsStreamingPlaylist
                        ? UserEventTarget.ForegroundStreaming
                        : UserEventTarget.ForegroundOfflineAc);

                timingCollector.EndTiming(userData =>
                {
                    userData.AudioQuality = _playerDetails.Quality;
                    return userData;
                });
            }
        }

        /// <summary>
        /// Set by a successful launch; Restore checks it to decide whether a stored playable needs
        /// relaunching.
        /// </summary>
        public IPlayable CurrentPlayable { get; set; }

        /// <summary>
        /// Restores only when no user launch has happened and nothing is loaded. It relaunches the
        /// stored playable with isRestoring, so metadata is shown and the player waits in Paused.
        /// Exceptions during restore are logged, not thrown.
        /// </summary>
        public async Task Restore()
        {
            if (_userLaunchedPlayable)
            {
                Logger.Info(this, "Not restoring playback - user initiated playback already started");
                return;
            }

            if (CurrentPlayable == null)
            {
                try
                {
                    //we have no playable when kill while the app is not running
                    //so try to get restore one
                    _userLaunchedPlayable = false;
                    var restoredPlayable = await _playableRestore.RestoreAsync();

                    if (restoredPlayable != null)
                    {
                        // LaunchAsync checks _userLaunchedPlayable again after initialisation,
                        // because the user may launch something while this call is awaiting.
                        await LaunchAsync(restoredPlayable, true);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, "Player Restore Error : {0}", e);
                }
            }
        }

        /// <summary>
        /// Rewinds by setting the position to zero; play or pause state and the published details
        /// are left as they are.
        /// </summary>
        public Task ReStart()
        {
            _mediaPlayer.CurrentPosition = 0;
            return TaskUtility.NoOperation();
        }
    }
}
