using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Shell;
using Newtonsoft.Json;
using Nokia.Media.AudioAgent;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Models;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Artist;
using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Imaging;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Premium;
using Nokia.Media.MusicClient.Models.Radio.Enabled;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Models.Radio.PlayMe;
using Nokia.Media.MusicClient.Models.Share;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.Models.Surveys;
using Nokia.Media.MusicClient.Models.Taste;
using Nokia.Media.MusicClient.Translations;
using Nokia.Media.MusicClient.ViewModels.Lyrics;
using Nokia.Media.MusicClient.ViewModels.MoreInfo;
using Nokia.Media.MusicClient.ViewModels.Notifications;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.ViewModels.Share;
using Nokia.Music;
using Nokia.Music.Features;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Nokia.Payments;
using Nokia.Utilities;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.IO;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.UI.Resolution;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Windows.Foundation;
using Windows.System;
using Microsoft.Phone.Reactive;
using NMS = Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.MusicClient.ViewModels.Player
{
    /// <summary>
    /// View Model class, powering the player user interface.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class PlayerViewModel : MusicViewModelBase
    {
        private const string AudioSettingsUri = "nokiaaudiosettings://app/_default";

        private readonly TrackingState _trackingState;
        private readonly IPlayerEventsManager _eventsManager;

        private bool _isLoading;
        private object _largeArtistImage;
        private object _albumArt;
        private bool _isQueueInView;
        private int _selectedPivotIndex;
        private PlayState _playerStateBeforeTracking;
        private bool _currentTrackFromRadio;
        private bool _isOnAboutPivot;
        private bool _queueHasBeenPopulated;
        private IMediaQueueEntry _activeSong;
        private bool _displayLyricsOverlay;
        private bool _dispatcherTimerUpdating;
        private bool _errorShownForStation;
        private bool _mixShareEnabled;
        private bool _surveyEnabled;

        private Action _postStationLoadAction;

        private bool _skipForwardTransportEnabled;
        private bool _isSkipping;
        private Uri _lastProcessedImageUri;

        private IDisposable _errorSub;
        private IDisposable _stationChanged;

        /// <summary>
        /// Event raised when the player pivot has reset after a TasteProfileChangedEvent
        /// </summary>
        public event VoidDelegate PivotReset;

        /// <summary>
        /// Event raised when the active music queue item changes.
        /// </summary>
        public event VoidDelegate ActiveSongChanged;

        /// <summary>
        /// Event raised when the Taste profile changes
        /// </summary>
        public event VoidDelegate TasteProfileChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerViewModel"/> class.
        /// </summary>
        /// <param name="playerModel">Model for player data.</param>
        /// <param name="nowPlayingModel">Model for which song in queue is playing.</param>
        /// <param name="eventsManager">Global events manager.</param>
        public PlayerViewModel(IPlayerModel playerModel, INowPlayingModel nowPlayingModel, IPlayerEventsManager eventsManager)
        {
            _eventsManager = eventsManager;
            NowPlayingModel = nowPlayingModel;

            Queue = new OptimisedObservableCollection<IMediaQueueEntry>();
            PlayerModel = playerModel;

            PauseCommand = new DelegateCommand(OnPauseCommand);
            ResumeCommand = new DelegateCommand(OnResumeCommand);
            SkipForwardCommand = new DelegateCommand(OnSkipForwardCommand);
            SkipBackwardCommand = new DelegateCommand(OnSkipBackwardCommand);
            ShowActiveSongDetailsCommand = new DelegateCommand(OnShowActiveSongDetailsCommand);
            SkipQueueToIndexCommand = new DelegateCommandAsync<IMediaQueueEntry>(OnSkipQueueToIndexCommand);
            ShareCommand = new DelegateCommandAsync(OnShareCommand);
            PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPinToStartCommand);
            AddOfflineStationCommand = new DelegateCommandAsync<RadioDrilldownViewModelEntry>(OnAddOfflineStationCommand);
            GetLyrics = new DelegateCommand(OnShowLyricsCommand);
            LoadMoreInfoCommand = new DelegateCommandAsync(OnLoadMoreInfoCommand);
            ShowStoreArtistCommand = new DelegateCommand(NavigateToStoreArtistView);
            PlayRadioStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPlayRadioStationCommand);
            LaunchAudioSettingsCommand = new DelegateCommand(OnLaunchAudioSettingsCommand);

            StartTrackingCommand = new DelegateCommand<bool>(OnStartTrackingCommand);
            EndTrackingCommand = new DelegateCommand(OnEndTrackingCommand);
            StartPlayMeSurvey = new DelegateCommand(OnStartPlayMeSurvey);
            _trackingState = new TrackingState(PlayerModel.FastForward, PlayerModel.Rewind);
        }

        /// <summary>
        /// Gets or sets the lyrics control for the MusicClient
        /// </summary>
        [Inject]
        public ILyricsControlVm Lyrics { get; set; }

        /// <summary>
        /// Gets or sets the media library (the domain model for our music content)
        /// </summary>
        [Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        /// <summary>
        /// Gets or sets the media navigation.
        /// </summary>
        [Inject]
        public IMediaNavigation MediaNavigation { private get; set; }

        /// <summary>
        /// Gets or sets the player model
        /// </summary>
        public IPlayerModel PlayerModel { get; private set; }

        /// <summary>
        /// Gets or sets the RadioEnabled model
        /// </summary>
        [Inject]
        public IRadioEnabled RadioEnabled { get; set; }

        /// <summary>
        /// Gets or sets the store settings.
        /// </summary>
        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        /// <summary>
        /// Gets or sets the should show store view model.
        /// </summary>
        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { private get; set; }

        /// <summary>
        /// Gets or sets the radio tile model.
        /// </summary>
        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        [Inject]
        public IArtistToImage ArtistToImageUrl { private get; set; }

        /// <summary>
        /// Gets or sets the analytics.
        /// </summary>
        [Inject]
        public IMusicClientAnalytics Analytics { get; set; }

        /// <summary>
        /// Gets or sets the premium concurrency manager, used for checking skip and download access.
        /// </summary>
        [Inject]
        public IPremiumConcurrencyManager PremiumConcurrencyManager { private get; set; }

        /// <summary>
        /// Gets or sets the user entitlements.
        /// </summary>
        [Inject]
        public IUserEntitlements UserEntitlements { get; set; }

        /// <summary>
        /// Gets or sets the more information model.
        /// </summary>
        [Inject]
        public IMoreInfoModel MoreInfo { get; set; }

        /// <summary>
        /// Gets or sets offline radio handling model.
        /// </summary>
        [Inject]
        public IOfflineRadio OfflineRadio { private get; set; }

        /// <summary>
        /// Gets or sets the play me tile management model.
        /// </summary>
        [Inject]
        public IPlayMeTileModel PlayMeTileModel { private get; set; }

        /// <summary>
        /// Gets or sets the share factory, which deals with building hyperlinks
        /// and the corresponding Share URIs.
        /// </summary>
        [Inject]
        public IMixShareFactory ShareFactory { private get; set; }

        /// <summary>
        /// Gets or sets the notifications enabled model.
        /// </summary>
        [Inject]
        public INotificationsEnabledModel NotificationsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the users taste profile
        /// </summary>
        [Inject]
        public ITasteProfile TasteProfile { private get; set; }

        /// <summary>
        /// Gets or sets the player-based survey manager.
        /// </summary>
        [Inject]
        public ISurveyManager SurveyManager { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        [Inject]
        public IImageCachePipeline ImageCachePipeline { private get; set; }

        [Inject]
        public IImageProcessor ImageProcessor { private get; set; }

        [Inject]
        public IUserHistoryNavigating UserHistoryNavigating { private get; set; }

        /// <summary>
        /// Gets the Skip queue to index command.
        /// </summary>
        /// <value>The Skip queue to index command.</value>
        /// <seealso cref="T:Nokia.Utilities.Phone.Input.DelegateCommand"/>
        /// <nodoc/>
        public ICommand SkipQueueToIndexCommand { get; private set; }

        /// <summary>
        /// Gets the pause command.
        /// </summary>
        /// <value>The pause command.</value>
        /// <nodoc/>
        public ICommand PauseCommand { get; private set; }

        /// <summary>
        /// Gets the resume command.
        /// </summary>
        /// <value>The resume command.</value>
        /// <nodoc/>
        public ICommand ResumeCommand { get; private set; }

        /// <summary>
        /// Gets the skip forward track command.
        /// </summary>
        /// <value>The skip forward track command.</value>
        /// <nodoc/>
        public ICommand SkipForwardCommand { get; private set; }

        /// <summary>
        /// Gets the skip backward command.
        /// </summary>
        /// <value>The skip backward command.</value>
        /// <nodoc/>
        public ICommand SkipBackwardCommand { get; private set; }

        /// <summary>
        /// Gets the show active song details command.
        /// </summary>
        /// <value>The show active song details command.</value>
        /// <nodoc/>
        public ICommand ShowActiveSongDetailsCommand { get; private set; }

        /// <summary>
        /// Gets the show lyrics command.
        /// </summary>
        /// <value>The show lyrics command.</value>
        /// <nodoc/>
        public ICommand GetLyrics { get; private set; }

        /// <summary>
        /// Gets the share command.
        /// </summary>
        /// <value>The share command.</value>
        /// <nodoc/>
        public ICommand ShareCommand { get; private set; }

        /// <summary>
        /// Gets the pin to start menu command.
        /// </summary>
        /// <value>The pin to start command.</value>
        /// <nodoc/>
        public ICommand PinToStartCommand { get; private set; }

        /// <summary>
        /// Gets the add this station to offline radio.
        /// </summary>
        /// <value>The add this station to offline radio.</value>
        /// <nodoc/>
        public ICommand AddOfflineStationCommand { get; private set; }

        /// <summary>
        /// Gets the load more info of the selected artist command.
        /// </summary>
        /// <value>The load more info of the selected artist command.</value>
        /// <nodoc/>
        public ICommand LoadMoreInfoCommand { get; private set; }

        /// <summary>
        /// Gets the show store version of the selected artist command.
        /// </summary>
        /// <value>The show store version of the selected artist command.</value>
        /// <nodoc/>
        public ICommand ShowStoreArtistCommand { get; private set; }

        /// <summary>
        /// Gets the play station command.
        /// </summary>
        /// <value>The play station command.</value>
        /// <nodoc/>
        public ICommand PlayRadioStationCommand { get; private set; }

        /// <summary>
        /// Gets the launch modal audio settings command.
        /// </summary>
        /// <value>The launch modal audio settings command.</value>
        public ICommand LaunchAudioSettingsCommand { get; private set; }

        /// <summary>
        /// Gets the start tracking command.
        /// </summary>
        /// <value>The start tracking command.</value>
        public ICommand StartTrackingCommand { get; private set; }


        /// <summary>
        /// Gets the end tracking command.
        /// </summary>
        /// <value>The end tracking command.</value>
        public ICommand EndTrackingCommand { get; private set; }

        /// <summary>
        /// Gets the begin PlayMe Survey command.
        /// </summary>
        /// <value>The begin PlayMe Survey command.</value>
        public ICommand StartPlayMeSurvey { get; private set; }

        /// <summary>
        /// Gets the now playing model.
        /// </summary>
        public INowPlayingModel NowPlayingModel { get; private set; }

        /// <summary>
        /// Gets the observable collection of the play queue.
        /// </summary>
        /// <value>The observable collection of the play queue.</value>
        public OptimisedObservableCollection<IMediaQueueEntry> Queue { get; private set; }

        /// <summary>
        /// Gets or sets the player view to use to pre-load the history view during tombstoning.
        /// </summary>
        /// <value>The player view to use to pre-load the history view during tombstoning.</value>
        public PlayerPivotItem CurrentPivot { private get; set; }

        /// <summary>
        /// Gets a value indicating whether the current track comes from radio.
        /// </summary>
        public bool CurrentTrackFromRadio
        {
            get
            {
                return _currentTrackFromRadio;
            }

            private set
            {
                if (value != _currentTrackFromRadio)
                {
                    _currentTrackFromRadio = value;
                    RaisePropertyChanged("CurrentTrackFromRadio");
                    RaisePropertyChanged("CanDownloadTrack");
                    RaisePropertyChanged("SkipForwardEnabled");
                    RaisePropertyChanged("SupportsSkipBackward");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current track is downloadable.
        /// This is true when the user has access to store downloads
        /// and when the current track is from a radio station.
        /// </summary>
        public bool CanDownloadTrack
        {
            get
            {
                return CurrentTrackFromRadio && ShouldShowStoreModel.ShouldShowStore;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current track is from radio and playing a preview.
        /// </summary>
        public bool PreviewRadioPlaying
        {
            get
            {
                return CurrentTrackFromRadio
                    && PlayerModel.RadioType == NMS.MusicSourceType.PreviewRadio;
            }
        }


        /// <summary>
        /// Gets the current state of the player.
        /// </summary>
        /// <value>The state of the player.</value>
        public PlayState PlayerState
        {
            get { return PlayerModel.State; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the player is loading something.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            private set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected player pivot index.
        /// </summary>
        public int SelectedPivotIndex
        {
            get
            {
                return _selectedPivotIndex;
            }

            set
            {
                if (value != _selectedPivotIndex)
                {
                    // Negative indices are clamped to 0; setting a negative value while the index
                    // is already 0 does nothing.
                    _selectedPivotIndex = value < 0 ? 0 : value;
                    RaisePropertyChanged("SelectedPivotIndex");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the represented queue has been populated in view model.
        /// </summary>
        public bool QueueHasBeenPopulated
        {
            // Reports false whenever the queue is out of view, whatever the stored flag holds.
            get { return IsQueueInView && _queueHasBeenPopulated; }

            set
            {
                if (_queueHasBeenPopulated != value)
                {
                    _queueHasBeenPopulated = value;
                    RaisePropertyChanged("QueueHasBeenPopulated");
                }
            }
        }

        /// <summary>
        /// Gets the player foreground type.
        /// </summary>
        public PlayerForegroundType PlayerForeground
        {
            get
            {
                var type = PlayerForegroundType.Standard;

                if (ActiveSong != null)
                {
                    if (ActiveSong.PlaybackQuality == PlayQuality.High)
                    {
                        type = PlayerForegroundType.HighQuality;
                    }
                    else if (IsOffline)
                    {
                        type = PlayerForegroundType.Offline;
                    }
                }

                return type;
            }
        }

        /// <summary>
        /// Gets or sets the active song being played.
        /// </summary>
        public IMediaQueueEntry ActiveSong
        {
            get
            {
                return _activeSong;
            }

            private set
            {
                // Setting the same song again re-syncs the lyrics pause or resume state but raises
                // no change notifications.
                if (_activeSong == value)
                {
                    SyncLyrics();
                    return;
                }
                var eventArgs = new ActiveSongChangedEventArgs()
                {
                    ActiveSong = value,
                    PreviousActiveSong = _activeSong
                };

                _activeSong = value;

                if (_activeSong != null)
                {
                    Lyrics.Update(
                        ActiveSong.ArtistName, 
                        ActiveSong.Name, 
                        (int)ActiveSong.Duration.TotalSeconds, 
                        ActiveSong.EntityId, 
                        (long)PlayPosition.TotalMilliseconds);

                    MoreInfo.Initialise(_activeSong.ArtistId, _activeSong.ArtistName);

                    // Album art is only reassigned when the URI differs from the previous song's,
                    // so the image binding is not reset between tracks of the same album.
                    if (eventArgs.PreviousActiveSong == null ||
                        eventArgs.PreviousActiveSong.AlbumArt != _activeSong.AlbumArt)
                    {
                        if (_activeSong.AlbumArt == null)
                        {
                            AlbumArt = null;
                        }
                        else if (_activeSong.AlbumArt.IsAbsoluteUri)
                        {
                            AlbumArt = _activeSong.AlbumArt.AbsoluteUri;
                        }
                        else
                        {
                            // A relative album art URI is treated as a path in isolated storage.
                            AlbumArt = string.Format("isostore://is/{0}", _activeSong.AlbumArt);
                        }
                    }
                }
                else
                {
                    Lyrics.Clear();
                    MoreInfo.Clear();
                }

                RaisePropertyChanged("ActiveSong");

                OnActiveSongChanged(eventArgs);
            }
        }

        /// <summary>
        /// Gets the large artist image.
        /// </summary>
        public object LargeArtistImage
        {
            get
            {
                return _largeArtistImage;
            }

            private set
            {
                if (_largeArtistImage == value)
                {
                    return;
                }

                _largeArtistImage = value;

                RaisePropertyChanged("LargeArtistImage");
            }
        }

        /// <summary>
        /// Gets the path to the currently playing track's album art.
        /// </summary>
        public object AlbumArt
        {
            get
            {
                return _albumArt;
            }

            private set
            {
                if (_albumArt == value)
                {
                    return;
                }

                _albumArt = value;

                RaisePropertyChanged("AlbumArt");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether queue is in view.
        /// </summary>
        public bool IsQueueInView
        {
            get
            {
                return _isQueueInView;
            }

            set
            {
                if (IsQueueInView != value)
                {
                    _isQueueInView = value;
                    UpdatePlayQueue();
                    RaisePropertyChanged(new string[] { "QueueIsInView", "QueueHasBeenPopulated" });
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current active mix is not pinned.
        /// </summary>
        /// <remarks>
        /// This covers both radio and mixes that are playing.
        /// </remarks>
        public bool IsNotPinned
        {
            get
            {
                // True for a playlist that is not a shared mix, or for radio whose station has no
                // start-screen tile.
                return PlayerModel.Playlist.IsntNullAndMatches(p => !p.IsSharedMix) ||
                    (CurrentTrackFromRadio && !RadioTileModel.IsPinned(PlayerModel.CurrentStation));
            }
        }

        /// <summary>
        /// Gets the name of the radio station that is currently playing.
        /// </summary>
        public string RadioStationName
        {
            get { return PlayerModel.RadioStationName; }
        }

        /// <summary>
        /// Gets a flag to indicate whether current radio station is parental advised.
        /// </summary>
        public bool RadioStationParentalAdvisory
        {
            get { return PlayerModel.StationParentalAdvisory; }
        }

        /// <summary>
        /// Gets a value indicating whether the currently playing station is offline or not.
        /// </summary>
        public bool IsOffline
        {
            get { return PlayerModel.IsOffline; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether shuffling mode is active.
        /// </summary>
        /// <value><c>true</c> if shuffled; otherwise, <c>false</c>.</value>
        public bool IsShuffled
        {
            get { return PlayerModel.IsShuffled; }

            set
            {
                if (PlayerModel.IsShuffled != value)
                {
                    PlayerModel.IsShuffled = value;
                    RaisePropertyChanged("IsShuffled");
                    UpdatePlayQueue();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether repeat mode is active for
        /// one song only.
        /// </summary>
        /// <value>
        /// <c>true</c> if repeat mode is active for the current song only; 
        /// <c>null</c> if the mode could not be determined (probably due to 
        /// the model not being initialized for some reason).
        /// </value>
        public bool? RepeatOne
        {
            get
            {
                if (PlayerModel.IsRepeating == null)
                {
                    return null;
                }
                return PlayerModel.IsRepeating == RepeatMode.One;
            }

            set
            {
                if (value == null)
                {
                    if (PlayerModel.IsRepeating != null)
                    {
                        PlayerModel.IsRepeating = null;
                        RaisePropertyChanged("RepeatOne");
                    }
                }
                else
                {
                    var newMode = value.Value ? RepeatMode.One : RepeatMode.None;
                    // A null current mode always counts as a change, because a null never compares
                    // equal to a mode.
                    if (PlayerModel.IsRepeating == null || PlayerModel.IsRepeating != newMode)
                    {
                        PlayerModel.IsRepeating = newMode;
                        RaisePropertyChanged("RepeatOne");
                    }
                }

                // Repeat mode is recorded on every set, even when it has not changed.
                RecordRepeatMode(PlayerModel.IsRepeating);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the duration of the current track.
        /// </summary>
        /// <value>The duration of the the current track.</value>
        public TimeSpan PlayDuration
        {
            get
            {
                return (PlayerModel.ActiveSong != null) ? PlayerModel.ActiveSong.Duration : new TimeSpan();
            }
        }

        /// <summary>
        /// Gets the current position (as the percentage through the duration of the current track).
        /// </summary>
        /// <value>The current position (as the percentage through the duration of the current track).</value>
        public double? PlayPositionPercentage
        {
            get { return PlayerModel.PlayPositionPercentage; }
        }

        /// <summary>
        /// Gets the current position within the duration of the current track.
        /// </summary>
        /// <value>The current position within the duration of the current track.</value>
        public TimeSpan PlayPosition
        {
            get { return PlayerModel.PlayPosition; }
        }

        /// <summary>
        /// Gets a value indicating whether skipping to previous tracks is supported.
        /// </summary>
        public bool SupportsSkipBackward
        {
            get
            {
                return !CurrentTrackFromRadio;
            }
        }

        /// <summary>
        /// Gets a value indicating whether skipping to next tracks is supported.
        /// </summary>
        public bool SupportsSkipForward
        {
            get { return true; }
        }

        /// <summary>
        /// Gets  a value indicating whether the skip button should be disabled until the user chooses a new station
        /// </summary>
        public bool SkipForwardTransportEnabled
        {
            get { return _skipForwardTransportEnabled; }
            set { SetProperty(ref _skipForwardTransportEnabled, value); }
        }

        /// <summary>
        /// Gets a value indicating whether a skip operation is in progress.
        /// </summary>
        public bool IsSkipping
        {
            get { return _isSkipping; }
            set { SetProperty(ref _isSkipping, value); }
        }

        /// <summary>
        /// Gets a value indicating whether skipping to next track is possible.
        /// </summary>
        public bool SkipForwardEnabled
        {
            get { return !CurrentTrackFromRadio || PlayerModel.SkipForwardEnabled; }
        }

        /// <summary>
        /// Gets the play quality for the previous song
        /// </summary>
        public PlayQuality PlayQuality
        {
            // This throws when no active song is set.
            get { return _activeSong.PlaybackQuality; }
        }

        /// <summary>
        /// Gets a value indicating whether the player is playing a local media source, either offline radio or playlist.
        /// </summary>
        public bool IsPlayingLocalMedia
        {
            get { return !PlayerModel.HasActiveRadioInstance; }
        }

        /// <summary>
        /// Gets a value indicating whether Play button is visible or not.
        /// </summary>
        public bool IsPlayButtonVisible
        {
            get
            {
                switch (PlayerState)
                {
                    case PlayState.FastForwarding:
                    case PlayState.Rewinding:
                        // During fast-forward or rewind, the buttons reflect the state from before
                        // tracking began, so they do not flicker.
                        return _playerStateBeforeTracking != PlayState.Playing;
                    default:
                        return PlayerState != PlayState.Playing;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether Pause button is visible or not.
        /// </summary>
        public bool IsPauseButtonVisible
        {
            get
            {
                switch (PlayerState)
                {
                    case PlayState.FastForwarding:
                    case PlayState.Rewinding:
                        return _playerStateBeforeTracking == PlayState.Playing;
                    default:
                        return PlayerState == PlayState.Playing;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the About pivot is selected
        /// </summary>
        public bool IsOnAboutPivot
        {
            get
            {
                return _isOnAboutPivot;
            }

            set
            {
                if (value != _isOnAboutPivot)
                {
                    _isOnAboutPivot = value;
                    RaisePropertyChanged("IsOnAboutPivot");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether mix share app bar should be shown.
        /// </summary>
        public bool MixShareEnabled
        {
            get
            {
                return _mixShareEnabled;
            }

            set
            {
                SetProperty(ref _mixShareEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the MyMix survey should be shown.
        /// </summary>
        public bool SurveyEnabled
        {
            get
            {
                return _surveyEnabled;
            }

            set
            {
                SetProperty(ref _surveyEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the player should be obscured.
        /// </summary>
        public bool DisplayLyricsOverlay
        {
            get
            {
                return _displayLyricsOverlay;
            }

            set
            {
                if (value != _displayLyricsOverlay)
                {
                    _displayLyricsOverlay = value;
                    RaisePropertyChanged("DisplayLyricsOverlay");
                }
            }
        }

        public void UpdateLyricsDisplayOverlay(bool canShowLyrics)
        {
            // The overlay shows only when lyrics are available and set to ShowLyrics; otherwise it
            // is always off, whatever the argument.
            DisplayLyricsOverlay =
                !Lyrics.Available
                || Lyrics.LyricsVisibilityState != LyricsVisibility.ShowLyrics
                    ? false : canShowLyrics;
        }

        /// <summary>
        /// Is called before navigatiion away from this view model.
        /// This is used to perform any actions before navigating away.
        /// </summary>
        protected override void BeforeNavigateAwayHook()
        {
            PlayerModel.DeactivateRadioStation();
        }

        /// <summary>
        /// Is called after navigating to this page and holding the NavigationEntry.
        /// This is used to initialize the View Model.
        /// </summary>
        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();

            _stationChanged =
                Observable.FromEvent<StationChangedEventArgs>(
                h => PlayerModel.StationChanged += h,
                h => PlayerModel.StationChanged -= h)
                .Subscribe(st => ResetPlayerPivot());

            _errorShownForStation = false;
            ApplicationDispatcher.Tick += OnApplicationDispatcherTick;
            PlayerModel.PlayerStateChanged += OnRadioPlayerStateChanged;
            // Only real errors for the current station get through, plus those marked to be shown
            // always; errors for other stations are ignored.
            _errorSub =
                _eventsManager.OnError
                .Where(
                    e => e != null
                    && e.RadioError != RadioError.None
                    && (e.AlwaysShowError || e.Mix != null && e.Mix.PrivateEquals(PlayerModel.CurrentStation)))
                .Subscribe(OnRadioError);
            PlayerModel.StationLoadingStateChanged += StationLoadingChanged;
            PlayerModel.SkipStateChanged += RadioPlayerModelOnSkipStateChanged;
            PlayerModel.PlayerStateChanged += PlayerModelOnPlayerStateChanged;
            PlayerModel.Skipping += OnPlayerSkipping;

            TasteProfile.UserTasteProfileStateChanged += OnUserTasteProfileStateChanged;
            NowPlayingModel.ActiveSongChanged += OnActiveRadioSongChanged;
            NowPlayingModel.NavigatedTo();
            Lyrics.SynchedLyricsAvailable += SyncLyrics;
            SyncLyrics();

            InitialisePlayer();

            LargeArtistImage = null;

            RaisePropertyChanged(
                new[]
                {
                    "IsNotPinned",
                    "IsPauseButtonVisible",
                    "IsPlayButtonVisible",
                    "LargeArtistImage"
                });

            SetPlayingStateBeforeTracking();
            SkipForwardTransportEnabled = true;

            // With no song and no playlist after initialisation, and no error shown yet, the
            // station is treated as unavailable.
            if (!_errorShownForStation && ActiveSong == null && PlayerModel.Playlist == null)
            {
                ShowStationUnavailableMessage();
            }

            MixShareEnabled = MixShareEnabledModel.MixShareEnabled(PlayerModel.CurrentStation, PlayerModel.Playlist, StoreSettings);

            SurveyEnabled = SurveyManager.IsSurveyEnabled();
        }

        private void OnUserTasteProfileStateChanged()
        {
            var handler = TasteProfileChanged;
            if (handler != null && ApplicationDispatcher != null)
            {
                // The handler is dispatched to the UI thread, and nothing is raised when there is
                // no dispatcher.
                ApplicationDispatcher.UiDispatch(() => handler());
            }
        }

        /// <summary>
        /// Is called after navigating away from this page and holding the NavigationEntry.
        /// This is used to takedown the View Model before deactivation.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            base.NavigatedFromHook();

            if (_stationChanged != null)
            {
                _stationChanged.Dispose();
            }

            ApplicationDispatcher.Tick -= OnApplicationDispatcherTick;
            PlayerModel.PlayerStateChanged -= OnRadioPlayerStateChanged;
            NowPlayingModel.ActiveSongChanged -= OnActiveRadioSongChanged;
            PlayerModel.StationLoadingStateChanged -= StationLoadingChanged;
            // FinishInitialisePlayer removes itself only once loading has finished, so it is also
            // removed here in case the page is left while a station is still loading.
            PlayerModel.StationLoadingStateChanged -= FinishInitialisePlayer;
            PlayerModel.SkipStateChanged -= RadioPlayerModelOnSkipStateChanged;
            PlayerModel.Skipping -= OnPlayerSkipping;

            TasteProfile.UserTasteProfileStateChanged -= OnUserTasteProfileStateChanged;

            NowPlayingModel.NavigatedFrom();
            Lyrics.SynchedLyricsAvailable -= SyncLyrics;

            // Clearing the backing fields directly skips the setters, so no property change,
            // lyrics update or ActiveSongChanged is raised; the next navigation then sees a null
            // previous song and always reloads album art and the artist image.
            _activeSong = null;
            _largeArtistImage = null;
            _lastProcessedImageUri = null;

            if (_errorSub != null)
            {
                _errorSub.Dispose();
                _errorSub = null;
            }

            Queue.Clear();
        }

        /// <summary>
        /// Handle the more info callback
        /// </summary>
        /// <returns>Task representing async operation.</returns>
        public async Task HandleMoreInfoInProgressAsync()
        {
            if (MoreInfo.CommandInProgress)
            {
                // The artist ID is passed only for radio tracks; local tracks are looked up by
                // name alone.
                MoreInfo.Initialise(CurrentTrackFromRadio ? ActiveSong.ArtistId : null, ActiveSong.ArtistName);
                Response<ArtistsView> response = await MoreInfo.Update();
                SetNetworkAvailabilityFromServiceResponse(response.Succeeded);
            }
        }

        /// <summary>
        /// Returns a collection of Application bar menu items.
        /// </summary>
        /// <returns>One or more menu items.</returns>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "State-based logic that's more clear when in a method.")]
        public IEnumerable<InvokableApplicationBarMenuItem> GetAppBarMenuItems()
        {
            var invokableApplicationBarMenuItems = new List<InvokableApplicationBarMenuItem>();

            if (CurrentTrackFromRadio)
            {
                // A shared mix counts as the user's own and cannot be made offline or pinned.
                bool isOwnMix = PlayerModel.Playlist.IsntNullAndMatches(p => p.IsSharedMix);

                // Offline station refresh option, when the station is played from offline radio.
                if (IsOffline)
                {
                    var canRefresh = false;
                    if (PlayerModel.CurrentStation != null)
                    {
                        canRefresh = MoreInfo.OfflineRadio.IsReadyToRefresh(PlayerModel.CurrentStation);
                    }

                    var refreshOfflineStation =
                        new InvokableApplicationBarMenuItem(Resource.PlayerRadioRefresh);
                    refreshOfflineStation.Click +=
                        (sender, e) => MoreInfo.RefreshOfflineStationCommand.Execute(null);
                    refreshOfflineStation.IsEnabled = canRefresh;
                    invokableApplicationBarMenuItems.Add(refreshOfflineStation);
                }
                else if (PlayerModel.RadioType != NMS.MusicSourceType.PreviewRadio)
                {
                    var offlineStationActionText = Resource.PlayerRadioMakeOffline;

                    var offlineStationMenuItem = new InvokableApplicationBarMenuItem(offlineStationActionText);
                    offlineStationMenuItem.Click += (sender, e) => AddOfflineStationCommand.Execute(null);

                    if (PlayerModel.RadioType == NMS.MusicSourceType.MyGarvaTo)
                    {
                        offlineStationMenuItem.IsEnabled = MoreInfo.OfflineRadio.CanCreateOfflineInstance(PlayerModel.CurrentStation)
                                                    && !isOwnMix
                                                    && TasteProfile.CheckCachedTasteProfile() == TasteProfileState.HasProfile;
                    }
                    else
                    {
                        offlineStationMenuItem.IsEnabled = MoreInfo.OfflineRadio.CanCreateOfflineInstance(PlayerModel.CurrentStation)
                                                    && !isOwnMix;
                    }

                    invokableApplicationBarMenuItems.Add(offlineStationMenuItem);
                }

                if (PlayerModel.RadioType != NMS.MusicSourceType.PreviewRadio)
                {
                    var pinStationMenuItem = new InvokableApplicationBarMenuItem(Resource.RadioPlayerPinToStartContextMenu);
                    pinStationMenuItem.Click += (sender, e) => PinToStartCommand.Execute(null);

                    if (PlayerModel.RadioType == NMS.MusicSourceType.MyGarvaTo)
                    {
                        pinStationMenuItem.IsEnabled = !PlayMeTileModel.IsPinned(PlayerModel.CurrentStation.IsOffline)
                                                && !isOwnMix
                                                && TasteProfile.CheckCachedTasteProfile() == TasteProfileState.HasProfile;
                    }
                    else
                    {
                        pinStationMenuItem.IsEnabled = !RadioTileModel.IsPinned(PlayerModel.CurrentStation)
                                                && !isOwnMix;
                    }

                    invokableApplicationBarMenuItems.Add(pinStationMenuItem);
                }
            }

            var moreFromThisArtistMenuItem = new InvokableApplicationBarMenuItem(Resource.MoreFromThisArtistPlayerAppBarButton)
                {
                    IsEnabled = ActiveSong != null && !string.IsNullOrEmpty(ActiveSong.ArtistName)
                };

            // The artist item is added only when more-info has an artist ID; its enabled state
            // depends on the active song's artist name.
            if (!string.IsNullOrEmpty(MoreInfo.ArtistId))
            {
                moreFromThisArtistMenuItem.Click += (sender, e) => ShowStoreArtistCommand.Execute(null);
                invokableApplicationBarMenuItems.Add(moreFromThisArtistMenuItem);
            }

            if (CurrentTrackFromRadio && CurrentPivot == PlayerPivotItem.StationInfoPivotItem
                && PlayerModel.RadioType != NMS.MusicSourceType.PreviewRadio
                && UserEntitlements.CanUpgrade
                && UserEntitlements.HasCompletedInitialisation)
            {
                var upgradeButton = new InvokableApplicationBarMenuItem(Resource.UpgradetoPremium);

                upgradeButton.Click += (sender, e) =>
                    ApplicationDispatcher.UiDispatch(
                        () =>
                        {
                            Analytics.SubscriptionSource = SubscriptionSource.Player;
                            Navigation.NavigateTo("/Pages/Premium/Premium.xaml?InitPayment={0}");
                        });
                invokableApplicationBarMenuItems.Add(upgradeButton);
            }

            var launchAudioSettings = new InvokableApplicationBarMenuItem(Resource.AudioSettingsMenuItem);

            launchAudioSettings.Click += (sender, e) => LaunchAudioSettingsCommand.Execute(null);

            invokableApplicationBarMenuItems.Add(launchAudioSettings);

            return invokableApplicationBarMenuItems;
        }

        /// <summary>
        /// Perform actions after the player has applied an TasteProfileChangedEvent
        /// </summary>
        public void ResetPlayerPivot()
        {
            SelectedPivotIndex = 0;

            if (PivotReset != null)
            {
                PivotReset();
            }
        }

        private void OnPlayerSkipping(object sender, EventArgs eventArgs)
        {
            SkipForwardTransportEnabled = false;
            IsSkipping = true;
        }

        /// <summary>
        /// Any settled player state re-enables the skip button and ends the skipping indicator; the
        /// fast-forward and rewind states leave them as they are.
        /// </summary>
        private void PlayerModelOnPlayerStateChanged(object sender, EventArgs eventArgs)
        {
            switch (PlayerState)
            {
                case PlayState.Unknown:
                case PlayState.Stopped:
                case PlayState.Paused:
                case PlayState.Playing:
                case PlayState.TrackEnded:
                case PlayState.Shutdown:
                case PlayState.Error:
                    SkipForwardTransportEnabled = true;
                    IsSkipping = false;
                    break;
            }
        }

        private void UpdatePlayQueue()
        {
            // Nothing is rebuilt while the queue is not in view; setting IsQueueInView to true
            // calls this method again.
            if (!IsQueueInView)
            {
                return;
            }

            IMediaQueueEntry activeItem = default(IMediaQueueEntry);
            List<IMediaQueueEntry> newQueue = null;
            var currentTrack = PlayerModel.ActiveSong;

            if (currentTrack != null)
            {
                QueueHasBeenPopulated = false;

                // When no entry is playing, a placeholder with index -1 and no EntityId is
                // compared instead, so the radio queue is rebuilt.
                activeItem = Queue.FirstOrDefault(x => x.IsPlaying)
                    ?? new RadioQueueEntry { Index = -1 };

                // For radio, the queue is rebuilt only when the playing entry differs from the
                // current track; for non-radio sources it is rebuilt on every call.
                if ((CurrentTrackFromRadio && activeItem.EntityId != currentTrack.EntityId) || !CurrentTrackFromRadio)
                {
                    // If the player model has already loaded the list in full,
                    // rebuild the Play queue here.
                    if (PlayerModel.Playlist != null)
                    {
                        newQueue = PlayerModel.Playlist.TracksList.Select(ConvertToMediaQueueEntryItem).ToList();

                        // For radio, when the playlist's last track is not the current track, the
                        // current track is moved to the end of the queue and marked as playing.
                        // For example, with tracks A, B, C and current B, the queue becomes A, C,
                        // B.
                        if (CurrentTrackFromRadio && newQueue.Count > 0
                            && newQueue.Last().EntityId != currentTrack.EntityId)
                        {
                            // We can't handle broken queues with the SMP notification :(
                            currentTrack.IsPlaying = true;
                            var entries = newQueue.Where(x => x.EntityId != currentTrack.EntityId).ToList();
                            newQueue = entries;
                            newQueue.Add(currentTrack);
                        }

                        Queue.ReplaceWith(newQueue, int.MaxValue);
                    }

                    // When there is no playlist, or it has no tracks, the queue still shows at
                    // least the current track.
                    if (Queue.Count == 0)
                    {
                        // Defensive...
                        currentTrack.IsPlaying = true;
                        Queue.Add(currentTrack);
                    }
                }
            }

            // This is also reached when the active song is not a RadioQueueEntry, so the queue is
            // reported as populated without any change.
            QueueHasBeenPopulated = true;
        }

        private IMediaQueueEntry ConvertToMediaQueueEntryItem(IAudioTrack track)
        {
            var entry = new RadioQueueEntry
            {
                AlbumArtistName = track.Artist,
                Name = track.Title,
                ArtistName = track.Artist
            };

            // Sometimes, there isn't a tag supplied by the player
            if (track.Tag != null)
            {
                entry.EntityId = track.Tag.EntityId;
                entry.Index = track.Tag.TrackIndex;

                if (ActiveSong != null)
                {
                    // When a tag carries an EntityId, matching is by EntityId; otherwise it falls
                    // back to the track index.
                    if (!string.IsNullOrEmpty(track.Tag.EntityId))
                    {
                        entry.IsPlaying = track.Tag.EntityId == ActiveSong.EntityId;
                    }
                    else
                    {
                        entry.IsPlaying = ActiveSong.Index == track.Tag.TrackIndex;
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Event called to end a tracking operation in the player ui.
        /// </summary>
        private void OnEndTrackingCommand()
        {
            _trackingState.StopTimer();

            if (_trackingState.HasStartedTracking())
            {
                if (_playerStateBeforeTracking == PlayState.Playing)
                {
                    ResumeCommand.Execute(null);
                }
                else
                {
                    PauseCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Event called to start a tracking operation in the player ui.
        /// </summary>
        /// <param name="isForward">
        /// if set to <c>true</c> start the tracking on the forward operation.
        /// </param>
        private void OnStartTrackingCommand(bool isForward)
        {
            // Seeking is only possible for local media, meaning offline radio or a playlist.
            if (IsPlayingLocalMedia)
            {
                // The state before tracking decides whether playback resumes or stays paused when
                // tracking ends, and it drives the play and pause button visibility meanwhile.
                _playerStateBeforeTracking = PlayerState;
                RaisePropertyChanged(new[] { "IsPauseButtonVisible", "IsPlayButtonVisible" });
                if (isForward)
                {
                    _trackingState.StartFastForwardTimer();
                }
                else
                {
                    _trackingState.StartRewindTimer();
                }
            }
        }

        /// <summary>
        /// Start the player-based PlayMe survey.
        /// </summary>
        private void OnStartPlayMeSurvey()
        {
            SurveyManager.LaunchSurvey();
        }

        /// <summary>
        /// Called when the skip state of the player changes.
        /// </summary>
        private void RadioPlayerModelOnSkipStateChanged(object sender, EventArgs eventArgs)
        {
            RaisePropertyChanged("SkipForwardEnabled");
        }

        private void StationLoadingChanged(object sender, EventArgs e)
        {
            IsLoading = PlayerModel.IsStationLoading;
            if (IsLoading)
            {
                LargeArtistImage = null;
            }
            else
            {
                if (_postStationLoadAction != null)
                {
                    // The delegate is taken as the lock object and the field is cleared inside the
                    // lock, so the action runs at most once per assignment; a newer assignment
                    // simply replaces an action that has not run yet.
                    lock (_postStationLoadAction)
                    {
                        _postStationLoadAction();
                        _postStationLoadAction = null;
                    }
                }
            }
        }

        private async Task OnSkipQueueToIndexCommand(IMediaQueueEntry queueEntry)
        {
            if (CurrentTrackFromRadio)
            {
                // Link to the product page specific to this rmix song
                Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}", 
                    queueEntry.EntityId, 
                    queueEntry.Name, 
                    Nokia.Service.Media.Types.Store.ProductType.Song);
            }
            else
            {
                // This one-shot handler starts playback once the index change has taken effect,
                // then detaches itself.
                PlayerModel.ActiveSongChanged += PlayAfterSongChanged;

                // The position in the queue shown on screen is used as the player index; an entry
                // that is not found gives -1.
                int songIndex = Queue.IndexOf(queueEntry);
                await PlayerModel.ChangePlayIndex(songIndex);
            }
        }

        private void PlayAfterSongChanged(object sender, EventArgs e)
        {
            if (PlayerModel.State != PlayState.Playing)
            {
                PlayerModel.Play();
            }

            PlayerModel.ActiveSongChanged -= PlayAfterSongChanged;
        }

        /// <summary>
        /// Called when the pause command is exectued.
        /// </summary>
        private void OnPauseCommand()
        {
            PlayerModel.Pause();
        }

        /// <summary>
        /// Called when the play command is exectued.
        /// </summary>
        private void OnResumeCommand()
        {
            if (PlayerModel.Playlist != null && PlayerModel.Playlist.RequiresNetworkConnection
                && !DeviceNetworkInformation.IsNetworkAvailable)
            {
                GenericNetworkUnavailableErrorGoBack();
            }
            else
            {
                PlayerModel.Play();
            }
        }

        /// <summary>
        /// Called when the skip command is exectued.
        /// </summary>
        private void OnSkipForwardCommand()
        {
            // A skip press that ends a fast-forward or rewind only resets the tracking state and
            // does not change the track.
            if (_trackingState.HasStartedTracking())
            {
                _trackingState.ResetTrackingState();
            }
            else if (CurrentTrackFromRadio)
            {
                SkipForwardTransportEnabled = false;
                IsSkipping = true;

                // When skip is enabled or the limit has not been reached, the premium manager
                // decides and skips only if it allows it. Otherwise the upsell message is shown
                // and the transport stays disabled until the player state changes.
                if (PlayerModel.SkipForwardEnabled || !PlayerModel.SkipLimitReached)
                {
                    PremiumConcurrencyManager.CheckSkipLimitStatus(OnSkipLimitChecked);
                }
                else if (PlayerModel.SkipLimitReached)
                {
                    ShowUpSellMessage();

                    Analytics.LogSkipLimitReached();
                }
            }
            else
            {
                PlayerModel.SkipNext();
            }

            // A single-entry queue gets no queue update that would re-sync lyrics, so it is synced
            // here directly.
            if (Queue.Count == 1)
            {
                SyncLyrics();
            }
        }

        /// <summary>
        /// Shows message box for up-selling. Takes user upgradibility into account.
        /// </summary>
        private void ShowUpSellMessage()
        {
            StringBuilder miniBar = new StringBuilder();
            miniBar.AppendFormat(Resource.RadioSkipLimitReachedUpgrade1, UserEntitlements.SkipLimit.Default.MaxAllowed);
            miniBar.AppendLine(string.Empty);
            miniBar.AppendLine(string.Empty);
            miniBar.AppendLine(Resource.RadioSkipLimitReachedUpgrade2);

            if (UserEntitlements.SkipLimit.CanUpgrade)
            {
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        MessageBox.BeginShow(
                            Resource.RadioSkipLimitReachedHeader,
                            miniBar.ToString(),
                            new[]
                            {
                                Resource.PremiumLearnMoreButtonTest
                            },
                            0,
                            ar =>
                            {
                                Analytics.SubscriptionSource = SubscriptionSource.SkipLimit;
                                NavigateToPremium(ar);
                            },
                            null);
                    });
            }
            else
            {
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        MessageBox.BeginShow(
                            Resource.RadioSkipLimitReachedHeader,
                            string.Format(Resource.RadioSkipLimitReached, PlayerModel.MaxSkipsAllowed),
                            new[] { Resource.MessageBoxOkButton },
                            0,
                            ar => IsSkipping = false,
                            null);
                    });
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Product object needs to stay alive")]
        private void OnSkipLimitChecked(bool skipEnabled)
        {
            if (skipEnabled)
            {
                MoreInfo.Clear();
                PlayerModel.SkipNext();
            }
        }

        /// <summary>
        /// Navigates to the premium update page.
        /// </summary>
        /// <param name="result">The result of the opened message box.</param>
        private void NavigateToPremium(IAsyncResult result)
        {
            int? messageBoxResult = MessageBox.EndShow(result);

            // Only the first button, Learn more, opens the premium page; IsSkipping is cleared
            // whatever the result.
            if (messageBoxResult == 0)
            {
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        Navigation.NavigateTo("/Pages/Premium/Premium.xaml?InitPayment={0}");
                    });
            }

            IsSkipping = false;
        }

        /// <summary>
        /// Called when the skip command is exectued.
        /// </summary>
        private void OnSkipBackwardCommand()
        {
            // Skipping back is not supported for radio, and the UI is expected to hide this
            // command.
            if (CurrentTrackFromRadio)
            {
                // this is just a defensive comment.
                // The UI shouldn't be allowing this. Raise exception.
                throw new NotSupportedException("Skip previous is not supported by Radio");
            }

            if (_trackingState.HasStartedTracking())
            {
                _trackingState.ResetTrackingState();
            }
            else
            {
                PlayerModel.SkipPrevious();
            }
        }

        /// <summary>
        /// Called when the show active song details command is executed.
        /// </summary>
        private void OnShowActiveSongDetailsCommand()
        {
            if (ActiveSong != null)
            {
                if (CurrentTrackFromRadio)
                {
                    Navigation.NavigateTo(
                        "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                        ActiveSong.EntityId,
                        ActiveSong.Name,
                        Nokia.Service.Media.Types.Store.ProductType.Song);
                }
                else
                {
                    var album = MediaLibrary.FindAlbumByMetadata(ActiveSong.AlbumArtistName, ActiveSong.AlbumName);
                    if (album != null)
                    {
                        MediaNavigation.NavigateTo(album);
                    }
                }
            }
        }

        private void OnLaunchAudioSettingsCommand()
        {
            LaunchAudioSettings();
        }

        private async void LaunchAudioSettings()
        {
            await Launcher.LaunchUriAsync(new Uri(AudioSettingsUri));
        }

        private async void OnActiveSongChanged(ActiveSongChangedEventArgs e)
        {
            RaisePropertyChanged(
                new[]
                {
                    "IsOffline",
                    "RadioStationName",
                    "RadioStationParentalAdvisory",
                    "SkipForwardEnabled",
                    "IsPlayingLocalMedia",
                    "PlayerForeground",
                    "QueueHasBeenPopulated",
                    "RepeatOne"
                });

            UpdateLyricsDisplayOverlay(true);

            if (PlayerModel.IsStationLoading)
            {
                // While a station is still loading, the artist image request is deferred until
                // StationLoadingChanged reports loading as finished; only the latest song change
                // is kept, because each assignment replaces the one before.
                _postStationLoadAction = async () => await Task.Run(() => GetArtistImageAsync(e));
            }
            else
            {
                await Task.Run(() => GetArtistImageAsync(e));
            }

            RequestArtistMoreInfo();

            var handler = ActiveSongChanged;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Called when the pin to start menu item is executed.
        /// </summary>
        /// <param name="radioStationEntry">
        /// Represents the drilldown radio station entry that was long pressed
        /// and contains the properties to use in pinning. If null, the currently
        /// playing station is used.
        /// </param>
        private void OnPinToStartCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            // A null entry falls back to the currently playing station.
            var backgroundAudioStation = radioStationEntry.NullOrProperty(r => r.Parent) ?? PlayerModel.CurrentStation;

            // MyMix stations use the PlayMe tile and are keyed by offline state, not by station.
            if (backgroundAudioStation.Type() == NMS.MusicSourceType.MyGarvaTo)
            {
                PlayMeTileModel.Pin(backgroundAudioStation.IsOffline);
            }
            else
            {
                RadioTileModel.Pin(backgroundAudioStation);
            }
        }

        /// <summary>
        /// Called when the share command is executed.
        /// </summary>
        private async Task OnShareCommand()
        {
            var viewModel = ViewModelLocator.ShareViewModel;

            if (ActiveSong != null)
            {
                UserEvent userEvent = await PlayerModel.CreateUserEvent(UserEventAction.Start, false);

                viewModel.ShareItem = ShareFactory.GetLink(
                    PlayerModel.Playlist,
                    ActiveSong,
                    PlayerModel.RadioStationName,
                    StoreSettings.Configuration.Territory,
                    userEvent);

                Navigation.NavigateTo("/Pages/Share/Share.xaml");
            }
        }

        private async Task OnLoadMoreInfoCommand()
        {
            if (ActiveSong != null)
            {
                MoreInfo.Initialise(CurrentTrackFromRadio ? ActiveSong.ArtistId : null, ActiveSong.ArtistName);

                // Skips a repeat request while one is running or after one has succeeded for the
                // same artist.
                if (MoreInfo.CommandInProgress || MoreInfo.CommandSucceeded)
                {
                    return;
                }

                // This purely updates view model information - data is requested internally to the view model.
                // Result only affects the app bar for whether network available or not.
                Response<ArtistsView> response = await MoreInfo.Update();

                SetNetworkAvailabilityFromServiceResponse(response.Succeeded);
            }
        }

        private void RequestArtistMoreInfo()
        {
            if (CurrentPivot == PlayerPivotItem.AboutPivotItem && ActiveSong != null)
            {
                LoadMoreInfoCommand.Execute(null);
            }
        }

        private void NavigateToStoreArtistView()
        {
            if (!string.IsNullOrEmpty(MoreInfo.ArtistId))
            {
                Navigation.NavigateTo("/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", MoreInfo.ArtistId, MoreInfo.ArtistName);
            }
        }

        /// <summary>
        /// Called when the play station command is executed.
        /// </summary>
        /// <param name="radioStationEntry">
        /// The radio station entry ViewModel, may be null when starting new radio station.
        /// </param>
        private void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            DeviceNetworkInformation.PerformOnlineOperation(
                () =>
                {
                    MoreInfo.OnPlayRadioStationCommand(radioStationEntry);
                    InitialisePlayer();
                },
                GenericNetworkUnavailableError);
        }

        private async Task OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
            // A null entry adds the current station, then opens the offline radio page only if it
            // was added.
            if (entry == null)
            {
                if (await OfflineRadio.AddStation(PlayerModel.CurrentStation))
                {
                    Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
                }
            }
            else
            {
                await MoreInfo.OnAddOfflineStationCommand(entry);
            }
        }

        private void InitialisePlayer()
        {
            // Syncs with Background Audio Agent's current track.
            PlayerModel.SyncBackgroundPlayerTrack();

            PopulateActiveSong();
            // The page shows loading until the now-playing model is active and the station has
            // loaded.
            IsLoading = !NowPlayingModel.IsActive || PlayerModel.IsStationLoading;

            IsQueueInView = false;
            RaisePropertyChanged(new string[] { "IsOffline", "PlayerForeground" });

            // Every InitialisePlayer call adds this handler again, and it stays attached until a
            // loading-state change reports loading as finished.
            PlayerModel.StationLoadingStateChanged += FinishInitialisePlayer;
        }

        private void FinishInitialisePlayer(object sender, EventArgs e)
        {
            if (!PlayerModel.IsStationLoading)
            {
                PlayerModel.StationLoadingStateChanged -= FinishInitialisePlayer;

                if (PlayerModel.ActiveSong != null)
                {
                    RefreshPropertyChangedStates();
                    UpdatePlayQueue();
                }
            }
        }

        private void PopulateActiveSong()
        {
            // Must be set before ActiveSong, because the song change handlers read
            // CurrentTrackFromRadio.
            CurrentTrackFromRadio = PlayerModel.HasActiveRadioInstance;
            ActiveSong = PlayerModel.ActiveSong;
        }

        private void OnApplicationDispatcherTick(object sender, EventArgs e)
        {
            RaisePlayerProgressChanges();
        }

        private void RefreshPropertyChangedStates()
        {
            RaisePlayerProgressChanges();
            RaisePropertyChanged("PlayerState");
            IsShuffled = PlayerModel.IsShuffled;
            // A null repeat mode is passed through as null rather than false.
            RepeatOne = PlayerModel.IsRepeating.HasValue ? PlayerModel.IsRepeating == RepeatMode.One : (bool?)null;
        }

        private void RaisePlayerProgressChanges()
        {
            Action completedCallback = null;
            // The flag stops another batch of progress notifications from being queued until the
            // previous batch reports completion, which keeps the dispatcher ticks from piling up.
            if (PlayerModel.ActiveSong != null && !_dispatcherTimerUpdating)
            {
                _dispatcherTimerUpdating = true;
                completedCallback = () => _dispatcherTimerUpdating = false;

                // Raise changes for view model specific properties plus the proxied ones, ensuring consistency with the PlayerModel values.
                RaisePropertyChanged(
                    completedCallback,
                    "PlayPositionPercentage",
                    "PlayPosition",
                    "PlayDuration");
            }
        }

        private void SyncLyrics()
        {
            // Only synced lyrics are paused or resumed, according to whether the player is
            // playing.
            if (Lyrics.LyricsDisplay == LyricDisplayType.Synched
                    && PlayerState != PlayState.Playing)
            {
                Lyrics.Pause();
            }
            else if (Lyrics.LyricsDisplay == LyricDisplayType.Synched)
            {
                Lyrics.Resume();
            }
        }

        private void OnShowLyricsCommand()
        {
            PremiumConcurrencyManager.CheckLyricsStatus(OnCheckLyricsStatus); 
        }

        private void OnCheckLyricsStatus(bool showLyrics) 
        {
            if (showLyrics && ActiveSong != null)
            {
                Lyrics.ToggleLyrics(
                    ActiveSong.ArtistName, 
                    ActiveSong.Name, 
                    (int)ActiveSong.Duration.TotalSeconds,
                    ActiveSong.EntityId,
                    (long)PlayPosition.TotalMilliseconds);
                UpdateLyrics();
                UpdateLyricsDisplayOverlay(true);
            }
            else
            {
                Lyrics.HideLyrics();
                DisplayLyricsOverlay = false;
            }
        }

        private void OnRadioPlayerStateChanged(object sender, EventArgs e)
        {
            UpdatePlayQueue();
            RaisePropertyChanged("PlayerState");
            SetPlayingStateBeforeTracking();
            RaisePropertyChanged(new string[]
                                 {
                                     "IsPauseButtonVisible", 
                                     "IsPlayButtonVisible"
                                 });
            UpdateLyrics();

            MixShareEnabled = MixShareEnabledModel.MixShareEnabled(PlayerModel.CurrentStation, PlayerModel.Playlist, StoreSettings);
        }

        private void SetPlayingStateBeforeTracking()
        {
            // Only Playing or Paused is recorded, so the tracking states never overwrite the state
            // that tracking restores.
            if (PlayerState == PlayState.Playing
                || PlayerState == PlayState.Paused)
            {
                _playerStateBeforeTracking = PlayerState;
            }
        }

        private void UpdateLyrics()
        {
            switch (PlayerState)
            {
                case PlayState.Playing:
                    SyncLyrics();
                    break;

                default:
                    Lyrics.Pause();
                    break;
            }
        }

        private void OnActiveRadioSongChanged(object sender, EventArgs e)
        {
            UpdatePlayQueue();

            SurveyEnabled = SurveyManager.IsSurveyEnabled();
            // The active song is updated on the UI thread, because the event may be raised
            // elsewhere.
            ApplicationDispatcher.UiDispatch(PopulateActiveSong);
        }

        private void OnRadioError(RadioErrorEventArgs e)
        {
            // The station is deactivated before any message is shown, whatever kind of error it
            // is.
            PlayerModel.DeactivateRadioStation();

            // Setting this flag stops the unavailable message from being shown a second time for
            // the same station.
            _errorShownForStation = true;
            switch (e.RadioError)
            {
                case RadioError.InvalidStation:
                    NavigateAway();
                    break;
                case RadioError.RadioStreamingRestricted:
                    ShowStreamingRestrictedMessage();
                    break;
                case RadioError.OfflineInstanceExpired:
                    PerfromAnimationDependentAction(() => ShowOfflineStationExpiredMessage(e.Mix));
                    break;
                case RadioError.NetworkIsOffline:
                    GenericNetworkUnavailableErrorGoBack();
                    break;
                case RadioError.NetworkIsLimited:
                    GenericLimitedNetworkErrorGoBack();
                    break;
                case RadioError.StationNoLongerAvailable:
                    ShowStationUnavailableMessage();
                    break;
                case RadioError.PlaybackServiceUnavailable:
                    ShowBackgroundAudioPlayerErrorGoBack();
                    break;
                case RadioError.CouldNotLoadMusicClipsManifest:
                case RadioError.MusicQueueCreationFailed:
                case RadioError.StationHasNoTracks:
                    // Offline stations get an unexpected-error code instead of the service error.
                    // For example, error value 7 becomes PVMOL_007.
                    if (!e.Mix.IsOffline)
                    {
                        GenericServiceErrorGoBack();
                    }
                    else
                    {
                        UnexpectedError(string.Format("PVMOL_{0:000}", (int)e.RadioError), null);
                    }

                    break;
                default:
                    UnexpectedError(string.Format("PVMRE_{0:000}", (int)e.RadioError), null);
                    break;
            }

            RaisePlayerProgressChanges();
        }

        private void ShowBackgroundAudioPlayerErrorGoBack()
        {
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    var buttons = new[] { Resource.MessageBoxOkButton };
                    MessageBox.BeginShow(
                    Resource.PlayerErrorHeader,
                    Resource.PlayerErrorBody,
                    buttons,
                    0,
                    OnGenericErrorGoBackClose,
                    null);
                });
        }

        private void ShowStreamingRestrictedMessage()
        {
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    var buttons = new[] { Resource.MessageBoxOkButton };
                    MessageBox.BeginShow(
                    Resource.RadioThrottlingMessageTitle,
                    Resource.RadioThrottlingMessageBody,
                    buttons,
                    0,
                    OnGenericErrorGoBackClose,
                    null);
                });
        }

        private void ShowOfflineStationExpiredMessage(Mix stationId)
        {
            ApplicationDispatcher.UiDispatch(() =>
            {
                var buttons = new[] { Resource.RadioOfflineExpiredRefreshButton, Resource.RadioOfflineExpiredDeleteButton };
                MessageBox.BeginShow(
                    Resource.RadioOfflineExpiredHeader,
                    string.Format(
                        Resource.RadioOfflineExpiredInfo,
                        30.ToString(
                            CultureInfo.CurrentUICulture)),
                    buttons,
                    0,
                    result => OnRadioStationExpiredMessageCallback(result, stationId),
                    null);
            });
        }

        private void ShowStationUnavailableMessage()
        {
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    var buttons = new[] { Resource.MessageBoxOkButton };
                    MessageBox.BeginShow(
                        Resource.RadioNoLongerAvailableMessageTitle,
                        Resource.RadioNoLongerAvailableMessageBody,
                        buttons,
                        0,
                        OnClosingStationUnavailableMessage,
                        null);
                });
        }

        private void OnClosingStationUnavailableMessage(IAsyncResult result)
        {
            MessageBox.EndShow(result);
            NavigateAway();
        }

        private void OnRadioStationExpiredMessageCallback(IAsyncResult result, Mix stationId)
        {
            int? messageBoxResult = MessageBox.EndShow(result);

            // A dialog that closed without a button choice is treated as dismissed, and the page
            // is left without refreshing or deleting anything.
            if (messageBoxResult.HasValue)
            {
                // Button 0 is Refresh and button 1 is Delete, matching the button order. The work
                // runs after the next navigation, on the thread pool.
                if (messageBoxResult == 0)
                {
                    Navigation.OnNavigatedDoOnce(
                        () => ApplicationDispatcher.ThreadPoolDispatch(async () => await OfflineRadio.RefreshAsync(stationId)));
                }
                else
                {
                    Navigation.OnNavigatedDoOnce(
                        () => ApplicationDispatcher.ThreadPoolDispatch(() => OfflineRadio.Delete(stationId)));
                }

                // Navigated doesn't seem to get set to false since we are on the player screen
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        // When the offline radio page is the most recent page and back navigation
                        // is possible, the app goes back; otherwise it navigates and replaces the
                        // current page, so that page appears only once in the back stack.
                        if (Navigation.MostRecentPage == "/Pages/Radio/RadioOffline.xaml" && Navigation.CanGoBack)
                        {
                            Navigation.GoBack(false);
                        }
                        else
                        {
                            Navigation.NavigateToAndReplace("/Pages/Radio/RadioOffline.xaml");
                        }
                    });
            }
            else
            {
                NavigateAway();
            }
        }

        private async Task GetArtistImageAsync(ActiveSongChangedEventArgs activeSongChangedArgs)
        {
            // We don't bother with artist images if we don't have data connectivity.
            bool allowDataConnection
                = 
                !IsOffline || DeviceNetworkInformation.NetworkConnectionType == NetworkConnectionType.Wifi
                || DeviceNetworkInformation.NetworkConnectionType == NetworkConnectionType.PassThrough;

            IMediaQueueEntry activeSong = activeSongChangedArgs.ActiveSong;
            IMediaQueueEntry previousActiveSong = activeSongChangedArgs.PreviousActiveSong;

            if (activeSong == null)
            {
                LargeArtistImage = null;
                _lastProcessedImageUri = null;
                return;
            }

            // When the artist is unchanged and an image is already shown, no new artist image is
            // fetched; only the packshot background is rebuilt if the album art changed.
            if (previousActiveSong != null && activeSong.ArtistName == previousActiveSong.ArtistName
                && activeSong.ArtistId == previousActiveSong.ArtistId && LargeArtistImage != null)
            {
                // Same artist. Regenerate the background if the packshot has changed.
                if (_lastProcessedImageUri != null
                    && _lastProcessedImageUri != activeSong.AlbumArt)
                {
                    LargeArtistImage = null;
                    CreatePackshotBasedBackgroundImage();
                }

                return;
            }

            string artworkUrl = await ArtistToImageUrl.GetArtistImageAsync(
                activeSong.ArtistId,
                activeSong.ArtistName,
                Nokia.Media.AudioAgent.Core.Models.Caching.ArtistImageCacheItem.ImageDimensions.SmallestToLargest,
                null,
                allowDataConnection);

            // With no artist image, the packshot background is regenerated unless it was already
            // built from this song's album art.
            if (artworkUrl == null)
            {
                // No image source. Revert to background if we've processed the packshot.
                if (_lastProcessedImageUri == null || _lastProcessedImageUri != activeSong.AlbumArt)
                {
                    LargeArtistImage = null;

                    CreatePackshotBasedBackgroundImage();
                }
            }
            else
            {
                LargeArtistImage = "isostore://is/" + artworkUrl;
                // Clearing the last processed URI means that a later fallback to the packshot will
                // regenerate it.
                _lastProcessedImageUri = null;
            }
        }

        private void CreatePackshotBasedBackgroundImage()
        {
            if (ActiveSong != null && ActiveSong.AlbumArt != null)
            {
                var artworkUri = ActiveSong.AlbumArt;
                if (artworkUri != _lastProcessedImageUri)
                {
                    if (!artworkUri.IsAbsoluteUri)
                    {
                        // Local URI
                        Logger.Info(this, "Generating packshot from local image {0}", artworkUri.OriginalString);
                        ApplicationDispatcher.UiDispatch(() => GenerateBackgroundImage(artworkUri.OriginalString));
                    }
                    else
                    {
                        // Web URI
                        Logger.Info(this, "Generating packshot from remote image {0}", artworkUri.OriginalString);
                        ImageCacheRequest imageCacheRequest = new ImageCacheRequest
                        {
                            Source = artworkUri.OriginalString
                        };

                        ImageCachePipeline.BeginRequest(
                            imageCacheRequest,
                            PackshotRequestReady);
                    }
                }

                // The URI is recorded before the asynchronous image generation finishes, so a
                // repeated call for the same art does not start it again, even when generation
                // fails.
                _lastProcessedImageUri = artworkUri;
            }
            else
            {
                _lastProcessedImageUri = null;
            }
        }

        private void PackshotRequestReady(IImageCacheResponse imageResponse)
        {
            if (imageResponse == null || !imageResponse.Status)
            {
                LargeArtistImage = null;
                return;
            }

            ApplicationDispatcher.UiDispatch(() => GenerateBackgroundImage(imageResponse.IsolatedStoragePath));
        }
        
        private void GenerateBackgroundImage(string artworkUri)
        {
            // Let's try to avoid almost all cross-threaded memory access
            // by copying necessary values here.
            try
            {
                // Screen values are read on the calling thread and passed into the background task
                // as copies.
                var currentResolution = new ResolutionHelper();
                var logicalScreenSize = currentResolution.LogicalScreenSize;
                var actualScreenSize = currentResolution.ScreenSize;
                var currentResolutionEnumValue = currentResolution.CurrentResolution;

                Task.Run(
                    async () =>
                        {
                            Stream image = await
                                           ImageProcessor.TryGeneratePackshotBackgroundAsync(
                                               artworkUri,
                                               logicalScreenSize,
                                               actualScreenSize,
                                               currentResolutionEnumValue);

                            ApplicationDispatcher.UiDispatch(() => SetLargeArtistImage(image));
                        });
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Exception generating image from packshot: {0}", ex.Message);
                LargeArtistImage = null;
            }
        }

        private void SetLargeArtistImage(Stream stream)
        {
            if (stream != null)
            {
                LargeArtistImage = stream.ToBitmapImage();
                // The stream is disposed once it has been converted to a bitmap; a null stream
                // leaves the current image in place.
                stream.Dispose();
            }
        }

        public bool IsFirstTimeUse()
        {
            string currentPage = Navigation.MostRecentPage;

            // No recent page counts as not first-time use.
            if (string.IsNullOrEmpty(currentPage))
            {
                return false;
            }

            string[] queryStrings = currentPage.Split(new[] { '?' });
            currentPage = queryStrings[0];

            // The current page path, without its query, is checked as a prefix of the known page
            // addresses. For example, "/Pages/FTU/FTUSelectMix.xaml?x=1" reduces to
            // "/Pages/FTU/FTUSelectMix.xaml" and matches.
            return "/Pages/FTU/FTUSelectMix.xaml".StartsWith(currentPage, StringComparison.InvariantCultureIgnoreCase) ||
                   "/Pages/FTU/SelectArtistsFTU.xaml?isFirstTimeUse={0}".StartsWith(currentPage, StringComparison.InvariantCultureIgnoreCase);
        }

        private void RecordRepeatMode(RepeatMode? repeatMode)
        {
            string repeatModeAsString = "Off";
            if (repeatMode != null)
            {
                repeatModeAsString = repeatMode.Value.ToString();
            }
            UserHistoryNavigating.RaiseNavigating(
                new NavigationFields
                    {
                        NavigatePage = NavigationPage.Player,
                        NavigateUri = "/Pages/Player/Player.xaml",
                        SourceControl = NavigationControl.Playbackmode,
                        SourceUri = "/Pages/Player/Player.xaml", // Not applicable, so whatever
                        SourcePage = NavigationPage.Player,
                        SourceTag = repeatModeAsString
                    });
        }

        private class ActiveSongChangedEventArgs : EventArgs
        {
            public IMediaQueueEntry ActiveSong
            {
                get;
                set;
            }

            public IMediaQueueEntry PreviousActiveSong
            {
                get;
                set;
            }
        }
    }
}
