using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.Services;
using GarvaTo.Features;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Droid.Proxies
{
    /// <summary>
    /// The app's player: commands go to AndroidPlaybackService in the background audio process
    /// through its binder, and the service's notices (state, track details, errors) come back
    /// through a callback and update PlayerDetails. Commands given before the service is bound
    /// wait for the connection.
    /// </summary>
    public class AndroidPlayerProcess : GarvaTo.Features.Player.IPlayerProcess
    {
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(30);

        private readonly IPlayableFactory _playableFactory;
        private readonly IDispatcher _dispatcher;
        private readonly PlayerDetails _playerDetails = new PlayerDetails();
        private readonly PlayerCallback _callback;
        private readonly BoundedServiceConnection _connection = new BoundedServiceConnection();
        private TaskCompletionSource<IPlayerProcessProxy> _connected = new TaskCompletionSource<IPlayerProcessProxy>();
        private IPlayable _currentPlayable;

        public AndroidPlayerProcess(IPlayableFactory playableFactory, IDispatcher dispatcher)
        {
            _playableFactory = playableFactory;
            _dispatcher = dispatcher;
            _callback = new PlayerCallback(this);
            _connection.ServiceConnected += OnServiceConnected;
            _connection.ServiceDisconnected += OnServiceDisconnected;

            var context = Application.Context;
            context.BindService(new Intent(context, typeof(AndroidPlaybackService)), _connection, Bind.AutoCreate);
        }

        public event Action<PlayerState> PlayerStateChanged;

        public event Action<ErrorServiceEventArgs> ErrorOccured;

        public IPlayerDetails PlayerDetails
        {
            get { return _playerDetails; }
        }

        public IPlayable CurrentPlayable
        {
            get { return _currentPlayable; }
        }

        public async Task<bool> Launch(IPlayable playable, IPlayable offlineMix = null)
        {
            var proxy = await ConnectedAsync();
            _currentPlayable = playable;
            return proxy.Launch(playable.ToJson().ToString(Newtonsoft.Json.Formatting.None), offlineMix != null ? offlineMix.ToJson().ToString(Newtonsoft.Json.Formatting.None) : null);
        }

        public async Task Stop()
        {
            (await ConnectedAsync()).Stop();
        }

        public async Task Pause(bool autoPause = false)
        {
            (await ConnectedAsync()).Pause();
        }

        public async Task Play()
        {
            (await ConnectedAsync()).Play();
        }

        public async Task SkipForward()
        {
            (await ConnectedAsync()).SkipForward();
        }

        public async Task SkipBackward()
        {
            (await ConnectedAsync()).SkipBackward();
        }

        public async Task ReStart()
        {
            (await ConnectedAsync()).ReStart();
        }

        public async Task<long> GetCurrentPlayPosition()
        {
            return (await ConnectedAsync()).GetCurrentPlayPosition();
        }

        public async Task<string> GetCurrentLevels()
        {
            return (await ConnectedAsync()).GetCurrentLevels();
        }

        public async Task Restore()
        {
            (await ConnectedAsync()).Restore();
        }

        public async Task RefreshAccountState()
        {
            (await ConnectedAsync()).RefreshAccountState();
        }

        public async Task RefreshConfiguration()
        {
            (await ConnectedAsync()).RefreshConfiguration();
        }

        public string GetLogContent()
        {
            // The log is read only when the service is already bound: this call cannot wait.
            var proxy = CurrentProxy;
            return proxy != null ? proxy.GetLogContent() : string.Empty;
        }

        public async Task ForceRefresh(bool newSession = false)
        {
            (await ConnectedAsync()).RefreshPlaylistProvider(newSession);
        }

        public async void PrefetchPlaylist(IPlayable playable)
        {
            try
            {
                (await ConnectedAsync()).PrefetchPlaylist(playable.ToJson().ToString(Newtonsoft.Json.Formatting.None));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Prefetch failed: {0}", e.Message);
            }
        }

        public async void SourceChanged()
        {
            try
            {
                (await ConnectedAsync()).SourceChanged();
            }
            catch (Exception e)
            {
                Logger.Warning(this, "SourceChanged failed: {0}", e.Message);
            }
        }

        private IPlayerProcessProxy CurrentProxy
        {
            get
            {
                var connected = _connected.Task;
                return connected.Status == TaskStatus.RanToCompletion ? connected.Result : null;
            }
        }

        private async Task<IPlayerProcessProxy> ConnectedAsync()
        {
            var connected = _connected.Task;
            if (await Task.WhenAny(connected, Task.Delay(ConnectTimeout)).ConfigureAwait(false) != connected)
            {
                throw new TimeoutException("The playback service did not connect");
            }

            return await connected.ConfigureAwait(false);
        }

        private void OnServiceConnected(object sender, ServiceEventArgs e)
        {
            var proxy = IPlayerProcessProxyStub.AsInterface(e.Binder);

            // The service reports to one callback: the app's. A player made inside the playback
            // process itself (by the shared registrations) only sends commands.
            if (!AndroidSetup.InPlaybackProcess)
            {
                proxy.RegisterCallBack(_callback);
            }

            _connected.TrySetResult(proxy);
        }

        private void OnServiceDisconnected(object sender, EventArgs e)
        {
            Logger.Warning(this, "Playback service disconnected");
            if (_connected.Task.IsCompleted)
            {
                _connected = new TaskCompletionSource<IPlayerProcessProxy>();
            }
        }

        private void OnPlayerStateChanged(int state)
        {
            var playerState = (PlayerState)state;
            _dispatcher.ToUi(() =>
            {
                _playerDetails.PlayerState = playerState;
                var handler = PlayerStateChanged;
                if (handler != null)
                {
                    handler(playerState);
                }
            });
        }

        private void OnPlayerDetailsChanged(string json)
        {
            _dispatcher.ToUi(() =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }

                _playerDetails.Parse(json);
            });
        }

        private void OnNextTrackArtworkChanged(string json)
        {
            _dispatcher.ToUi(() => _playerDetails.TrackArtworkUpdated(json));
        }

        private void OnSwappedToOfflineMix()
        {
            _dispatcher.ToUi(() => _playerDetails.SwappedToOfflineMix());
        }

        private void OnPlayerPlayable(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            try
            {
                _currentPlayable = _playableFactory.Build(JObject.Parse(json));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Playable from the playback service could not be read: {0}", e.Message);
            }
        }

        private void OnError(int errorType, string errorCode, bool isFatal)
        {
            var args = new ErrorServiceEventArgs((ErrorState)errorType, errorCode, isFatal);
            _dispatcher.ToUi(() =>
            {
                _playerDetails.ErrorState = args.ErrorState;
                _playerDetails.ErrorCode = args.ErrorCode;
                var handler = ErrorOccured;
                if (handler != null)
                {
                    handler(args);
                }
            });
        }

        private void OnBpmChanged(int bpm)
        {
            _dispatcher.ToUi(() => _playerDetails.Bpm = bpm);
        }

        private class PlayerCallback : IPlayerProcessProxyCallbackStub
        {
            private readonly AndroidPlayerProcess _owner;

            public PlayerCallback(AndroidPlayerProcess owner)
            {
                _owner = owner;
            }

            public override void NotifyPlayerStateChanged(int state)
            {
                _owner.OnPlayerStateChanged(state);
            }

            public override void NotifyNextTrackArtworkChanged(string json)
            {
                _owner.OnNextTrackArtworkChanged(json);
            }

            public override void NotifySwappedToOfflineMix()
            {
                _owner.OnSwappedToOfflineMix();
            }

            public override void NotifyPlayerDetailsChanged(string json)
            {
                _owner.OnPlayerDetailsChanged(json);
            }

            public override void NotifyPlayerPlayable(string json)
            {
                _owner.OnPlayerPlayable(json);
            }

            public override void NotifyError(int errorType, string errorCode, bool isFatal)
            {
                _owner.OnError(errorType, errorCode, isFatal);
            }

            public override void NotifyBpmChanged(int bpm)
            {
                _owner.OnBpmChanged(bpm);
            }
        }
    }
}
