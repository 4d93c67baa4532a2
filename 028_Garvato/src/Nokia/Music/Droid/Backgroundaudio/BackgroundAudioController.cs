/*
 * Runs music playback as an Android background service that clients drive through a binder,
 * through intents carrying media commands, and through audio-focus and headset events. Launch
 * turns a JSON playable into a playlist provider. SetPlaylistItemAsync pulls items from that
 * provider, and InitializePlayer builds a new media player for each item and prepares it
 * asynchronously. MediaPlayerOnPrepared then starts playback, and each completion moves on to the
 * next item. Every assignment to PlayerState runs OnPlayerStateChanged, which fans the state out
 * to the notification, the client callback, the remote-control client, analytics and advertising.
 * The shared _playerDetails snapshot, the wifi and wake locks, and the single current player are
 * the state these paths share.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Newtonsoft.Json.Linq;
using Nokia.Music.Droid.Backgroundaudio.Notifications;
using Nokia.Music.Droid.Backgroundaudio.Receivers;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Features.Playlists.Types;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;
using IPlaylistProvider = Nokia.Music.Features.Playlists.PlaylistProviders.IPlaylistProvider;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// The two intent filters feed OnStartCommand: the startup action and a null intent restore the
    /// last playable, and the music command action goes to ProcessIntentAction.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.android.music.musicservicecommand" })]
    [IntentFilter(new[] { "com.nokia.app.garvato.startup" })]
    public class BackgroundAudioController : Android.App.Service, IPlayerAnalytics, AudioManager.IOnAudioFocusChangeListener
    {
        // The one mutable snapshot of track and playlist details, shared by callback messages,
        // analytics events, skip checks and advertising; BuildPlayerDetailsMessage repopulates it
        // in place rather than replacing it.
        private readonly BackgroundPlayerDetails _playerDetails = new BackgroundPlayerDetails();
        private AudioManager _audioManager;
        private BackgroundAudioBinder _binder;
        // The single bound client callback, null when none is registered; every call into it goes
        // through SafeCallbackExecute.
        private IBackgroundAudioServiceCallback _callbackProxy;
        // Replaced by a new instance for every track; stale instances are handed to
        // DisposeMediaPlayer.
        private AndroidMediaPlayer _mediaPlayer;
        private RemoteControlClient _remoteClient;
        // Both locks are made non-reference-counted in OnCreate, so one Release undoes any number
        // of Acquire calls and repeated acquires from Play and focus gain don't accumulate.
        private WifiManager.WifiLock _wifiLock;
        private PlayerState _playerState;
        // Read by OnPlayerStateChanged in the StoppedWithError case, where it decides whether the
        // player is torn down and is then cleared; OnError stores its isFatal argument here.
        private bool _disposeMediaPlayerRequired;
        // Artist of the last lock-screen metadata update; artwork is fetched only when the artist
        // differs from this.
        private string _currentLockScreenArtworkArtistId;
        private HeadsetRemoteReceiver _headsetRemoteReceiver;
        private PowerManager.WakeLock _wakeLock;
        private PlayerAnalyticsDelegate _playerActionChanged;

        // Each of these service properties resolves from the MvvmCross container on every access
        // rather than caching the instance.
        private IDeviceDetails DeviceDetails
        {
            get { return Mvx.Resolve<IDeviceDetails>(); }
        }

        private IMusicClient MusicClient
        {
            get { return Mvx.Resolve<IMusicClient>(); }
        }

        private IPlaylistProviderFactory PlaylistProviderFactory
        {
            get { return Mvx.Resolve<IPlaylistProviderFactory>(); }
        }

        private ISkipLimitModel SkipLimitModel
        {
            get { return Mvx.Resolve<ISkipLimitModel>(); }
        }

        private IPlayableFactory PlayableFactory
        {
            get { return Mvx.Resolve<IPlayableFactory>(); }
        }

        private IPlayableRestore PlayableRestore
        {
            get { return Mvx.Resolve<IPlayableRestore>(); }
        }

        private INotificationManager NotificationManager
        {
            get { return Mvx.Resolve<INotificationManager>(); }
        }

        private IErrorLogStore ErrorLogStore
        {
            get { return Mvx.Resolve<IErrorLogStore>(); }
        }

        private IAccount Account
        {
            get { return Mvx.Resolve<IAccount>(); }
        }

        private IAnalyticsProperties AnalyticsProperties
        {
            get { return Mvx.Resolve<IAnalyticsProperties>(); }
        }

        // Assigning runs the whole state fan-out even when the value is unchanged, so a write here
        // can show or cancel notifications, call the client, and dispose the player.
        private PlayerState PlayerState
        {
            get { return _playerState; }
            set
            {
                _playerState = value;
                OnPlayerStateChanged();
                RaiseAdvertisingActionChange(_playerDetails, _playerState);
            }
        }

        private IPlaylistProvider PlaylistProvider
        {
            get;
            set;
        }

        private IPlaylistItem PlaylistItem
        {
            get;
            set;
        }

        private IPlayable CurrentPlayable
        {
            get;
            set;
        }

        // Set when a transient focus loss pauses playback that was playing; consumed by the next
        // focus gain to resume.
        private bool PlayOnAudioGain
        {
            get;
            set;
        }

        // Set by every Pause, including pauses caused by focus loss, and cleared by Play and
        // Launch; SkipForward copies its inverse into the player's AutoPlay, and advertising
        // receives it on each state change.
        private bool PausedByUser
        {
            get;
            set;
        }

        private PlayerNotification PlayerNotification
        {
            get;
            set;
        }

        private SkipLimitNotification SkipLimitNotification
        {
            get;
            set;
        }

        // Re-evaluated on every read against the current _playerDetails, so it reflects the latest
        // skip count.
        private bool IsSkipRestricted
        {
            get
            {
                return this.SkipLimitModel.IsSkipRestricted(this._playerDetails);
            }
        }

        /// <summary>
        /// Gets unique Id of current playlist provider
        /// </summary>
        public string SessionId
        {
            // Returns an empty string until a provider exists and reports itself initialised.
            get
            {
                if (PlaylistProvider == null || !PlaylistProvider.IsInitialised)
                    return string.Empty;
                return PlaylistProvider.SessionId;
            }
        }

        /// <summary>
        /// Gets the current seed collection 
        /// </summary>
        public SeedCollection Seeds
        {
            get
            {
                if (PlaylistProvider == null || !PlaylistProvider.IsInitialised)
                    return null;
                return PlaylistProvider.Seeds;
            }
        }

        /// <summary>
        /// The PlayerActionChanged event
        /// </summary>
        public event PlayerAnalyticsDelegate PlayerActionChanged
        {
            // Lock-free subscribe: if another thread changes the delegate between the read and the
            // compare-exchange, the loop retries with the newer value.
            add
            {
                PlayerAnalyticsDelegate handler = this._playerActionChanged;
                PlayerAnalyticsDelegate comparand;
                do
                {
                    comparand = handler;
                    PlayerAnalyticsDelegate combined = (PlayerAnalyticsDelegate) Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PlayerAnalyticsDelegate>(ref this._playerActionChanged, combined, comparand);
                }
                while (handler != comparand);
            }
            // Same compare-exchange retry as add, using Delegate.Remove instead.
            remove
            {
                PlayerAnalyticsDelegate handler = this._playerActionChanged;
                PlayerAnalyticsDelegate comparand;
                do
                {
                    comparand = handler;
                    PlayerAnalyticsDelegate remaining = (PlayerAnalyticsDelegate) Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PlayerAnalyticsDelegate>(ref this._playerActionChanged, remaining, comparand);
                }
                while (handler != comparand);
            }
        }

        // Creates a new binder on each bind, replacing any earlier one.
        public override IBinder OnBind(Intent intent)
        {
            this._binder = new BackgroundAudioBinder(this);
            return this._binder;
        }

        // The audio manager must be fetched before CreateRemoteControlsClient, which registers
        // through it; leftover notifications from an earlier process are cancelled and the service
        // leaves the foreground first.
        public override void OnCreate()
        {
            BackgroundSetup.Setup(this);

            PlayerNotification = new PlayerNotification(this);
            SkipLimitNotification = new SkipLimitNotification(this);

            // Clear out both notifications
            NotificationManager.CancelNotification(PlayerNotification);
            NotificationManager.CancelNotification(SkipLimitNotification);
            StopForeground(true);

            this._audioManager = (AudioManager)GetSystemService(Context.AudioService);

            CreateRemoteControlsClient();

            CreateBroadcastReceivers();

            // Wifi and partial wake locks keep streaming alive with the screen off; they are
            // acquired in Play and on focus gain while playing.
            this._wifiLock = ((WifiManager)GetSystemService(WifiService)).CreateWifiLock(WifiMode.Full, "NMRadioLock");
            this._wifiLock.SetReferenceCounted(false);

            this._wakeLock = ((PowerManager)GetSystemService(PowerService)).NewWakeLock(WakeLockFlags.Partial, "NMRadioWakeLock");
            this._wakeLock.SetReferenceCounted(false);

            // Analytics and location start initialising without being awaited, so OnCreate does
            // not wait on either.
            this.InitialiseAnalytics();
            InitializeLocation();

            base.OnCreate();
        }

        public void InitialiseAnalytics()
        {
            Mvx.Resolve<IAnalyticsEngine>().InitialiseAsync();
        }

        /// <summary>
        /// Prime DeviceState/Geo so it doesn't fail on first call
        /// </summary>
        public void InitializeLocation()
        {
            Mvx.Resolve<IDeviceLocation>().InitialiseAsync();
        }

        // Removing the app's task tears media down the same way as OnDestroy.
        public override void OnTaskRemoved(Intent rootIntent)
        {
            this.ReleaseMedia();

            base.OnTaskRemoved(rootIntent);
        }

        public override void OnDestroy()
        {
            this.ReleaseMedia();

            base.OnDestroy();
        }

        // A null intent is what Android delivers when it recreates a sticky service, so that case
        // and the startup action both restore the stored playable, but only if nothing is loaded
        // yet. Returning Sticky asks the system to recreate the service after it is killed.
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent == null || "com.nokia.app.garvato.startup".Equals(intent.Action))
            {
                Logger.Info(this, "Restore Called has playable: {0}", CurrentPlayable != null);

                if (CurrentPlayable == null)
                {
                    Task.Run(async () => { await this.Restore(); });
                }
            }
            else
            {
                ProcessIntentAction(intent);
            }

            return StartCommandResult.Sticky;
        }

        // When a player already exists, its AutoPlay overrides the argument. For example, after a
        // user pause SkipForward sets AutoPlay to false, so the next track prepares paused even
        // though SetPlaylistItemAsync passed true. Playback itself starts later, in
        // MediaPlayerOnPrepared.
        private void InitializePlayer(Uri source, bool autoPlay = true)
        {
            if (_mediaPlayer != null)
            {
                autoPlay = _mediaPlayer.AutoPlay;

                // The old player's handlers are detached and it is released before the replacement
                // is created.
                DisposeMediaPlayer(_mediaPlayer);
            }

            _mediaPlayer = new AndroidMediaPlayer
            {
                AutoPlay = autoPlay,
            };

            _mediaPlayer.Info += MediaPlayerOnInfo;
            _mediaPlayer.Completion += MediaPlayerOnCompletion;
            _mediaPlayer.Prepared += MediaPlayerOnPrepared;
            _mediaPlayer.Error += MediaPlayerOnError;

            _mediaPlayer.Reset();
            _mediaPlayer.SetTrack(source);
            _mediaPlayer.PrepareAsync();

            // The advertising controller gets a delegate that reads the live position; it is
            // registered again for every track.
            Mvx.Resolve<IAdvertisingController>().RegisterPlayPostionMethod(() =>
            {
                return GetCurrentPlayPosition();
            });
        }

        // Only the current player is started or paused; a Prepared raised by any other instance
        // just gets that instance disposed.
        private void MediaPlayerOnPrepared(object sender, EventArgs e)
        {
            if (sender == _mediaPlayer)
            {
                _mediaPlayer.IsPrepared = true;

                if (_mediaPlayer.AutoPlay)
                {
                    Play();
                }
                else
                {
                    this.PlayerState = PlayerState.Paused;
                }

                // After each preparation the provider is asked to refresh on the thread pool;
                // failures are only logged.
                Task.Run(async () => await this.TryRefreshPlaylistAsync());
            }
            else
            {
                var player = (AndroidMediaPlayer)sender;
                DisposeMediaPlayer(player);
            }
        }

        // Completion advances without counting a skip. The mismatch log compares the snapshot's
        // duration and position, which hold the values from the last details rebuild.
        private void MediaPlayerOnCompletion(object sender, EventArgs eventArgs)
        {
            this.FirePlayerAction(PlayerAction.End);
            if (_playerDetails != null)
            {
                if (_playerDetails.Duration.CompareTo(_playerDetails.PlayPosition) != 0)
                {
                    Logger.Error(this, "End of track, duration {0}, offset {1}", _playerDetails.Duration, _playerDetails.PlayPosition);
                }
            }
            SkipForward(false);
        }

        // Only buffering start and end change state; other info codes are ignored.
        private void MediaPlayerOnInfo(object sender, MediaPlayer.InfoEventArgs e)
        {
            switch ((MediaInfo)e.What)
            {
                case MediaInfo.BufferingStart:
                    PlayerState = PlayerState.Buffering;
                    break;
                case MediaInfo.BufferingEnd:
                    PlayerState = PlayerState.Playing;
                    break;
            }
        }

        // Errors from a player that is no longer current are ignored.
        private void MediaPlayerOnError(object sender, MediaPlayer.ErrorEventArgs e)
        {
            if (sender == _mediaPlayer)
            {
                PlayerErrorState mediaError;
                ErrorState state = ErrorState.RemoteSource;
				string errorReason = string.Empty;
				string errorExtra = ((int)e.Extra).ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Enum.TryParse accepts any numeric string, so an undefined extra code still
                // parses, errorReason becomes its number text, and the state stays RemoteSource.
                if (Enum.TryParse(errorExtra, true, out mediaError))
				{
					errorReason = mediaError.ToString();
					switch (mediaError)
					{
						case PlayerErrorState.MediaNotValid:
						case PlayerErrorState.MediaServerDied:
						case PlayerErrorState.MediaMalformed:
							state = ErrorState.CodecError;
							break;
						case PlayerErrorState.MediaTimedOut:
						case PlayerErrorState.FileOrNetworkOperationError:
							state = ErrorState.NetworkError;
							break;
					}
                }

                OnError(state, errorReason);
            }
        }

        // Sets the error state, releases both locks, stores the fatal flag for
        // OnPlayerStateChanged, and passes the error state as an int to the client.
        private void OnError(ErrorState errorState, String errorCode, bool isFatal = false)
        {
            this.PlayerState = PlayerState.StoppedWithError;
            this._wifiLock.Release();
            this._wakeLock.Release();
            this._disposeMediaPlayerRequired = isFatal;
            Logger.Info(this, "OnError, State: {0}, Error code: {1}", this.PlayerState, errorCode);
            this.SafeCallbackExecute(() => this._callbackProxy.NotifyError((int) errorState, errorCode, isFatal));
        }

        // The notification is foreground only while Playing. Stopped sends a null item, so the
        // client receives cleared details.
        private void OnPlayerStateChanged()
        {
            // update notification content
            PlayerNotification.UpdatePlayState(PlayerState);
            NotificationManager.ShowNotification(PlayerNotification, isForeground: this.PlayerState == PlayerState.Playing);

            Logger.Info(this, "OnPlayerStateChanged, State: {0}", PlayerState);
            SendPlayerDetailsMessage(this.PlayerState == PlayerState.Stopped ? null : PlaylistItem);

            this.SafeCallbackExecute(() => this._callbackProxy.NotifyPlayerStateChanged((int)this.PlayerState));

            RemoteControlPlayState playState;
            switch (this.PlayerState)
            {
                case PlayerState.Paused:
                    playState = RemoteControlPlayState.Paused;
                    this.FirePlayerAction(PlayerAction.Stop);
                    break;
                case PlayerState.Buffering:
                    playState = RemoteControlPlayState.Buffering;
                    break;
                case PlayerState.Playing:
                    // The media-button receiver is registered again on every transition to
                    // Playing.
                    ComponentName playingReceiver = new ComponentName(PackageName, Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name);
                    using (playingReceiver)
                    {
                        this._audioManager.RegisterMediaButtonEventReceiver(playingReceiver);
                    }
                    playState = RemoteControlPlayState.Playing;
                    this.FirePlayerAction(PlayerAction.Play);
                    break;
                // The player is released without calling Stop (forceStop false), and the field is
                // nulled so later Play calls rebuild from the current item.
                case PlayerState.Stopped:
                    playState = RemoteControlPlayState.Stopped;
                    NotificationManager.CancelNotification(PlayerNotification);
                    NotificationManager.CancelNotification(SkipLimitNotification);
                    this.FirePlayerAction(PlayerAction.Stop);

                    DisposeMediaPlayer(this._mediaPlayer, false);
                    StopForeground(true);
                    this._mediaPlayer = null;

                    break;
                // The remote client shows Paused and the notification is kept, because
                // StopForeground(false) leaves it in place.
                case PlayerState.StoppedWithError:
                    playState = RemoteControlPlayState.Paused;
                    StopForeground(false);

                    if (this._disposeMediaPlayerRequired)
                    {
                        this.DisposeMediaPlayer(this._mediaPlayer, false);
                        this._mediaPlayer = null;
                        this._disposeMediaPlayerRequired = false;
                    }

                    break;
                default:
                    playState = RemoteControlPlayState.Stopped;
                    break;
            }
            this._remoteClient.SetPlaybackState(playState);
        }

        // JObject.Parse throws on malformed JSON, and that exception passes through Launch's
        // finally. The calling thread blocks for up to 30 seconds on provider initialisation; a
        // timeout or a false result returns false.
        private bool InitializePlaylistProvider(string playable)
        {
            var playlistProviderData = JObject.Parse(playable);
            PlaylistProvider = PlaylistProviderFactory.Build(playlistProviderData);

            if (PlaylistProvider != null)
            {
                var initialiseTask = PlaylistProvider.InitialiseAsync();
                var initialised = initialiseTask.Wait(TimeSpan.FromSeconds(30));

                // On success a playable is built from the same JSON and stored so that Restore can
                // relaunch it later.
                if (initialised && initialiseTask.Result)
                {
                    // This is extra safety to ensure we store the playable
                    CurrentPlayable = PlayableFactory.Build(playlistProviderData);
                    PlayableRestore.StoreAsync(CurrentPlayable);
                    return true;
                }
            }

            return false;
        }

        // With next true the provider supplies the following item; with next false the current
        // PlaylistItem is prepared again, which Play uses when there is no prepared player. A null
        // item in either case ends in error code BGA1.
        private async Task SetPlaylistItemAsync(bool next = true, bool autoPlay = true)
        {
            PlayerState = PlayerState.Buffering;
            if (next)
            {
                Logger.Info(this, "SetPlaylistItemAsync");
                SendPlayerDetailsMessage(null);
            }
            // The provider is read once so the same instance is used across the await and in the
            // error branch, even if Stop or Launch swaps it meanwhile.
            var playlistProvider = PlaylistProvider;
            var playlistItem = next ? (playlistProvider != null ? await playlistProvider.NextAsync() : null) : PlaylistItem;

            if (playlistItem != null)
            {
                // Details go to the client only when the item actually changes, beyond the
                // null-item message already sent for next.
                if (playlistItem != PlaylistItem)
                {
                    SendPlayerDetailsMessage(playlistItem);
                }
                PlaylistItem = playlistItem;
                InitializePlayer(PlaylistItem.Source, autoPlay);

                // The notification is shown again after the metadata update and after the artwork
                // update, so each change appears without waiting for the other.
                PlayerNotification.UpdatePlaylistItemAsync(PlaylistItem);
                this.NotificationManager.ShowNotification(this.PlayerNotification, isForeground: false);

                PlayerNotification.UpdateArtworkAsync(PlaylistItem.Artwork);
                this.NotificationManager.ShowNotification(this.PlayerNotification, isForeground: false);

                UpdateLockscreenMetadataAsync();
            }
            else
            {
                // The provider's own error state is preferred when it has one; otherwise
                // connectivity picks the fallback.
                OnError(playlistProvider != null && playlistProvider.ErrorState != ErrorState.NoError ? playlistProvider.ErrorState : GetFallbackErrorState(), "BGA1");
                Logger.Error(
                    this,
                    "Failed to fetch next track. Code: BGA1");
            }
        }

        // Because the build happens inside the callback lambda, _playerDetails is not rebuilt at
        // all while no client is registered.
        private void SendPlayerDetailsMessage(IPlaylistItem nextPlaylistItem)
        {
            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerDetailsChanged(BuildPlayerDetailsMessage(nextPlaylistItem, PlaylistProvider)));
        }

        // The item fields are filled or cleared first, then the provider fields, then the skip
        // fields, and the snapshot is then serialised.
        private string BuildPlayerDetailsMessage(IPlaylistItem playlistItem, IPlaylistProvider playlistProvider)
        {
            if (playlistItem == null)
            {
                _playerDetails.Clear();
            }
            else
            {
                PopulatePlayerDetails(playlistItem);
            }

            // This runs after the item pass, so its PlaylistName overwrites the CurrentPlayable
            // name set there; with no provider the name ends up empty.
            PopulatePlayerDetails(playlistProvider);

            UpdatePlayerDetailsSkipPermissions();

            return _playerDetails.Serialise();
        }

        // IsPlayMe is true when any seed is an artist seed; with a null provider every field is
        // reset to empty or false.
        private void PopulatePlayerDetails(IPlaylistProvider playlistProvider)
        {
            if (playlistProvider != null)
            {
                _playerDetails.PlaylistName = playlistProvider.Name;
                _playerDetails.IsLoaded = PlaylistProvider.IsInitialised;
                _playerDetails.IsPlayMe = playlistProvider.Seeds.AnySafe(x => x.Type == SeedType.Artist);
                _playerDetails.IsStreaming = playlistProvider.IsStreamingPlaylist;
                _playerDetails.PlaySessionId = playlistProvider.SessionId;
            }
            else
            {
                _playerDetails.PlaylistName = string.Empty;
                _playerDetails.IsLoaded = false;
                _playerDetails.IsPlayMe = false;
                _playerDetails.IsStreaming = false;
                _playerDetails.PlaySessionId = string.Empty;
            }
        }

        // A null item is replaced by NullPlaylistItem.Instance, so the fields come from that
        // object. Position and duration come from the live player and are zero until it is
        // prepared.
        private void PopulatePlayerDetails(IPlaylistItem playlistItem)
        {
            if (playlistItem == null)
                playlistItem = NullPlaylistItem.Instance;

            _playerDetails.SongId = playlistItem.StoreId;
            _playerDetails.SongName = playlistItem.Name;
            _playerDetails.ArtistId = playlistItem.ArtistId;
            _playerDetails.ArtistName = playlistItem.ArtistName;
            _playerDetails.AlbumId = playlistItem.AlbumId;
            _playerDetails.GenreName = playlistItem.GenreName;
            _playerDetails.PlayPosition = TimeSpan.FromMilliseconds(GetCurrentPlayPosition());
            _playerDetails.Duration = GetTrackDuration();
            _playerDetails.ParentalAdvisory = playlistItem.ParentalAdvisory;
            _playerDetails.Artwork = playlistItem.Artwork;
            _playerDetails.PlaylistName = CurrentPlayable.Name;
            _playerDetails.Quality = playlistItem.Quality;
            // Advert is set only for VAST ad items and cleared for everything else.
            var vastAdItem = playlistItem as VastAdPlaylistItem;
            _playerDetails.Advert = vastAdItem != null ? vastAdItem.Ad : null;
        }

        // Zero until the current player reports prepared; otherwise the player's millisecond
        // duration.
        private TimeSpan GetTrackDuration()
        {
            if (_mediaPlayer == null || !_mediaPlayer.IsPrepared)
                return TimeSpan.Zero;
            return TimeSpan.FromMilliseconds(_mediaPlayer.Duration);
        }

        // A null player is ignored. IsPrepared is cleared first so position and duration readers
        // return zero, and the handlers are detached so late events don't reach the service. Stop
        // is called only when forceStop is true, and reset, release and dispose run on the thread
        // pool.
        private void DisposeMediaPlayer(AndroidMediaPlayer player, bool forceStop = true)
        {
            if (player == null)
                return;

            player.IsPrepared = false;
            player.Info -= MediaPlayerOnInfo;
            player.Completion -= MediaPlayerOnCompletion;
            player.Prepared -= MediaPlayerOnPrepared;
            player.Error -= MediaPlayerOnError;
            
            if(forceStop)
            {
                player.Stop();
            }
            Task.Run(() =>
            {
                player.Reset();
                player.Release();
                player.Dispose();
                player = null;
            });
        }

        // Full teardown for task removal and destroy. The headset receiver field is nulled so a
        // second call does not unregister it again.
        private void ReleaseMedia()
        {
            StopForeground(true);
            DisposeMediaPlayer(this._mediaPlayer);
            this._mediaPlayer = null;

            this._audioManager.AbandonAudioFocus(this);
            this._audioManager.UnregisterRemoteControlClient(this._remoteClient);
            if (this._headsetRemoteReceiver != null)
            {
                this.UnregisterReceiver(this._headsetRemoteReceiver);
                this._headsetRemoteReceiver = null;
            }

            NotificationManager.CancelNotification(PlayerNotification);
            NotificationManager.CancelNotification(SkipLimitNotification);
            this._wifiLock.Release();
            this._wakeLock.Release();
        }

        // The public pause keeps the notification; only the stop command removes it.
        public void Pause()
        {
            this.Pause(false);
        }

        // The media player is paused only while Playing, but the state becomes Paused from any
        // state, Buffering included, and both locks are released.
        private void Pause(bool removeNotifications)
        {
            this.PausedByUser = true;

            StopForeground(removeNotifications);

            if (this.PlayerState == PlayerState.Playing)
                this._mediaPlayer.Pause();

            this.PlayerState = PlayerState.Paused;
            this._wifiLock.Release();
            this._wakeLock.Release();
        }

        // Without a prepared player, the current item is prepared again; its AutoPlay later brings
        // control back here through MediaPlayerOnPrepared. The state is set to Playing whether or
        // not focus was granted.
        public void Play()
        {
            if (this._mediaPlayer == null || !this._mediaPlayer.IsPrepared)
            {
                Task.Run(async () => await SetPlaylistItemAsync(false));
                return;
            }

            this.PausedByUser = false;

            if (this._audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain) == AudioFocusRequest.Granted)
            {
                // SetWakeMode lets the media player hold its own partial wake lock during
                // playback.
                this._mediaPlayer.SetWakeMode(this, WakeLockFlags.Partial);
                this._wifiLock.Acquire();
                this._wakeLock.Acquire();

                this._mediaPlayer.Start();
            }

            this.PlayerState = PlayerState.Playing;
        }

        // Relaunches with isRestoring true, which keeps the skip count and prepares the first item
        // without autoplay, then tells the client which playable was restored.
        public async Task Restore()
        {
            var playable = await this.PlayableRestore.RestoreAsync();
            if (playable != null)
            {
                Launch(playable.ToJson().ToString(), true);

                SafeCallbackExecute(() => _callbackProxy.NotifyPlayerPlayable(CurrentPlayable.ToString()));
            }
        }

        // Replays the current item, playable and state so a newly bound client catches up straight
        // away.
        public void RegisterCallBack(IBackgroundAudioServiceCallback callback)
        {
            _callbackProxy = callback;
            if (PlaylistItem != null)
                SendPlayerDetailsMessage(PlaylistItem);
            if (CurrentPlayable != null)
                SafeCallbackExecute(() => _callbackProxy.NotifyPlayerPlayable(CurrentPlayable.ToString()));
            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerStateChanged((int)PlayerState));
            Logger.Info(this, "RegisterCallBack");
        }

        // Also reached from SafeCallbackExecute when a callback call throws RemoteException.
        public void UnregisterCallBack()
        {
            _callbackProxy.Dispose();
            _callbackProxy = null;
        }

        public void SkipBackward()
        {
        }

        // The current player's AutoPlay is set here so InitializePlayer carries it over to the
        // next track. IsPrepared is cleared so position reads zero during the switch.
        private void SkipForward(bool recordSkip)
        {
            if (_mediaPlayer != null)
            {
                _mediaPlayer.AutoPlay = !this.PausedByUser;
                _mediaPlayer.IsPrepared = false;
            }

            // A counted skip is recorded and the details are refreshed before advancing; a
            // restricted skip returns without changing track.
            if (recordSkip)
            {
                var skipRestricted = this.IsSkipRestricted;

                if (skipRestricted == false)
                {   
                    SkipLimitModel.RecordSkip();
                    UpdatePlayerDetailsSkipPermissions();
                    FirePlayerAction(PlayerAction.Skip);
                }
                else
                {
                    // User has attempted to skip when skipping was restricted. 
                    // The UI will have been updated accordingly. 
                    // We have nothing more to do here. 
                    return;
                }
            }
            
            Task.Run(async () => { await SetPlaylistItemAsync(); });
        }

        /// <summary>
        /// Skips the playback forward to the next track.
        /// </summary>
        public void SkipForward()
        {
            SkipForward(true);
        }

        // The provider is cleared before the state change, so the Stopped details message carries
        // empty playlist fields.
        public void Stop()
        {
            PlaylistProvider = null;

            PlayerState = PlayerState.Stopped;
            this._wifiLock.Release();
            this._wakeLock.Release();
        }

        // Any current player is dropped and the state set to Buffering before the provider is
        // built. A fresh launch resets the skip count; a restore keeps it.
        private bool Launch(string playable, bool isRestoring)
        {
            PausedByUser = false;
            DisposeMediaPlayer(_mediaPlayer);
            _mediaPlayer = null;

            if (!isRestoring)
            {
                SkipLimitModel.ResetSkips();
                _playerDetails.IsSkipRestricted = false;
                NotificationManager.CancelNotification(SkipLimitNotification);
            }

            _playerDetails.AllowedSkips = SkipLimitModel.AllowedSkips;

            // Stop whatever is playing
            // Make sure everything is set to NULL as expected
            PlaylistProvider = null;
            // Set the state
            PlayerState = PlayerState.Buffering;

            var playlistProviderInitialised = false;
            // The finally reports failure even when provider setup throws, such as on malformed
            // JSON, and the exception then propagates to the caller.
            try
            {
                playlistProviderInitialised = InitializePlaylistProvider(playable);
            }
            finally
            {
                if (playlistProviderInitialised)
                {
                    // A restore prepares the first item paused, because autoPlay is !isRestoring.
                    Task.Run(async () => await SetPlaylistItemAsync(true, !isRestoring));
                }
                else
                {
                    var state = PlaylistProvider != null && PlaylistProvider.ErrorState != ErrorState.NoError
                        ? PlaylistProvider.ErrorState
                        : GetFallbackErrorState();
                    // Initialisation failure is reported as fatal with code BGA2, and the
                    // notification is removed.
                    OnError(state, "BGA2", true);

                    Logger.Error(this, "Failed to initialize playlist provider.");
                    StopForeground(true);
                    NotificationManager.CancelNotification(PlayerNotification);
                }
            }

            return playlistProviderInitialised;
        }

        public bool Launch(string playable)
        {
            return Launch(playable, false);
        }

        // Position in milliseconds, or 0 when there is no prepared player.
        public long GetCurrentPlayPosition()
        {
            return _mediaPlayer != null && _mediaPlayer.IsPrepared
                ? _mediaPlayer.CurrentPosition
                : 0;
        }

        // Declared async void, so callers cannot await the reset or observe its exceptions.
        public async void RefreshAccountState()
        {
            await Account.ResetAsync();
        }

        public string GetLogContent()
        {
            return Logger.LoggerInstance.GetContent(100);
        }

        public void SetSessionId(string sessionId)
        {
            AnalyticsProperties.SessionId = sessionId;
        }

	    // On gain, locks are re-acquired if playing and full volume is restored; playback resumes
	    // only when a transient loss had paused it. A permanent loss releases the locks and pauses
	    // without arming a resume. A transient loss arms a resume only if playing, yet pauses
	    // either way, and that pause sets PausedByUser. A duckable loss lowers the volume to 10
	    // percent.
	    public void OnAudioFocusChange(AudioFocus focusChange)
	    {
		    switch (focusChange)
		    {
			    case AudioFocus.Gain:
				    this.OnAudioFocusGain();
				    this.UnduckVolume();

				    if (this.PlayerState == PlayerState.Playing || !this.PlayOnAudioGain)
					    break;

				    this.PlayOnAudioGain = false;
				    this.Play();
				    break;
			    case AudioFocus.Loss:
				    this.OnAudioFocusLoss();

				    if (this.PlayerState == PlayerState.Playing)
				    {
					    this.PlayOnAudioGain = false;
					    this.Pause();
				    }
				    break;
			    case AudioFocus.LossTransient:
				    if (this.PlayerState == PlayerState.Playing)
					    this.PlayOnAudioGain = true;

				    this.Pause();
				    break;
			    case AudioFocus.LossTransientCanDuck:
				    this.DuckVolume();
				    break;
		    }
	    }

        // No-op when there is no player; the lowered volume applies only to the current instance.
        private void DuckVolume()
        {
            if (this._mediaPlayer == null)
                return;

            this._mediaPlayer.SetVolume(.1f, .1f);
        }

        // Restores volume 1.0 on the current player; a player created after ducking starts at its
        // default volume.
        public void UnduckVolume()
        {
            if (this._mediaPlayer == null)
                return;

            this._mediaPlayer.SetVolume(1.0f, 1.0f);
        }

        // Locks are taken only while Playing, so gaining focus while paused holds nothing.
        private void OnAudioFocusGain()
        {
            if (this.PlayerState != PlayerState.Playing)
                return;

            this._wifiLock.Acquire();
            this._wakeLock.Acquire();
        }

        private void OnAudioFocusLoss()
        {
            this._wifiLock.Release();
            this._wakeLock.Release();
        }

        // Copies the current restriction and allowed-skip count into the snapshot for the next
        // message or analytics event.
        private void UpdatePlayerDetailsSkipPermissions()
        {
            var skipRestricted = this.IsSkipRestricted;

            _playerDetails.IsSkipRestricted = skipRestricted;
            _playerDetails.AllowedSkips = SkipLimitModel.AllowedSkips;
        }

        // Lock-screen and remote buttons are delivered through a broadcast pending intent to
        // RemoteControlReceiver. Only play/pause and next are enabled, matching the empty
        // SkipBackward.
        private void CreateRemoteControlsClient()
        {
            // Register remote control client for lockscreen controls
            using (var playingReceiver = new ComponentName(PackageName, Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name))
            {
                this._audioManager.RegisterMediaButtonEventReceiver(playingReceiver);

                var mediaButtonIntent = new Intent(Intent.ActionMediaButton);
                mediaButtonIntent.SetComponent(playingReceiver);
                var mediaPendingIntent = PendingIntent.GetBroadcast(this, 0, mediaButtonIntent, 0);
                this._remoteClient = new RemoteControlClient(mediaPendingIntent);
                this._audioManager.RegisterRemoteControlClient(this._remoteClient);
                this._remoteClient.SetTransportControlFlags((RemoteControlFlags.PlayPause | RemoteControlFlags.Next));
            }
        }

        // The becoming-noisy broadcast, sent when audio output is about to switch to the speaker,
        // for example on headset unplug, goes to HeadsetRemoteReceiver; ReleaseMedia unregisters
        // it.
        private void CreateBroadcastReceivers()
        {
            this._headsetRemoteReceiver = new HeadsetRemoteReceiver();
            this.RegisterReceiver(this._headsetRemoteReceiver, new IntentFilter(AudioManager.ActionAudioBecomingNoisy));
        }

        // Commands come from the string extra "command"; unknown commands and other actions are
        // ignored. "stop" pauses and removes the notification rather than clearing the playlist.
        private void ProcessIntentAction(Intent intent)
        {
            if (intent != null)
            {
                var command = intent.GetStringExtra("command");

                if ("com.android.music.musicservicecommand".Equals(intent.Action))
                {
                    switch (command)
                    {
                        case "stop":
                            this.Pause(true);
                            NotificationManager.CancelNotification(PlayerNotification);
                            break;
                        case "pause":
                            if (PlayerState == PlayerState.Playing)
                                this.Pause();
                            break;
                        case "play":
                            if (PlayerState != PlayerState.Playing)
                                this.Play();
                            break;
                        case "togglepause":
                            if (PlayerState == PlayerState.Playing)
                                this.Pause();
                            else
                                this.Play();
                            break;
                        case "next":
                            if (!IsSkipRestricted)
                            {
                                SkipForward();
                            }
                            else
                            {
                                if (!SkipLimitModel.HasSkipsRemaining)
                                {
                                    // When skipping is restricted, we want to show the restriction notification.
                                    // But if we've just told the user that they've recorded their last allowed skip,
                                    // don't show it again.
                                    Task.Run(() =>
                                    {
                                        SkipLimitNotification.Update(SkipLimitModel.AllowedSkips);
                                        NotificationManager.ShowNotification(SkipLimitNotification, false);
                                    });
                                }
                            }
                            break;
                    }
                }
            }
        }

        // Metadata is cleared and the artwork bitmap reset on every track. New artwork is loaded
        // synchronously only when the artist changed, the connection is Wi-Fi, and artwork exists;
        // the artist id is recorded in every case.
        private void UpdateLockscreenMetadataAsync()
        {
            using (var metadataEditor = _remoteClient.EditMetadata(true))
            {
                metadataEditor.Clear();
                metadataEditor.PutString(MetadataKey.Title, PlaylistItem.Name);
                metadataEditor.PutString(MetadataKey.Artist, PlaylistItem.ArtistName);
                metadataEditor.PutString(MetadataKey.AlbumArtist, PlaylistItem.ArtistName);
                metadataEditor.PutString(MetadataKey.Album, PlaylistItem.AlbumName);
                metadataEditor.PutBitmap(BitmapKey.Artwork, null);

                if (_currentLockScreenArtworkArtistId != PlaylistItem.ArtistId && DeviceDetails.NetworkConnectionType == ConnectionType.Wifi&& PlaylistItem.Artwork != null)
                {
                    metadataEditor.PutBitmap(BitmapKey.Artwork, ImageCacheExtensions.LoadEx(Squareup.Picasso.Picasso.With(this), PlaylistItem.Artwork.ToString()).Get());
                }

                _currentLockScreenArtworkArtistId = PlaylistItem.ArtistId;

                metadataEditor.Apply();
            }
        }

        // No-op without a client. A RemoteException from the call drops the callback; other
        // exceptions propagate to the caller.
        private void SafeCallbackExecute(Action action)
        {
            if (_callbackProxy == null) return;
            try
            {
                action.Invoke();
            }
            catch (RemoteException)
            {
                UnregisterCallBack();
            }
        }

        /// <summary>
        /// Attempts to filter the fallback error state using connection info
        /// </summary>
        private ErrorState GetFallbackErrorState()
        {
            // An unknown connection type is read as no network; anything else is blamed on the
            // remote source.
            var errorState = ErrorState.RemoteSource;
            if (this.DeviceDetails.NetworkConnectionType == ConnectionType.Unknown)
                errorState = ErrorState.NoNetwork;
            return errorState;
        }

        // Errors from refresh are logged and swallowed so a failed refresh never interrupts
        // playback.
        private async Task TryRefreshPlaylistAsync()
        {
            try
            {
                if (this.PlaylistProvider != null)
                {
                    Logger.Info(this, "Calling RefreshAsync() on current playlist provider");
                    await this.PlaylistProvider.RefreshAsync();
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception during PlaylistProvider.RefreshAsync: {0}", e);
            }
        }

        // The delegate is copied to a local so an unsubscribe between the null check and the call
        // cannot leave it null.
        private void FirePlayerAction(PlayerAction playerAction)
        {
            Logger.Info(this, "Attempting to fire player action");

            var copy = _playerActionChanged;

            if (copy != null)
            {
                Logger.Info(this, "Firing wired up event for player action changed {0}", playerAction);

                if (_playerDetails != null && playerAction == PlayerAction.Play)
                    Logger.Info(this, "Track duration: {0}", _playerDetails.Duration);

                // The position comes from the media player directly rather than from the player
                // details, so this reads the live offset at the moment the action fires. With no
                // media player assigned the offset is 0.
                copy(_playerDetails, TimeSpan.FromMilliseconds(_mediaPlayer != null ? _mediaPlayer.CurrentPosition : 0), playerAction);
            }
        }

        // Called on every PlayerState assignment with the shared snapshot and the current
        // user-pause flag.
        private void RaiseAdvertisingActionChange(IPlayerDetailsBase playerDetails, PlayerState playerState)
        {
            var advertisingController = Mvx.Resolve<IAdvertisingController>();
            advertisingController.PlayerProcessPlayStateChanged(
                                playerDetails,
                                playerState,
                                this.PausedByUser);
        }
    }
}
