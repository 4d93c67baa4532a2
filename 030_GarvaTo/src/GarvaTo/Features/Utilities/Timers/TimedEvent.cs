using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Allows the task corresponding to a call to <see cref="ITimedEvent.Start" /> to be stopped. 
    /// </summary>
    public sealed class TimedEvent : ITimedEvent
    {
        private readonly IDispatcher _dispatcher;
        private bool _disposed;
        private bool _looping;
        private int _generation;

        //Constructors
        public TimedEvent(IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Cancels all overlying tasks immediately.
        /// </summary>  
        public void Dispose()
        {
            // Flags only: a pending delay runs to its end, then the loop sees _disposed and
            // returns without calling back.
            _looping = false;
            _disposed = true;
        }

        /// <summary>
        /// Starts a timer for the specified <paramref name="interval" />, after which the <paramref name="callback" /> is invoked; if <paramref name="looping" /> is true this restarts the timer
        /// after each <paramref name="callback" />.
        /// </summary>
        /// <param name="interval">The interval to wait before invoking the <paramref name="callback" /></param> 
        /// <param name="callback">Action that is to be invoked after the <paramref name="interval" /> has passed.</param>
        /// <param name="looping">Does the timer need to restart for each <paramref name="callback" /> rather than be restarted manually.</param>
        /// <exception cref="ArgumentNullException"><paramref name="callback" />  is <c>null</c>.</exception>
        public void Start(TimeSpan interval, Action callback, bool looping = false)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            // State is shared by the whole instance. Calling Start again ends the earlier loop
            // after its current delay, so only the latest loop calls back.
            _disposed = false;
            _looping = looping;
            var generation = ++_generation;
            _dispatcher.ToBackground(async () =>
            {
            do
            {
                await Task.Delay(interval).ConfigureAwait(false);
                // Checked after each delay, so Dispose stops the callback due at the end of the
                // current wait.
                if (_disposed || generation != _generation)
                {
                    return;
                }

                callback.Invoke();
            } while (_looping);
            });
        }

        /// <summary>
        /// Applies only to looping timers.
        /// Will allow the timer to stop at the end of the current tick.
        /// </summary>
        public void Stop()
        {
            // Unlike Dispose, one callback that is already waiting still fires.
            _looping = false;
        }
    }
}
