/*
 * Runs playback inside a separate Android service process by wrapping a platform-neutral
 * PlayerProcess, whose dependencies are resolved from the container that BackgroundSetup
 * configures at the start of OnCreate. PlayerProcess events come back through handlers here. These
 * handlers serialise the player details for the one registered client callback, update the
 * lock-screen RemoteControlClient state and metadata, and switch foreground status. Commands
 * arrive in three ways: bound clients call the public methods through BackgroundAudioBinder, start
 * intents carry a music-service command string, and the system reports audio focus changes. Wifi
 * and wake locks are taken only after focus is granted and are released on pause, stop, error and
 * teardown. ReleaseMedia undoes the subscriptions and registrations made in OnCreate.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net.Wifi;
using Android.OS;
using GarvaTo.Droid.BackgroundAudio.Notifications;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Cirrious.CrossCore;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Features.ClientSpecific;
using Squareup.Picasso;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// The service that holds and controls the PlayerProcess
    /// </summary>
    [Service(Process = "com.garvato.droid.backgroundaudio")]
    public class AndroidPlaybackService : Service, AudioManager.IOnAudioFocusChangeListener, ITarget
    {
        /// <summary>
        /// Set in OnCreate. It is used for focus requests and for registering the media button
        /// receiver and the remote control client, and ReleaseMedia later unregisters these.
        /// </summary>
        private AudioManager _audioManager;

        /// <summary>
        /// Resolved from the container on every access instead of cached. It is read only when
        /// deciding whether to fetch lock-screen artwork over the current network.
        /// </summary>
        private IDeviceDetails DeviceDetails
        {
            get { return Mvx.Resolve<IDeviceDetails>(); }
        }

        /// <summary>
        /// Replaced on every OnBind and cleared in ReleaseMedia. It only hands this service
        /// instance to the bound client.
        /// </summary>
        private BackgroundAudioBinder _binder;
        /// <summary>
        /// The single client callback. Every notification goes through SafeCallbackExecute, which
        /// sends nothing while this is null and clears it after a RemoteException, so a client must
        /// call RegisterCallBack again to receive further updates.
        /// </summary>
        private IBackgroundAudioServiceCallback _callbackProxy;

        /// <summary>
        /// Lock-screen controller created in CreateRemoteControlsClient. Its playback state follows
        /// each PlayerState change, and its metadata is rewritten when the track changes.
        /// </summary>
        private RemoteControlClient _remoteClient;
        /// <summary>
        /// Created with reference counting off, so a single Release frees it however many times it
        /// was acquired. AcquireLocks checks IsHeld before acquiring.
        /// </summary>
        private WifiManager.WifiLock _wifiLock;
        /// <summary>
        /// Artist id recorded at the last lock-screen metadata update. New artwork is requested
        /// only when the next track's artist id differs from this value, and the id is stored
        /// whether or not a request was made.
        /// </summary>
        private string _currentLockScreenArtworkArtistId;

        /// <summary>
        /// Listens for the audio-becoming-noisy broadcast. It is registered in
        /// CreateBroadcastReceivers and unregistered in ReleaseMedia.
        /// </summary>
        private HeadsetRemoteReceiver _headsetRemoteReceiver;

        /// <summary>
        /// Partial wake lock that keeps the CPU running with the screen off. Like the wifi lock, it
        /// is not reference counted.
        /// </summary>
        private PowerManager.WakeLock _wakeLock;

        /// <summary>
        /// The Android agnostic PlayerProcess
        /// </summary>
        private PlayerProcess _commonPlayerProcess;

        /// <summary>
        /// Created in OnCreate only after setup has run. HandleAction updates and posts it when a
        /// skip is refused because no skips remain.
        /// </summary>
        private SkipLimitNotification SkipLimitNotification { get; set; }

        private NotificationManager _notificationManager;

        /// <summary>
        /// The offline Mix in this Android device/process
        /// </summary>
        private string _offlineMix;

        /// <summary>
        /// Whether or not the player should automatically play when audio focus resumes
        /// </summary>
        private bool PlayOnAudioGain { get; set; }

        /// <summary>
        /// Every bind returns a new binder around this same instance, so all bound clients reach
        /// one service and one player.
        /// </summary>
        public override Android.OS.IBinder OnBind(Android.Content.Intent intent)
        {
            _binder = new BackgroundAudioBinder(this);
            return _binder;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            //lets get the setup going
            BackgroundSetup.Setup(this);
            //Do not put anything Android specific above here - IOC may not be set up.

            SkipLimitNotification = new SkipLimitNotification(this);

            // Every constructor argument comes from the container registered by
            // BackgroundSetup.Setup just above; resolving before that call would find no
            // registrations.
            _commonPlayerProcess = new PlayerProcess(
                Mvx.Resolve<IMediaPlayer>(),
                Mvx.Resolve<IAdvertisingController>(),
                Mvx.Resolve<IUserConfig>(),
                Mvx.Resolve<IBacgkroundTimingCollectionFactory>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IPlaylistProviderFactory>(),
                Mvx.Resolve<ISkipLimitModel>(),
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<IAnalyticsProperties>(),
                Mvx.Resolve<IPlayableRestore>(),
                Mvx.Resolve<IPlayableFactory>(),
                Mvx.Resolve<IPlaybackAnalyticsCollector>(),
                Mvx.Resolve<IPlaybackNotifications>());

            _commonPlayerProcess.Error += CommonPlayerProcess_Error;
            _commonPlayerProcess.PlayerStateChanged +=
                CommonPlayerProcess_PlayerStateChanged;
            _commonPlayerProcess.CurrentTrackChanged +=
                CommonPlayerProcess_CurrentTrackChanged;
            _commonPlayerProcess.UserConfigUpdated +=
                CommonPlayerProcess_UserConfigUpdated;
            _commonPlayerProcess.BpmChanged +=
                CommonPlayerProcess_BpmChanged;
            _commonPlayerProcess.NextTrackArtworkChanged +=
                CommonPlayerProcess_NextArtworkChange;

            // The handlers are subscribed before initialisation, so any event raised during it is
            // already forwarded.
            _commonPlayerProcess.Initialise(null);

            _notificationManager = NotificationManager.FromContext(this);
            // Removes a skip-limit notification still showing from before this service started.
            _notificationManager.Cancel(SkipLimitNotification.NotificationId);

            StopForeground(true);

#pragma warning disable 618
            _audioManager = (AudioManager) GetSystemService(AudioService);
#pragma warning restore 618

            CreateBroadcastReceivers();
            CreateRemoteControlsClient();

            // Both locks are only created here. They are acquired in AcquireLocks after Play
            // obtains audio focus, or when focus returns while the player is still playing.
            _wifiLock = ((WifiManager) GetSystemService(WifiService))
                .CreateWifiLock(WifiMode.Full, "SelbeVoLock");
            _wifiLock.SetReferenceCounted(false);
            _wakeLock = ((PowerManager) GetSystemService(PowerService))
                .NewWakeLock(WakeLockFlags.Partial, "SelbeVoWakeLock");
            // With reference counting off, the unconditional Release calls in ReleaseLocks free
            // each lock in one step.
            _wakeLock.SetReferenceCounted(false);

            Logger.Debug(this, "OnCreateComplete");
        }

        /// <summary>
        /// Sends the whole serialised player details, not only the artwork, for the next-artwork
        /// notification.
        /// </summary>
        private void CommonPlayerProcess_NextArtworkChange(object sender, EventArgs e)
        {
            NotifyNextTrackArtworkChanged(_commonPlayerProcess.PlayerDetails);
        }

        private void CommonPlayerProcess_UserConfigUpdated(object sender, EventArgs e)
        {
            NotifyPlayerDetailsChanged(_commonPlayerProcess.PlayerDetails);
        }

        /// <summary>
        /// The client always receives the new track's details. The lock-screen metadata update is
        /// skipped when the change comes from restoring a session.
        /// </summary>
        private void CommonPlayerProcess_CurrentTrackChanged(object sender,
            MediaPlayerEventArgs<IPlaylistItem> e)
        {
            SendPlayerDetailsMessage(e.Data);

            if (!e.IsRestoring)
            {
                UpdateLockscreenMetadataAsync(e.Data);
            }
        }

        private void CommonPlayerProcess_PlayerStateChanged(object sender,
            MediaPlayerEventArgs<PlayerState> e)
        {
            // For Idle the details are built with a null track, so the client sees no current
            // item; for any other state the media player's current track is used.
            SendPlayerDetailsMessage(e.Data == PlayerState.Idle
                ? null
                : _commonPlayerProcess.MediaPlayer.CurrentTrack);

            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerStateChanged((int) e.Data));

            RemoteControlPlayState playState;

            // Maps player state to the lock-screen state. Ready and Paused both show as paused,
            // and Idle and any unlisted state show as stopped. Playing also re-registers the media
            // button receiver. Idle cancels all notifications and drops foreground status with its
            // notification. Paused drops foreground status but leaves the notification visible.
            switch (e.Data)
            {
                case PlayerState.Buffering:
                    playState = RemoteControlPlayState.Buffering;
                    break;
                case PlayerState.Ready:
                    playState = RemoteControlPlayState.Paused;
                    break;
                case PlayerState.Playing:
                    playState = RemoteControlPlayState.Playing;
                    RegisterMediaButtonReceiver();
                    break;
                case PlayerState.Idle:
                    playState = RemoteControlPlayState.Stopped;
                    _notificationManager.CancelAll();
                    StopForeground(true);
                    break;
                case PlayerState.Paused:
                    playState = RemoteControlPlayState.Paused;
                    StopForeground(false);
                    break;
                default:
                    playState = RemoteControlPlayState.Stopped;
                    break;
            }

            _remoteClient.SetPlaybackState(playState);
        }

        /// <summary>
        /// Locks are released first. For a connection or sound error with an offline mix stored by
        /// the last Launch, that mix is launched with an empty fallback, and the client is told
        /// AutoPlayingOffline instead of the original error. Example: Launch(A, M) then a
        /// connection error runs Launch(M, ""), which sets _offlineMix to "". A second connection
        /// error then reaches the client as ConnectionProblem, with no further relaunch.
        /// </summary>
        private void CommonPlayerProcess_Error(object sender, ErrorServiceEventArgs e)
        {
            ReleaseLocks(); // Release the Lock on error.

            var errorState = e.ErrorState;
            if (e.ErrorState == ErrorState.ConnectionProblem
                || e.ErrorState == ErrorState.SoundError)
            {
                if (!String.IsNullOrEmpty(_offlineMix))
                {
                    //Launch the offline mix
                    Logger.Debug(this, "Launch backup mix: {0}", _offlineMix);
                    Launch(_offlineMix, String.Empty, isAutoPlayingOffline: true);
                    errorState = ErrorState.AutoPlayingOffline;
                    NotifySwappedToOfflineMix();
                }
            }
            SafeCallbackExecute(() => _callbackProxy.NotifyError((int) errorState,
                e.ErrorCode, e.Fatal));
        }

        private void CommonPlayerProcess_BpmChanged(object sender, MediaPlayerEventArgs<int> e)
        {
            SafeCallbackExecute(() => _callbackProxy.NotifyBpmChanged(e.Data));
        }

        /// <summary>
        /// Removing the app's task releases every resource and then stops the service itself.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            // forces resources release
            ReleaseMedia();

            StopSelf();
            base.OnTaskRemoved(rootIntent);
        }

        /// <summary>
        /// A null intent means the system restarted this sticky service. In that case the player
        /// restores its saved state on a background task instead of handling a command. Returning
        /// Sticky asks the system to restart the service if it is killed.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent == null)
            {
                // sticky restart response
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
        /// Release resources
        /// </summary>
        private void ReleaseMedia()
        {
            // Mirrors OnCreate: removes the six event subscriptions, disposes the media player,
            // drops foreground status and locks, gives up audio focus, and unregisters the
            // lock-screen client and the noisy receiver. Any subscription or registration added to
            // OnCreate needs a matching step here.
            _commonPlayerProcess.Error -= CommonPlayerProcess_Error;
            _commonPlayerProcess.PlayerStateChanged -=
                CommonPlayerProcess_PlayerStateChanged;
            _commonPlayerProcess.CurrentTrackChanged -=
                CommonPlayerProcess_CurrentTrackChanged;
            _commonPlayerProcess.UserConfigUpdated -=
                CommonPlayerProcess_UserConfigUpdated;
            _commonPlayerProcess.BpmChanged -=
                CommonPlayerProcess_BpmChanged;
            _commonPlayerProcess.NextTrackArtworkChanged -=
                CommonPlayerProcess_NextArtworkChange;

            _commonPlayerProcess.DisposeMediaPlayer();

            StopForeground(true);
            ReleaseLocks();

            _audioManager.AbandonAudioFocus(this);
            _audioManager.UnregisterRemoteControlClient(_remoteClient);

            UnregisterReceiver(_headsetRemoteReceiver);

            _binder = null;
        }

        #region Public Methods(callable from the UI)

        public void Pause()
        {
            Pause(false);
        }

        /// <summary>
        /// removeNotifications is true only for the "stop" command, which also removes the
        /// foreground notification. A plain pause keeps the notification visible.
        /// </summary>
        private void Pause(Boolean removeNotifications)
        {
            StopForeground(removeNotifications);
            _commonPlayerProcess.Pause();
            ReleaseLocks();
        }

        public void Play()
        {
            // If focus is denied, nothing happens: no locks are taken and the player is not
            // started.
            if (_audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain) == AudioFocusRequest.Granted)
            {
                AcquireLocks();
                _commonPlayerProcess.Play();
            }
        }

        /// <summary>
        /// The client is sent the current playable only when a playlist provider exists and has
        /// finished initialising after the restore.
        /// </summary>
        public async Task Restore()
        {
            await _commonPlayerProcess.Restore();

            // Ask the calling client to provide listing information
            if (_commonPlayerProcess.PlaylistProvider != null &&
                _commonPlayerProcess.PlaylistProvider.IsInitialised)
            {
                NotifyPlayerPlayable();
            }
        }

        private void NotifyNextTrackArtworkChanged(IPlayerDetails playerDetails)
        {
            // Serialised before the send so the same string is both logged and passed across the
            // callback.
            string playerDetailsRaw =
                new BackgroundPlayerDetails(playerDetails)
                    .Serialise();

            Logger.Debug(this,
                "NotifyNextTrackArtworkChanged: {0}", playerDetailsRaw);
            SafeCallbackExecute(
                () => _callbackProxy.NotifyNextTrackArtworkChanged(playerDetailsRaw));
        }

        private void NotifySwappedToOfflineMix()
        {
            Logger.Debug(this, "NotifySwappedToOfflineMix");

            SafeCallbackExecute(() => _callbackProxy.NotifySwappedToOfflineMix());
        }

        private void NotifyPlayerPlayable()
        {
            string rawPlayable = _commonPlayerProcess.CurrentPlayable.ToString();
            Logger.Debug(this, "NotifyPlayerPlayable: {0}", rawPlayable);
            SafeCallbackExecute(
                () => _callbackProxy.NotifyPlayerPlayable(rawPlayable));
        }

        private void NotifyPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            string playerDetailsRaw =
                new BackgroundPlayerDetails(playerDetails).Serialise();

            Logger.Debug(this,
                "NotifyPlayerDetailsChanged: {0}", playerDetailsRaw);
            SafeCallbackExecute(
                () => _callbackProxy.NotifyPlayerDetailsChanged(playerDetailsRaw));
        }

        /// <summary>
        /// Does nothing when no client is registered. A RemoteException drops the callback, so
        /// later notifications are skipped until a client registers again. Any other exception
        /// propagates to the caller.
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
                UnregisterCallBack();
            }
        }

        /// <summary>
        /// Replaces any earlier callback, then immediately resends the current track's details (if
        /// there is a track) and the current player state so a newly attached client catches up.
        /// </summary>
        public void RegisterCallBack(IBackgroundAudioServiceCallback callback)
        {
            _callbackProxy = callback;

            if (_commonPlayerProcess.MediaPlayer.HasTrack)
            {
                SendPlayerDetailsMessage(_commonPlayerProcess.MediaPlayer.CurrentTrack);
            }

            // re-send player state change to client
            SafeCallbackExecute(() => _callbackProxy.NotifyPlayerStateChanged((int) _commonPlayerProcess.MediaPlayer.State));
        }

        /// <summary>
        /// The argument is the item the details describe, which may be null, as when the Idle state
        /// is handled. The playlist provider supplies the rest of the message.
        /// </summary>
        private void SendPlayerDetailsMessage(IPlaylistItem nextPlaylistItem)
        {
            var playerdetails =
                new BackgroundPlayerDetails(_commonPlayerProcess.BuildPlayerDetailsMessage(
                    nextPlaylistItem, _commonPlayerProcess.PlaylistProvider));

            SafeCallbackExecute(
                () => _callbackProxy.NotifyPlayerDetailsChanged(playerdetails.Serialise()));
        }

        /// <summary>
        /// Disposes the proxy and clears the field, so SafeCallbackExecute stops sending until
        /// RegisterCallBack is called again.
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

        /// <summary>
        /// Stops the player and releases the locks but does not give up audio focus.
        /// </summary>
        public void Stop()
        {
            _commonPlayerProcess.Stop(true);
            ReleaseLocks();
        }

        public void ReStart()
        {
            _commonPlayerProcess.ReStart();
        }

        /// <summary>
        /// Stores the fallback mix before launching. The JSON is parsed and the launch runs on a
        /// thread-pool task, so the method returns true straight away, before the outcome is known;
        /// the client learns the result only through callbacks.
        /// </summary>
        public bool Launch(string playable, string offlineMix, bool isAutoPlayingOffline = false)
        {
            _offlineMix = offlineMix;

            // necessary to call off the GUI thread, service is kicked off in the UI thread
            Task.Run(async () =>
            {
                var success = await _commonPlayerProcess.Launch(JObject.Parse(playable), false);
                if (success)
                {
                    Play();
                    NotifyPlayerPlayable();
                }
                else
                {
                    // On failure, foreground status is dropped and its notification removed.
                    StopForeground(true);
                }
                // For an offline fallback launch the playable is sent again here. After a
                // successful fallback the client therefore receives it twice, and after a failed
                // one once.
                if (isAutoPlayingOffline)
                {
                    NotifyPlayerPlayable();
                }
            });
            return true;
        }

        public long CurrentPlayPosition
        {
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
            NotifyPlayerDetailsChanged(_commonPlayerProcess.PlayerDetails);
        }

        public void RefreshPlaylistProvider(bool newSession = false)
        {
            _commonPlayerProcess.RefreshPlaylistProvider(newSession);
        }

        public string LogContent
        {
            get { return _commonPlayerProcess.GetLogContent(); }
        }

        public void PrefetchPlaylist(string playable)
        {
            // Parsing happens on the caller's thread, so malformed JSON throws back to the caller
            // here, unlike in Launch.
            _commonPlayerProcess.PrefetchPlaylist(JObject.Parse(playable));
        }

        public void SetSessionId(string sessionId)
        {
            _commonPlayerProcess.SetSessionId(sessionId);
        }

        /// <summary>
        /// PlayOnAudioGain links a short focus loss to the later regain. Example: while playing,
        /// LossTransient sets the flag and pauses. Gain then restores volume 1, and because the
        /// player is not playing and the flag is set, it clears the flag and calls Play. A
        /// permanent Loss clears the flag, so a later Gain only restores volume. Ducking lowers
        /// volume to 0.1 until Gain.
        /// </summary>
        public void OnAudioFocusChange(AudioFocus focusChange)
        {
            switch (focusChange)
            {
                case AudioFocus.Gain:
                    // Locks are re-taken only if playback continued through the loss, as after
                    // ducking.
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        AcquireLocks();
                    }

                    // Return the volume to normal and resume if paused
                    _commonPlayerProcess.MediaPlayer.Volume = 1f;
                    if (_commonPlayerProcess.MediaPlayer.State != PlayerState.Playing
                        && PlayOnAudioGain)
                    {
                        PlayOnAudioGain = false;
                        Play();
                    }
                    break;

                case AudioFocus.Loss:
                    // Lost focus for an unbounded amount of time: pause playback and release locks
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        PlayOnAudioGain = false;
                        Pause();
                    }
                    ReleaseLocks();
                    break;

                case AudioFocus.LossTransient:
                    // Lost focus for a short time, playback is likely to resume
                    // when the focus is gained again
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        // The flag is set only when the player was playing, so a player that was
                        // already paused stays paused when focus returns.
                        PlayOnAudioGain = true;
                    }
                    Pause();
                    break;

                case AudioFocus.LossTransientCanDuck:
                    // Lost focus for a short time, but it's ok to keep playing
                    // at an attenuated level
                    _commonPlayerProcess.MediaPlayer.Volume = 0.1f;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Acquire locks so app will continue to run when screen is off or user
        /// moves apps.
        /// </summary>
        private void AcquireLocks()
        {
            // IsHeld checks keep repeated calls from Play and focus regain idempotent.
            if (!_wifiLock.IsHeld)
            {
                _wifiLock.Acquire();
            }
            if (!_wakeLock.IsHeld)
            {
                _wakeLock.Acquire();
            }
        }

        private void ReleaseLocks()
        {
            _wifiLock.Release();
            _wakeLock.Release();
        }

        private void CreateRemoteControlsClient()
        {
            // MESSAGE A TO CONTROL THE APP FROM THE LOCKSCREEN
            using (var componentName = new ComponentName(PackageName,
                Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name))
            {
                // The same RemoteControlReceiver component is registered for media buttons and
                // used as the target of the broadcast PendingIntent behind the
                // RemoteControlClient, so both hardware and lock-screen buttons reach that
                // receiver.
                _audioManager.RegisterMediaButtonEventReceiver(componentName);

                // seems to take a broadcast intent to register the MediaButtonReceiver!?
                var mediaButtonIntent = new Intent(Intent.ActionMediaButton);
                mediaButtonIntent.SetComponent(componentName);

                var mediaPendingIntent = PendingIntent.GetBroadcast((Context) this,
                    0, mediaButtonIntent, 0);

                _remoteClient = new RemoteControlClient(mediaPendingIntent);
                _audioManager.RegisterRemoteControlClient(_remoteClient);

                // Exposes only play/pause and next on the lock screen. "previous" can still arrive
                // as a command through HandleAction.
                _remoteClient.SetTransportControlFlags(
                    RemoteControlFlags.PlayPause | RemoteControlFlags.Next);
            }
        }

        private void CreateBroadcastReceivers()
        {
            _headsetRemoteReceiver = new HeadsetRemoteReceiver();
            // Registered here and unregistered in ReleaseMedia. The two calls must stay paired.
            RegisterReceiver(_headsetRemoteReceiver,
                new IntentFilter(AudioManager.ActionAudioBecomingNoisy));
        }

        private void ProcessIntentAction(Intent intent)
        {
            // Only intents with this action are handled. Their "command" extra goes to
            // HandleAction, and any other start intent is ignored.
            if (intent != null && "com.android.music.musicservicecommand".Equals(intent.Action))
            {
                string command = intent.Extras.GetString("command");
                Logger.Info(this, "!!PROCESSINTENTACTION. COMMAND: {0}", command);
                HandleAction(command);
            }
        }

        /// <summary>
        /// A null or unknown command does nothing. "stop" pauses instead of stopping, removes the
        /// foreground notification and cancels every notification. "pause" and "play" check the
        /// state first, so repeated commands do nothing.
        /// </summary>
        public void HandleAction(string command)
        {
            switch (command)
            {
                case "stop":
                    Pause(true);
                    _notificationManager.CancelAll();
                    break;

                case "pause":
                    if (_commonPlayerProcess.MediaPlayer.State == PlayerState.Playing)
                    {
                        Pause();
                    }
                    break;

                case "play":
                    if (_commonPlayerProcess.MediaPlayer.State != PlayerState.Playing)
                    {
                        Play();
                    }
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
                    // While skips are restricted, "next" never skips from here. With no skips
                    // left, a notification showing the allowed skips is posted on a background
                    // task; with skips remaining, nothing happens.
                    if (_commonPlayerProcess.IsSkipRestricted)
                    {
                        if (!(_commonPlayerProcess.SkipLimitModel.HasSkipsRemaining))
                        {
                            Task.Run(() =>
                            {
                                SkipLimitNotification.Update(
                                    _commonPlayerProcess.CurrentPlayerDetails
                                        .AllowedSkips);
                                _notificationManager.Notify(SkipLimitNotification.NotificationId,
                                    SkipLimitNotification.Notification);
                            });
                        }
                    }
                    else
                    {
                        SkipForward();
                    }
                    break;

                case "previous":
                    // "previous" is acted on only when a provider exists and reports a previous
                    // item. Otherwise the command is dropped.
                    if (_commonPlayerProcess.PlaylistProvider != null
                        && _commonPlayerProcess.PlaylistProvider.HasPrevious)
                    {
                        SkipBackward();
                    }
                    break;
            }
        }

        /// <summary>
        /// Called on every change to Playing, so this app's receiver becomes the media button
        /// target again after another app has claimed it.
        /// </summary>
        private void RegisterMediaButtonReceiver()
        {
            // MESSAGE A TO CONTROL THE APP FROM THE LOCKSCREEN
            using (var componentName = new ComponentName(PackageName,
                Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name))
            {
                _audioManager.RegisterMediaButtonEventReceiver(componentName);
            }
        }

        /// <summary>
        /// Pushes title, artist and album and clears the artwork in one edit. Then, if the artist
        /// changed, the connection is wifi and the track has artwork, it posts a Picasso load with
        /// this service as the target, and the image is applied later in OnBitmapLoaded. Any
        /// exception is logged, so it never reaches the track-change handler.
        /// </summary>
        private void UpdateLockscreenMetadataAsync(IPlaylistItem playlistItem)
        {
            RemoteControlClient.MetadataEditor editor;
            try
            {
                editor = _remoteClient.EditMetadata(false);

                editor.Clear();
                editor.PutString(MetadataKey.Title, playlistItem.Name);
                editor.PutString(MetadataKey.Artist, playlistItem.ArtistName);
                editor.PutString(MetadataKey.AlbumArtist, playlistItem.ArtistName);
                editor.PutString(MetadataKey.Album, playlistItem.AlbumName);

                // clear the artwork, the new artwork is loaded asynchronously below
                editor.PutBitmap(BitmapKey.Artwork, null);

                editor.Apply();

                if (_currentLockScreenArtworkArtistId != playlistItem.ArtistId
                    && DeviceDetails.NetworkConnectionType == ConnectionType.Wifi
                    && playlistItem.Artwork != null)
                {
                    try
                    {
                        using (var handler = new Handler(Looper.MainLooper))
                        {
                            // Picasso loads into a target from the main thread, so the request is
                            // posted to the main looper instead of being started on the event's
                            // thread.
                            handler.Post(() => Picasso.With(this).LoadEx(playlistItem.Artwork.ToString()).Into(this));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(this,
                            "Exception caught when loading remote artwork into lockscreen: {0}", ex.Message);
                        editor.PutBitmap(BitmapKey.Artwork, null);
                    }
                }
                _currentLockScreenArtworkArtistId = playlistItem.ArtistId;
            }
            catch (Exception ex)
            {
                Logger.Error(this, "{0} {1}", ex.Message, ex.StackTrace);
            }
        }

        #region Picasso image library callbacks

        /// <summary>
        /// Only logs. The artwork stays cleared from the metadata update.
        /// </summary>
        public void OnBitmapFailed(Android.Graphics.Drawables.Drawable p0)
        {
            Logger.Error(this,
                "OnBitmapFailed when loading remote artwork into lockscreen");
        }

        /// <summary>
        /// Applies the artwork as a second edit. Passing false to EditMetadata keeps the text
        /// fields written earlier.
        /// </summary>
        public void OnBitmapLoaded(Bitmap p0, Picasso.LoadedFrom p1)
        {
            if (p0 == null)
            {
                return;
            }
            // need a copy because picasso will recycle p0 bitmap
            var bitmapCopy = p0.Copy(Bitmap.Config.Argb8888, true);
            RemoteControlClient.MetadataEditor editor = _remoteClient.EditMetadata(false);
            editor.PutBitmap(BitmapKey.Artwork, bitmapCopy);
            editor.Apply();
        }

        public void OnPrepareLoad(Android.Graphics.Drawables.Drawable p0)
        {
        }

        #endregion

        public String SessionId
        {
            get { return _commonPlayerProcess.SessionId; }
        }

        public SeedCollection Seeds
        {
            get { return _commonPlayerProcess.Seeds; }
        }
    }
}
