/*
 * Runs the player in a background Android service and connects it to the app, the system media
 * session, audio focus, notifications and the home-screen widget. OnCreate builds the shared
 * PlayerProcess, subscribes to its events and creates the locks and receiver, so it must run
 * before any other member is used. The app binds to get a proxy binder and registers a callback,
 * and the handlers then push state, track details, errors, BPM and artwork changes through
 * SafeCallbackExecute. Commands arrive either as binder calls or as start intents carrying the Cmd
 * action, which HandleAction routes to the same playback methods. ReleaseMedia undoes the OnCreate
 * wiring when the task is removed.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Support.V4.Media;
using Android.Support.V4.Media.Session;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Notifications;
using GarvaTo.Droid.BackgroundAudio.ProxyBinders;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using IMediaSessionHolder = GarvaTo.Droid.BackgroundAudio.ClientSpecific.IMediaSessionHolder;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Account;
using GarvaTo.Features.Advertising;

namespace GarvaTo.Droid.BackgroundAudio.Services
{
    /// <summary>
    /// The service runs in its own named process, so the app reaches it only through the binder and
    /// the callback proxy, never through shared objects.
    /// </summary>
    [Service(Process = "com.garvato.droid.backgroundaudio")]
    public class AndroidPlaybackService : ServiceBase, AudioManager.IOnAudioFocusChangeListener
    {
        /// <summary>
        /// Intent action that ProcessIntentAction accepts; the "command" and "extras" extras of
        /// such intents are passed to HandleAction.
        /// </summary>
        public const string Cmd = "com.android.music.musicservicecommand";

        private AudioManager _audioManager;
        private BackgroundAudioProxyBinder _binder;
        /// <summary>
        /// Null until RegisterCallBack sets it, and set back to null by UnregisterCallBack; every
        /// outgoing notification checks it through SafeCallbackExecute.
        /// </summary>
        private IPlayerProcessProxyCallback _callbackProxy;
        /// <summary>
        /// Created in OnCreate without reference counting, so a single Release frees it however
        /// many times Acquire ran.
        /// </summary>
        private WifiManager.WifiLock _wifiLock;
        /// <summary>
        /// Artist id from the last metadata update; UpdateMetadataAsync loads lock-screen artwork
        /// only when the next item's artist differs from this.
        /// </summary>
        private string _currentLockScreenArtworkArtistId;

        // Broadcast receivers
        private HeadsetRemoteReceiver _headsetRemoteReceiver;
        /// <summary>
        /// Partial wake lock, also not reference counted, held together with the Wi-Fi lock while
        /// playing.
        /// </summary>
        private PowerManager.WakeLock _wakeLock;

        /// <summary>
        /// Created in OnCreate; nearly every public member forwards to it, so nothing may be called
        /// before OnCreate.
        /// </summary>
        private PlayerProcess _commonPlayerProcess;

        private Android.App.NotificationManager _notificationManager;

        /// <summary>
        /// Fallback playable JSON stored by every Launch call; the error handler launches it when a
        /// licence error occurs.
        /// </summary>
        private string _offlineMix;

        // client specific
        private IImageLoader _imageLoader;
        private IMediaSessionHolder _mediaSessionHolder;

        /// <summary>
        /// Resolved from the container on each access rather than cached.
        /// </summary>
        private IDeviceDetails DeviceDetails { get { return Mvx.Resolve<IDeviceDetails>(); } }


        /// <summary>
        /// Resolved lazily on first access and then cached; OnCreate touches it early so the media
        /// session exists before any handler runs.
        /// </summary>
        private IMediaSessionHolder MediaSessionHolder
        {
            get
            {
                if (_mediaSessionHolder == null)
                {
                    _mediaSessionHolder = Mvx.Resolve<IMediaSessionHolder>();
                }

                return _mediaSessionHolder;
            }
        }

        private SkipLimitNotification SkipLimitNotification { get; set; }

        /// <summary>
        /// Set when a transient focus loss interrupts playback, so the next focus gain resumes it.
        /// </summary>
        private bool PlayOnAudioGain { get; set; }

        /// <summary>
        /// Each bind creates a new binder holding this service, replacing any earlier one.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            _binder = new BackgroundAudioProxyBinder(this);
            return _binder;
        }

        #region Lifecycle

        public override void OnCreate()
        {
            base.OnCreate();

            // Registered before PlayerProcess is built, because its constructor resolves
            // IPlaybackNotifications from the container.
            Mvx.RegisterSingleton<IPlaybackNotifications>(() => new AndroidPlaybackNotifications(this, Mvx.Resolve<IImageLoader>()));
            SkipLimitNotification = new SkipLimitNotification(this);

            _commonPlayerProcess = new PlayerProcess(Mvx.Resolve<IMediaPlayer>(), Mvx.Resolve<IAdvertisingController>(), Mvx.Resolve<IUserConfig>(), Mvx.Resolve<IBacgkroundTimingCollectionFactory>(), Mvx.Resolve<IDeviceDetails>(), Mvx.Resolve<IPlaylistProviderFactory>(), Mvx.Resolve<ISkipLimitModel>(), Mvx.Resolve<IAccount>(), Mvx.Resolve<IAnalyticsProperties>(), Mvx.Resolve<IPlayableRestore>(), Mvx.Resolve<IPlayableFactory>(), Mvx.Resolve<IPlaybackAnalyticsCollector>(), Mvx.Resolve<IPlaybackNotifications>(), Mvx.Resolve<IThumbs>(), Mvx.Resolve<IFileOperations>());

            // Attach events
            _commonPlayerProcess.Error += CommonPlayerProcess_Error;
            // Handlers are attached before Initialise and InitializeUser, so any event raised
            // during them reaches the service.
            _commonPlayerProcess.PlayerStateChanged += CommonPlayerProcess_PlayerStateChanged;
            _commonPlayerProcess.CurrentTrackChanged += CommonPlayerProcess_CurrentTrackChanged;
            _commonPlayerProcess.UserConfigUpdated += CommonPlayerProcess_UserConfigUpdated;
            _commonPlayerProcess.BpmChanged += CommonPlayerProcess_BpmChanged;
            _commonPlayerProcess.NextTrackArtworkChanged += CommonPlayerProcess_NextArtworkChange;
            _commonPlayerProcess.PreferencesChanged += CommonPlayerProcess_PreferencesChanged;

            _commonPlayerProcess.Initialise();
            _commonPlayerProcess.InitializeUser();

            _notificationManager = Android.App.NotificationManager.FromContext(this);
            // Clears a skip-limit notification that a previous run of the service may have left
            // showing.
            _notificationManager.Cancel(SkipLimitNotification.NotificationId);

            // Drops any foreground status and its notification, so the service starts without one.
            StopForeground(true);
            _audioManager = (AudioManager)GetSystemService(AudioService);

            CreateBroadcastReceivers();

            _imageLoader = Mvx.Resolve<IImageLoader>();

            // Make sure the media session exists
            var mediaSession = MediaSessionHolder.MediaSession;

            // A full Wi-Fi lock keeps the radio awake for streaming while the screen is off.
            _wifiLock = ((WifiManager)GetSystemService(WifiService)).CreateWifiLock(WifiMode.Full, "NMRadioLock");
            _wifiLock.SetReferenceCounted(false);

            // A partial wake lock keeps the CPU running with the screen off; AcquireLocks and
            // ReleaseLocks take and free it together with the Wi-Fi lock.
            _wakeLock = ((PowerManager)GetSystemService(PowerService)).NewWakeLock(WakeLockFlags.Partial, "NMRadioWakeLock");
            _wakeLock.SetReferenceCounted(false);

            Logger.Debug(this, "OnCreateComplete");
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_NextArtworkChange(object sender, EventArgs e)
        {
            // Serialises the current player details and forwards them so the app can show the next
            // track's artwork.
            NotifyNextTrackArtworkChanged(_commonPlayerProcess.PlayerDetails);
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_PreferencesChanged(object sender, ThumbsEventArgs e)
        {
            // Rebuilds the session state from the player's current state and the new thumb state,
            // so the like and dislike icons on external controllers change straight away.
            var playbackState = ToPlaybackState(_commonPlayerProcess.MediaPlayer.State);
            MediaSessionHolder.MediaSession.SetPlaybackState(GetState(playbackState, e.State));
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_UserConfigUpdated(object sender, EventArgs e)
        {
            // The app gets the refreshed details first, then the widget redraws.
            NotifyPlayerDetailsChanged(_commonPlayerProcess.PlayerDetails);

            // Update the widget
            this.UpdateWidget<PlayerWidgetProvider>();
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_CurrentTrackChanged(object sender, MediaPlayerEventArgs<IPlaylistItem> e)
        {
            // Update the widget
            this.UpdateWidget<PlayerWidgetProvider>();

            // The new item is sent as the next item, so the app's details include it.
            SendPlayerDetailsMessage(e.Data);

            //we dont want to update the metdata anymore once we have reached a limit of restoring the last playable
            if (!e.IsRestoring)
            {
                UpdateMetadataAsync(e.Data);
            }
        }

        private void CommonPlayerProcess_PlayerStateChanged(object sender, MediaPlayerEventArgs<PlayerState> e)
        {
            // Update the widget
            this.UpdateWidget<PlayerWidgetProvider>();

            // A Stopped state sends null in place of the current track, so the app's details carry
            // no track.
            SendPlayerDetailsMessage(e.Data == PlayerState.Stopped ? null : _commonPlayerProcess.MediaPlayer.CurrentTrack);

            // The last status had been notified to App.
            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerStateChanged((int)e.Data));

            // Playing registers the media-button receiver; Stopped clears every notification and
            // leaves the foreground; Paused leaves the foreground but keeps its notification.
            // Buffering and Preparing only update the widget, the app and the session.
            switch (e.Data)
            {
                case PlayerState.Playing:
                    RegisterMediaButtonReceiver();
                    break;

                case PlayerState.Stopped:
                    _notificationManager.CancelAll();

                    // Kill Service if Playback has been stopped remotely since no more exists on the notification bar.
                    StopForeground(true);
                    break;

                case PlayerState.Paused:
                    StopForeground(false);
                    break;
            }

            // The session state is set after the switch, using the thumb state stored in the
            // preferences model.
            var playbackState = ToPlaybackState(e.Data);
            MediaSessionHolder.MediaSession.SetPlaybackState(GetState(playbackState, _commonPlayerProcess.PreferencesModel.ThumbState));
        }

        /// <summary>
        /// Maps player states to media-session states; Preparing is reported as paused, and any
        /// unlisted state as stopped.
        /// </summary>
        private int ToPlaybackState(PlayerState state)
        {
            switch (state)
            {
                case PlayerState.Buffering:
                    return PlaybackStateCompat.StateBuffering;
                case PlayerState.Preparing:
                    return PlaybackStateCompat.StatePaused;
                case PlayerState.Playing:
                    return PlaybackStateCompat.StatePlaying;
                case PlayerState.Stopped:
                    return PlaybackStateCompat.StateStopped;
                case PlayerState.Paused:
                    return PlaybackStateCompat.StatePaused;
                default:
                    return PlaybackStateCompat.StateStopped;
            }
        }

        /// <summary>
        /// Pause, play, play/pause and skip-to-next are always offered; skip-to-previous is added
        /// only when the playlist provider has a previous item. Like and dislike custom actions
        /// appear only while no advert plays, and their icons follow the thumb state: ThumbState.Up
        /// gives likeOn with dislikeOff, Down gives likeOff with dislikeOn. The position is stamped
        /// with SystemClock.ElapsedRealtime at speed 1, so controllers can move the progress bar
        /// forward between updates.
        /// </summary>
        private PlaybackStateCompat GetState(int playbackState, ThumbState preferenceState)
        {
            PlaybackStateCompat.Builder builder = new PlaybackStateCompat.Builder();
            var actions = PlaybackStateCompat.ActionPause | PlaybackStateCompat.ActionPlay | PlaybackStateCompat.ActionPlayPause | PlaybackStateCompat.ActionSkipToNext;

            if (_commonPlayerProcess.PlaylistProvider != null && _commonPlayerProcess.PlaylistProvider.HasPrevious)
                actions |= PlaybackStateCompat.ActionSkipToPrevious;

            builder.SetActions(actions);

            if (_commonPlayerProcess.PlayerDetails.Advert == null)
            {
                builder.AddCustomAction("like", "like", preferenceState == ThumbState.Up ? Resource.Drawable.likeOn_icon_auto : Resource.Drawable.likeOff_icon_auto);
                builder.AddCustomAction("dislike", "dislike", preferenceState == ThumbState.Down ? Resource.Drawable.dislikeOn_icon_auto : Resource.Drawable.dislikeOff_icon_auto);
            }

            builder.SetState(playbackState, (long)_commonPlayerProcess.MediaPlayer.CurrentPosition, 1f, SystemClock.ElapsedRealtime());
            return builder.Build();
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_Error(object sender, ErrorServiceEventArgs e)
        {
            // Locks are released on every error. If the offline mix launches, Play takes them
            // again once audio focus is granted.
            this.ReleaseLocks();

            var errorState = e.ErrorState;
            // Only licence errors, and only when a fallback mix is stored, trigger the swap.
            // Launch is given an empty offline mix, which clears _offlineMix, so a second licence
            // error while the mix plays does not launch it again. The app then receives
            // PlaybackPlayingOfflineError in place of the licence error; other errors are passed
            // on unchanged.
            if (e.ErrorState == ErrorState.PlaybackLicenseError || e.ErrorState == ErrorState.PlaybackNoLicenceError)
            {
                if (!string.IsNullOrEmpty(_offlineMix))
                {
                    Logger.Debug(this, "Launch backup mix: {0}", _offlineMix);
                    Launch(_offlineMix, string.Empty, true);

                    errorState = ErrorState.PlaybackPlayingOfflineError;

                    NotifySwappedToOfflineMix();
                }
            }

            // The error state, code and fatal flag are passed to the app as plain values.
            SafeCallbackExecute(() => _callbackProxy.NotifyError((int)errorState, e.ErrorCode, e.Fatal));
        }

        /// <summary>
        /// Event handler method.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CommonPlayerProcess_BpmChanged(object sender, MediaPlayerEventArgs<int> e)
        {
            //send cloud event
            SafeCallbackExecute(() => _callbackProxy.NotifyBpmChanged(e.Data));
        }

    #endregion

        #region Service lifetime

        /// <summary>
        /// When the user removes the app's task, everything OnCreate set up is torn down before the
        /// service stops itself.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            this.ReleaseMedia();
            StopSelf();
            base.OnTaskRemoved(rootIntent);
        }

        // We want this service to stay running until explicitly stopped, so returning sticky.
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent == null)
            {
                Task.Run(async () => await _commonPlayerProcess.Restore());
            }
            else
            {
                Logger.Debug(this, "ProcessIntentAction");
                ProcessIntentAction(intent);
            }

            return StartCommandResult.Sticky;
        }


        /// <summary>
        /// Detaches exactly the handlers OnCreate attached, then disposes the player, session,
        /// audio manager and receiver. It leaves _audioManager and _binder null, so only stopping
        /// the service, as OnTaskRemoved does, should follow it.
        /// </summary>
        private void ReleaseMedia()
        {
            _commonPlayerProcess.Error -= CommonPlayerProcess_Error;
            _commonPlayerProcess.PlayerStateChanged -= CommonPlayerProcess_PlayerStateChanged;
            _commonPlayerProcess.CurrentTrackChanged -= CommonPlayerProcess_CurrentTrackChanged;
            _commonPlayerProcess.UserConfigUpdated -= CommonPlayerProcess_UserConfigUpdated;
            _commonPlayerProcess.BpmChanged -= CommonPlayerProcess_BpmChanged;
            _commonPlayerProcess.NextTrackArtworkChanged -= CommonPlayerProcess_NextArtworkChange;
            _commonPlayerProcess.PreferencesChanged -= CommonPlayerProcess_PreferencesChanged;

            _commonPlayerProcess.DisposeMediaPlayer();

            StopForeground(true);
            ReleaseLocks();

            // dispose mediaSession
            MediaSessionHolder.Dispose();

            // Focus is abandoned before the audio manager is disposed, since the call needs the
            // manager.
            _audioManager.AbandonAudioFocus(this);

            _audioManager.Dispose();
            _audioManager = null;

            UnregisterReceiver(_headsetRemoteReceiver);
            
            _binder = null;
        }

        #endregion

        #region Playback control

        /// <summary>
        /// Public pause keeps the notification showing and only leaves the foreground.
        /// </summary>
        public void Pause()
        {
            Pause(false);
        }

        // service may expect removal of notification depending on the action
        // that stops the player.
        private void Pause(bool removeNotifications)
        {
            StopForeground(removeNotifications);
            _commonPlayerProcess.Pause();
            ReleaseLocks();
        }

        /// <summary>
        /// Playback starts only if audio focus is granted. When it is refused, no lock is taken and
        /// the player is not touched.
        /// </summary>
        public void Play()
        {
            var result = _audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);

            if (result == AudioFocusRequest.Granted)
            {
                AcquireLocks();

                _commonPlayerProcess.Play();
            }
        }

        /// <summary>
        /// The app is told about the playable only when the restore leaves an initialised playlist
        /// provider.
        /// </summary>
        public async Task Restore()
        {
            await _commonPlayerProcess.Restore();

            if (_commonPlayerProcess.PlaylistProvider != null && _commonPlayerProcess.PlaylistProvider.IsInitialised)
                NotifyPlayerPlayable();
        }

        #endregion

        #region JSON message handling

        // Notices

        private void NotifyNextTrackArtworkChanged(IPlayerDetails playerDetails)
        {
            // Serialised here, outside the lambda, so the log and the callback use the same
            // string.
            string playerDetailsRaw = new BackgroundPlayerDetails(playerDetails).Serialise();

            Logger.Debug(this, "NotifyNextTrackArtworkChanged: {0}", playerDetailsRaw);

            SafeCallbackExecute(() => _callbackProxy.NotifyNextTrackArtworkChanged(playerDetailsRaw));
        }

        private void NotifySwappedToOfflineMix()
        {
            Logger.Debug(this, "NotifySwappedToOfflineMix");

            SafeCallbackExecute(() => _callbackProxy.NotifySwappedToOfflineMix());
        }
        
        private void NotifyPlayerPlayable()
        {
            // The current playable is sent to the app as its string form.
            string rawPlayable = _commonPlayerProcess.CurrentPlayable.ToString();

            Logger.Debug(this, "NotifyPlayerPlayable: {0}", rawPlayable);

            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerPlayable(rawPlayable));
        }

        private void NotifyPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            string playerDetailsRaw = new BackgroundPlayerDetails(playerDetails).Serialise();

            Logger.Debug(this, "NotifyPlayerDetailsChanged: {0}", playerDetailsRaw);

            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerDetailsChanged(playerDetailsRaw));
        }

        /// <summary>
        /// Does nothing when no callback is registered. A RemoteException means the app's process
        /// is gone, so the callback is dropped and later notifications are skipped. Other
        /// exceptions pass through to the caller.
        /// </summary>
        private void SafeCallbackExecute(Action action)
        {
            if (_callbackProxy == null)
            {
                return;
            }

            try
            {
                action();
            }
            catch (RemoteException)
            {
                // handling for when the app has died / been killed.
                UnregisterCallBack();
            }
        }
        #endregion

        #region Callback methods exposed to the app through Binder

        /// <summary>
        /// Replaces any earlier callback without disposing it. If a track is already loaded, its
        /// details are sent first and then the current state, so an app connecting to a running
        /// service sees the current playback at once.
        /// </summary>
        public void RegisterCallBack(IPlayerProcessProxyCallback callback)
        {
            _callbackProxy = callback;

            // Ensures that the app will display the current play state upon its first handshake.
            // It accounts for the scenario when the playback service has been already running.
            if (_commonPlayerProcess.MediaPlayer.HasTrack)
            {
                SendPlayerDetailsMessage(_commonPlayerProcess.MediaPlayer.CurrentTrack);
            }

            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerStateChanged((int) _commonPlayerProcess.MediaPlayer.State));
        }

        /// <summary>
        /// The details message is built from the given item and the current playlist provider, then
        /// serialised inside the callback.
        /// </summary>
        private void SendPlayerDetailsMessage(IPlaylistItem nextPlaylistItem)
        {
            var playerdetails = new BackgroundPlayerDetails(_commonPlayerProcess.BuildPlayerDetailsMessage(nextPlaylistItem, _commonPlayerProcess.PlaylistProvider));

            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerDetailsChanged(playerdetails.Serialise()));
        }

        /// <summary>
        /// Disposes and clears the proxy, so a callback must be registered before calling it;
        /// SafeCallbackExecute calls it only after its null check has passed.
        /// </summary>
        public void UnregisterCallBack()
        {
            Logger.Info(this, "UNREGISTERING CALLBACK!!!!!!!");
            _callbackProxy.Dispose();
            _callbackProxy = null;
        }

        public void SkipBackward()
        {
            _commonPlayerProcess.SkipBackward();
        }

        public void SkipForward()
        {
            _commonPlayerProcess.SkipForward();
        }

        public void Stop()
        {
            _commonPlayerProcess.Stop();
            ReleaseLocks();
        }

        public void ReStart()
        {
            _commonPlayerProcess.ReStart();
        }

        /// <summary>
        /// Stores the fallback mix and always returns true at once. Parsing and launching happen on
        /// a background task, so malformed JSON or a failed launch never reaches the caller. On
        /// success it requests focus and plays, then notifies the app; on failure it leaves the
        /// foreground. When isAutoPlayingOffline is set, the app is also notified after either
        /// outcome.
        /// </summary>
        public bool Launch(string playable, string offlineMix, bool isAutoPlayingOffline = false)
        {
            _offlineMix = offlineMix;

            Task.Run(async () =>
            {
                var playLaunched = await _commonPlayerProcess.Launch(JObject.Parse(playable));
                
                if (playLaunched)
                {
                    Play();
                    NotifyPlayerPlayable();
                }
                else
                {
                    StopForeground(true);
                }

                if (isAutoPlayingOffline)
                {
                    NotifyPlayerPlayable();
                }
            });
            return true;
        }

        public long CurrentPlayPosition
        {
            // Read straight from the player process on each access; the other pass-through members
            // below work the same way.
            get { return _commonPlayerProcess.GetCurrentPlayPosition(); }
        }

        public string CurrentLevels
        {
            get { return _commonPlayerProcess.GetCurrentLevels(); }
        }

        public void RefreshAccountState()
        {
            _commonPlayerProcess.RefreshAccountState();
        }

        public void RefreshConfiguration()
        {
            _commonPlayerProcess.RefreshConfiguration();
        }

        /// <summary>
        /// Defaults to keeping the current session unless the caller asks for a new one.
        /// </summary>
        public void RefreshPlaylistProvider(bool newSession = false)
        {
            _commonPlayerProcess.RefreshPlaylistProvider(newSession);
        }

        public string LogContent { get { return _commonPlayerProcess.GetLogContent(); } }

        /// <summary>
        /// Prefetch a playable
        /// </summary>
        public void PrefetchPlaylist(string playable)
        {
            // Unlike Launch, the JSON is parsed on the caller's thread, so a malformed string
            // throws to the caller.
            _commonPlayerProcess.PrefetchPlaylist(JObject.Parse(playable));
        }

        public void SourceChanged()
        {
            _commonPlayerProcess.SourceChanged();
        }

        public void SetSessionId(string sessionId)
        {
            _commonPlayerProcess.SetSessionId(sessionId);
        }

        public string SessionId { get { return _commonPlayerProcess.SessionId; } }

        public SeedCollection Seeds { get { return _commonPlayerProcess.Seeds; } }

        /// <summary>
        /// Gain restores full volume, takes the locks again if still playing, and resumes playback
        /// that a transient loss paused. A transient loss remembers whether playback was running
        /// and pauses. A permanent loss clears that flag, so playback does not resume, and releases
        /// the locks. Ducking only lowers the volume, for example from 1.0 to 0.1, and the next
        /// Gain sets it back to 1.0.
        /// </summary>
        public void OnAudioFocusChange(AudioFocus focusChange)
        {
            switch (focusChange)
            {
                case AudioFocus.Gain:
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                        AcquireLocks();
                    _commonPlayerProcess.MediaPlayer.Volume = 1.0f;
                    if (_commonPlayerProcess.MediaPlayer.State != PlayerState.Playing && PlayOnAudioGain)
                    {
                        PlayOnAudioGain = false;
                        Play();
                    }
                    break;
                case AudioFocus.LossTransient:
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                        PlayOnAudioGain = true;
                    Pause();
                    break;
                case AudioFocus.Loss:
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        PlayOnAudioGain = false;
                        Pause();
                    }

                    ReleaseLocks();
                    break;
                case AudioFocus.LossTransientCanDuck:
                    _commonPlayerProcess.MediaPlayer.Volume = 0.1f;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checking IsHeld first means repeated calls, such as Play followed by a focus gain, take
        /// each lock only once.
        /// </summary>
        private void AcquireLocks()
        {
            if (!_wifiLock.IsHeld)
            {
                _wifiLock.Acquire();
            }

            if (!_wakeLock.IsHeld)
            {
                _wakeLock.Acquire();
            }
        }

        /// <summary>
        /// Both locks are non-counted, so these calls free them no matter how often they were
        /// acquired.
        /// </summary>
        private void ReleaseLocks()
        {
            _wifiLock.Release();
            _wakeLock.Release();
        }

        #endregion

        #region Receivers

        /// <summary>
        /// Listens for the audio-becoming-noisy broadcast that Android sends when audio output is
        /// about to switch to the speaker; ReleaseMedia unregisters it.
        /// </summary>
        private void CreateBroadcastReceivers()
        {
            _headsetRemoteReceiver = new HeadsetRemoteReceiver();

            RegisterReceiver(_headsetRemoteReceiver, new IntentFilter(AudioManager.ActionAudioBecomingNoisy));
        }

        #endregion

        #region Intent processing

        /// <summary>
        /// Intents without the Cmd action are ignored. For matching intents, Extras is read without
        /// a null check.
        /// </summary>
        private void ProcessIntentAction(Intent intent)
        {
            if ((intent != null) && (intent.Action != null) && Cmd.Equals(intent.Action))
            {
                var commandName = intent.Extras.GetString("command");
                var commandParam = intent.Extras.GetString("extras");

                Logger.Info(this, "!!PROCESSINTENTACTION. COMMAND: {0}", commandName);

                HandleAction(commandName, commandParam);
            }
        }

        /// <summary>
        /// Unknown commands are ignored. "launch" first builds the playable to check the JSON and
        /// launches only when the factory returns an object, clearing any fallback mix. "stop"
        /// pauses with notification removal and clears all notifications rather than stopping the
        /// player. "next" skips only when skips are unrestricted. When they are restricted and none
        /// remain, the skip-limit notification is refreshed on a background task; when restricted
        /// with skips left, nothing happens.
        /// </summary>
        public void HandleAction(string command, string parameter)
        {
            switch (command)
            {
                case "play":
                    if (_commonPlayerProcess.MediaPlayer.State != PlayerState.Playing)
                    {
                        Play();
                    }
                    break;
                case "launch":
                    // Launch IPlayable from the json string in the parameter.
                    IPlayable playable = null;
                    if (!string.IsNullOrEmpty(parameter))
                        playable = Mvx.Resolve<IPlayableFactory>().Build(JObject.Parse(parameter));

                    if (playable != null)
                    {
                        Launch(parameter, string.Empty);
                    }
                    break;
                case "pause":
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        Pause();
                    }
                    break;
                case "stop":
                    // Cancel the background audio foreground notification and stop the player.
                    Pause(true);

                    _notificationManager.CancelAll();
                    break;
                case "togglepause":
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        Pause();
                    }
                    else
                    {
                        Play();
                    }
                    break;
                case "next":
                    if (!_commonPlayerProcess.IsSkipRestricted)
                    {
                        SkipForward();
                    }
                    else
                    {
                        if (!_commonPlayerProcess.SkipLimitModel.HasSkipsRemaining)
                        {
                            // Refreshes the notification with the current allowed-skip count
                            // before posting it under its fixed id, so repeated presses replace
                            // one notification.
                            Task.Run(() =>
                            {
                                // update the notification with the latest skip data
                                SkipLimitNotification.Update(_commonPlayerProcess.CurrentPlayerDetails.AllowedSkips);
                                _notificationManager.Notify(SkipLimitNotification.NotificationId,
                                    SkipLimitNotification.Notification);
                            });
                        }
                    }
                    break;
                case "previous":
                    // Previous is ignored when there is no provider or no earlier item, matching
                    // the action offered by GetState.
                    if (_commonPlayerProcess.PlaylistProvider != null && _commonPlayerProcess.PlaylistProvider.HasPrevious)
                    {
                        SkipBackward();
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Registers the RemoteControlReceiver component for media buttons; the Java ComponentName
        /// wrapper is disposed once registration is done.
        /// </summary>
        private void RegisterMediaButtonReceiver()
        {
            using (var remoteControlResponder = new ComponentName(PackageName, Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name))
            {
                _audioManager.RegisterMediaButtonEventReceiver(remoteControlResponder);
            }
        }

        /// <summary>
        /// Text metadata is set at once, with the art cleared so the previous track's image is not
        /// shown. Artwork loads in the background only when the artist changed, the device is on
        /// Wi-Fi and the item has artwork. The artist id is recorded even when no load starts. For
        /// example, artist A on mobile data and then artist A on Wi-Fi loads no artwork for the
        /// second track, while a change to artist B on Wi-Fi does.
        /// </summary>
        private void UpdateMetadataAsync(IPlaylistItem playlistItem)
        {
            MediaMetadataCompat.Builder metaData = new MediaMetadataCompat.Builder();
            metaData.PutLong(MediaMetadataCompat.MetadataKeyDuration, (long)_commonPlayerProcess.MediaPlayer.CurrentTrackLength);
            metaData.PutString(MediaMetadataCompat.MetadataKeyTitle, playlistItem.Name);
            metaData.PutString(MediaMetadataCompat.MetadataKeyArtist, playlistItem.ArtistName);
            metaData.PutString(MediaMetadataCompat.MetadataKeyAlbumArtist, playlistItem.ArtistName);
            metaData.PutString(MediaMetadataCompat.MetadataKeyAlbum, playlistItem.AlbumName);

            // clear out any existing artwork
            metaData.PutBitmap(MediaMetadataCompat.MetadataKeyArt, null);

            MediaSessionHolder.MediaSession.SetMetadata(metaData.Build());

            // For background use, only setLockScreenArtwork if the artist id has changed and we are on wifi and we have an artwork URI.
            // We have to do this because the holder stays after the track finishes, so we need to track playableId too.
            if (_currentLockScreenArtworkArtistId != playlistItem.ArtistId && DeviceDetails.NetworkConnectionType == ConnectionType.WiFi && playlistItem.Artwork != null)
            {
                // The continuation runs after the bitmap load finishes and receives this playlist
                // item, not whichever track is current by then.
                _imageLoader.LoadBitmap(playlistItem.Artwork, null, null)
                    .ContinueWith(tsk => UpdateLockscreenArtwork(tsk, playlistItem));
            }

            _currentLockScreenArtworkArtistId = playlistItem.ArtistId;
        }

        /// <summary>
        /// Reading task.Result rethrows inside the continuation if the load failed. The full
        /// metadata is rebuilt because a fresh builder starts empty; the duration is read from the
        /// player when the continuation runs.
        /// </summary>
        private void UpdateLockscreenArtwork(Task<Bitmap> task, IPlaylistItem playlistItem)
        {
            var bitmap = task.Result;

            MediaMetadataCompat.Builder metaData = new MediaMetadataCompat.Builder();
            metaData.PutLong(MediaMetadataCompat.MetadataKeyDuration, (long)_commonPlayerProcess.MediaPlayer.CurrentTrackLength);
            metaData.PutString(MediaMetadataCompat.MetadataKeyTitle, playlistItem.Name);
            metaData.PutString(MediaMetadataCompat.MetadataKeyArtist, playlistItem.ArtistName);
            metaData.PutString(MediaMetadataCompat.MetadataKeyAlbumArtist, playlistItem.ArtistName);
            metaData.PutString(MediaMetadataCompat.MetadataKeyAlbum, playlistItem.AlbumName);
            metaData.PutBitmap(MediaMetadataCompat.MetadataKeyArt, bitmap);

            MediaSessionHolder.MediaSession.SetMetadata(metaData.Build());
        }
    }
}
