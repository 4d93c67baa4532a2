// Stand-in for Windows.UI.Xaml.DispatcherTimer (Windows Runtime): ticks on the UI thread's queue.
using System;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public class DispatcherTimer : CoreDispatcher.ITimer
    {
        private readonly CoreDispatcher _dispatcher;
        private TimeSpan _due;

        public DispatcherTimer()
        {
            _dispatcher = Window.Current.Dispatcher;
        }

        public TimeSpan Interval { get; set; }

        public bool IsEnabled { get; private set; }

        public event EventHandler<object> Tick;

        TimeSpan CoreDispatcher.ITimer.Due => _due;

        public void Start()
        {
            _due = _dispatcher.Now + Interval;
            IsEnabled = true;
            _dispatcher.AddTimer(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            _dispatcher.RemoveTimer(this);
        }

        void CoreDispatcher.ITimer.Reschedule(TimeSpan now)
        {
            _due = now + (Interval > TimeSpan.Zero ? Interval : TimeSpan.FromMilliseconds(1));
        }

        void CoreDispatcher.ITimer.RaiseTick()
        {
            if (IsEnabled) Tick?.Invoke(this, null);
        }
    }
}
