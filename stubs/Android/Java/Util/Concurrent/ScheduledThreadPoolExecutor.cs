// Stand-in for java.util.concurrent.ScheduledThreadPoolExecutor over .NET timers and the thread pool.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Java.Util.Concurrent
{
    public class ScheduledThreadPoolExecutor : Java.Lang.Object
    {
        private readonly List<Future> _futures = new List<Future>();
        private bool _shutdown;

        public ScheduledThreadPoolExecutor(int corePoolSize)
        {
        }

        public bool IsShutdown
        {
            get { return _shutdown; }
        }

        public IScheduledFuture Schedule(Java.Lang.IRunnable command, long delay, TimeUnit unit)
        {
            return Start(command, unit.ToTimeSpan(delay), Timeout.InfiniteTimeSpan);
        }

        public IScheduledFuture ScheduleAtFixedRate(Java.Lang.IRunnable command, long initialDelay, long period, TimeUnit unit)
        {
            return Start(command, unit.ToTimeSpan(initialDelay), unit.ToTimeSpan(period));
        }

        public IScheduledFuture ScheduleWithFixedDelay(Java.Lang.IRunnable command, long initialDelay, long delay, TimeUnit unit)
        {
            return Start(command, unit.ToTimeSpan(initialDelay), unit.ToTimeSpan(delay));
        }

        public IFuture Submit(Java.Lang.IRunnable task)
        {
            return Start(task, TimeSpan.Zero, Timeout.InfiniteTimeSpan);
        }

        public void Execute(Java.Lang.IRunnable command)
        {
            Start(command, TimeSpan.Zero, Timeout.InfiniteTimeSpan);
        }

        private Future Start(Java.Lang.IRunnable command, TimeSpan delay, TimeSpan period)
        {
            if (_shutdown) throw new RejectedExecutionException("executor has been shut down");
            var future = new Future(command, delay, period);
            lock (_futures)
            {
                _futures.Add(future);
            }
            return future;
        }

        public void Shutdown()
        {
            _shutdown = true;
        }

        public IList<Java.Lang.IRunnable> ShutdownNow()
        {
            _shutdown = true;
            lock (_futures)
            {
                foreach (var future in _futures) future.Cancel(true);
                _futures.Clear();
            }
            return new List<Java.Lang.IRunnable>();
        }

        private sealed class Future : Java.Lang.Object, IScheduledFuture
        {
            private readonly Timer _timer;
            private readonly bool _periodic;
            private int _running;

            public Future(Java.Lang.IRunnable command, TimeSpan delay, TimeSpan period)
            {
                _periodic = period != Timeout.InfiniteTimeSpan;
                _timer = new Timer(_ =>
                {
                    if (IsCancelled || Interlocked.Exchange(ref _running, 1) == 1) return;
                    try
                    {
                        StandIn.Android.AndroidHost.RunGuarded(command.Run);
                    }
                    finally
                    {
                        Interlocked.Exchange(ref _running, 0);
                        if (!_periodic) IsDone = true;
                    }
                }, null, delay, period);
            }

            public bool IsCancelled { get; private set; }

            public bool IsDone { get; private set; }

            public bool Cancel(bool mayInterruptIfRunning)
            {
                if (IsDone) return false;
                IsCancelled = true;
                IsDone = true;
                _timer.Dispose();
                return true;
            }

            public Java.Lang.Object Get()
            {
                return null;
            }
        }
    }
}
