/*
 * Runs a callback after a delay, once or repeatedly, on a background task.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Utilities.Timers
{
    public sealed class TimedEvent : ITimedEvent, IDisposable
    {
        private readonly IDispatcher _dispatcher;
        private bool _disposed;
        private bool _looping;
        /// <summary>
        /// Each Start increments this counter, and a running loop exits when the value it captured
        /// no longer matches, so restarting cancels the earlier loop.
        /// </summary>
        private int _generation;

        public TimedEvent(IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            _dispatcher = dispatcher;
        }

        public void Dispose()
        {
            _looping = false;
            _disposed = true;
        }

        public void Start(TimeSpan interval, Action callback, bool looping = false)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            // Start clears the disposed flag, so a disposed instance can be started again.
            _disposed = false;
            _looping = looping;
            var generation = ++_generation;

            _dispatcher.ToBackground(async () =>
            {
                do
                {
                    // ConfigureAwait(false) means the callback is not marshalled back to the
                    // captured context after the delay.
                    await Task.Delay(interval).ConfigureAwait(false);
                    // The check runs after each delay, so Dispose or a newer Start suppresses a
                    // callback that is still pending.
                    if (_disposed || generation != _generation)
                    {
                        break;
                    }

                    callback();
                }
                while (_looping);
            });
        }

        public void Stop()
        {
            // Stop only ends looping: a delay that is already running still fires the callback
            // once, unlike Dispose, which suppresses it.
            _looping = false;
        }
    }
}
