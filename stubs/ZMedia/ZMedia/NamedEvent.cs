// Stand-in for the native component's ZMedia.NamedEvent: an auto-reset event shared by name (on the phone across the
// app and its background agent; here both run in one process, so the name is looked up in this process).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZMedia
{
    public sealed class NamedEvent : IDisposable
    {
        private static readonly Dictionary<string, Shared> Events = new Dictionary<string, Shared>();

        private readonly Shared _shared;

        public NamedEvent(string name, bool initialState)
        {
            lock (Events)
            {
                if (!Events.TryGetValue(name, out _shared))
                {
                    _shared = new Shared { Signalled = initialState };
                    Events[name] = _shared;
                }
            }

            Name = name;
        }

        private NamedEvent(string name, Shared shared)
        {
            Name = name;
            _shared = shared;
        }

        public string Name { get; private set; }

        public static bool TryOpen(string name, out NamedEvent namedEvent)
        {
            lock (Events)
            {
                Shared shared;
                namedEvent = Events.TryGetValue(name, out shared) ? new NamedEvent(name, shared) : null;
                return namedEvent != null;
            }
        }

        public void Set()
        {
            TaskCompletionSource<bool> waiter = null;
            lock (_shared)
            {
                if (_shared.Waiters.Count > 0)
                {
                    waiter = _shared.Waiters.Dequeue();
                }
                else
                {
                    _shared.Signalled = true;
                }
            }

            if (waiter != null)
            {
                waiter.TrySetResult(true);
            }
        }

        public void Reset()
        {
            lock (_shared)
            {
                _shared.Signalled = false;
            }
        }

        /// <summary>Completes (true) when the event is set; an auto-reset: each Set wakes one waiter.</summary>
        public Task<bool> WaitAsync()
        {
            lock (_shared)
            {
                if (_shared.Signalled)
                {
                    _shared.Signalled = false;
                    return Task.FromResult(true);
                }

                var waiter = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                _shared.Waiters.Enqueue(waiter);
                return waiter.Task;
            }
        }

        public void Dispose()
        {
        }

        private sealed class Shared
        {
            public readonly Queue<TaskCompletionSource<bool>> Waiters = new Queue<TaskCompletionSource<bool>>();
            public bool Signalled;
        }
    }
}
