using JetBrains.Annotations;
using GarvaTo.Features.Account;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    //This is an iOS specific PlayerProcess that interfaces with the player library and offloads all behaviour
    //that happens within the the process of actually playing
    //This will start the processes that sets up the media player, and is the class that gets returned in PlayerClient and given to main thread

    //Whilst this is iOS specific wherever possible IosNativePlayer and other class members will do the IOS specific bits
    public class IosPlayerProcess :IPlayerProcess
    {
        /// <summary>
        /// Wraps the shared PlayerProcess and adds the iOS audio-session, control-centre and
        /// playback-session handling around it.
        /// </summary>
        private PlayerProcess _commonPlayerProcess;
        private IControlCenter _controlCenter;
        private INativePlayer _iosNativePlayer;
        private IPlaybackSessionManager _playbackSessionManager;
        /// <summary>
        /// True only after an explicit user pause; an interruption ending resumes playback only
        /// while this is false.
        /// </summary>
        private bool _pausedByUser;
        /// <summary>
        /// Set on each Launch; null means a connectivity error is passed through unchanged.
        /// </summary>
        private IPlayable _offlineMix;
        
        public IosPlayerProcess(IMediaPlayer mediaPlayer, IAdvertisingController advertisingController,
            IUserConfig userConfig, IBacgkroundTimingCollectionFactory backgroundTimingCollectionFactory,
            IDeviceDetails deviceDetails, IPlaylistProviderFactory playlistProviderFactory, ISkipLimitModel skipLimitModel,
            IAccount account, IAnalyticsProperties analyticsProperties, IPlayableRestore playableRestore, IPlayableFactory
                playableFactory, IPlaybackAnalyticsCollector playbackAnalyticsCollector, IDispatcher dispatcher, IControlCenter controlCentre,
            INativePlayer nativePlayer, IPlaybackSessionManager playbackSessionManager, IPlaybackNotifications notifications, IThumbs preferencesModel,
        IFileOperations fileOperations

            )
        {
            _commonPlayerProcess = new PlayerProcess(mediaPlayer, advertisingController,
                userConfig, backgroundTimingCollectionFactory, deviceDetails,
                playlistProviderFactory, skipLimitModel, account, analyticsProperties, playableRestore, playableFactory, playbackAnalyticsCollector, notifications, preferencesModel, fileOperations);

            // Handlers are attached before Initialise so events raised during initialisation are
            // not missed.
            _commonPlayerProcess.CurrentTrackChanged += OnCurrentTrackChanged;
            _commonPlayerProcess.Error += OnError;
            _commonPlayerProcess.PlayerStateChanged += OnPlayerStateChanged;
            _commonPlayerProcess.TrackEnd += OnTrackEnd;
            _commonPlayerProcess.PlaybackStarted += OnPlaybackStarted;
            _commonPlayerProcess.BpmChanged += OnBpmChanged;

            //Initialize sets up the playlist provider and so forth
            _commonPlayerProcess.Initialise(dispatcher);
            _commonPlayerProcess.InitializeUser(false);

            // These fields are assigned after the common process starts, so its handlers must not
            // depend on them being set during initialisation.
            _controlCenter = controlCentre;
            _iosNativePlayer = nativePlayer;
            _iosNativePlayer.AudioSessionInterruptionBegan += OnAudioSessionInterruptionStart;
            _iosNativePlayer.AudioSessionInterruptionEnded += OnAudioSessionInterruptionEnded;
            _iosNativePlayer.HeadphoneRouteChange += OnAudiorouteChange;
            _playbackSessionManager = playbackSessionManager;
        }

        public event Action<PlayerState> PlayerStateChanged;
        public event Action<ErrorServiceEventArgs> ErrorOccured;

        /// <summary>
        /// Returns false without starting playback when the audio session cannot be initialised or
        /// the common launch fails.
        /// </summary>
        public async Task<bool> Launch([NotNull] IPlayable playable, IPlayable offlineMix = null)
        {
            // A fresh launch clears any earlier user pause so later interruptions may resume
            // playback.
            _pausedByUser = false;
            // Launching the offline mix itself passes no mix, so a second connectivity error
            // cannot start another fallback.
            _offlineMix = offlineMix;
            if (!_iosNativePlayer.InitializeAudioSession())
            {
                return false;
            }
            if (await _commonPlayerProcess.Launch(playable.ToJson(), false))
            {
                // The track-end registration happens only after playback has been asked to start.
                await Play(false);
                _controlCenter.RegisterNotificationForTrackEnd();
                return true;
            }

            return false;
        }

        public Task Stop()
        {
            // A stop counts as a user pause, so the end of an interruption does not play again.
            _pausedByUser = true;
            _commonPlayerProcess.Stop(true);
            // Stopping releases the session holder that OnTrackEnd may have started.
            _playbackSessionManager.ReleasePlaybackSessionHolder();
            return Task.FromResult(0);
        }

        /// <summary>
        /// Interruption and route-change pauses pass true, so they do not count as a user pause.
        /// </summary>
        public Task Pause(bool autoPause = false)
        {
            if (!autoPause)
            {
                _pausedByUser = true;
            }
            _commonPlayerProcess.Pause();
            return Task.FromResult(0);
        }

        public Task Play()
        {
            // The result is not awaited; the private overload finishes synchronously, so nothing
            // is lost.
            Play(true);
            return Task.FromResult(0);
        }

        /// <summary>
        /// sendEvent is not read, so both overloads behave the same.
        /// </summary>
        private Task Play(bool sendEvent)
        {
            _pausedByUser = false;
            _commonPlayerProcess.Play();
            return Task.FromResult(0);
        }

        public Task SkipForward()
        {
            _commonPlayerProcess.SkipForward();
            return Task.FromResult(0);
        }

        public Task SkipBackward()
        {
            _commonPlayerProcess.SkipBackward();
            return Task.FromResult(0);
        }

        public Task ReStart()
        {
            _commonPlayerProcess.ReStart();
            return Task.FromResult(0);
        }

        public Task<long> GetCurrentPlayPosition()
        {
            return Task.FromResult(_commonPlayerProcess.GetCurrentPlayPosition());
        }

        public Task<string> GetCurrentLevels()
        {
            return Task.FromResult(_commonPlayerProcess.GetCurrentLevels());
        }

        public Task Restore()
        {
            return _commonPlayerProcess.Restore();
        }

        public Task RefreshAccountState()
        {
            return _commonPlayerProcess.RefreshAccountState();
        }

        public Task RefreshConfiguration()
        {
            return _commonPlayerProcess.RefreshConfiguration();
        }

        public string GetLogContent()
        {
            return _commonPlayerProcess.GetLogContent();
        }

        public void PrefetchPlaylist(IPlayable playable)
        {
            _commonPlayerProcess.PrefetchPlaylist(playable);
        }

        public void SourceChanged()
        {
            _commonPlayerProcess.SourceChanged();
        }

        public async Task ForceRefresh(bool newSession = false)
        {
            await _commonPlayerProcess.RefreshPlaylistProvider(newSession);
        }

        public IPlayerDetails PlayerDetails { get { return _commonPlayerProcess.CurrentPlayerDetails; } }

        public IPlayable CurrentPlayable { get { return _commonPlayerProcess.CurrentPlayable; } }
        
        /// <summary>
        /// Throws if PlayerDetails is not the concrete PlayerDetails type, because the cast result
        /// is used directly.
        /// </summary>
        public void OnPlayerStateChanged(object sender, MediaPlayerEventArgs<PlayerState> args)
        {
            (PlayerDetails as PlayerDetails).PlayerState = args.Data;
            if (PlayerStateChanged != null)
            {
                PlayerStateChanged(args.Data);
            }
        }

        public void OnCurrentTrackChanged(object sender, MediaPlayerEventArgs<IPlaylistItem> args)
        {
            (_commonPlayerProcess.BuildPlayerDetailsMessage(args.Data, _commonPlayerProcess.PlaylistProvider) as
                PlayerDetails).RaiseUpdate();
        }

        /// <summary>
        /// async void: an exception thrown after the await cannot reach the caller that raised the
        /// event.
        /// </summary>
        public async void OnError(object sender, ErrorServiceEventArgs args)
        {
            // If no connectivity and an offline mix exists, play it
            var errorState = args.ErrorState;
            // Only connectivity errors start the offline fallback; every other error is forwarded
            // with its original state.
            if (args.ErrorState == ErrorState.LimitedConnectivity ||
                args.ErrorState == ErrorState.NotConnected)
            {
                if (_offlineMix != null)
                {
                    Logger.Debug(this, "Launch backup mix: {0}", _offlineMix.ToJson());
                    // The state reported to listeners becomes BackupOfflineMix only if the backup
                    // launch succeeds. Otherwise the original connectivity state is kept.
                    errorState = await Launch(_offlineMix) ? ErrorState.BackupOfflineMix : args.ErrorState;
                }
            }

            if (ErrorOccured != null)
            {
                // A new args object is raised so the state can be replaced while the code and
                // fatal flag stay the same.
                ErrorOccured(new ErrorServiceEventArgs(errorState, args.ErrorCode, args.Fatal));
            }
        }
        
        public void OnPlaybackStarted(object sender, EventArgs e)
        {
            // CurrentTrackLength is treated as milliseconds, so 180000 gives a duration of 3
            // minutes.
            _commonPlayerProcess.CurrentPlayerDetails.Duration = TimeSpan.FromMilliseconds(_commonPlayerProcess.MediaPlayer.CurrentTrackLength);
            _playbackSessionManager.SetAsActivePlaybackDevice();
            // The holder started at track end is released once the next track actually plays.
            _playbackSessionManager.ReleasePlaybackSessionHolder();
        }

        public void OnTrackEnd(object sender, EventArgs e)
        {
            // Holds the playback session during the gap between tracks until OnPlaybackStarted
            // releases it.
            _playbackSessionManager.StartPlaybackSessionHolder();
        }

        private void OnBpmChanged(object sender, MediaPlayerEventArgs<int> e)
        {
            (PlayerDetails as PlayerDetails).Bpm = e.Data;
        }

        private async void OnAudioSessionInterruptionEnded(object sender, EventArgs e)
        {
            if (_pausedByUser == false)
            {
                //If the user has hit the pause/play button in the app then we will not return to playng automatically 
                //if the app has gone into a background state either through something like a phone call or another more 'internal' 
                //app taking control
                Logger.Info(this,
                    "AVAudioSessionInterruption Ended has occurred.  The system has told us we can resume playback");
                await Play(true);
            }
        }

        //This is an event that happens when our application audio state goes into a background state
        //either through a phonecall, or another app grabbing resources or...
        //see: https://developer.apple.com/library/ios/qa/qa1668/_index.html
        private async void OnAudioSessionInterruptionStart(object sender, EventArgs e)
        {
            // Pausing an already paused player is skipped so a paused state does not get a second
            // pause.
            if (_commonPlayerProcess.CurrentPlayerDetails.PlayerState != PlayerState.Paused)
            {
                Logger.Info(this,
                    "AVAudioSessionInterruption Began has occurred.  Either another app or a phone call has stolen the audio context");
                // Passes true so this pause is not recorded as a user pause, and playback can
                // resume when the interruption ends.
                await Pause(true);
            }
            else
            {
                Logger.Info(this, "AVAudioSessionInterruption Began has occurred.  We are already in a paused state so we will just skip this");
            }
        }

        /// <summary>
        /// When we plugin/remove headphones, this event occurs
        /// We want to just pause while this happens, and NOT leave it in a playing state
        /// as this is bad UX
        /// </summary>
        private async void OnAudiorouteChange(object sender, EventArgs e)
        {
            // Any route change pauses, whether headphones are plugged in or removed.
            await Pause(true);
        }

        public IReadOnlyList<IPlaylistItem> GetCurrentQueue()
        {
            var playlistProvider = _commonPlayerProcess.PlaylistProvider as DynamicApiPlaylistProvider;
            // Only the dynamic API provider exposes a queue; any other provider yields null rather
            // than an empty list.
            return playlistProvider == null ? null : playlistProvider.Queue;
        }
    }
}
