// Stand-in for Windows.System.Threading.ThreadPoolTimer (Windows Runtime); hands on to System.Threading.Timer.
using System;

namespace Windows.System.Threading
{
    public sealed class ThreadPoolTimer
    {
        private readonly global::System.Threading.Timer timer;

        private ThreadPoolTimer(TimerElapsedHandler handler, TimeSpan delay, TimeSpan period)
        {
            this.Delay = delay;
            this.Period = period;
            this.timer = new global::System.Threading.Timer(state => handler(this), null, global::System.Threading.Timeout.InfiniteTimeSpan, global::System.Threading.Timeout.InfiniteTimeSpan);
            this.timer.Change(delay, period == TimeSpan.Zero ? global::System.Threading.Timeout.InfiniteTimeSpan : period);
        }

        public TimeSpan Delay { get; private set; }

        public TimeSpan Period { get; private set; }

        public static ThreadPoolTimer CreateTimer(TimerElapsedHandler handler, TimeSpan delay)
        {
            return new ThreadPoolTimer(handler, delay, TimeSpan.Zero);
        }

        public void Cancel()
        {
            this.timer.Dispose();
        }
    }
}
