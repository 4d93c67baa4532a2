// Stand-in support: the main (UI) thread's message queue, which every Android process of the app shares here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace StandIn.Android
{
    public static class UiQueue
    {
        private sealed class Item
        {
            public long Due;
            public long Sequence;
            public Action Action;
            public object Owner;
            public object Token;
        }

        private static readonly object Gate = new object();
        private static readonly List<Item> Items = new List<Item>();
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static long _sequence;
        private static int _uiThreadId = -1;

        /// <summary>Milliseconds of the queue's clock when the last item that was not a timer ran.</summary>
        public static long LastWorkAt { get; private set; }

        public static long Now
        {
            get { return Clock.ElapsedMilliseconds; }
        }

        public static void BecomeUiThread()
        {
            _uiThreadId = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
        }

        public static bool IsUiThread
        {
            get { return _uiThreadId == -1 || Thread.CurrentThread.ManagedThreadId == _uiThreadId; }
        }

        public static void Post(Action action, TimeSpan delay, object owner = null, object token = null)
        {
            lock (Gate)
            {
                Items.Add(new Item { Due = Now + (long)delay.TotalMilliseconds, Sequence = ++_sequence, Action = action, Owner = owner, Token = token ?? action });
                Monitor.PulseAll(Gate);
            }
        }

        public static void Remove(object owner, object token)
        {
            lock (Gate)
            {
                Items.RemoveAll(item => item.Owner == owner && (token == null || Equals(item.Token, token)));
            }
        }

        public static int PendingCount
        {
            get
            {
                lock (Gate)
                {
                    return Items.Count;
                }
            }
        }

        /// <summary>Runs one due item; waits up to <paramref name="wait"/> for one. Returns false if none ran.</summary>
        public static bool RunOne(TimeSpan wait)
        {
            Item next = null;
            long deadline = Now + (long)wait.TotalMilliseconds;
            lock (Gate)
            {
                while (true)
                {
                    Item first = null;
                    foreach (var item in Items)
                    {
                        if (first == null || item.Due < first.Due || (item.Due == first.Due && item.Sequence < first.Sequence)) first = item;
                    }
                    long now = Now;
                    if (first != null && first.Due <= now)
                    {
                        Items.Remove(first);
                        next = first;
                        break;
                    }
                    long until = Math.Min(deadline, first != null ? first.Due : deadline);
                    if (until <= now) return false;
                    Monitor.Wait(Gate, (int)Math.Max(1, until - now));
                    if (Now >= deadline && (first == null || first.Due > Now))
                    {
                        // loop once more to pick a due item, then give up
                        bool any = false;
                        foreach (var item in Items) if (item.Due <= Now) any = true;
                        if (!any) return false;
                    }
                }
            }
            AndroidHost.RunGuarded(next.Action);
            LastWorkAt = Now;
            return true;
        }

        /// <summary>Runs queued work until nothing has run for <paramref name="idle"/>, at most <paramref name="max"/>.</summary>
        public static void Settle(TimeSpan idle, TimeSpan max)
        {
            long end = Now + (long)max.TotalMilliseconds;
            long lastRun = Now;
            while (Now < end)
            {
                if (RunOne(TimeSpan.FromMilliseconds(20)))
                {
                    lastRun = Now;
                }
                else if (Now - lastRun >= idle.TotalMilliseconds && !BackgroundWork.IsBusy)
                {
                    return;
                }
            }
        }

        /// <summary>Runs queued work for the given time.</summary>
        public static void RunFor(TimeSpan time)
        {
            long end = Now + (long)time.TotalMilliseconds;
            while (Now < end)
            {
                RunOne(TimeSpan.FromMilliseconds(Math.Max(1, end - Now)));
            }
        }

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                UiQueue.Post(() => d(state), TimeSpan.Zero);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    UiQueue.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, TimeSpan.Zero);
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
