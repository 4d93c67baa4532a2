using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Media;
using Android.OS;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// The player's media player on Android. It asks the player process for tracks
    /// (PlaybackTrackRequested), plays each through an AndroidMediaPlayer, and reports state
    /// changes, track changes, track ends and errors back. Calls from the player process may come
    /// from any thread; the Android player is only touched on the main thread.
    /// </summary>
    public class MediaPlayerController : IMediaPlayer
    {
        private readonly Context _context;
        private readonly Handler _handler = new Handler(Looper.MainLooper);
        private AndroidMediaPlayer _player;
        private IPlaylistItem _currentTrack;
        private PlayerState _state = PlayerState.Closed;
        private Func<bool> _trackAutoPlay = () => true;
        private int _request;
        private bool _disposed;

        public MediaPlayerController(Context context)
        {
            _context = context;
            AutoPlay = true;
        }

        public event EventHandler<TaskEventArgs<IPlaylistItem>> CacheTrackRequested;
        public event EventHandler<TrackEventArgs> PlaybackTrackRequested;
        public event EventHandler<MediaPlayerEventArgs<IPlaylistItem>> CurrentTrackChanged;
        public event EventHandler<MediaPlayerEventArgs<PlayerState>> StateChanged;
        public event EventHandler<MediaPlayerEventArgs<MediaPlayerError>> Error;
        public event EventHandler TrackEnd;
        public event EventHandler PlaybackStarted;
        public event EventHandler<MediaPlayerEventArgs<int>> BpmChanged;

        public bool AutoPlay { get; set; }

        public int NetBufferLength { get; set; }

        public int PlaybackBufferLength { get; set; }

        public int NetPreBufferLength { get; set; }

        public int ConnectionTimeout { get; set; }

        public int ReadTimeout { get; set; }

        public PlayerState State
        {
            get { return _state; }
        }

        public IPlaylistItem CurrentTrack
        {
            get { return _currentTrack; }
        }

        public bool HasTrack
        {
            get { return _currentTrack != null; }
        }

        public double CurrentTrackLength
        {
            get
            {
                var player = _player;
                return player != null && player.IsPrepared ? player.Duration : 0;
            }
        }

        public double CurrentPosition
        {
            get
            {
                var player = _player;
                return player != null && player.IsPrepared ? player.CurrentPosition : 0;
            }

            set
            {
                var player = _player;
                if (player != null && player.IsPrepared)
                {
                    OnMain(() => player.SeekTo((int)value));
                }
            }
        }

        public float Volume { get; set; } = 1f;

        public string CurrentLevel
        {
            get
            {
                // The stand-in player has no audio output to measure; levels follow the play state.
                var level = _state == PlayerState.Playing ? Volume : 0f;
                return string.Format("{0}|{0}|{0}", level);
            }
        }

        public async Task Play()
        {
            if (_currentTrack == null)
            {
                await LoadTrack(false, false, true);
                return;
            }

            OnMain(() =>
            {
                var player = _player;
                if (player == null)
                {
                    return;
                }

                player.AutoPlay = true;
                if (player.IsPrepared && !player.IsPlaying)
                {
                    player.Start();
                    SetState(PlayerState.Playing);
                }
            });
        }

        public void Pause()
        {
            OnMain(() =>
            {
                var player = _player;
                if (player == null)
                {
                    return;
                }

                player.AutoPlay = false;
                if (player.IsPlaying)
                {
                    player.Pause();
                }

                if (_currentTrack != null)
                {
                    SetState(PlayerState.Paused);
                }
            });
        }

        public void Stop()
        {
            _request++;
            OnMain(() =>
            {
                ReleasePlayer();
                _currentTrack = null;
                SetState(PlayerState.Stopped);
            });
        }

        public Task SkipNext()
        {
            return LoadTrack(false, false, true);
        }

        public Task SkipPrevious()
        {
            return LoadTrack(true, false, true);
        }

        public Task Restore()
        {
            // The restored track is loaded but not started: playback resumes only when asked.
            return LoadTrack(false, true, false);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _request++;
            OnMain(ReleasePlayer);
        }

        private async Task LoadTrack(bool previous, bool isRestoring, bool play)
        {
            var request = ++_request;
            var args = new TrackEventArgs(previous, isRestoring);
            var handler = PlaybackTrackRequested;
            if (handler != null)
            {
                handler(this, args);
            }

            if (args.Task == null)
            {
                return;
            }

            IPlaylistItem track;
            try
            {
                track = await args.Task.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Fetching the next track failed: {0}", e.Message);
                RaiseError(ErrorState.ServiceIssue, "MP1");
                return;
            }

            if (request != _request || _disposed)
            {
                // A newer skip or a stop came in while this track was fetched.
                return;
            }

            if (track == null)
            {
                Logger.Info(this, "No track to play");
                OnMain(() =>
                {
                    ReleasePlayer();
                    SetState(PlayerState.Stopped);
                });
                return;
            }

            _trackAutoPlay = args.AutoPlay ?? (() => true);
            OnMain(() => StartTrack(track, isRestoring, play, request));
        }

        private void StartTrack(IPlaylistItem track, bool isRestoring, bool play, int request)
        {
            if (request != _request)
            {
                return;
            }

            ReleasePlayer();
            _currentTrack = track;

            var changed = CurrentTrackChanged;
            if (changed != null)
            {
                changed(this, new MediaPlayerEventArgs<IPlaylistItem>(track, isRestoring));
            }

            if (track.Source == null || !track.IsValid)
            {
                RaiseError(ErrorState.StreamFormatInvalid, "MP2");
                return;
            }

            var player = new AndroidMediaPlayer();
            player.AutoPlay = play && AutoPlay && _trackAutoPlay();
            player.Prepared += (s, e) => OnPrepared(player, isRestoring);
            player.Completion += (s, e) => OnCompletion(player);
            player.Error += (s, e) =>
            {
                e.Handled = true;
                OnPlayerError(player, e.What, e.Extra);
            };
            _player = player;

            try
            {
                player.SetTrack(track.Source);
                player.SetVolume(Volume, Volume);
                SetState(PlayerState.Buffering, isRestoring);
                player.PrepareAsync();
            }
            catch (Java.Lang.Exception e)
            {
                Logger.Error(this, "Track could not be opened: {0}", e.Message);
                RaiseError(ErrorState.StreamFormatInvalid, "MP3");
            }
        }

        private void OnPrepared(AndroidMediaPlayer player, bool isRestoring)
        {
            if (player != _player)
            {
                return;
            }

            player.IsPrepared = true;
            if (player.AutoPlay)
            {
                player.Start();
                SetState(PlayerState.Playing, isRestoring);
                var started = PlaybackStarted;
                if (started != null)
                {
                    started(this, EventArgs.Empty);
                }

                RequestCache();
            }
            else
            {
                SetState(PlayerState.Paused, isRestoring);
            }
        }

        private void OnCompletion(AndroidMediaPlayer player)
        {
            if (player != _player)
            {
                return;
            }

            var trackEnd = TrackEnd;
            if (trackEnd != null)
            {
                trackEnd(this, EventArgs.Empty);
            }
        }

        private void OnPlayerError(AndroidMediaPlayer player, MediaError what, int extra)
        {
            if (player != _player)
            {
                return;
            }

            Logger.Error(this, "Media player error {0} ({1})", what, extra);
            ReleasePlayer();
            RaiseError(what == MediaError.ServerDied ? ErrorState.ServiceIssue : ErrorState.UnexpectedPlayerIssue, ((int)what).ToString());
        }

        private void RequestCache()
        {
            // The next track is fetched ahead, so skipping to it does not wait on the network.
            var handler = CacheTrackRequested;
            if (handler == null)
            {
                return;
            }

            var args = new TaskEventArgs<IPlaylistItem>();
            handler(this, args);
            if (args.Task != null)
            {
                args.Task.ContinueWith(t => Logger.Warning(this, "Caching the next track failed: {0}", t.Exception.GetBaseException().Message), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        private void RaiseError(ErrorState state, string code)
        {
            var handler = Error;
            if (handler != null)
            {
                handler(this, new MediaPlayerEventArgs<MediaPlayerError>(new MediaPlayerError { ErrorState = state, Code = code }));
            }
        }

        private void SetState(PlayerState state, bool isRestoring = false)
        {
            if (_state == state)
            {
                return;
            }

            _state = state;
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, new MediaPlayerEventArgs<PlayerState>(state, isRestoring));
            }
        }

        private void ReleasePlayer()
        {
            var player = _player;
            _player = null;
            if (player != null)
            {
                player.Release();
                player.Dispose();
            }
        }

        private void OnMain(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
            }
            else
            {
                _handler.Post(action);
            }
        }
    }
}
