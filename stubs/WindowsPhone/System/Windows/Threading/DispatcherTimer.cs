// Stand-in for Silverlight's System.Windows.Threading.DispatcherTimer (ticks run on the UI queue when it is pumped).
namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private readonly Dispatcher _dispatcher;
        private TimeSpan _interval;

        public DispatcherTimer()
        {
            _dispatcher = Deployment.Current.Dispatcher;
        }

        public TimeSpan Interval
        {
            get => _interval;
            set
            {
                _interval = value;
                if (IsEnabled) Due = _dispatcher.Now + value;
            }
        }

        public bool IsEnabled { get; private set; }

        internal TimeSpan Due { get; private set; }

        public event EventHandler Tick;

        public void Start()
        {
            Due = _dispatcher.Now + _interval;
            IsEnabled = true;
            _dispatcher.AddTimer(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            _dispatcher.RemoveTimer(this);
        }

        internal void Reschedule(TimeSpan now)
        {
            var step = _interval > TimeSpan.FromMilliseconds(1) ? _interval : TimeSpan.FromMilliseconds(1);
            Due = now + step;
        }

        internal void RaiseTick()
        {
            if (IsEnabled) Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
