/*
 * Drives a single media element from a playlist provider and turns user actions, system
 * transport-control presses and media-element events into play, pause, stop and skip operations,
 * while exposing bindable playback state. SetPlaylistAsync installs and initialises a provider,
 * SetTrackForPlayback picks the current item, and PlayCurrentPlaylistItemAsync with ApplySource
 * hands its source to the element. The element's MediaOpened, MediaEnded and MediaFailed events
 * then feed back into position tracking, automatic skipping or error dialogs. The provider field,
 * CurrentPlaylistItem, the pending seek and the consecutive-failure counter are shared by all of
 * these paths, and UpdateTransportControlStatus recomputes the Can* flags from them after each
 * change. UserEntitlements and MediaControlProxy must be injected before MediaElement is assigned,
 * because that setter and the Can* setters use them.
 */
namespace Nokia.Entertainment.Music.Client.Models.Player
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.Graphics.Imaging;
    using Windows.Media;
    using Windows.Media.Core;
    using Windows.Storage;
    using Windows.Storage.FileProperties;
    using Windows.Storage.Streams;
    using Windows.UI.Xaml.Media;
    using System.Diagnostics;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Errors;
    using Nokia.Entertainment.Music.Client.Models.MyMusic;
    using Nokia.Entertainment.Music.Client.Models.Networking;
    using Nokia.Entertainment.Music.Client.Models.Notification;
    using Nokia.Entertainment.Music.Client.Models.Tasks;
    using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;
    using Nokia.Entertainment.Music.Client.Models.Player.PlayTo;
    using Nokia.Entertainment.Music.Client.Models.Premium;
    using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
    using Nokia.Entertainment.Music.Client.Models.Thumbs;
    using Nokia.Entertainment.Music.Client.Proxy;
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Music.Features.Account.Entitlements;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types;
    using Windows.UI.Xaml;
    using Nokia.Entertainment.Music.Client.Models.Radio;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
    using Logger = Nokia.Entertainment.Music.Client.Logging.Logger;

    /// <summary>
    ///     Provides audio and video playback features.
    /// </summary>
    internal sealed class PlayerModel : NotifyPropertyChangedBase, IPlayer
    {
        /// <summary>
        ///     Maximum number of times a MediaFailed event can occur in sequence without actually being able to play a track.
        /// </summary>
        public const int MediaFailMaxCount = 5;

        /// <summary>
        /// Binary semaphore that serialises SetPlaylistAsync. A caller that cannot enter within one
        /// second returns without changing anything, so overlapping playlist requests are dropped
        /// rather than queued.
        /// </summary>
        private readonly SemaphoreSlim _setPlaylistSemaphore = new SemaphoreSlim(1);

        private bool _canPause;
        private bool _canPlay;
        private bool _canSeek;
        private bool _canSkip;
        private bool _canSkipBack;
        /// <summary>
        /// Counts MediaFailed events since the last successful MediaOpened. MediaElementMediaOpened
        /// resets it to zero, and MediaFailureHandler resets it when it reaches MediaFailMaxCount.
        /// </summary>
        private int _consecutiveMediaErrors;
        private IPlaylistItem _currentPlaylistItem;
        private string _currentPlaylistName;
        private bool _isPremiumRadio;
        private bool _isStandardRadio;
        private bool _isStreamingPlaylist;
        private bool _loadingPlayer;
        private IMediaControlProxy _mediaControlProxy;
        private TimeSpan _mediaDuration;
        private Proxy.IMediaElementProxy _mediaElement;
        private IDeviceNetworkInformation _networkInformation;
        private TimeSpan _playPosition;
        private MediaElementState _playState;
        private bool _playlistLoaded;
        private IPlaylistProvider _playlistProvider;
        private IMyMusicQueue _queue;
        /// <summary>
        /// Position to apply once on the next MediaOpened. SetSeekPosition sets it,
        /// MediaElementMediaOpened consumes it, and SkipForward, SkipBackward and
        /// MediaElementMediaEnded clear it so a saved resume point is not applied to a different
        /// track.
        /// </summary>
        private TimeSpan? _seekOnMediaLoad;
        private bool _skipLimitReached;
        /// <summary>
        /// Backing delegates for the explicitly implemented events below. The Fire* and OnPlaying
        /// helpers invoke them only when at least one handler is attached.
        /// </summary>
        private PlaylistItemDelegate playlistItemChanged;
        private PlaylistDelegate playlistChanged;
        private Action loadingMedia;
        private Action<bool> loadedMedia;
        private PlayPositionDelegate playing;
        private PlayPositionDelegate paused;
        private PlayPositionDelegate stopped;
        private PlayPositionDelegate completed;
        private PlayPositionDelegate skippedForwards;
        private PlayPositionDelegate skippedBackwards;

        public PlayerModel(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        ///     Network information (injected)
        /// </summary>
        [Inject]
        public IDeviceNetworkInformation NetworkInformation
        {
            // The getter is private, so only this class reads the network state, through
            // OnlineProceed.
            private get { return this._networkInformation; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Set-once rule: a second assignment throws. This also keeps
                // OnIsNetworkAvailableChanged from being subscribed twice to one source.
                if (this._networkInformation != null)
                {
                    throw new InvalidOperationException(
                        "NetworkInformation should be set once by injection");
                }

                this._networkInformation = value;
                // From here on, every network availability change re-evaluates transport controls
                // and may resume interrupted playback.
                this._networkInformation.IsNetworkAvailableChanged += this.OnIsNetworkAvailableChanged;
            }
        }

        /// <summary>
        ///     This has been exposed as a required dependency, as it cannot be determined
        ///     whether or not this should be created on demand.. due to initialisation order
        ///     and wanting to reduce code complexity.
        /// </summary>
        [Inject]
        public ISkipManager SkipManager { private get; set; }

        /// <summary>
        /// Receives a NonFatalException for every MediaFailed event the element raises.
        /// </summary>
        [Inject]
        public IExceptionLogger ExceptionLog { private get; set; }

        [Inject]
        public IToastNotification ToastNotification { private get; set; }

        [Inject]
        public IThumbsControlModel ThumbsControlModel { private get; set; }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        /// <summary>
        /// Read only by MediaControlSoundLevelChanged, to tell local muting apart from an active
        /// Play To session.
        /// </summary>
        [Inject]
        public IPlayTo PlayTo { private get; set; }

        /// <summary>
        /// Consulted before any playback on providers whose IsSkipRestricted is true. A failed
        /// check blocks or pauses playback.
        /// </summary>
        [Inject]
        public IConcurrencyChecker ConcurrencyChecker { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IOfflineFileStore OfflineFileStore { private get; set; }

        /// <summary>
        /// Its Quality decides IsPremiumRadio and IsStandardRadio whenever a PlayMe provider is
        /// installed.
        /// </summary>
        [Inject]
        public IAudioQualityManager AudioQualityManager { get; set; }

        [Inject]
        public IMyMusicQueue MyMusicQueue
        {
            get
            {
                return this._queue;
            }

            // A null assignment is stored without subscribing. SetPlaylistAsync later calls Clear
            // on this queue, so it needs a non-null value by then.
            set
            {
                this._queue = value;

                if(null != value)
                {
                    // Queue edits can change HasNext and HasPrevious, so transport controls are
                    // recomputed on each change.
                    this._queue.QueueChanged += this.OnQueueChanged;
                }
            }
        }

        [Inject]
        public IMediaControlProxy MediaControlProxy
        {
            private get
            {
                return this._mediaControlProxy;
            }

            // The value must be non-null, because AttachToMediaControl dereferences it straight
            // away.
            set
            {
                this._mediaControlProxy = value;
                // AttachToMediaControl first detaches from the newly stored proxy. Re-assigning
                // the same proxy therefore does not double the Play, Pause, Toggle, Stop and
                // sound-level handlers.
                this.AttachToMediaControl();
            }
        }

        [Inject]
        public INetPromoterTriggerManager NetPromoterTriggerManager { private get; set; }

        [Inject]
        public ILauncher Launcher { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        public Proxy.IMediaElementProxy MediaElement
        {
            get
            {
                return this._mediaElement;
            }

            // Set-once rule: the element's events are wired here, and a second element would leave
            // the first one's handlers attached.
            set
            {
                if (this._mediaElement != null)
                {
                    throw new InvalidOperationException(
                        "Only assign this once from the application RootFrame");
                }

                this._mediaElement = value;
                // These four subscriptions are the only path by which element state, failures,
                // opens and track ends reach this model.
                this._mediaElement.CurrentStateChanged += this.MediaElementStateChanged;
                this._mediaElement.MediaFailed += this.MediaElementLoadFailed;
                this._mediaElement.MediaOpened += this.MediaElementMediaOpened;
                this._mediaElement.MediaEnded += this.MediaElementMediaEnded;

                // Schedule dispatcher tick here so it doesn't fire between app state change + PlayerModel initialisation
                this.Dispatch.Tick += this.OnDispatcherTick;

                // This lambda is never unsubscribed. UserEntitlements must already be injected
                // when the element is assigned, or this line throws.
                this.UserEntitlements.EntitlementsUpdated += x => this.UpdateTransportControlStatus();
            }
        }

        public bool CanPlay
        {
            get
            {
                return this._canPlay;
            }

            private set
            {
                this.SetProperty(ref this._canPlay, value, "CanPlay");
            }
        }

        public bool CanPause
        {
            get
            {
                return this._canPause;
            }

            private set
            {
                this.SetProperty(ref this._canPause, value, "CanPause");
            }
        }

        public bool CanSeek
        {
            get
            {
                return this._canSeek;
            }

            private set
            {
                this.SetProperty(ref this._canSeek, value, "CanSeek");
            }
        }

       
        /// <summary>
        ///     Whether or not we can skip to the next media item.
        /// </summary>
        public bool CanSkip
        {
            get
            {
                return this._canSkip;
            }

            private set
            {
                // The NextTrackPressed subscription is toggled only on a real change, so the
                // handler is attached at most once. The proxy's Next button works only while
                // CanSkip is true.
                if (value != this._canSkip)
                {
                    if (value)
                    {
                        this.MediaControlProxy.NextTrackPressed += this.MediaControlOnNextTrackPressed;
                    }
                    else
                    {
                        this.MediaControlProxy.NextTrackPressed -= this.MediaControlOnNextTrackPressed;
                    }
                }

                // SetProperty is still called when the value is unchanged; the subscription logic
                // above does not depend on it.
                this.SetProperty(ref this._canSkip, value, "CanSkip");
            }
        }

        /// <summary>
        /// Whether or not the skip limit (for restricted skips) has been reached
        /// </summary>
        public bool SkipLimitReached
        {
            get
            {
                return this._skipLimitReached;
            }

            private set
            {
                this.SetProperty(ref this._skipLimitReached, value, "SkipLimitReached");
            }
        }

        public bool IsPremiumRadio
        {
            get
            {
                return this._isPremiumRadio;
            }

            private set
            {
                this.SetProperty(ref this._isPremiumRadio, value, "IsPremiumRadio");
            }
        }

        public bool IsStandardRadio
        {
            get
            {
                return this._isStandardRadio;
            }

            private set
            {
                this.SetProperty(ref this._isStandardRadio, value, "IsStandardRadio");
            }
        }

        public bool CanSkipBack
        {
            get
            {
                return this._canSkipBack;
            }

            private set
            {
                // Mirrors CanSkip: the previous-track handler is attached only while skipping back
                // is allowed, and only on a change of value.
                if (value != this._canSkipBack)
                {
                    if (value)
                    {
                        this.MediaControlProxy.PreviousTrackPressed += this.MediaControlOnPreviousTrackPressed;
                    }
                    else
                    {
                        this.MediaControlProxy.PreviousTrackPressed -= this.MediaControlOnPreviousTrackPressed;
                    }
                }

                this.SetProperty(ref this._canSkipBack, value, "CanSkipBack");
            }
        }

        /// <summary>
        /// True when the network is up, or when the installed provider is offline (not streaming).
        /// Example: no network with a streaming provider gives false; no network with no provider
        /// also gives false.
        /// </summary>
        private bool OnlineProceed
        {
            get
            {
                // If we have network access we can proceed regardless of the PlaylistProvider
                if (this.NetworkInformation.IsNetworkAvailable)
                {
                    return true;
                }

                // We may or may not have an instance, but we can play regardless if it's an offline playlist
                return this._playlistProvider != null && !this._playlistProvider.IsStreamingPlaylist;
            }
        }

        public IThumbs Thumbs
        {
            get
            {
                throw new NotSupportedException("TODO");
            }
        }

        /// <summary>
        ///     Triggered when the Playlist item changes.
        /// </summary>
        public event PlaylistItemDelegate PlaylistItemChanged
        {
            add
            {
                this.playlistItemChanged += value;
            }
            remove
            {
                this.playlistItemChanged -= value;
            }
        }

        /// <summary>
        ///     Triggered when the playlist changes.
        /// </summary>
        public event PlaylistDelegate PlaylistChanged
        {
            add
            {
                this.playlistChanged += value;
            }
            remove
            {
                this.playlistChanged -= value;
            }
        }

        public event Action LoadingMedia
        {
            add
            {
                this.loadingMedia += value;
            }
            remove
            {
                this.loadingMedia -= value;
            }
        }

        public event Action<bool> LoadedMedia
        {
            add
            {
                this.loadedMedia += value;
            }
            remove
            {
                this.loadedMedia -= value;
            }
        }

        public event PlayPositionDelegate Playing
        {
            add
            {
                this.playing += value;
            }
            remove
            {
                this.playing -= value;
            }
        }

        /// <summary>
        /// Triggered when the player Paused
        /// </summary>
        public event PlayPositionDelegate Paused
        {
            add
            {
                this.paused += value;
            }
            remove
            {
                this.paused -= value;
            }
        }

        public event PlayPositionDelegate Stopped
        {
            add
            {
                this.stopped += value;
            }
            remove
            {
                this.stopped -= value;
            }
        }

        public event PlayPositionDelegate Completed
        {
            add
            {
                this.completed += value;
            }
            remove
            {
                this.completed -= value;
            }
        }

        public event PlayPositionDelegate SkippedForwards
        {
            add
            {
                this.skippedForwards += value;
            }
            remove
            {
                this.skippedForwards -= value;
            }
        }

        public event PlayPositionDelegate SkippedBackwards
        {
            add
            {
                this.skippedBackwards += value;
            }
            remove
            {
                this.skippedBackwards -= value;
            }
        }

        /// <summary>
        /// Which state the player is in
        /// </summary>
        public MediaElementState PlayState
        {
            get
            {
                return this._playState;
            }

            private set
            {
                this.SetProperty(ref this._playState, value, "PlayState");
                // Keeps the system transport controls' playing indicator in step. It is true only
                // in the Playing state, so Buffering or Opening show as not playing.
                this.MediaControlProxy.IsPlaying = (value == MediaElementState.Playing);
            }
        }

        /// <summary>
        ///     Used internally only for applying load positions from resumption saves.
        /// </summary>
        /// <param name="newSeekPosInSeconds"></param>
        public void SetSeekPosition(double newSeekPosInSeconds)
        {
            // Ignored when no item is loaded. Otherwise the position is both applied now and
            // stored, because the element may not have opened the media yet;
            // MediaElementMediaOpened applies the stored value again once it opens.
            if (this.CurrentPlaylistItem != null)
            {
                this._seekOnMediaLoad = TimeSpan.FromSeconds(newSeekPosInSeconds);
                this.MediaElement.Position = TimeSpan.FromSeconds(newSeekPosInSeconds);
            }
        }

        /// <summary>
        /// The track that is currently playing or is next in the playlist
        /// </summary>
        public IPlaylistItem CurrentPlaylistItem
        {
            get
            {
                return this._currentPlaylistItem;
            }

            private set
            {
                // Re-assigning the same item is a no-op: no position reset, no LoadingMedia and no
                // PlaylistItemChanged.
                if (Equals(this._currentPlaylistItem, value))
                {
                    return;
                }

                var oldValue = this._currentPlaylistItem;
                // The position is zeroed before the new item is published, so bindings never pair
                // the new track with the old track's progress.
                this.PlayPosition = TimeSpan.Zero;

                this._currentPlaylistItem = value;
                this.OnPropertyChanged("CurrentPlaylistItem");
                
                if (this._currentPlaylistItem != null)
                {
                    // LoadingMedia fires for every non-null item change. MediaElementMediaOpened
                    // or a failure handler later clears LoadingPlayer.
                    this.FireLoadingMedia();
                    this.MediaControlProxy.ArtistName = this.CurrentPlaylistItem.ArtistName;
                    this.MediaControlProxy.TrackName = this.CurrentPlaylistItem.Name;
                    // Artwork resolution may download or write files, so it runs in the
                    // background. SetCurrentAlbumArtwork re-reads CurrentPlaylistItem when it
                    // runs, so it uses whatever item is current by then.
                    this.Dispatch.ToBackground(async () => await this.SetCurrentAlbumArtwork());
                }
                else
                {
                    // if the first track of the playlist is disabled (CurrentPlaylistItem == null)
                    // we need to clear the MediaControlProxy properties, otherwise the details of
                    // the previous playback may be still shown before the nearest item will be playable
                    this.MediaControlProxy.ArtistName = string.Empty;
                    this.MediaControlProxy.TrackName = string.Empty;
                    this.MediaControlProxy.AlbumArt = null;
                }

                // The old and new items are captured in locals, so the deferred handler receives
                // this transition even if the item changes again before the UI runs it.
                var newValue = this._currentPlaylistItem;

                this.Dispatch.ToUiLazy(() =>
                {
                    if (this.playlistItemChanged != null)
                    {
                        this.playlistItemChanged(oldValue, newValue);
                    }
                });

                // Every item change recomputes the Can* flags. A null item disables Pause, Play,
                // Seek and both skips.
                this.UpdateTransportControlStatus();
            }
        }

        /// <summary>
        /// Name of the playlist being played
        /// </summary>
        public string CurrentPlaylistName
        {
            get
            {
                return this._currentPlaylistName;
            }

            private set
            {
                this.SetProperty(ref this._currentPlaylistName, value, "CurrentPlaylistName");
            }
        }

        /// <summary>
        ///     Where in the track the player is.
        /// </summary>
        public TimeSpan PlayPosition
        {
            get
            {
                return this._playPosition;
            }

            private set
            {
                this.SetProperty(ref this._playPosition, value, "PlayPosition");
            }
        }

        /// <summary>
        ///     The duration of the track as set by the media framework
        /// </summary>
        public TimeSpan MediaDuration
        {
            get
            {
                return this._mediaDuration;
            }

            private set
            {
                this.SetProperty(ref this._mediaDuration, value, "MediaDuration");
            }
        }

        public PlayerState PlayerState
        {
            get
            {
                throw new NotSupportedException("TODO");
            }
        }

        /// <summary>
        /// Whether the player is loading media.
        /// </summary>
        public bool LoadingPlayer
        {
            get
            {
                return this._loadingPlayer;
            }

            set
            {
                this.SetProperty(ref this._loadingPlayer, value, "LoadingPlayer");
            }
        }

        /// <summary>
        ///     Stop playback. This is not pause. The track will also attempt to rewind to the beginning.
        /// </summary>
        /// <returns>Represents state of current operation.</returns>
        public async Task Stop()
        {
            // The element is only touched on the UI thread. The Stopped event comes later, from
            // MediaElementStateChanged.
            await this.Dispatch.ToUi(() => this.MediaElement.Stop());
        }

        /// <summary>
        ///     Whether or not the current playlist is composed of streaming URLs or offline files.
        /// </summary>
        public bool IsStreamingPlaylist
        {
            get
            {
                return this._isStreamingPlaylist;
            }

            private set
            {
                this.SetProperty(ref this._isStreamingPlaylist, value, "IsStreamingPlaylist");
            }
        }

        /// <summary>
        ///     Was a playlist successfully loaded and playback can proceed
        /// </summary>
        public bool IsPlaylistLoaded
        {
            get
            {
                return this._playlistLoaded;
            }

            private set
            {
                this.SetProperty(ref this._playlistLoaded, value, "IsPlaylistLoaded");
            }
        }

        /// <summary>
        /// The current playlist provider
        /// </summary>
        public IPlaylistProvider CurrentPlaylistProvider
        {
            get
            {
                return this._playlistProvider;
            }
        }

        /// <summary>
        ///     Pause when playing, otherwise play the current playlist
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task PlayPauseToggle()
        {
            await this.Dispatch.ToUi(async () =>
            {
                // Any state other than Playing, such as Paused, Stopped, Closed, Opening or
                // Buffering, is treated as a request to play.
                if (this.MediaElement.CurrentState != MediaElementState.Playing)
                {
                    Logger.Debug(this, "PlayPauseToggle: Playing");
                    await this.Play();
                }
                else
                {
                    Logger.Debug(this, "PlayPauseToggle: Pausing");
                    await this.Pause();
                }
            });

        }
        /// <summary>
        ///     Pause Playback
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task Pause()
        {
            // The account is brought to a usable state before the element is touched. Pausing with
            // no element assigned does nothing and fires no event.
            await this.EnsureAccountState();

            if (this.MediaElement != null)
            {
                await this.Dispatch.ToUi(() => this.MediaElement.Pause());
                // Paused is fired after the UI call completes and carries the current item and its
                // last sampled PlayPosition.
                this.FirePaused();
            }
        }

        /// <summary>
        /// Play the current playlist from the beginning.
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task Play()
        {
            await this.EnsureAccountState();
            // autoPlay is true and incrementNextTrack is false. With no current item the
            // provider's CurrentAsync is used, not NextAsync; with an item already loaded the
            // element simply resumes.
            await this.SetTrackForPlayback(true, false);
        }

        /// <summary>
        /// Requests the Success account state and, only if that is refused, falls back to
        /// NoCredentials. The fallback's result is ignored, and with no Account injected nothing
        /// happens.
        /// </summary>
        private async Task EnsureAccountState()
        {
            if (this.Account != null && !await this.Account.ToStateAsync(AccountStateRequirement.Success))
            {
                await this.Account.ToStateAsync(AccountStateRequirement.NoCredentials);
            }
        }

        /// <summary>
        ///     Advance to the next media item.
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task SkipForward()
        {
            // At the skip limit nothing moves. The limit message is shown unless suppression is
            // set, and the suppression is consumed so the following refused skip shows it.
            if (this.SkipManager.IsSkipLimitReached)
            {
                if (!this.SkipManager.SupressSkipLimitMessage)
                {
                    this.SkipManager.ShowMessage();
                }
                else
                {
                    this.SkipManager.SupressSkipLimitMessage = false;
                }

                return;
            }

            // This enables absolute positions to be set when a new item is 
            // loaded from resume state
            this._seekOnMediaLoad = null;
            // SkippedForwards fires before the item changes, so handlers receive the track being
            // left and the position reached in it.
            this.FireSkippedForwards();
            this.SkipManager.SupressSkipLimitMessage = false;
            // The skip is counted before the move, so a skip that later fails the concurrency
            // check still counts against the limit.
            this.SkipManager.RegisterSkip();
            await this.SkipForwardCore();
        }

        /// <summary>
        ///     Step back one item.
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task SkipBackward()
        {
            // Backward skips are gated by SkipManager.CanSkip rather than IsSkipLimitReached, and
            // they also count through RegisterSkip. SkippedBackwards fires later, inside
            // SkipBackwardCore.
            if (!this.SkipManager.CanSkip)
            {
                return;
            }

            // This enables absolute positions to be set when a new item is 
            // loaded from resume state
            this._seekOnMediaLoad = null;
            this.SkipManager.RegisterSkip();
            await this.SkipBackwardCore();
        }

        /// <summary>
        ///     Ensure Player state is up to date with Playlist and MediaElement.
        /// </summary>
        /// <returns>Represents operation state.</returns>
        public async Task Refresh()
        {
            await this.EnsureAccountState();

            // With no provider the item is cleared. PlayCurrentPlaylistItemAsync then clears the
            // element's source and fires Stopped, whether online or offline.
            if (this._playlistProvider == null)
            {
                this.CurrentPlaylistItem = null;

                await this.PlayCurrentPlaylistItemAsync(true);
            }
            else
            {
                // The current item's source is reapplied without autoplay and the element is then
                // stopped, which leaves it rewound at the start of the same track.
                await this.Dispatch.ToUi(async () => await this.PlayCurrentPlaylistItemAsync(false));
                this.MediaElement.Stop();
            }
        }

        /// <summary>
        /// Set the PlaylistProvider or Current Playlist
        /// </summary>
        /// <param name="playlistProvider">
        /// The provider to get songs from. This can be null if playback has finished or disabled.
        /// </param>
        /// <param name="beginPlayback">
        /// If the player should attempt to play the first track in the playlist
        /// </param>
        /// <returns>
        /// Represents operation state.
        /// </returns>
        public async Task SetPlaylistAsync(IPlaylistProvider playlistProvider, bool beginPlayback = false)
        {
            var entered = false;
            try
            {
                // WaitAsync returns false on a one-second timeout. The body is then skipped
                // entirely, and the finally block does not release.
                entered = await this._setPlaylistSemaphore.WaitAsync(1000);
                if (entered)
                {
                    // A null provider, or one whose InitialiseAsync returns false, counts as not
                    // new. The provider is then cleared further down and playback stops.
                    var isNewPlaylist = playlistProvider != null && await playlistProvider.InitialiseAsync();

                    // The provider is initialised before this comparison. An equal provider keeps
                    // the current track and only resumes a stopped or paused player, which is
                    // queued to the UI thread.
                    if (isNewPlaylist && PlaylistsAreTheSame(this.CurrentPlaylistProvider, playlistProvider))
                    {
                        // Resume playback as stop/pause may have been pressed
                        if (this.PlayState == MediaElementState.Stopped || this.PlayState == MediaElementState.Paused)
                        {
                            this.Dispatch.ToUiLazy(async () => await this.Play());
                        }

                        return;
                    }

                    // Stop runs before the provider is swapped, so the old track does not keep
                    // playing under the new playlist's state.
                    this.MediaElement.Stop();

                    // This flag stays false until the next MediaOpened, which then reports its
                    // load as the first of the playlist.
                    this.IsPlaylistLoaded = false;

                    // If the playlist could not be applied it is stopped
                    this._playlistProvider = isNewPlaylist ? playlistProvider : null;

                    this.SkipManager.RegisterPlaylistChanged();
                    // Set explicitly here because the item is cleared below.
                    // UpdateTransportControlStatus, called later, will compute false anyway while
                    // the item is null.
                    this.CanSkipBack = this._playlistProvider != null && this._playlistProvider.HasPrevious;

                    this.CurrentPlaylistName = this.BuildCurrentPlaylistName();
                    this.IsStreamingPlaylist = this._playlistProvider != null && this._playlistProvider.IsStreamingPlaylist;

                    // We temporarily change track to null whilst we update various states and controls to ensure a consistent state
                    this.CurrentPlaylistItem = null;

                    // PlayMe playlists take their tier from the global audio quality. Other radio
                    // providers use their station's quality, and non-radio playlists, or stations
                    // without a RadioStation, leave both flags false.
                    var playMeProvider = this._playlistProvider as PlayMePlaylistProvider;
                    if (playMeProvider != null)
                    {
                        this.IsPremiumRadio = this.AudioQualityManager.Quality == SoundQuality.High;
                        this.IsStandardRadio = !(this.AudioQualityManager.Quality == SoundQuality.High);
                    }
                    else
                    {
                        var radioProvider = this._playlistProvider as RadioPlaylistProviderBase;
                        this.IsPremiumRadio = (radioProvider != null && radioProvider.RadioStation != null && radioProvider.RadioStation.Quality == SoundQuality.High);
                        this.IsStandardRadio = (radioProvider != null && radioProvider.RadioStation != null && !(radioProvider.RadioStation.Quality == SoundQuality.High));
                    }
                    this.UpdateTransportControlStatus();

                    // The queue is cleared unless the new provider is itself a queue. A null
                    // provider therefore clears it too.
                    if (!(playlistProvider is IMyMusicQueue))
                    {
                        this.MyMusicQueue.Clear();
                    }

                    // PlaylistChanged is queued to the UI thread and may run before or after track
                    // selection below completes.
                    this.Dispatch.ToUiLazy(() =>
                        {
                            if (this.playlistChanged != null)
                            {
                                this.playlistChanged();
                            }
                        });

                    if (isNewPlaylist)
                    {
                        // For PlayMe, NextAsync picks the first track; for other providers
                        // CurrentAsync does. Example: for an album, the provider's current
                        // position is loaded, and beginPlayback decides whether it starts.
                        bool shouldAutoPlay = playMeProvider != null;
                        await this.SetTrackForPlayback(beginPlayback, shouldAutoPlay);
                        // When offline with a streaming playlist no MediaOpened will arrive, so
                        // the loading indicator is cleared here instead.
                        if (this.MediaElement.CurrentState == MediaElementState.Stopped && !this.OnlineProceed)
                        {
                            this.LoadingPlayer = false;
                        }
                    }
                    else if (beginPlayback)
                    {
                        // The dialog is started without awaiting, so SetPlaylistAsync returns and
                        // releases the semaphore while it is still shown.
                        this.ShowErrorDialogAsync();
                    }
                }
            }
            finally
            {
                // Release only when WaitAsync succeeded. Releasing after a timeout would raise the
                // count above one and admit two callers.
                if (entered)
                {
                    this._setPlaylistSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Two providers count as the same only when both are non-null, the new one is not a queue
        /// or a user-seeded PlayMe, their streaming flags match, and their seed lists match
        /// pairwise by Type and Data in order. Example: old [(Artist,"a1")] and new [(Artist,"a1")]
        /// give true; [(Artist,"a1")] against [(Artist,"A1")] gives false.
        /// </summary>
        private static bool PlaylistsAreTheSame(IPlaylistProvider oldPlaylist, IPlaylistProvider newPlaylist)
        {
            if (oldPlaylist == null || newPlaylist == null)
            {
                return false;
            }

            // If playing a queue, set any new song to be the first song
            if (newPlaylist is MyMusicQueue)
            {
                return false;
            }

            // Streaming differ from local 
            if (oldPlaylist.IsStreamingPlaylist != newPlaylist.IsStreamingPlaylist)
            {
                return false;
            }

            // Never the same if playing play me
            if (newPlaylist is PlayMePlaylistProvider)
            {
                // Enumerable.All is true for an empty sequence, so a PlayMe provider with no seeds
                // is also always treated as different.
                if (newPlaylist.Seeds.All(x => x.Type == SeedType.UserId))
                {
                    // Allow repeated clicks on Play Me button while it is (re)loading list of tracks
                    return false;
                }
            }

            // Otherwise compare seeds
            var oldSeeds = oldPlaylist.Seeds.ToArray();
            var newSeeds = newPlaylist.Seeds.ToArray();
            if (oldSeeds.Length != newSeeds.Length)
            {
                return false;
            }

            for (int i = 0; i < oldSeeds.Length; i++)
            {
                var oldSeed = oldSeeds[i];
                var newSeed = newSeeds[i];

                // Type
                if (oldSeed.Type != newSeed.Type)
                {
                    return false;
                }

                // Data
                if (string.CompareOrdinal(oldSeed.Data, newSeed.Data) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The first-time PlayMe flag takes priority over everything else, even when no provider is
        /// set. Otherwise the name is empty without a provider, or the provider's own Name.
        /// </summary>
        private string BuildCurrentPlaylistName()
        {
            if (this.ThumbsControlModel.LastPlayWasPlayMeFirstTime)
            {
                return Translation.PlayMeButton;
            }

            if (this._playlistProvider == null)
            {
                return string.Empty;
            }

            return this._playlistProvider.Name;
        }

        /// <summary>
        /// Derives every transport flag from the provider, the item, connectivity and the skip
        /// limit. Example: a streaming playlist with a loaded item, HasNext true, and no network
        /// gives CanPause true, while Play, Seek, Skip and SkipBack are false. The &amp;&amp;
        /// chains stop before CurrentPlaylistItem or the provider is dereferenced while either is
        /// null.
        /// </summary>
        private void UpdateTransportControlStatus()
        {
            var empty = this._playlistProvider == null || this.CurrentPlaylistItem == null;
            var notAvailable = empty || !this.OnlineProceed;
            var skipLimitReached = this.SkipManager.IsSkipLimitReached;

            this.CanPause = !empty;
            this.CanPlay = !notAvailable;
            this.CanSeek = !notAvailable && this.CurrentPlaylistItem.CanSeek;
            this.CanSkip = !notAvailable && this._playlistProvider.HasNext && !skipLimitReached;
            this.CanSkipBack = !notAvailable && this._playlistProvider.HasPrevious;
            this.SkipLimitReached = skipLimitReached;
        }

        private async Task SkipForwardCore()
        {
            await this.EnsureAccountState();

            // Skip and Play are disabled for the duration of the transition.
            // UpdateTransportControlStatus at the end restores them, or the concurrency branch
            // re-enables them explicitly.
            this.CanSkip = false;
            this.CanPlay = false;

            if (this._playlistProvider == null)
            {
                this.CurrentPlaylistItem = null;
                // With no provider, the item is cleared and a load is queued. With a null item
                // that load ends by clearing the source and firing Stopped.
                await this.Dispatch.ToUiLazy(async () => await this.PlayCurrentPlaylistItemAsync(true));
                return;
            }

            // The provider advances before the concurrency check below, and a null result means
            // the end of the playlist.
            var nextPlaylistItem = await this._playlistProvider.NextAsync();

            var playMeProvider = this._playlistProvider as PlayMePlaylistProvider;
            if (playMeProvider != null)
            {
                // A PlayMe provider refreshes its track list in the background after each advance.
                // The refresh is not awaited.
                this.Dispatch.ToBackground(playMeProvider.RefreshAsync);
            }

            await this.Dispatch.ToUiLazy(async () =>
            {
                // A concurrent session pauses rather than stops. The current item stays loaded,
                // and Skip and Play are re-enabled so the user can try again.
                if (this._playlistProvider.IsSkipRestricted && !this.ConcurrencyChecker.VerifyNonConcurrentSession())
                {
                    Logger.Warning(this, "VerifyNonConcurrentSession returned false, pausing playback");
                    this.MediaElement.Pause();
                    this.CanSkip = true;
                    this.CanPlay = true;
                    this.FireStopped();

                    return;
                }

                this.PlayPosition = TimeSpan.Zero;

                // End-of-list wrap: Reset and then NextAsync select the first track, and Refresh
                // loads it without autoplay and stops. The playlist therefore finishes stopped on
                // its first track.
                if (nextPlaylistItem == null)
                {
                    // End of the playlist, start again from the beginning
                    this._playlistProvider.Reset();
                    this.CurrentPlaylistItem = await this._playlistProvider.NextAsync();
                    await this.Refresh();
                }
                else
                {
                    this.CurrentPlaylistItem = nextPlaylistItem;
                    // autoPlay is true, so the element starts the new track as soon as it opens.
                    await this.PlayCurrentPlaylistItemAsync(true);
                }

                this.UpdateTransportControlStatus();
            });
        }

        private async Task SkipBackwardCore()
        {
            await this.EnsureAccountState();

            if (this._playlistProvider == null)
            {
                this.CurrentPlaylistItem = null;
                // The load is queued without awaiting, unlike the forward path, so this method
                // returns before it runs.
                this.Dispatch.ToUiLazy(async () => await this.PlayCurrentPlaylistItemAsync(true));
                return;
            }

            await this.Dispatch.ToUi(async () =>
            {
                // Re-checked on the UI thread because ClearPlaylistProvider can null the field
                // between the outer check and this point.
                if (this._playlistProvider != null)
                {
                    // A null result from PreviousAsync leaves no current item, and the queued load
                    // then clears the source and fires Stopped.
                    var prevPlaylistItem = await this._playlistProvider.PreviousAsync();
                    this.CurrentPlaylistItem = prevPlaylistItem;

                    this.Dispatch.ToUiLazy(async () => await this.PlayCurrentPlaylistItemAsync(true));
                    this.UpdateTransportControlStatus();
                }

                // Unlike SkippedForwards, this fires after the item has changed, so handlers
                // receive the track being moved to, with a zeroed position.
                this.FireSkippedBackwards();
            });
        }

        /// <summary>
        /// Runs on the UI thread. It refreshes controls, tries to resume playback when the network
        /// returns, and always re-resolves artwork, since remote art may only now be reachable.
        /// </summary>
        private void OnIsNetworkAvailableChanged(bool available)
        {
            // When the network isn't available we may have completed loading
            this.Dispatch.ToUiLazy(async () =>
            {
                this.UpdateTransportControlStatus();

                // When network comes back for a playlist that was playing previously, 
                // must check current app state in case of a network loss while app was 'suspended'
                if (available)
                {
                    await this.ResumeFromNetworkLossAsync();
                }

                // Refresh when we get access again... 
                // Force thumbnails to load because of situation where we have no network at first,
                // then get some network when a track is loaded and can access AlbumArt Thumbs for the first time
                await this.SetCurrentAlbumArtwork();
            });
        }

        private void OnQueueChanged()
        {
            this.UpdateTransportControlStatus();
        }

        /// <summary>
        /// Completed fires with the finished track before moving on. The automatic advance calls
        /// SkipForwardCore directly, so it bypasses the skip limit and is not counted as a skip.
        /// </summary>
        private void MediaElementMediaEnded(object sender, RoutedEventArgs e)
        {
            // Reset position on started new track
            this._seekOnMediaLoad = null;
           
            this.FireCompleted();
            
            // Advance to the next track
            this.Dispatch.ToBackground(async () => await this.SkipForwardCore());
        }

        private void AttachToMediaControl()
        {
            // Detaching first keeps each handler attached at most once per proxy, even when this
            // runs repeatedly.
            this.DetachMediaControl();
            MediaControlProxy.PlayPressed += this.MediaControlOnPlayPressed;
            MediaControlProxy.PausePressed += this.MediaControlOnPausePressed;
            MediaControlProxy.PlayPauseTogglePressed += this.MediaControlOnPlayPauseTogglePressed;
            MediaControlProxy.StopPressed += this.MediaControlOnStopPressed;
            MediaControlProxy.SoundLevelChanged += MediaControlSoundLevelChanged;
        }

        private void DetachMediaControl()
        {
            MediaControlProxy.PlayPressed -= this.MediaControlOnPlayPressed;
            MediaControlProxy.PausePressed -= this.MediaControlOnPausePressed;
            MediaControlProxy.PlayPauseTogglePressed -= this.MediaControlOnPlayPauseTogglePressed;
            MediaControlProxy.StopPressed -= this.MediaControlOnStopPressed;
            MediaControlProxy.SoundLevelChanged -= MediaControlSoundLevelChanged;
        }

        /// <summary>
        /// Only logs when muted outside Play To. Playback is left running.
        /// </summary>
        private void MediaControlSoundLevelChanged(object sender, object e)
        {
            if (MediaControlProxy.SoundLevel == SoundLevel.Muted && !this.PlayTo.IsActive)
            {
                Logger.Debug(this, "MediaControlSoundLevelChanged: muted (not pausing)");
            }
        }

        private void MediaControlOnStopPressed(object sender, object o)
        {
            // Transport-control presses are handed to the background. Stop, PlayPauseToggle, Pause
            // and Play marshal their element calls back to the UI thread themselves.
            this.Dispatch.ToBackground(async () =>
            {
                await this.Stop();
            });
        }

        private void MediaControlOnPlayPauseTogglePressed(object sender, object o)
        {
            this.Dispatch.ToBackground(async () =>
            {
                await this.PlayPauseToggle();
            });
        }

        private void MediaControlOnPausePressed(object sender, object o)
        {
            Logger.Debug(this, "MediaControlOnPausePressed");
            this.Dispatch.ToBackground(async () =>
            {
                await this.Pause();
            });
        }

        private void MediaControlOnPlayPressed(object sender, object o)
        {
            Logger.Debug(this, "MediaControlOnPlayPressed");
            this.Dispatch.ToBackground(async () =>
            {
                await this.Play();
            });
        }

        /// <summary>
        /// Goes through SkipForward, so the skip limit and its message apply to the hardware or
        /// system Next button too.
        /// </summary>
        private void MediaControlOnNextTrackPressed(object sender, object e)
        {
            this.Dispatch.ToBackground(async () =>
            {
                await this.SkipForward();
            });
        }

        private void MediaElementMediaOpened(object sender, RoutedEventArgs e)
        {
            Logger.Debug(this, "Media Opened: {0}", ServerTime.UtcNow);

            // Any successful open ends a failure streak, so MediaFailMaxCount counts only
            // uninterrupted failures.
            this._consecutiveMediaErrors = 0;

            if (this.CurrentPlaylistItem != null)
            {
                // requested due to position save, this is applied the first
                // time the track is about to start playing
                if (this._seekOnMediaLoad.HasValue)
                {
                    // The saved resume point is applied once and then dropped, so later opens of
                    // the same item start from zero.
                    this.MediaElement.Position = this._seekOnMediaLoad.Value;
                    this._seekOnMediaLoad = null;
                }
            }
            else
            {
                // NotifyTrackChange is queued and re-reads CurrentPlaylistItem when it runs. If
                // the item is still null then, it only logs and returns.
                this.Dispatch.ToUiLazy(this.NotifyTrackChange);
            }

            // Determine whether this is the first item of the playlist before setting IsPlaylistLoaded
            var isFirstLoad = !this.IsPlaylistLoaded;

            this.IsPlaylistLoaded = true;

            // Record duration & start position
            this.MediaDuration = this.MediaElement.NaturalDuration;
            // The position is sampled immediately, so it reflects any seek just applied instead of
            // waiting for the next dispatcher tick.
            this.UpdatePlayerPosition();

            this.FireLoadedMedia(isFirstLoad);
            // The loading indicator is cleared only after LoadedMedia handlers have run.
            this.LoadingPlayer = false;
        }

        /// <summary>
        /// Each Fire helper passes the item and position as they are at the moment of the call.
        /// Callers choose whether that is before or after an item change.
        /// </summary>
        private void FireSkippedBackwards()
        {
            if (this.skippedBackwards != null)
            {
                this.skippedBackwards(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        private void FireSkippedForwards()
        {
            if (this.skippedForwards != null)
            {
                this.skippedForwards(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        private void FireCompleted()
        {
            if (this.completed != null)
            {
                this.completed(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        private void FirePaused()
        {
            if (this.paused != null)
            {
                this.paused(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        private void FireStopped()
        {
            if (this.stopped != null)
            {
                this.stopped(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        private void FireLoadingMedia()
        {
            if (this.loadingMedia != null)
            {
                this.loadingMedia();
            }
        }

        private void FireLoadedMedia(bool isFirstTrackOfPlaylist)
        {
            if (this.loadedMedia != null)
            {
                this.loadedMedia(isFirstTrackOfPlaylist);
            }
        }

        private void OnPlaying()
        {
            if (this.playing != null)
            {
                this.playing(this.CurrentPlaylistItem, this.PlayPosition);
            }
        }

        /// <summary>
        /// Each dispatcher tick re-samples the element on the UI thread. This is the only periodic
        /// source of PlayPosition updates during playback.
        /// </summary>
        private async void OnDispatcherTick()
        {
            // Use the dispatcher as a tick for synchronising player position
            // update this on UI thread
            await this.Dispatch.ToUi(this.UpdatePlayerPosition);
        }

        /// <summary>
        ///     Update <see cref="PlayPosition" /> to reflect player position.  Resets to ZERO if null value was supplied at init.
        /// </summary>
        private void UpdatePlayerPosition()
        {
            // Position reads as zero when there is no item, no known duration, no positive
            // position, or a closed element.
            if (this.CurrentPlaylistItem == null || this.MediaElement.NaturalDuration.Ticks == 0 ||
                this.MediaElement.Position <= TimeSpan.Zero || this.MediaElement.CurrentState == MediaElementState.Closed)
            {
                this.PlayPosition = TimeSpan.Zero;
                return;
            }

            var curPos = this._mediaElement.Position;

            // Ensure Position never updates to greater then MediaElement Duration
            this.PlayPosition = curPos <= this.MediaElement.NaturalDuration ? curPos : this.MediaElement.NaturalDuration;
        }

        private void MediaElementLoadFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Every failure is logged, including the unsupported-source case, which is not counted
            // toward MediaFailMaxCount.
            this.ExceptionLog.LogException(new NonFatalException(e.ErrorMessage));

            // Check if the reason for the playback failure is because an unplayable file was included in the playlist
            if (e.ErrorMessage.ToUpper().Contains("MF_MEDIA_ENGINE_ERR_SRC_NOT_SUPPORTED"))
            {
                // The dialog task is not awaited, so the loading flag below is cleared while the
                // dialog is still open.
                this.MessageDialog.ShowAsync(
                    Translation.MediaNotSupportedDialogContent,
                    Translation.MediaNotSupportedDialogTitle,
                    new MessageDialogCommand(MessageDialogCommandType.Ok),
                    new MessageDialogCommand(MessageDialogCommandType.Retry, () => this.Launcher.LaunchSupportAsync()));
            }
            else
            {
                this.MediaFailureHandler();
            }

            this.LoadingPlayer = false;
            return;
        }

        /// <summary>
        /// Counts a failure and either skips or gives up. Example: failures 1 to 4 each queue
        /// SkipForwardCore; the 5th resets the count, clears the item (clearing the source and
        /// firing Stopped) and shows an error dialog.
        /// </summary>
        private async void MediaFailureHandler()
        {
            this._consecutiveMediaErrors++;

            if (this._consecutiveMediaErrors >= MediaFailMaxCount)
            {
                // Reset condition, so you don't end up stuck on an error message and can't resume playback
                this._consecutiveMediaErrors = 0;

                this.CurrentPlaylistItem = null;
                // With the item just cleared, this call clears the element's source and fires
                // Stopped.
                await this.PlayCurrentPlaylistItemAsync(true);

                await this.ShowErrorDialogAsync();
            }
            else
            {
                // Move to next track in playlist
                Logger.Warning(this, "Failed to load media, going to next track");
                // The failure-driven skip bypasses the skip limit, so unplayable tracks do not use
                // up the user's skips.
                this.Dispatch.ToBackground(async () => await this.SkipForwardCore());
            }
        }

        private async Task ShowErrorDialogAsync()
        {
            // Queue playback marks a failed local item as errored and no longer playing before the
            // local-file message is shown. Other playlists get the streaming or the offline
            // message according to IsStreamingPlaylist.
            if (this.CurrentPlaylistProvider is MyMusicQueue)
            {
                var myMusicLocalTrack = this.CurrentPlaylistItem as ObservableMyMusicLocalPlaylistItem;

                if (myMusicLocalTrack != null)
                {
                    myMusicLocalTrack.PlaybackError = true;
                    myMusicLocalTrack.IsPlaying = false;
                }

                await this.MessageDialog.ShowAsync(Translation.MediaFailDialogContentLocal, Translation.MediaFailDialogTitle);
            }
            else if (this.IsStreamingPlaylist)
            {
                await this.MessageDialog.ShowAsync(Translation.MediaFailDialogContentStreaming, Translation.MediaFailDialogTitle);
            }
            else
            {
                await this.MessageDialog.ShowAsync(Translation.MediaFailDialogContentOffline, Translation.MediaFailDialogTitle);
            }
        }

        private void MediaElementStateChanged(object sender, RoutedEventArgs e)
        {
            Logger.Debug(this, "MediaElementStateChanged: {0}", this._mediaElement.CurrentState);

            // Only Playing and Stopped raise events. PlayState is updated afterwards, so handlers
            // of these events still read the previous PlayState.
            if (this._mediaElement.CurrentState == MediaElementState.Playing)
            {
                this.OnPlaying();
            }
            else if (this._mediaElement.CurrentState == MediaElementState.Stopped)
            {
                this.FireStopped();
            }

            this.PlayState = this._mediaElement.CurrentState;
        }

        private async void MediaControlOnPreviousTrackPressed(object sender, object e)
        {
            await this.SkipBackward();
        }

        /// <summary>
        /// Does nothing without a provider. With no current item it fetches one (NextAsync when
        /// incrementNextTrack, else CurrentAsync) and loads it with autoPlay; with an item already
        /// loaded it either plays it or just fires Stopped.
        /// </summary>
        private async Task SetTrackForPlayback(bool autoPlay = true, bool incrementNextTrack = true)
        {
            if (this._playlistProvider == null)
            {
                return;
            }

            // On a concurrent session, playback is refused: the session cache is refreshed in the
            // background so a later attempt can pass, and Stopped fires.
            if (this._playlistProvider.IsSkipRestricted && !this.ConcurrencyChecker.VerifyNonConcurrentSession())
            {
                this.Dispatch.ToBackground(async () =>
                {
                    await this.ConcurrencyChecker.UpdateNonConcurrentSessionCacheAsync();
                });
                this.FireStopped();

                return;
            }

            if (this.CurrentPlaylistItem == null)
            {
                IPlaylistItem nextPlaylistItem;

                if (incrementNextTrack)
                {
                    nextPlaylistItem = await this._playlistProvider.NextAsync();
                }
                else
                {
                    nextPlaylistItem = await this._playlistProvider.CurrentAsync();
                }

                this.CurrentPlaylistItem = nextPlaylistItem;

                if (this.CurrentPlaylistItem != null)
                {
                    await this.PlayCurrentPlaylistItemAsync(autoPlay);
                }
                else
                {
                    this.FireStopped();
                    // An empty or exhausted playlist yields no item, so the loading indicator is
                    // cleared here because no MediaOpened will follow.
                    this.LoadingPlayer = false;
                }
            }
            else
            {
                // The element resumes from its current position; no source is reapplied, so the
                // track does not restart.
                if (autoPlay && this.CurrentPlaylistItem != null)
                {
                    this.MediaElement.Play();
                }
                else
                {
                    this.FireStopped();
                }
            }
        }

        private async Task PlayCurrentPlaylistItemAsync(bool autoPlay)
        {
            if (this.OnlineProceed)
            {
                // AutoPlay is set before the source, so the element starts by itself on open only
                // when autoPlay is true.
                this.MediaElement.AutoPlay = autoPlay;

                // ApplySource runs only for a non-null item. Returning false clears the source and
                // item, which disables the transport controls through the item setter.
                if (this.CurrentPlaylistItem != null && await this.ApplySource())
                {
                    Logger.Debug(this, "Media source set successfully");
                }
                else
                {
                    Logger.Debug(this, "Media source not set, stopping playback");
                    this.MediaElement.Source = null;
                    this.CurrentPlaylistItem = null;
                }

                if (this.CurrentPlaylistItem == null)
                {
                    this.FireStopped();
                }
                else
                {
                    // Analytics are logged once per successful source assignment, not per resume.
                    this.LogMyMusicPlayback();
                }
            }
            else
            {
                Logger.Debug(this, "Cannot play from playlist while offline, stopping playback");
                // Offline with a streaming playlist, the item is kept but its source is dropped.
                // This Source==null plus Closed state is what ResumeFromNetworkLossAsync later
                // detects.
                this.MediaElement.Source = null;

                // Clear the MediaControlProxy properties, the playback control/header cannot display unplayable track anyway
                this.MediaControlProxy.ArtistName = string.Empty;
                this.MediaControlProxy.TrackName = string.Empty;

                this.UpdateTransportControlStatus();
                this.FireStopped();
            }
        }

        /// <returns>Whether a source Uri was set (and begun loading) successfully</returns>
        private async Task<bool> ApplySource()
        {
            // Chooses the loading method by URI scheme. Uri.Scheme is lower-case, and only http,
            // ms-appdata and file are handled; any other scheme throws.
            var uri = this.CurrentPlaylistItem.Source;

            if (uri != null)
            {
                // HTTP sources are streamed by the element directly, and MediaOpened or
                // MediaFailed reports the outcome.
                if (uri.Scheme == "http")
                {
                    this.MediaElement.Source = uri;
                    return true;
                }

                if (uri.Scheme == "ms-appdata")
                {
                    // Stream offline tracks from App Data
                    // See http://msdn.microsoft.com/en-us/library/windows/apps/xaml/hh965154.aspx section "Using APPX URILs"
                    var stream = await this.OfflineFileStore.TryGetStream(uri);

                    // When the store returns no stream, the file check below does not match an
                    // ms-appdata URI, so the method reaches the throw.
                    if (stream != null)
                    {
                        this.MediaElement.SetSource(stream, "audio/mp4");
                        return true;
                    }
                }

                if (uri.Scheme == "file")
                {
                    // Video from file
                    var localFile = await StorageFile.GetFileFromPathAsync(uri.OriginalString);
                    var localStream = await localFile.OpenReadAsync();
                    // Local files use the content type reported by the opened stream rather than a
                    // fixed MIME type.
                    this.MediaElement.SetSource(localStream, localStream.ContentType);
                    return true;
                }

                throw new NotSupportedException();
            }

            // DISABLED STATUS:
            this.MediaElement.Source = null;
            return false;
        }

        private void NotifyTrackChange()
        {
            if (this.CurrentPlaylistItem == null)
            {
                Logger.Debug(this, "CurrentPlaylistItem is null");
                return;
            }

            Logger.Debug(this, "Doing toast notification: {0}", this.CurrentPlaylistItem.Name);

            // Local tracks get the local toast and stop here. Streamed tracks get a toast with
            // artwork, so their Artwork must be non-null.
            var isLocal = this.CurrentPlaylistItem is ObservableMyMusicLocalPlaylistItem;

            if(isLocal)
            {
                this.ToastNotification.LocalTrackChanged(this.CurrentPlaylistItem.Name, this.CurrentPlaylistItem.ArtistName);
                return;
            }
            else
            {
                this.ToastNotification.TrackChanged(this.CurrentPlaylistItem.Name, this.CurrentPlaylistItem.ArtistName, this.CurrentPlaylistItem.Artwork.OriginalString);
            }

            // After each announced track on a skip-restricted provider, the concurrency cache is
            // refreshed in the background.
            if (this._playlistProvider.IsSkipRestricted)
            {
                this.Dispatch.ToBackground(async () =>
                {
                    await this.ConcurrencyChecker.UpdateNonConcurrentSessionCacheAsync();
                });
            }
        }

        /// <returns>The path of the local file that HTTP Uri content is copied to.</returns>
        /// <remarks>The local file is cached, so multiple calls for a given Uri will return the same local file.</remarks>
        private async Task<Uri> CopyHttpArtworkToFile(Uri remoteArtwork)
        {
            // Downloads the image and copies it through an in-memory stream into the shared
            // media-icon file. A non-success status returns null, and then no artwork is shown.
            Uri localArtwork = null;
            var httpClient = new HttpClient();
            var httpResponse = await httpClient.GetAsync(remoteArtwork);
            if (httpResponse.IsSuccessStatusCode)
            {
                using (var buffer = new InMemoryRandomAccessStream())
                {
                    using (var dataWriter = new DataWriter(buffer.GetOutputStreamAt(0)))
                    {
                        dataWriter.WriteBytes(await httpResponse.Content.ReadAsByteArrayAsync());
                        await dataWriter.StoreAsync();
                        localArtwork = await SaveMediaIcon(buffer);
                    }
                }
            }

            return localArtwork;
        }

        private void LogMyMusicPlayback()
        {
            // Only items that cannot be purchased are logged, with an identifier of "Artist,
            // Name", for example "Band, Song".
            if (this.CurrentPlaylistItem != null && !this.CurrentPlaylistItem.CanPurchase)
            {
                var trackIdentifier = string.Join(", ", this.CurrentPlaylistItem.ArtistName, this.CurrentPlaylistItem.Name);
                this.MusicAnalytics.LogAction(AnalyticsEventType.LocalPlayback, trackIdentifier, false);
            }
        }

        private async Task SetCurrentAlbumArtwork()
        {
            // try...catch tp handle media control custom faults
            try
            {
                // The artwork URI is read once, so the resolution below stays consistent even if
                // the item changes meanwhile.
                var oldArtWorkUri = this.CurrentPlaylistItem != null ? this.CurrentPlaylistItem.Artwork : null;

                // Reset value so windows runtime can obtain lock on local file if the picture URL has not changed
                await this.Dispatch.ToUi(() => this.MediaControlProxy.AlbumArt = null);

                // ms-appx and ms-appdata URIs are used as they are. http images are downloaded,
                // file paths are thumbnailed, and any other scheme gets no art.
                if (oldArtWorkUri != null && !(oldArtWorkUri.Scheme.Equals("ms-appx")) && !(oldArtWorkUri.Scheme.Equals("ms-appdata")))
                {
                    if (oldArtWorkUri.Scheme.Equals("http"))
                    {
                        oldArtWorkUri = await this.CopyHttpArtworkToFile(oldArtWorkUri);
                    }
                    else if (oldArtWorkUri.Scheme.Equals("file"))
                    {
                        oldArtWorkUri = await PlayerModel.CopyFileThumbnailArtworkToFile(oldArtWorkUri);
                    }
                    else
                    {
                        oldArtWorkUri = null;
                    }
                }

                if (oldArtWorkUri != null)
                {
                    // ReSharper disable once AccessToModifiedClosure
                    await this.Dispatch.ToUi(() => this.MediaControlProxy.AlbumArt = oldArtWorkUri);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from download, file access or the media control, is logged as a
                // warning and leaves AlbumArt cleared.
                Logger.Warning(this, "Exception when setting MediaControl.AlbumArt: {0}", ex);
            }
        }

        /// <returns>The path of the local file that Windows.Storage.FileProperties.StorageItemThumbnail content is copied to.</returns>
        private static async Task<Uri> CopyFileThumbnailArtworkToFile(Uri artwork)
        {
            var originalArtwork = await StorageFile.GetFileFromPathAsync(artwork.OriginalString);
            // A 200-pixel, music-view thumbnail is taken from the file and written to the shared
            // media-icon file.
            var thumbnail = await originalArtwork.GetThumbnailAsync(ThumbnailMode.MusicView, 200, ThumbnailOptions.ResizeThumbnail);
            return await PlayerModel.SaveMediaIcon(thumbnail.GetInputStreamAt(0));
        }

        /// <returns>The absolute file path of the saved image.</returns>
        private static async Task<Uri> SaveMediaIcon(IInputStream imageStream)
        {
            // A fixed file name with ReplaceExisting means only the latest artwork is kept,
            // whether it came from the HTTP or the thumbnail path. The returned ms-appdata URI
            // always points at that one file.
            var storageFile = await ApplicationData.Current.LocalFolder.CreateFileAsync("MediaControl.jpg", CreationCollisionOption.ReplaceExisting);
            await RandomAccessStream.CopyAndCloseAsync(imageStream, await storageFile.OpenAsync(FileAccessMode.ReadWrite));

            return new Uri(string.Format("ms-appdata:///local/{0}", "MediaControl.jpg"));
        }

        /// <summary>
        /// Resumes after network loss has occurred. Forces transport control update and shows toast notification.
        /// </summary>
        public async Task ResumeFromNetworkLossAsync()
        {
            Logger.Debug(this, "ResumeFromNetworkloss App: {0}", ServerTime.UtcNow);

            // If CurrentTrack is not null, it means there was a track being played, and that playback was disrupted by a loss in network connectivity
            // If playback hasn't begun, source will return null
            // If playback is in progress/complete, Source will return a URI object
            var isPlaybackInterrupted = this.CurrentPlaylistItem != null && this.MediaElement.Source == null &&
                                        this.MediaElement.CurrentState == MediaElementState.Closed;

            if (isPlaybackInterrupted)
            {
                // Update UI before track resumes playback
                if (this.playlistItemChanged != null)
                {
                    // Fired synchronously, with the same item as old and new, so the UI refreshes
                    // before the track reloads.
                    this.playlistItemChanged(this.CurrentPlaylistItem, this.CurrentPlaylistItem);
                }

                // Reloads with autoplay. If the network is still unavailable, this goes back to
                // the offline branch and fires Stopped.
                await this.PlayCurrentPlaylistItemAsync(true);
            }
        }

        public void ClearPlaylistProvider()
        {
            // Only the field is cleared. No stop, no event and no control update happen, so
            // callers must refresh state themselves.
            this._playlistProvider = null;
        }
    }
}
