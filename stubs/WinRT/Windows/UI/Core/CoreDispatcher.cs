// Stand-in for Windows.UI.Core.CoreDispatcher (Windows Runtime): the UI thread's work queue (priority
// order) with the XAML DispatcherTimers. The launcher makes its own thread the UI thread (TakeOver)
// and runs the queue between commands (StandIn.WinRT.WinRtHost); until then, or without a launcher,
// a background thread runs it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Core
{
    public sealed class CoreDispatcher
    {
        private readonly object gate = new object();
        private readonly Queue<Action>[] queues = { new Queue<Action>(), new Queue<Action>(), new Queue<Action>() };
        private readonly List<ITimer> timers = new List<ITimer>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private Thread thread;
        private bool takenOver;

        internal CoreDispatcher()
        {
        }

        /// <summary>A timer the queue runs (Windows.UI.Xaml.DispatcherTimer).</summary>
        internal interface ITimer
        {
            TimeSpan Due { get; }

            void Reschedule(TimeSpan now);

            void RaiseTick();
        }

        /// <summary>Host hook: called with an exception that UI work did not handle (default: written to standard error).</summary>
        public static Action<Exception> UnhandledException { get; set; }

        public bool HasThreadAccess
        {
            get
            {
                this.EnsureThread();
                return Thread.CurrentThread == this.thread;
            }
        }

        internal TimeSpan Now
        {
            get { return this.clock.Elapsed; }
        }

        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
        {
            if (agileCallback == null)
            {
                throw new ArgumentNullException("agileCallback");
            }

            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            this.Enqueue(priority, () =>
            {
                try
                {
                    agileCallback();
                    done.TrySetResult(true);
                }
                catch (Exception ex)
                {
                    done.TrySetException(ex);
                    throw;
                }
            });
            return AsyncInfo.Run(token => (Task)done.Task);
        }

        /// <summary>Host hook: makes the calling thread the UI thread; the host then runs the queue (RunUntilIdle, RunFor, RunUntil).</summary>
        public void TakeOver()
        {
            lock (this.gate)
            {
                this.takenOver = true;
                this.thread = Thread.CurrentThread;
                Monitor.PulseAll(this.gate);
            }

            SynchronizationContext.SetSynchronizationContext(new CoreDispatcherSynchronizationContext(this));
        }

        /// <summary>Host hook: runs the function on the UI thread and returns its result (at once when already on it).</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (this.HasThreadAccess)
            {
                return function();
            }

            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            this.Enqueue(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    done.TrySetResult(function());
                }
                catch (Exception ex)
                {
                    done.TrySetException(ex);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Queues work at normal priority (for the XAML stand-in's own use).</summary>
        internal void BeginInvoke(Action work)
        {
            this.Enqueue(CoreDispatcherPriority.Normal, work);
        }

        internal void Enqueue(CoreDispatcherPriority priority, Action work)
        {
            this.EnsureThread();
            lock (this.gate)
            {
                this.queues[priority == CoreDispatcherPriority.High ? 0 : priority == CoreDispatcherPriority.Normal ? 1 : 2].Enqueue(work);
                Monitor.PulseAll(this.gate);
            }
        }

        internal void AddTimer(ITimer timer)
        {
            this.EnsureThread();
            lock (this.gate)
            {
                if (!this.timers.Contains(timer))
                {
                    this.timers.Add(timer);
                }

                Monitor.PulseAll(this.gate);
            }
        }

        internal void RemoveTimer(ITimer timer)
        {
            lock (this.gate)
            {
                this.timers.Remove(timer);
            }
        }

        /// <summary>Runs one queued item or due timer tick. Returns false when nothing was ready.</summary>
        public bool RunOne()
        {
            Action work = null;
            ITimer due = null;
            lock (this.gate)
            {
                foreach (var queue in this.queues)
                {
                    if (queue.Count > 0)
                    {
                        work = queue.Dequeue();
                        break;
                    }
                }

                if (work == null)
                {
                    var now = this.Now;
                    foreach (var timer in this.timers)
                    {
                        if (timer.Due <= now && (due == null || timer.Due < due.Due))
                        {
                            due = timer;
                        }
                    }

                    if (due != null)
                    {
                        due.Reschedule(now);
                    }
                }
            }

            if (work == null && due == null)
            {
                return false;
            }

            try
            {
                if (work != null)
                {
                    work();
                }
                else
                {
                    due.RaiseTick();
                }
            }
            catch (Exception ex)
            {
                Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
            }

            return true;
        }

        /// <summary>Runs the queue for a while (timers included).</summary>
        public void RunFor(TimeSpan time)
        {
            var end = this.Now + time;
            while (this.Now < end)
            {
                if (!this.RunOne())
                {
                    this.WaitForWork(end - this.Now);
                }
            }
        }

        /// <summary>Runs the queue until nothing has happened for <paramref name="idle"/>, or <paramref name="max"/> has passed.</summary>
        public void RunUntilIdle(TimeSpan idle, TimeSpan max)
        {
            var end = this.Now + max;
            var lastWork = this.Now;
            while (this.Now < end)
            {
                if (this.RunOne())
                {
                    lastWork = this.Now;
                    continue;
                }

                var quiet = this.Now - lastWork;
                if (quiet >= idle)
                {
                    return;
                }

                var wait = idle - quiet;
                if (end - this.Now < wait)
                {
                    wait = end - this.Now;
                }

                this.WaitForWork(wait);
            }
        }

        /// <summary>Runs the queue until <paramref name="done"/> says so, or <paramref name="max"/> has passed.</summary>
        public void RunUntil(Func<bool> done, TimeSpan max)
        {
            var end = this.Now + max;
            while (!done() && this.Now < end)
            {
                if (!this.RunOne())
                {
                    this.WaitForWork(TimeSpan.FromMilliseconds(20));
                }
            }
        }

        internal static void Report(Exception ex)
        {
            var handler = UnhandledException;
            if (handler != null)
            {
                handler(ex);
            }
            else
            {
                Console.Error.WriteLine("[unhandled] " + ex);
            }
        }

        private void WaitForWork(TimeSpan timeout)
        {
            lock (this.gate)
            {
                foreach (var queue in this.queues)
                {
                    if (queue.Count > 0)
                    {
                        return;
                    }
                }

                var now = this.Now;
                foreach (var timer in this.timers)
                {
                    var untilDue = timer.Due - now;
                    if (untilDue < timeout)
                    {
                        timeout = untilDue;
                    }
                }

                if (timeout > TimeSpan.Zero)
                {
                    Monitor.Wait(this.gate, timeout);
                }
            }
        }

        /// <summary>Until a host takes the queue over, a background thread runs it.</summary>
        private void EnsureThread()
        {
            if (this.thread != null)
            {
                return;
            }

            lock (this.gate)
            {
                if (this.thread != null)
                {
                    return;
                }

                this.thread = new Thread(this.Pump) { IsBackground = true, Name = "UI thread" };
                this.thread.Start();
            }
        }

        private void Pump()
        {
            SynchronizationContext.SetSynchronizationContext(new CoreDispatcherSynchronizationContext(this));
            while (true)
            {
                lock (this.gate)
                {
                    if (this.takenOver)
                    {
                        return;
                    }
                }

                if (!this.RunOne())
                {
                    this.WaitForWork(TimeSpan.FromMilliseconds(100));
                }
            }
        }
    }
}
