using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Reactive;
using Nokia.Media.AudioAgent;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Common;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.AudioAgent.Core.Types;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.FMRadio;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Premium;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.DataChargesWarning;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using Nokia.OPE.OpeLib;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Exceptions;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;
using Nokia.Utilities.Serialisation;
using Microsoft.Xna.Framework.Media;
using ZMedia;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    /// <summary>
    /// The radio player model.
    /// </summary>
    public sealed class PlayerModel : IPlayerModel, IDisposable
    {
        #region Fields (18)

        private readonly IApplicationCulture _applicationCulture;
        private readonly IApplicationState _applicationState;
        private readonly IAudioQualityManager _audioQualityManager;
        private readonly IBackgroundAudioPlayer _backgroundAudioPlayer;
        private readonly IMusicClientLogger _clientLogger;
        private readonly IExceptionLog _exceptionLog;
        private readonly IFMRadioProxy _fmRadioProvider;
        private readonly IHistory _history;
        private readonly ILocalPlaylistManager _localPlaylistManager;
        private readonly IZMedia _media;
        private readonly IMusicClientAnalytics _musicClientAnalytics;
        private readonly IPlayerEventsManager _playerEvents;
        private readonly IPlaylistProviderFactory _playlistFactory;
        private readonly IRadioDataRepository _radioDataRepository;
        private readonly ISerialiser _serializer;
        private readonly IUserEntitlements _userEntitlements;
        private static readonly Random Rand = new Random();
        private bool _canPersist;
        private Mix _currentStation;
        private IAudioTrack _currentTrack;
        private IDisposable _errorListener;
        private bool _isStationLoading;
        private IPlaylistProvider _playlist;
        private DateTime _radioStartupTime;
        private IDisposable _resetListener;
        private ISignInManager _signInManager;
        private IDisposable _startupListener;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        ///     Initializes a new instance of the <see cref="PlayerModel" /> class.
        /// </summary>
        /// <param name="backgroundAudioPlayer">The background audio player.</param>
        /// <param name="radioDataRepository">Interface for retrieving radio data.</param>
        /// <param name="applicationCulture">Interface to query information about the country and language we are operating in.</param>
        /// <param name="applicationState">Determines if an application is isConnectedToInternet to the foreground or background.</param>
        /// <param name="userEntitlements">Interface for determine user entitlements.</param>
        /// <param name="serializer">Serialisation.</param>
        /// <param name="localPlaylistManager">Local playlist manager.</param>
        /// <param name="media">Media.</param>
        /// <param name="audioQualityManager">Audio quality manager for high quality playback switch in premium role</param>
        /// <param name="playlistFactory">Factory for playlists.</param>
        /// <param name="fmRadioProvider">The FM radio.</param>
        /// <param name="clientLogger">The client logger.</param>
        /// <param name="playerEvents">Player events.</param>
        /// <param name="exceptionLog">Exception logging service.</param>
        /// <param name="signInManager">Sign in manager.</param>
        /// <param name="musicClientAnalytics">The music client analytics.</param>
        /// <param name="history">User event history.</param>
        public PlayerModel(IBackgroundAudioPlayer backgroundAudioPlayer,
            IRadioDataRepository radioDataRepository,
            IApplicationCulture applicationCulture,
            IApplicationState applicationState,
            IUserEntitlements userEntitlements,
            ISerialiser serializer,
            ILocalPlaylistManager localPlaylistManager,
            IZMedia media,
            IAudioQualityManager audioQualityManager,
            IPlaylistProviderFactory playlistFactory,
            IFMRadioProxy fmRadioProvider,
            IMusicClientLogger clientLogger,
            IPlayerEventsManager playerEvents,
            IExceptionLog exceptionLog,
            ISignInManager signInManager,
            IMusicClientAnalytics musicClientAnalytics,
            IHistory history)
        {
            _radioDataRepository = radioDataRepository;
            _applicationCulture = applicationCulture;
            _applicationState = applicationState;
            _applicationState.Activated += ApplicationStateActivated;
            _applicationState.Deactivated += ApplicationStateDeactivated;

            _userEntitlements = userEntitlements;
            _serializer = serializer;
            _localPlaylistManager = localPlaylistManager;
            _media = media;
            _audioQualityManager = audioQualityManager;
            _playlistFactory = playlistFactory;
            _fmRadioProvider = fmRadioProvider;
            _clientLogger = clientLogger;
            _playerEvents = playerEvents;
            _exceptionLog = exceptionLog;
            _signInManager = signInManager;
            _musicClientAnalytics = musicClientAnalytics;
            _history = history;

            _userEntitlements.EntitlementsUpdated += OnEntitlementsUpdated;

            _backgroundAudioPlayer = backgroundAudioPlayer;
            _errorListener = _playerEvents.OnError
                .Where(e => e != null && e.RadioError != RadioError.None)
                .Subscribe(OnError);

            _startupListener = _playerEvents.OnRadioStartupComplete
                .Subscribe(OnRadioStartupComplete);

            _resetListener = _playerEvents.OnResetRequired.Subscribe(ResetBackground);

            _backgroundAudioPlayer.PlayStateChanged += BackgroundAudioPlayerPlayStateChanged;
        }

        #endregion Constructors

        #region Events (9)

        /// <summary>
        /// Occurs when the playing track changes.
        /// </summary>
        public event EventHandler<EventArgs> ActiveSongChanged;

        /// <summary>
        /// Occurs when the radio player wants to play a new station.
        /// Simply listen to this event and respond by calling a Play() method.
        /// </summary>
        public event EventHandler<EventArgs> PlayInitiated;

        /// <summary>
        /// Occurs when a radio station begins to play.
        /// </summary>
        public event EventHandler<PlaybackStartedEventArgs> PlaybackStarted;

        /// <summary>
        /// Occurs when the player state changes.
        /// </summary>
        public event EventHandler<EventArgs> PlayerStateChanged;

        /// <summary>
        /// Occurs when whether user is allowed to skip to next track has been changed.
        /// </summary>
        public event EventHandler<EventArgs> SkipStateChanged;

        /// <summary>
        /// Occurs when radio is skipping to next track
        /// </summary>
        public event EventHandler<EventArgs> Skipping;

        /// <summary>
        /// Occurs when the current station changes.
        /// </summary>
        public event EventHandler<StationChangedEventArgs> StationChanged;

        /// <summary>
        /// Occurs when the loading state changes.
        /// </summary>
        public event EventHandler<EventArgs> StationLoadingStateChanged;

        #endregion Events

        #region Properties (21)

        /// <summary>
        /// Gets or sets the application dispatcher.
        /// </summary>
        /// <value>
        /// Our custom app dispatcher.
        /// </value>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { private get; set; }

        /// <summary>
        /// Gets a reference to the active radio queue entry.
        /// Returns null if no radio station is active.
        /// </summary>
        public RadioQueueEntry ActiveSong { get; private set; }

        /// <summary>
        /// Gets or sets the current station.
        /// </summary>
        /// <value>
        /// The current station.
        /// </value>
        public Mix CurrentStation
        {
            // This getter also writes _currentStation: it is cleared for single tracks,
            // synthesised from the tag name for previews, and otherwise loaded from history when
            // it is missing or unnamed.
            get
            {
                if (_currentTrack != null && _currentTrack.Tag != null)
                {
                    if (_currentTrack.Tag.Type == MusicSourceType.SingleTrack)
                    {
                        _currentStation = null;
                    }
                    else if (_currentStation == null && _currentTrack.Tag.Type == MusicSourceType.PreviewStation)
                    {
                        _currentStation = new Mix { Name = _currentTrack.Tag.StationName };
                    }
                    else if (_currentStation == null || string.IsNullOrEmpty(_currentStation.Name))
                    {
                        _currentStation = _history.GetCurrentStation();
                    }
                }
                return _currentStation;
            }

            set
            {
                _currentStation = value;

                // Let the world know about it.
                EventHandler<StationChangedEventArgs> handler = StationChanged;
                if (handler != null)
                {
                    handler(this, new StationChangedEventArgs());
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has an active radio player instanceId.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has an active radio player instanceId; otherwise, <c>false</c>.
        /// </value>
        public bool HasActiveRadioInstance
        {
            // This reads _currentTrack.Tag without a null check, unlike CurrentStation, so a track
            // with a null tag and no station throws here.
            get { return _currentTrack != null && (CurrentStation != null || !string.IsNullOrEmpty(_currentTrack.Tag.StationId)); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is offline.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is offline; otherwise, <c>false</c>.
        /// </value>
        public bool IsOffline
        {
            get { return IsValid && _currentTrack.Tag.PlaybackMode == RadioPlaybackMode.Offline; }
        }

        /// <summary>
        /// Gets a value indicating whether the player is repeating. State matches TagData repeat states
        /// </summary>
        public RepeatMode? IsRepeating
        {
            get
            {
                return _currentTrack != null
                    ? _currentTrack.Tag.RepeatEnabled
                    : (RepeatMode?) null;
            }

            set
            {
                if (_currentTrack != null && _currentTrack.Tag != null)
                {
                    _currentTrack.Tag.RepeatEnabled = value;
                    _backgroundAudioPlayer.SetRepeat(value);
                    // The repeat change is persisted straight away so a restored session keeps it.
                    RestoreModel.StoreCurrentTrackInfo(_backgroundAudioPlayer.Track, _backgroundAudioPlayer.CurrentPosition);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shuffled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is shuffled; otherwise, <c>false</c>.
        /// </value>
        public bool IsShuffled
        {
            get { return _currentTrack != null && _currentTrack.Tag.ShuffleEnabled; }

            set
            {
                if (_currentTrack != null && _currentTrack.Tag != null)
                {
                    // -1 - Currently not shuffled
                    // 0 - Shuffled started and it is first shuffled song
                    // n - n number of songs have been played already when shuffle started
                    var correctTrackIndex = _localPlaylistManager.ToggleShuffle(value, _currentTrack.Tag.TrackIndex);
                    _backgroundAudioPlayer.SetShuffle(value, correctTrackIndex);
                    RestoreModel.StoreCurrentTrackInfo(_backgroundAudioPlayer.Track, _backgroundAudioPlayer.CurrentPosition);
                    _currentTrack.Tag.ShuffleEnabled = value;
                    _currentTrack.Tag.TrackIndex = correctTrackIndex;
                    CheckActiveSongChanged(_currentTrack, true);
                }
            }
        }

        /// <summary>
        /// Gets whether the radio is currently loading.
        /// </summary>
        public bool IsStationLoading
        {
            get
            {
                return _isStationLoading;
            }

            private set
            {
                _isStationLoading = value;
                var handler = StationLoadingStateChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get { return !(_currentTrack == null); }
        }

        /// <summary>
        /// Gets the maximum amount of skipped allowed.
        /// </summary>
        public int MaxSkipsAllowed
        {
            get
            {
                var skipData = _radioDataRepository.FetchRadioSkipData(_applicationCulture.Territory);
                // A territory with no skip data allows zero skips.
                return skipData == null ? 0 : skipData.MaxAllowedSkips;
            }
        }

        /// <summary>
        /// Gets or sets the common data context.
        /// </summary>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public ICommonDataContext CommonDataContext { private get; set; }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        /// <summary>
        /// Gets or sets the message box.
        /// </summary>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public IMessageBox MessageBox { private get; set; }

        /// <summary>
        /// Gets or sets the navigation.
        /// </summary>
        /// <value>
        /// The navigation.
        /// </value>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public INavigationModel Navigation { private get; set; }

        /// <summary>
        /// Gets or sets the premium concurrency manager.
        /// </summary>
        /// <value>
        /// The premium concurrency manager which buffers HQ audio premium concurrency check
        /// </value>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public IPremiumConcurrencyManager PremiumConcurrencyManager { private get; set; }

        [Inject]
        public IRadioDataChargesWarningModel RadioDataCharges { private get; set; }

        /// <summary>
        /// Gets or sets the restore model.
        /// </summary>
        /// <value>
        /// The restore model.
        /// </value>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public IRestoreModel RestoreModel { get; set; }

        /// <summary>
        /// Gets or sets the store settings.
        /// </summary>
        /// <value>
        /// The store settings.
        /// </value>
        /// <remarks>
        /// This property is set via Dependency Injection.
        /// </remarks>
        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        /// <summary>
        /// Gets the current playback position.
        /// </summary>
        public TimeSpan PlayPosition
        {
            get
            {
                return _backgroundAudioPlayer.CurrentPosition;
            }
        }

        /// <summary>
        /// Gets the current play position percentage.
        /// </summary>
        public double PlayPositionPercentage
        {
            get
            {
                var duration = _backgroundAudioPlayer.Duration.Ticks;
                if (_backgroundAudioPlayer.CurrentPosition == TimeSpan.Zero || duration == 0)
                {
                    return 0;
                }

                if (_backgroundAudioPlayer.CurrentPosition.Ticks >= duration)
                {
                    return 100;
                }

                // The position is a percentage of duration in ticks. For example, 30 s into a 120
                // s track gives 25. The result is clamped to 0 when there is no position or
                // duration, and to 100 at or past the end.
                return (double)_backgroundAudioPlayer.CurrentPosition.Ticks / duration * 100;
            }
        }

        /// <summary>
        /// Gets the playlist.
        /// </summary>
        public IPlaylistProvider Playlist
        {
            // Callers always get a provider object; when none is set, a NoTrackPlaylistProvider is
            // returned, so null checks on Playlist never fail.
            get { return _playlist ?? new NoTrackPlaylistProvider(); }
            private set
            {
                if (_playlist != value)
                {
                    _playlist = value;
                }
            }
        }

        /// <summary>
        /// Gets the radio instanceId identifier.
        /// Can be null.
        /// </summary>
        public string RadioInstanceId
        {
            get { return _currentTrack == null ? null : _currentTrack.Tag.StationId; }
        }

        /// <summary>
        /// Gets the radio station name.
        /// </summary>
        /// <value>
        /// The name of the radio station.
        /// </value>
        public string RadioStationName
        {
            get
            {
                if (CurrentStation != null)
                {
                    return CurrentStation.Name;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the type of the radio.
        /// </summary>
        /// <value>
        /// Radio type.
        /// </value>
        public MusicSourceType RadioType
        {
            get
            {
                // For station types, CurrentStation.Type() is called on a value that may be null;
                // the same null-tolerant extension is relied on here.
                return _currentTrack != null && _currentTrack.Tag != null
                    ? (_currentTrack.Tag.Type == MusicSourceType.SingleTrack || _currentTrack.Tag.Type == MusicSourceType.PreviewStation
                        ? _currentTrack.Tag.Type
                        : CurrentStation.Type())
                    : MusicSourceType.SingleTrack;
            }
        }

        /// <summary>
        /// Gets whether SkipForward ability should be enabled
        /// </summary>
        public bool SkipForwardEnabled
        {
            get
            {
                return _playlist != null && _playlist.Rules.IsSkipEnabled();
            }
        }

        /// <summary>
        /// Gets if the skip count is reached for the current station.
        /// </summary>
        public bool SkipLimitReached
        {
            get
            {
                // This uses Playlist, which is never null, so with no provider the result depends
                // on NoTrackPlaylistProvider's rules. SkipForwardEnabled checks the raw field
                // instead.
                return Playlist != null && !Playlist.Rules.IsSkipEnabled();
            }
        }

        /// <summary>
        /// Gets the play state.
        /// </summary>
        public PlayState State
        {
            get { return _backgroundAudioPlayer.PlayerState; }
        }

        /// <summary>
        /// Gets a value indicating whether the current station has a Parental Advisory flag on it.
        /// </summary>
        public bool StationParentalAdvisory
        {
            get
            {
                return IsValid && _currentTrack.Tag.ParentalAdvisory && StoreSettings.Configuration.ParentalAdvisory;
            }
        }

        #endregion Properties

        #region Methods (27)
        // Public Methods (15) 

        /// <summary>
        /// Changes the currently playing track
        /// </summary>
        /// <param name="trackIndex">The 0-based index of the track in the room or -1 to play first</param>
        public async Task ChangePlayIndex(int trackIndex)
        {
            var instance = await Playlist.GetFirstTrack(trackIndex);
            if (instance != null)
            {
                var tuningDetails = CreateRadioTrack(instance);
                // The current tag is reused and only its index is changed, so station id, mode and
                // quality carry over to the new track. This assumes a track is already active.
                var tagData = _currentTrack.Tag;
                tagData.TrackIndex = trackIndex;
                var station = CurrentStation.ToStation();
                var track = CreateNokiaAudioTrack(station, tuningDetails, tagData);
                PlayTrack(track);
            }
        }

        /// <summary>
        /// Create a new user event, for use when saving playback positions and other user events
        /// </summary>
        /// <param name="userAction">The user action that triggered the event (<see cref="UserEventAction.PlaybackStopped"/> or <see cref="UserEventAction.PlaybackPaused"/></param>
        /// <param name="includePosition">True if the current position should be included in the position</param>
        public async Task<UserEvent> CreateUserEvent(UserEventAction userAction, bool includePosition = true)
        {
            if (Playlist != null)
            {
                return await Playlist.CreateUserEvent(_backgroundAudioPlayer, userAction, includePosition);
            }

            return null;
        }

        /// <summary>
        /// Deactivates the radio station.
        /// </summary>
        public void DeactivateRadioStation()
        {
            _backgroundAudioPlayer.ClearTrack();
            _backgroundAudioPlayer.Close();
            _currentStation = null;
            CheckActiveSongChanged(null, true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            _backgroundAudioPlayer.PlayStateChanged -= BackgroundAudioPlayerPlayStateChanged;
            if (_errorListener != null)
            {
                // The entitlement and application-state handlers added in the constructor are not
                // removed here.
                _errorListener.Dispose();
            }

            if (_startupListener != null)
            {
                _startupListener.Dispose();
            }

            if (_resetListener != null)
            {
                _resetListener.Dispose();
            }
        }

        /// <summary>
        /// Fast forwards the current track.
        /// </summary>
        public void FastForward()
        {
            EnsureValidPlayerState();
            _backgroundAudioPlayer.FastForward();
        }

        /// <summary>
        /// Pauses the current track.
        /// </summary>
        public void Pause()
        {
            EnsureValidPlayerState();

            try
            {
                _backgroundAudioPlayer.Pause();
            }
            catch (Exception)
            {
                OnError(new RadioErrorEventArgs(RadioError.BackgroundAudioFailure, CurrentStation, false));
            }
        }

        /// <summary>
        /// Plays a local collection.
        /// </summary>
        /// <param name="type">Type of the collection data.</param>
        /// <param name="mediaId">Id of the collection to play.</param>
        /// <param name="isShuffled">Whether the collection should shuffled.</param>
        /// <param name="startIndex">The index to start with, or -1 to start with the first track</param>
        /// <param name="parentMediaId">For <see cref="LocalMediaPlaybackType.Song"/>, the ID of the container collection (if not provided, plays all songs)</param>
        public bool Play(LocalMediaPlaybackType type, ulong mediaId, bool isShuffled, int startIndex, ulong? parentMediaId = null)
        {
            bool playSingleTrackInContext = parentMediaId.HasValue && type == LocalMediaPlaybackType.Song;

            // Make sure the error event is cleared out
            _playerEvents.OnError.Raise(new RadioErrorEventArgs(RadioError.None, null, false));

            int trackIndex;
            LocalMediaTrackData localTrackData;
            if (playSingleTrackInContext)
            {
                bool foundTrack = GetSongInContextOfAlbum(mediaId, parentMediaId.Value, out trackIndex, out localTrackData);

                if (!foundTrack)
                {
                    return false;
                }
            }
            else
            {
                if (!GetSong(type, mediaId, isShuffled, startIndex, out trackIndex, out localTrackData))
                {
                    return false;
                }
            }

            IAudioTrack play = localTrackData.ToAudioTrack(EnabledPlayerControls.All, _serializer);
            play.Tag.ShuffleEnabled = isShuffled;
            // When shuffled, the index stored in the tag is 0, meaning the first shuffled song,
            // while the unshuffled index is still saved to the local playlist manager below.
            play.Tag.TrackIndex = isShuffled
                ? 0
                : trackIndex;

            // Save our current playback details
            if (playSingleTrackInContext)
            {
                // A single song played in context is saved against its parent collection, so next
                // and previous move through that collection rather than through all songs.
                _localPlaylistManager.SetTrackData(LocalMediaPlaybackType.Song, parentMediaId.Value,
                                                   isShuffled, trackIndex);
            }
            else
            {
                _localPlaylistManager.SetTrackData(type, mediaId, isShuffled, trackIndex);
            }

            PlayTrack(play);

            // If we played "Play Me", this file doesn't have a playlist we can reference anymore
            Playlist = null;

            // Ok, we're playing!
            return true;
        }

        /// <summary>
        /// Play the current track.
        /// </summary>
        public void Play()
        {
            // Check if the radio is already playing
            if (_backgroundAudioPlayer.PlayerState == PlayState.Playing)
            {
                return;
            }

            _fmRadioProvider.Stop();
            EnsureValidPlayerState();

            // A player with no track is refilled from the restore store before playback, for
            // example after the app has been reactivated.
            if (_backgroundAudioPlayer.Track == null)
            {
                SyncBackgroundPlayerTrack();
            }

            // If there is still no current track after restoring, nothing is played and no
            // PlaybackStarted event is raised.
            if (_backgroundAudioPlayer == null || _currentTrack == null || _currentTrack.Tag == null)
            {
                return;
            }

            //do HQ downgrade check only for real stations
            if (_currentTrack.Tag.Type != MusicSourceType.SingleTrack)
            {
                AudioQualityDowngradeCheck();
            }

            EventHandler<PlaybackStartedEventArgs> handler = PlaybackStarted;
            if (handler != null)
            {
                handler(this, new PlaybackStartedEventArgs { RadioInstanceId = _currentTrack.Tag.StationId });
            }

            StartBackgroundPlayback();
        }

        /// <summary>
        /// Plays a radio station from mix
        /// </summary>
        /// <param name="mix">The mix to play.</param>
        public async Task PlayRadioStation(Mix mix, HistorySettings historySettings)
        {
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }

            RadioDataCharges.EnsureDataChargesWarningAcknowledged();
            await DoPlayRadioStation(null, mix, historySettings);
        }

        /// <summary>
        /// Plays a radio station.
        /// </summary>
        /// <param name="station">The station to play.</param>
        /// <returns>
        /// The playlist provider itself
        /// </returns>
        public async Task PlayRadioStation(PreviewRadioStation station)
        {
            if (station == null)
            {
                throw new ArgumentNullException("station");
            }

            RadioDataCharges.EnsureDataChargesWarningAcknowledged();
            await DoPlayRadioStation(station, null, HistorySettings.RecordAccurately);
        }

        /// <summary>
        /// Persists the radio station.
        /// </summary>
        public void PreBoot()
        {
            _backgroundAudioPlayer.PreBoot();
        }

        /// <summary>
        /// Rewind the current track.
        /// </summary>
        public void Rewind()
        {
            EnsureValidPlayerState();

            _backgroundAudioPlayer.Rewind();
        }

        /// <summary>
        /// Skips the current track.
        /// </summary>
        public void SkipNext()
        {
            EnsureValidPlayerState();

            AudioQualityDowngradeCheck();
            _backgroundAudioPlayer.SkipNext();
            EventHandler<EventArgs> handler = Skipping;
            if (handler != null)
            {
                handler(this, null);
            }
        }

        /// <summary>
        /// Skips the previous track.
        /// </summary>
        public void SkipPrevious()
        {
            _backgroundAudioPlayer.SkipPrevious();
        }

        /// <summary>
        /// Stops the current track.
        /// </summary>
        public void Stop()
        {
            // Ensure a valid state
            EnsureValidPlayerState();

            _backgroundAudioPlayer.Stop();
        }

        /// <summary>
        /// Uses the <see cref="RestoreModel"/> to reload any stored MusicTrack, if present
        /// </summary>
        public void SyncBackgroundPlayerTrack()
        {
            IAudioTrack track;
            TimeSpan? position;
            // The restore runs only when the player holds no track, so an existing track is never
            // overwritten. CheckActiveSongChanged still runs afterwards to resync the model.
            if (_backgroundAudioPlayer != null && _backgroundAudioPlayer.Track == null &&
                RestoreModel.TryDoRestore(RadioError.BackgroundAudioFailure, out track, out position))
            {
                _backgroundAudioPlayer.Track = track;
                if (position.HasValue)
                {
                    _backgroundAudioPlayer.CurrentPosition = position.Value;
                }
            }

            CheckActiveSongChanged(_backgroundAudioPlayer.Track, false);
        }

        // Private Methods (12) 

        private static RadioTrack CreateRadioTrack(IRadioTrackData stationTrack)
        {
            return new RadioTrack
            {
                AlbumName = stationTrack.AlbumName,
                ArtistId = stationTrack.ArtistId,
                ArtistName = stationTrack.ArtistName,
                Artwork = stationTrack.Artwork,
                Duration = stationTrack.Duration,
                HighQualitySource = stationTrack.HighQualitySource,
                Id = stationTrack.EntityId,
                Name = stationTrack.Name,
                ParentalAdvisory = stationTrack.ParentalAdvisory,
                StandardSource = stationTrack.Source,
                StationTrackIndex = stationTrack.PlayIndex,
                SessionId = stationTrack.SessionId,
                ShareId = stationTrack.ShareId
            };
        }

        private void ApplicationStateActivated(object sender, ApplicationStateActivateEventArgs e)
        {
            SyncBackgroundPlayerTrack();
            // SyncBackgroundPlayerTrack has already called this without forcing, so this second
            // call normally finds the track unchanged and returns early.
            CheckActiveSongChanged(_backgroundAudioPlayer.Track);
            AudioQualityDowngradeCheck();
        }

        private void ApplicationStateDeactivated()
        {
            // The handler removes itself, so only the first deactivation is observed.
            _applicationState.Deactivated -= ApplicationStateDeactivated;
        }

        private void AudioQualityDowngradeCheck()
        {
            if (_currentTrack != null && _currentTrack.Tag != null)
            {
                if (_currentTrack.Tag.Type != MusicSourceType.SingleTrack)
                {
                    IRadioHighQualityAudioData hqData = _radioDataRepository.FetchHighQualityAudioData();
                    // The downgrade prompt is shown only when HQ streaming lost its Wi-Fi
                    // connection and only for station playback. Single tracks are excluded.
                    if (hqData != null && hqData.WifiConnectionLost)
                    {
                        var options = new[] { Resource.RadioPlayerHighQualityDowngradeOkButton,
                                     Resource.RadioPlayerHighQualityDowngradeSettingsButton};
                        MessageBox.BeginShow(Resource.RadioPlayerHighQualityDowngradeTitle,
                                             Resource.RadioPlayerHighQualityDowngradeMessage,
                                             options,
                                             0, //First button - proceed here
                                             OnAudioQualityDowngradeResponse,
                                             null);
                    }
                }
            }
        }

        private void BackgroundAudioPlayerPlayStateChanged(object sender, EventArgs e)
        {
            var currentTrack = _backgroundAudioPlayer.Track;
            if (currentTrack != null)
            {
                // For station tracks, play-state changes are ignored when SkipPrevious is enabled
                // or when no controls are enabled at all. In both cases the analytics, history and
                // state-changed notifications at the end of this method are also skipped.
                var controlsIncludeSkipPrevious = (currentTrack.PlayerControls & EnabledPlayerControls.SkipPrevious) == EnabledPlayerControls.SkipPrevious;
                var controlsMissing = (currentTrack.PlayerControls == EnabledPlayerControls.None);
                if (currentTrack.Tag.Type != MusicSourceType.SingleTrack)
                {
                    if (controlsIncludeSkipPrevious)
                    {
                        return;
                    }

                    if (controlsMissing)
                    {
                        return;
                    }
                }
            }

            // Shutdown clears the current track directly without raising ActiveSongChanged, while
            // Paused, Playing and Stopped route through CheckActiveSongChanged so listeners see
            // the change.
            switch (_backgroundAudioPlayer.PlayerState)
            {
                case PlayState.Paused:
                    CheckActiveSongChanged(currentTrack);
                    break;

                case PlayState.Playing:
                    RadioDebug.WriteLine(DebugPlayState.PlayerStatePlaying, GetType());
                    CheckActiveSongChanged(currentTrack);
                    IsStationLoading = false;
                    AudioQualityDowngradeCheck();
                    break;

                case PlayState.Stopped:
                    CheckActiveSongChanged(currentTrack);
                    AudioQualityDowngradeCheck();
                    break;

                case PlayState.Unknown:
                    AudioQualityDowngradeCheck();
                    break;

                case PlayState.Shutdown:
                    _currentTrack = null;
                    ActiveSong = null;
                    break;

                case PlayState.TrackEnded:
                    IsStationLoading = false;
                    break;
            }

            // These three calls run for every state that reaches the switch, including states the
            // switch does not list.
            _musicClientAnalytics.LogRadioUsage();
            SendUserHistory();
            RaisePlayerStateChanged();
        }

        private void CheckActiveSongChanged(IAudioTrack track, bool forceUpdate = false)
        {
            // Track.Equivalent is called on the incoming track, which may be null; that relies on
            // Equivalent being an extension method that tolerates a null receiver. forceUpdate
            // skips the comparison so shuffle toggles and deactivation always republish
            // ActiveSong.
            if (!forceUpdate && track.Equivalent(_currentTrack))
            {
                // Same track, no change
                return;
            }

            if (track == null || track.Tag == null)
            {
                _currentTrack = null;
                ActiveSong = null;
                // While a station is loading, DoPlayRadioStation owns the Playlist (see below); it
                // may run off the UI thread, so this handler can read the player between PlayTrack's
                // ClearTrack and its new track.
                if (!IsStationLoading)
                {
                    Playlist = null;
                }
            }
            else
            {
                _currentTrack = track;
                TagData tag = _currentTrack.Tag;
                SetStationArtwork(tag);

                ActiveSong = new RadioQueueEntry
                             {
                                 ArtistName = track.Artist,
                                 Name = track.Title,
                                 AlbumArt = track.AlbumArt,
                                 Duration = tag.Duration == default(TimeSpan) ? track.Duration : track.Tag.Duration,
                                 EntityId = tag.EntityId,
                                 PlaybackQuality = tag.HighQuality ? PlayQuality.High : PlayQuality.Standard,
                                 IsActive = true,
                                 IsPlaying = true,
                                 Index = tag.TrackIndex,
                                 Origin = RadioType == MusicSourceType.PreviewStation ? "Store" : tag.StationName,
                                 ParentalAdvisory = tag.ParentalAdvisory && StoreSettings.Configuration.ParentalAdvisory,

                                 #region MusicItem

                                 AlbumArtistName = track.Artist,
                                 AlbumName = track.Album,
                                 ArtistId = tag.ArtistId

                                 #endregion MusicItem
                             };

                // While a station is loading, DoPlayRadioStation owns the Playlist; rebuilding it
                // here from the tag would replace the provider whose DataError handler is still
                // attached.
                if (!IsStationLoading)
                {
                    // Playlists can change whenever tracks change (for skip limits, etc)
                    if (Playlist == null || Playlist.ReplaceMe(tag))
                    {
                        Playlist = _playlistFactory.ConstructPlaylistProviderFromTag(tag);
                    }
                }

                // The premium HQ concurrency check runs only for streamed high quality tracks;
                // offline tracks are already on the device and need no check.
                if (tag.PlaybackMode != RadioPlaybackMode.Offline && tag.HighQuality)
                {
                    PremiumConcurrencyManager.CheckHqStatus(SetDowngradeQualityFlag);
                }
            }

            // And, track changed
            var handler = ActiveSongChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes the dynamic stations once a valid authenticated session is available.
        /// </summary>
        private async Task<bool> ClearPlayMeForPlayBack(Mix mix)
        {
            // ClearPlayMeForPlayBack completes when either session callback runs: true once the
            // dynamic stations are removed, false when the session is not valid or the removal
            // fails.
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Clear play me if its an unplayable radio type
            Action success = async () =>
            {
                // The async lambda is an async void Action, so an exception from
                // RemoveAllDynamicStations is caught here and completes the task with false.
                try
                {
                    await CommonDataContext.RemoveAllDynamicStations(_signInManager.CurrentUser.ToUserId());
                    taskCompletionSource.SetResult(true);
                }
                catch (Exception)
                {
                    taskCompletionSource.SetResult(false);
                }
            };

            _signInManager.EnsureValidAuthenticatedSession(success, () => taskCompletionSource.SetResult(false), false);

            return await taskCompletionSource.Task;
        }

        private NokiaAudioTrack CreateNokiaAudioTrack(IRadioStation station, RadioTrack track, TagData tag)
        {
            return new NokiaAudioTrack
                   {
                       Source = ((station != null && station.IsOffline) || _audioQualityManager.UseHighQuality
                                ? track.HighQualitySource
                                : null) ?? track.StandardSource,
                       Title = track.Name,
                       Artist = track.ArtistName,
                       Album = track.AlbumName,
                       AlbumArt = track.Artwork,
                       Tag = tag,
                       Duration = tag.Duration,
                       PlayerControls = Playlist.Rules.GetPlayerControls(),
                   };
        }

        private TagData CreateTagData(IRadioStation station, RadioTrack track, bool firstTrackInService, Mix mix)
        {
            return new TagData
                   {
                       // Common to all types
                       Type = station.Type,
                       EntityId = track.Id,
                       ArtistId = track.ArtistId,
                       StationId = station.Id,
                       PlaybackMode = station.GetPlaybackMode(),
                       HighQuality = (station.IsOffline || _audioQualityManager.UseHighQuality) &&
                                     track.HighQualitySource != null,
                       TrackType = firstTrackInService ? TrackType.Beginning : TrackType.Regular,

                       // Station only props
                       StationName = station.Type != MusicSourceType.PlayMe
                                       ? station.Name
                                       : Resource.PanoPlayMeButton,
                       ParentalAdvisory = track.ParentalAdvisory,
                       // Use the MTS index if one is given, otherwise use what the service has provided
                       TrackIndex = station.Type == MusicSourceType.PreviewStation
                                        ? ((PreviewRadioStation)station).StartIndex
                                        : track.StationTrackIndex,
                       Duration = new TimeSpan(0, 0, track.Duration),
                       SessionId = track.SessionId,
                       ShareId = track.ShareId,
                       MixString = mix == null ? null : mix.ToJToken(true).ToString()
                   };
        }

        private async Task DoPlayRadioStation(IRadioStation station, Mix mix, HistorySettings historySettings)
        {
            bool playlistErrorRaised = false;

            // Replaying the active, non-preview mix normally just resumes. A new station is built
            // for online PlayMe, which gets re-randomised, and for an offline mix whose cached
            // source file no longer exists.
            if (ShouldPlayAsNewStation(mix))
            {
                // Make sure the error event is cleared out
                _playerEvents.OnError.Raise(new RadioErrorEventArgs(RadioError.None, mix, false));

                EnsureMediaPlayerStopped();
                _backgroundAudioPlayer.Stop();

                // This check comes after the stops above, so a call with both arguments null stops
                // any current playback before throwing.
                if (station == null && mix == null)
                {
                    throw new ArgumentNullException("station");
                }

                if (station == null)
                {
                    station = mix.ToStation();
                }

                //In case that user wanted to play already active Play Me radio he actually wants to get new randomized version of it
                if (mix.Type() == MusicSourceType.PlayMe)
                {
                    if (!station.IsOffline)
                    {
                        // Wait until the service is in a suitable state to allow us to create a new Play Me radio
                        await ClearPlayMeForPlayBack(mix);
                    }
                }

                // The start time is recorded here and read by OnRadioStartupComplete to measure
                // startup latency. That method resets it to DateTime.MinValue, so each start is
                // reported only once.
                _radioStartupTime = DateTime.UtcNow;
                IsStationLoading = true;

                Playlist = mix != null
                                ? _playlistFactory.ConstructPlaylistFromMix(mix)
                                : _playlistFactory.ConstructRadioStationPlaylistProvider(station);

                // Subscribe to playlist errors
                EventHandler<RadioErrorEventArgs> playlistErrorRaisedInspector = (sender, args) =>
                {
                    playlistErrorRaised = true;
                    args.AlwaysShowError = true;
                    _playerEvents.OnError.Raise(args);
                };

                Playlist.DataError += playlistErrorRaisedInspector;

                RadioTrack musicTrack = null;
                var requestedTrackIndex = -1;

                if (station is PreviewRadioStation)
                {
                    var previewStation = station as PreviewRadioStation;
                    requestedTrackIndex = previewStation.StartIndex;
                }

                var track = await Playlist.GetFirstTrack(requestedTrackIndex);

                if (track != null)
                {
                    musicTrack = CreateRadioTrack(track);

                    if (mix != null)
                    {
                        // A mix without an Id takes the radio instance id of its first track, so
                        // history and later equality checks can identify it.
                        if (string.IsNullOrEmpty(mix.Id))
                        {
                            mix.Id = track.RadioInstanceId;
                        }
                    }
                }
                // The handler is removed once the first track request completes, so later data
                // errors from this provider are not forced onto the screen.
                Playlist.DataError -= playlistErrorRaisedInspector;

                if (Playlist != null && musicTrack != null)
                {
                    // The station takes the playlist's id before the tag is built, because
                    // TagData.StationId is copied from station.Id.
                    station.Id = Playlist.StationId;

                    var tag = CreateTagData(station, musicTrack, false, mix);
                    var audioTrack = CreateNokiaAudioTrack(station, musicTrack, tag);
                    PlayTrack(audioTrack);
                    RaisePlaybackStarted(station);
                    await RecordHistory(historySettings, mix);
                }
                else
                {
                    HandlePlaylistProviderFailure(mix, playlistErrorRaised);
                }
            }
            else
            {
                Play();
            }
        }

        private void EnsureMediaPlayerStopped()
        {
            if (MediaPlayer.State != MediaState.Stopped)
            {
                MediaPlayer.Stop();
            }
        }

        private async Task RecordHistory(HistorySettings historySettings, Mix mix)
        {
            if (historySettings == HistorySettings.RecordAsPlayMe)
            {
                mix = new Mix
                {
                    Name = Resource.PanoPlayMeButton
                };
            }

            CurrentStation = mix;

            if (mix != null)
            {
                await _history.Record(new UserEvent
                                      {
                                          Mix = mix,
                                          DateTime = DateTime.UtcNow,
                                          Target = mix.UserEventType()
                                      });
            }
        }

        private void EnsureValidPlayerState()
        {
            try
            {
                // A nasty hack to catch objected marked for "collection"
                var state = _backgroundAudioPlayer.PlayerStateUnsafe;
            }
            catch (Exception ex)
            {
                _clientLogger.LogAsync(ex, ClientLogCategory.Warning);

                // Disconnected! Stop our context and rebuild
                _backgroundAudioPlayer.Close();
            }
        }

        private bool GetSong(LocalMediaPlaybackType type, ulong mediaId, bool isShuffled, int startIndex,
            out int songIndex, out LocalMediaTrackData trackData)
        {
            ulong[] songIds = _localPlaylistManager.GetSongsForItem(type, mediaId);
            trackData = default(LocalMediaTrackData);
            songIndex = 0;

            // A null or empty song list returns false with songIndex 0 and default track data.
            if (songIds != null && songIds.Length > 0)
            {
                // A start index past the end of the list falls back to a random song, as shuffle
                // does. For example, 5 songs with startIndex 7 gives Rand.Next(5), a value from 0
                // to 4.
                int firstIndex = songIndex = isShuffled || (startIndex >= songIds.Length)
                                                 ? Rand.Next(songIds.Length)
                                                 : startIndex;
                trackData = _media.GetSongDetails(songIds[songIndex]);

                // Check media
                while (trackData.IsProtected)
                {
                    // Increment
                    songIndex = (songIndex + 1)%songIds.Length;

                    // If we've come to the starting track again, we're done
                    if (firstIndex == songIndex)
                    {
                        return false;
                    }

                    trackData = _media.GetSongDetails(songIds[songIndex]);
                }

                return true;
            }

            return false;
        }

        private bool GetSongInContextOfAlbum(ulong trackId, ulong albumId, out int songIndex, out LocalMediaTrackData trackData)
        {
            var songIds = _localPlaylistManager.GetSongsForItem(LocalMediaPlaybackType.Song, albumId);
            trackData = default(LocalMediaTrackData);

            if (songIds != null)
            {
                // If the track is not in the album, IndexOf gives -1, yet the method still returns
                // true with the track's own details. Only a null song list makes it return false.
                songIndex = songIds.ToList().IndexOf(trackId);
                trackData = _media.GetSongDetails(trackId);

                return true;
            }

            songIndex = -1;
            return false;
        }

        private void HandleBackgroundAudioFailure()
        {
            CurrentStation = null;
            _currentTrack = null;
            _playlist = null;
            _playerEvents.OnError.Raise(new RadioErrorEventArgs(RadioError.BackgroundAudioFailure, null, false));
        }

        private void HandlePlaylistProviderFailure(Mix station, bool eventAlreadyRaised)
        {
            ActiveSong = null;
            // A failed start clears the restore data so that a dead station is not resumed. The
            // network state decides which error is reported.
            RestoreModel.Clear();
            if (eventAlreadyRaised)
            {
                return;
            }

            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                _playerEvents.OnError.Raise(new RadioErrorEventArgs(RadioError.PlaylistProviderFailure, station, false));
            }
            else
            {
                _playerEvents.OnError.Raise(new RadioErrorEventArgs(RadioError.NetworkFailure, station, false));
            }
        }

        private bool IsSkipEnabled()
        {
            return Playlist != null && Playlist.Rules.IsSkipEnabled();
        }

        private async Task LogMixStartUserEvent(RadioStartupEvent e)
        {
            var playlist = _playlistFactory.ConstructPlaylistProviderFromTag(e.TrackTag);
            if (playlist != null)
            {
                var mixStartEvent = await playlist.CreateUserEvent(_backgroundAudioPlayer, UserEventAction.Start, true);
                if (mixStartEvent != null)
                {
                    // The mix-start analytics event is stripped of target, product, offset and mix
                    // name before it is sent.
                    mixStartEvent.Target = UserEventTarget.NotSpecified;
                    mixStartEvent.Product = null;
                    mixStartEvent.Offset = null;
                    mixStartEvent.Mix.Name = null;
                    _musicClientAnalytics.LogUserEvent(mixStartEvent, true);
                }
            }
        }

        private void OnAudioQualityDowngradeResponse(IAsyncResult result)
        {
            int? pressedButton = MessageBox.EndShow(result);
            if (pressedButton.HasValue)
            {
                // Button 0 is OK, which keeps the downgrade. Button 1 opens the audio settings
                // page. The navigation is marshalled to the UI dispatcher because this callback
                // may arrive on another thread.
                if (pressedButton == 0)
                {
                    // User has rejected the highquality
                    SetDowngradeQualityFlag(true);
                }
                else if (pressedButton == 1)
                {
                    // User wants to go to settings
                    ApplicationDispatcher.UiDispatch(() => Navigation.NavigateTo("/Pages/Settings/AudioSettings.xaml"));
                }
            }
        }

        private void OnEntitlementsUpdated()
        {
            // Skip is re-enabled only when entitlements now allow it and the current track's
            // controls still lack SkipNext.
            if (!SkipLimitReached && _currentTrack != null && (_currentTrack.PlayerControls & EnabledPlayerControls.SkipNext) != EnabledPlayerControls.SkipNext)
            {
                _backgroundAudioPlayer.SkipEnabled = true;
                var handler = SkipStateChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void OnError(RadioErrorEventArgs e)
        {
            _exceptionLog.LogException(new RadioException(e.RadioError));
        }

        private async void OnRadioStartupComplete(RadioStartupEvent e)
        {
            // A startup time of MinValue means no start is pending, so events with nothing to
            // measure against are ignored.
            if (_radioStartupTime > DateTime.MinValue)
            {
                await LogMixStartUserEvent(e);
                try
                {
                    // The event's ticks are read as a DateTime and compared with the UTC start
                    // time. Non-positive differences are not logged.
                    var startupTimeMS = new DateTime(e.Ticks) - _radioStartupTime;
                    if (startupTimeMS > TimeSpan.Zero)
                    {
                        _musicClientAnalytics.LogRadioStartupTime(startupTimeMS, e.InitialTrackFromService, e.TrackTag);
                    }

                    _radioStartupTime = DateTime.MinValue;
                }
                catch (Exception ex)
                {
                    Logger.Warning(this, "OnRadioStartupComplete: {0}", ex);
                    _clientLogger.LogAsync(new Exception("Exception when reporting radio startup time", ex), ClientLogCategory.Warning);
                }
            }
        }

        private void PlayTrack(IAudioTrack track)
        {
            // _currentTrack is set before the player is touched so that play-state callbacks
            // raised during Stop and Play compare against the new track and do not treat it as a
            // change.
            _currentTrack = track;
            _fmRadioProvider.Stop();

            try
            {
                // Stop can throw InvalidOperationException once the background audio context has
                // gone stale; PreBoot re-primes the player so the assignments below still have a
                // live player to act on.
                _backgroundAudioPlayer.Stop();
            }
            catch (InvalidOperationException)
            {
                // This can happen if the user has been playing radio for a while and unlock their phone after a while. Re-Prime BAP.
                Logger.Error(this, "InvalidOperationException caught when stopping BAP - trying to regain BAP context");
                PreBoot();
            }

            // Clear any old track (in case the play call failed, this will prevent us trying to restore an MTS from a not playing dead track)
            _backgroundAudioPlayer.ClearTrack();
            // The track must be assigned before Play is called; StartBackgroundPlayback plays
            // whatever the background player currently holds, so reversing these two lines would
            // start the previous or an empty track.
            _backgroundAudioPlayer.Track = track;//Assign FIRST to player
            StartBackgroundPlayback();
            EventHandler<EventArgs> handler = PlayInitiated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void RaisePlaybackStarted(IRadioStation station)
        {
            EventHandler<PlaybackStartedEventArgs> handler = PlaybackStarted;
            if (handler != null)
            {
                handler(this, new PlaybackStartedEventArgs { RadioInstanceId = station.Id });
            }
        }

        private void RaisePlayerStateChanged()
        {
            EventHandler<EventArgs> handler = PlayerStateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when our radio instance needs to be reset.
        /// </summary>
        /// <param name="ignored">The ignored state parameter.</param>
        private void ResetBackground(object ignored = null)
        {
            _backgroundAudioPlayer.Close();
        }

        private void SendUserHistory()
        {
            ApplicationDispatcher.ThreadPoolDispatch(
             () => _signInManager.EnsureValidAuthenticatedSession(() => _musicClientAnalytics.SendUserHistoryEvents(), null, false));
        }

        private void SetDowngradeQualityFlag(bool premiumEnabled)
        {
            IRadioHighQualityAudioData hqData = _radioDataRepository.FetchHighQualityAudioData();
            if (hqData != null)
            {
                // The stored flag is the inverse of the argument; a value of true from the premium
                // check turns downgrade off.
                hqData.DowngradeQuality = !premiumEnabled;
                _radioDataRepository.Update(hqData);
            }
        }

        private void SetStationArtwork(TagData tag)
        {
            // Artwork is filled in from stored radio station data only when the current mix has
            // none and the tag belongs to that mix.
            if (CurrentStation != null && null == CurrentStation.Thumb200Uri && tag.StationId == CurrentStation.Id)
            {
                // We don't get artwork from the mix, so let's get some from the radio station data
                var mixStation = _radioDataRepository.FetchRadioStation(_currentTrack.Tag.StationId);
                if (mixStation != null && !string.IsNullOrWhiteSpace(mixStation.Artwork200x200))
                {
                    CurrentStation.Thumb200Uri = new Uri(mixStation.Artwork200x200, UriKind.RelativeOrAbsolute);
                }
            }
        }

        private bool ShouldPlayAsNewStation(Mix mix)
        {
            //We can create new Play Me if we want to and also to re-randomize Play Me available offline
            if (mix != null && _currentTrack != null && CurrentStation != null)
            {
                if (CurrentStation.PrivateEquals(mix) && mix.Type() != MusicSourceType.PreviewStation)
                {
                    if (mix.Type() == MusicSourceType.PlayMe && !mix.IsOffline)
                    {
                        //In case that user wanted to play active playme radio he actually wants it as new
                        return true;
                    }

                    // The identity checks here repeat the enclosing condition. In effect, an
                    // offline mix is replayed as new only when its cached file is gone.
                    return CurrentStation.PrivateEquals(mix) &&
                        _currentTrack != null &&
                        _currentTrack.Tag.PlaybackMode == RadioPlaybackMode.Offline &&
                        !_serializer.Exists(_currentTrack.Source.OriginalString);
                }
            }

            return true;
        }

        private bool StartBackgroundPlayback()
        {
            try
            {
                _backgroundAudioPlayer.Play();
                return true;
            }
            catch
            {
                HandleBackgroundAudioFailure();
            }

            return false;
        }

        #endregion Methods
    }
}
