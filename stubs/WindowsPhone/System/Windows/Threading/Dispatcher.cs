// Stand-in for Silverlight's System.Windows.Threading.Dispatcher: the single UI thread's work queue (with timers), pumped by the
// launcher (StandIn.WindowsPhone.PhoneHost) or by whoever runs the UI thread.
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly object _gate = new object();
        private readonly Queue<DispatcherOperation> _queue = new Queue<DispatcherOperation>();
        private readonly List<DispatcherTimer> _timers = new List<DispatcherTimer>();
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private Thread _thread;

        internal Dispatcher(Thread thread)
        {
            _thread = thread;
        }

        internal Thread Thread => _thread;

        /// <summary>Moves the UI thread to the calling thread (the launcher's thread).</summary>
        internal void TakeOver()
        {
            _thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
        }

        public bool CheckAccess() => Thread.CurrentThread == _thread;

        public DispatcherOperation BeginInvoke(Action a)
        {
            return Enqueue(new DispatcherOperation(a ?? throw new ArgumentNullException(nameof(a)), null));
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            return Enqueue(new DispatcherOperation(d ?? throw new ArgumentNullException(nameof(d)), args));
        }

        private DispatcherOperation Enqueue(DispatcherOperation operation)
        {
            lock (_gate)
            {
                _queue.Enqueue(operation);
                Monitor.PulseAll(_gate);
            }
            return operation;
        }

        internal TimeSpan Now => _clock.Elapsed;

        internal void AddTimer(DispatcherTimer timer)
        {
            lock (_gate)
            {
                if (!_timers.Contains(timer)) _timers.Add(timer);
                Monitor.PulseAll(_gate);
            }
        }

        internal void RemoveTimer(DispatcherTimer timer)
        {
            lock (_gate) _timers.Remove(timer);
        }

        /// <summary>Runs one queued operation or due timer tick. Returns false when nothing was ready.</summary>
        internal bool RunOne() => RunOneKind() != 0;

        /// <summary>Runs one queued operation (1) or due timer tick (2); 0 when nothing was ready.</summary>
        private int RunOneKind()
        {
            DispatcherOperation operation = null;
            DispatcherTimer due = null;
            lock (_gate)
            {
                if (_queue.Count > 0)
                {
                    operation = _queue.Dequeue();
                }
                else
                {
                    var now = Now;
                    foreach (var timer in _timers)
                    {
                        if (timer.Due <= now && (due == null || timer.Due < due.Due)) due = timer;
                    }
                    due?.Reschedule(now);
                }
            }
            if (operation == null && due == null) return 0;
            try
            {
                if (operation != null) operation.Run();
                else due.RaiseTick();
            }
            catch (Exception ex)
            {
                var inner = ex is TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : ex;
                StandIn.WindowsPhone.PhoneHost.ReportUnhandled(inner);
            }
            return operation != null ? 1 : 2;
        }

        /// <summary>Waits (up to <paramref name="timeout"/>) for work to be queued or a timer to fall due.</summary>
        internal void WaitForWork(TimeSpan timeout)
        {
            lock (_gate)
            {
                if (_queue.Count > 0) return;
                var now = Now;
                foreach (var timer in _timers)
                {
                    var untilDue = timer.Due - now;
                    if (untilDue < timeout) timeout = untilDue;
                }
                if (timeout > TimeSpan.Zero) Monitor.Wait(_gate, timeout);
            }
        }

        /// <summary>Runs everything ready now (not waiting for future timers).</summary>
        internal void RunPending(int limit = 100000)
        {
            while (limit-- > 0 && RunOne())
            {
            }
        }

        /// <summary>Runs work for a while (timers included).</summary>
        internal void RunFor(TimeSpan time)
        {
            var end = Now + time;
            while (Now < end)
            {
                if (!RunOne()) WaitForWork(end - Now);
            }
        }

        /// <summary>Runs work until no queued operation has run for <paramref name="idle"/> (timer ticks run but do not count as
        /// activity, so a fast timer does not hold the launcher), or <paramref name="max"/> has passed.</summary>
        internal void RunUntilIdle(TimeSpan idle, TimeSpan max)
        {
            var end = Now + max;
            var lastWork = Now;
            while (Now < end)
            {
                int kind = RunOneKind();
                if (kind == 1)
                {
                    lastWork = Now;
                    continue;
                }
                if (kind == 2 && Now - lastWork < idle) continue;
                var quietFor = Now - lastWork;
                if (quietFor >= idle) return;
                var wait = idle - quietFor;
                if (end - Now < wait) wait = end - Now;
                WaitForWork(wait);
            }
        }

        /// <summary>Runs the UI thread's work until <paramref name="done"/> says so (for code that waits on the UI thread).</summary>
        internal void RunUntil(Func<bool> done, TimeSpan max)
        {
            var end = Now + max;
            while (!done() && Now < end)
            {
                if (!RunOne()) WaitForWork(TimeSpan.FromMilliseconds(20));
            }
        }
    }
}
