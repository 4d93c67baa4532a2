using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Playables;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Player
{
    /// <summary>
    /// Facade over the player process: forwards playback commands to it, adds guards for state and
    /// skip rules, and raises NewMixPlaybackStarted after each launch.
    /// </summary>
    public sealed class PlayerModel : IPlayer
    {
        /// <summary>
        /// Position threshold in milliseconds, compared against GetCurrentPlayPosition. Skipping
        /// back after 3000 ms restarts the current track instead of going to the previous one.
        /// </summary>
        private const long BeginningOfSong = 3000;
        private readonly IPlayerProcess _playerProcess;
        private readonly ITimingCollectorFactory _timeCollectorFactory;
        private readonly IMusicDataContext _musicDataContext;
        private readonly IChangeStoreConfiguration _storeConfiguration;

        /// <summary>
        /// Triggered when a new mix start playing (NOT a new StartAsync() call, this WILL aggregate those is the mix that was only just started)
        /// </summary>
        public event Action NewMixPlaybackStarted;

        /// <summary>
        /// playerProcess and its PlayerDetails must be non-null, because PlayerState and the
        /// PlayerDetailsChanged accessors dereference them. storeConfiguration is dereferenced at
        /// once to subscribe, so a null throws NullReferenceException rather than
        /// ArgumentNullException.
        /// </summary>
        public PlayerModel(IPlayerProcess playerProcess, ITimingCollectorFactory timeCollectorFactory, IMusicDataContext musicDataContext, IChangeStoreConfiguration storeConfiguration)
        {
            if (playerProcess == null)
            {
                throw new ArgumentNullException("playerProcess");
            }

            // Assigned before the PlayerDetails check, but an exception from that check still
            // leaves no constructed instance.
            _playerProcess = playerProcess;

            if (playerProcess.PlayerDetails == null)
            {
                throw new InvalidOperationException("PlayerDetails is null");
            }

            if (timeCollectorFactory == null)
            {
                throw new ArgumentNullException("timeCollectorFactory");
            }

            _timeCollectorFactory = timeCollectorFactory;

            // Process errors reach the outside world only through the callback set by
            // SetOnErrorCallback. Errors raised before it is set are dropped.
            _playerProcess.ErrorOccured += OnErrorOccured;
            _musicDataContext = musicDataContext;
            _storeConfiguration = storeConfiguration;

            _storeConfiguration.ConfigurationUpdated += OnConfigurationUpdated;
        }

        private Action<ErrorServiceEventArgs> _onErrorCallbackAction;

        public void SetOnErrorCallback(Action<ErrorServiceEventArgs> callback)
        {
            _onErrorCallbackAction = callback;
        }

        private void OnErrorOccured(ErrorServiceEventArgs args)
        {
            if (_onErrorCallbackAction != null)
            {
                _onErrorCallbackAction(args);
            }
        }

        /// <summary>
        /// Handlers attach to the PlayerDetails instance current at subscription time. If the
        /// process swaps that instance, existing handlers stay on the old one.
        /// </summary>
        public event Action<IPlayerDetails> PlayerDetailsChanged
        {
            add { PlayerDetails.Changed += value; }
            remove { PlayerDetails.Changed -= value; }
        }

        public event Action<PlayerState> PlayerStateChanged
        {
            add { _playerProcess.PlayerStateChanged += value; }
            remove { _playerProcess.PlayerStateChanged -= value; }
        }

        public IPlayable CurrentPlayable
        {
            get { return _playerProcess.CurrentPlayable; }
        }

        public void PrefetchPlaylist(IPlayable playable)
        {
            _playerProcess.PrefetchPlaylist(playable);
        }

        public void SourceChanged()
        {
            _playerProcess.SourceChanged();
        }

        /// <summary>
        /// The current mix. Null if we're not currently listening to a mix (or these details haven't been fetched yet).
        /// </summary>
        public Nokia.Music.Types.Mix CurrentMix
        {
            get
            {
                // Only RadioPlayable carries mix data; tracks, playlists and other playables yield
                // null.
                var radioPlayable = CurrentPlayable as RadioPlayable;
                return (radioPlayable == null) ? null : radioPlayable.ToMix();
            }
        }

        public IPlayerDetails PlayerDetails
        {
            get { return _playerProcess.PlayerDetails; }
        }

        public PlayerState PlayerState
        {
            get { return PlayerDetails.PlayerState; }
        }

        public string CurrentMixId
        {
            get
            {
                var mixId = string.Empty;
                var currentMix = CurrentMix;
                if (currentMix != null)
                {
                    Nokia.Music.Types.Seed seed = null;
                    if (currentMix.Seeds != null)
                    {
                        // SingleOrDefault throws InvalidOperationException if a mix has more than
                        // one Mix-type seed.
                        seed = currentMix.Seeds.SingleOrDefault(x => x.Type == Nokia.Music.Types.SeedType.Mix);
                    }

                    // Never returns null. A missing mix, missing seeds or an empty seed id all
                    // give string.Empty.
                    mixId = seed == null || string.IsNullOrEmpty(seed.Id) ? string.Empty : seed.Id;
                }

                return mixId;
            }
        }

        public bool IsPlaying(IPlayable playable)
        {
            // Throws NullReferenceException when playable is null. When nothing is playing it
            // returns false, because Equals(null) is false.
            return playable.Equals(CurrentPlayable);
        }

        public Task Pause()
        {
            return _playerProcess.Pause(false);
        }

        public Task Play()
        {
            // Play requests during buffering or after close are ignored and return a completed
            // task.
            if (PlayerState == PlayerState.Buffering || PlayerState == PlayerState.Closed)
            {
                return TaskUtility.NoOperation();
            }

            return _playerProcess.Play();
        }
        public Task ResetIfPlaying(IPlayable playable)
        {
            if (!IsPlaying(playable))
            {
                return TaskUtility.NoOperation();
            }
            return Stop();
        }
        public async Task SkipBackward()
        {
            if (!PlayerDetails.IsSkipbackEnabled)
            {
                return;
            }

            var playTime = await _playerProcess.GetCurrentPlayPosition();

            // For example, at 4500 ms the track restarts; at 2000 ms the player moves to the
            // previous track.
            if (playTime > BeginningOfSong)
            {
                await _playerProcess.ReStart();
            }
            else
            {
                await _playerProcess.SkipBackward();
            }
        }

        public Task SkipForward()
        {
            // The skip callback runs before the process skips, so it still sees the playable being
            // skipped away from.
            if (CurrentPlayable != null)
            {
                CurrentPlayable.OnSkipForwards(this, _timeCollectorFactory);
            }
            return _playerProcess.SkipForward();
        }

        /// <summary>
        /// Attempt to start playing a new mix, track or book.
        /// If the same mix, track or book is currently playing (unless it is an offline mix), this method does nothing.
        /// To play an offline mix when playing *the online version of the same mix* you need to pass an additional offline mix to play
        /// </summary>
        /// <param name="playable">Mix, New Mix, Playlist, New Playlist, Track, Book to play or Live Radio Station</param>
        /// <param name="offlineMix">Playable offline Mix. Only required when switching to play offline mix when playing that mix online, and attempting to play from online</param>
        /// <returns>Task with boolean result. True if started playing, False if did not (user no longer requested playback for example)</returns>
        public async Task<bool> Start(IPlayable playable, IPlayable offlineMix = null)
        {
            // When no new playback is needed, the method reports true as if playback started.
            var shouldStartNewPlayback = await playable.ShouldStartNewPlayback(this);

            if (!shouldStartNewPlayback)
            {
                return true;
            }

            // Existing session cleanup and OnStart happen before Launch, so they take effect even
            // if Launch returns false.
            playable.RemoveExistingSessionIfApplicable(this, _musicDataContext, _storeConfiguration);

            Logger.Debug(this, "Attempting to start playable: {0}", playable.Name);

            playable.OnStart(this, _timeCollectorFactory);

            var started = await _playerProcess.Launch(playable, offlineMix);

            // Raised whether or not Launch actually started playback.
            RaiseNewMixChanged();

            return started;
        }

        public async Task ForceRefresh(bool newSession = false)
        {
            await _playerProcess.ForceRefresh(newSession);
            // Artist mix sessions are cleared only after the process refresh completes.
            _musicDataContext.RemoveArtistMixSessions();
        }

        /// <summary>
        /// Stop the player and clear the current playlist
        /// </summary>
        public Task Stop()
        {
            return _playerProcess.Stop();
        }

        public async Task UpdatePlayPositionAsync()
        {
            // The direct cast assumes the process exposes the concrete PlayerDetails type; any
            // other IPlayerDetails throws InvalidCastException.
            var playerDetails = (PlayerDetails)PlayerDetails;
            if (PlayerState == PlayerState.Playing)
            {
                var newPosition = await _playerProcess.GetCurrentPlayPosition();
                // A position of zero or less is treated as unknown, and the last stored position
                // is kept.
                if (newPosition > 0)
                {
                    playerDetails.PlayPosition = TimeSpan.FromMilliseconds(newPosition);
                }
            }
        }

        public async Task UpdateLevelAsync()
        {
            var playerDetails = (PlayerDetails)PlayerDetails;
            if (PlayerState == PlayerState.Playing)
            {
                var levels = await _playerProcess.GetCurrentLevels();
                if (levels == null)
                {
                    return;
                }

                // Expects at least three '|'-separated floats parsed with the current culture.
                // Fewer parts throw IndexOutOfRangeException, and bad numbers throw
                // FormatException.
                var levelsArray = levels.Split('|');
                playerDetails.Level1 = Single.Parse(levelsArray[0]);
                playerDetails.Level2 = Single.Parse(levelsArray[1]);
                playerDetails.Level3 = Single.Parse(levelsArray[2]);
            }
            else
            {
                // Levels drop to zero whenever the player is not playing, so visualisers go flat.
                playerDetails.Level1 = 0;
                playerDetails.Level2 = 0;
                playerDetails.Level3 = 0;
            }
        }

        public async Task Restore()
        {
            await _playerProcess.Restore();
        }

        /// <summary>
        /// Declared async void because it handles an event. An exception from ForceRefresh cannot
        /// be awaited by the raiser.
        /// </summary>
        private async void OnConfigurationUpdated(object sender, bool configUpdatedInSession)
        {
            // Ensure the player handles the new store for all playback past and present
            if (configUpdatedInSession)
            {
                await ForceRefresh(true);
            }
        }

        private void RaiseNewMixChanged()
        {
            if (NewMixPlaybackStarted != null)
            {
                Logger.Debug(this, "Firing new mix play start event");
                NewMixPlaybackStarted();
            }
        }
    }
}
