using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// The app's connection to BackgroundAudioController: once the service is bound it holds the
    /// IPlayerProcess proxy over the service's binder. Callers that need the proxy before the
    /// service is bound wait for it with WaitForPlayerProcessAsync.
    /// </summary>
    public class ServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private TaskCompletionSource<IPlayerProcess> _connected = new TaskCompletionSource<IPlayerProcess>();

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        /// <summary>
        /// The proxy of the bound service, or null while it is not bound.
        /// </summary>
        public IPlayerProcess PlayerProcess { get; private set; }

        public bool IsConnected
        {
            get { return PlayerProcess != null; }
        }

        public Task<IPlayerProcess> WaitForPlayerProcessAsync()
        {
            return _connected.Task;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            PlayerProcess = IPlayerProcessStub.AsInterface(service);
            _connected.TrySetResult(PlayerProcess);
            var handler = Connected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            PlayerProcess = null;
            if (_connected.Task.IsCompleted)
            {
                _connected = new TaskCompletionSource<IPlayerProcess>();
            }

            var handler = Disconnected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
