/*
 * Invokes a callback on a background loop once per interval until a maximum duration passes, then
 * raises TimedOut. Start records its arguments so that Resume can start again with the same ones,
 * and each Start increments a generation so that older loops exit after their next delay. Stop
 * clears _run so the loop ends without TimedOut, and Dispose makes it return at the next tick.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities.Timers
{
    public sealed class PoleTimer : IPoleTimer
    {
        //Constructors
        public PoleTimer(IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            _dispatcher = dispatcher;
        }

        public void Dispose()
        {
            _run = false;
            _disposed = true;
        }

        public event EventHandler TimedOut;

        public void Start(TimeSpan maxDuration, TimeSpan interval, Action callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            _maxDuration = maxDuration;
            _interval = interval;
            _callback = callback;

            // The deadline is fixed when Start runs; Resume calls Start, so it sets a fresh
            // deadline measured from the current time.
            var finishTime = DateTime.UtcNow.Add(maxDuration);

            _disposed = false;
            _run = true;
            var generation = ++_generation;

            _dispatcher.ToBackground(async () =>
            {
                do
                {
                    await Task.Delay(interval).ConfigureAwait(false);
                    // A loop from an earlier Start sees a newer generation and returns here
                    // without calling back.
                    if (_disposed || generation != _generation)
                    {
                        return;
                    }

                    if (_run)
                    {
                        callback.Invoke();
                    }
                } while (_run && DateTime.UtcNow < finishTime);

                // With maxDuration 10s and interval 3s, callbacks run at about 3, 6, 9 and 12
                // seconds, then TimedOut is raised because the deadline has passed and the timer
                // was not stopped.
                if (DateTime.UtcNow > finishTime && _run)
                {
                    var handler = TimedOut;
                    // Raised on the background loop with null event arguments.
                    if (handler != null) handler(this, null);
                }
            });
        }

        public void Resume()
        {
            // Calling Resume before any Start passes a null callback, which makes Start throw
            // ArgumentNullException.
            Start(_maxDuration, _interval, _callback);
        }

        public void Stop()
        {
            _run = false;
        }
        #region private members
        private readonly IDispatcher _dispatcher;
        private bool _disposed;
        private bool _run;
        private TimeSpan _maxDuration;
        private TimeSpan _interval;
        private Action _callback;
        private int _generation;
        #endregion
    }
}
