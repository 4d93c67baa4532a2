using System;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Newtonsoft.Json.Linq;
using Nokia.Music.Droid.Backgroundaudio;
using Nokia.Music.Features;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Client.Droid.Models.Playback
{
    /// <summary>
    /// The app's player: commands go to BackgroundAudioController through the binder held by the
    /// ServiceConnection, and the controller's notices come back through a callback and update
    /// PlayerDetails. Commands given before the service is bound wait for the connection.
    /// </summary>
    public class AndroidPlayerProcess : Nokia.Music.Features.Player.IPlayerProcess
    {
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(30);

        private readonly ServiceConnection _connection;
        private readonly PlayerCallback _callback;
        private PlayerDetails _playerDetails;
        private IPlayable _currentPlayable;

        public AndroidPlayerProcess(ServiceConnection connection)
        {
            _connection = connection ?? new ServiceConnection();
            _callback = new PlayerCallback(this);
            _connection.Connected += (sender, e) => RegisterCallback();
            if (_connection.IsConnected)
            {
                RegisterCallback();
            }
        }

        public event Action<PlayerState> PlayerStateChanged;

        public event Action<ErrorServiceEventArgs> ErrorOccured;

        public IPlayerDetails PlayerDetails
        {
            get { return Details; }
        }

        public IPlayable CurrentPlayable
        {
            get { return _currentPlayable; }
        }

        private PlayerDetails Details
        {
            get { return _playerDetails ?? (_playerDetails = new PlayerDetails(Mvx.Resolve<IDispatcher>())); }
        }

        public async Task<bool> Launch(IPlayable playable)
        {
            var proxy = await ConnectedAsync();
            _currentPlayable = playable;
            return proxy.Launch(playable.ToJson().ToString(Newtonsoft.Json.Formatting.None));
        }

        public async Task Stop()
        {
            (await ConnectedAsync()).Stop();
        }

        public async Task Pause()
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

        public async Task<long> GetCurrentPlayPosition()
        {
            return (await ConnectedAsync()).GetCurrentPlayPosition();
        }

        public async Task Restore()
        {
            (await ConnectedAsync()).Restore();
        }

        public async Task RefreshAccountState()
        {
            (await ConnectedAsync()).RefreshAccountState();
        }

        public string GetLogContent()
        {
            // The log is read only when the service is already bound: this call cannot wait.
            var proxy = _connection.PlayerProcess;
            return proxy != null ? proxy.GetLogContent() : string.Empty;
        }

        private async Task<Nokia.Music.Droid.Backgroundaudio.IPlayerProcess> ConnectedAsync()
        {
            var connected = _connection.WaitForPlayerProcessAsync();
            if (await Task.WhenAny(connected, Task.Delay(ConnectTimeout)).ConfigureAwait(false) != connected)
            {
                throw new TimeoutException("The playback service did not connect");
            }

            return await connected.ConfigureAwait(false);
        }

        private void RegisterCallback()
        {
            var proxy = _connection.PlayerProcess;
            if (proxy == null)
            {
                return;
            }

            proxy.RegisterCallBack(_callback);
        }

        private void ToUi(Action action)
        {
            Mvx.Resolve<IDispatcher>().ToUi(action);
        }

        private void OnPlayerStateChanged(int state)
        {
            var playerState = (PlayerState)state;
            ToUi(() =>
            {
                Details.PlayerState = playerState;
                var handler = PlayerStateChanged;
                if (handler != null)
                {
                    handler(playerState);
                }
            });
        }

        private void OnPlayerDetailsChanged(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            ToUi(() => Details.Parse(json));
        }

        private void OnPlayerPlayable(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            try
            {
                _currentPlayable = Mvx.Resolve<IPlayableFactory>().Build(JObject.Parse(json));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Playable from the playback service could not be read: {0}", e.Message);
            }
        }

        private void OnError(int errorType, string errorCode, bool isFatal)
        {
            var args = new ErrorServiceEventArgs((ErrorState)errorType, errorCode, isFatal);
            ToUi(() =>
            {
                Details.ErrorState = args.ErrorState;
                Details.ErrorCode = args.ErrorCode;
                var handler = ErrorOccured;
                if (handler != null)
                {
                    handler(args);
                }
            });
        }

        private class PlayerCallback : IBackgroundAudioServiceCallbackStub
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
            }

            public override void NotifySwappedToOfflineMix()
            {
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
            }
        }
    }
}
