/*
 * Runs one callback once after a delay on a System.Threading.Timer. The timer field is the only
 * state: it is non-null while a countdown is pending, and IsRunning, Start's refusal and Stop all
 * depend on it. When the timer fires, TimerCallback drops the timer before invoking the callback.
 */
using System;
using System.Threading;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// Implements timer service using real timer
    /// </summary> 
    public class DHTimer : ITimer, IDisposable
    {
        private Timer timer;

        public DHTimer()
        {
        }

        public bool IsRunning
        {
            get
            {
                return timer != null;
            }
        }

        public bool Start(Action<object> callback, int expireAfter, object userState)
        {
            // Only one countdown runs at a time. A second Start returns false and leaves the first
            // one untouched.
            if (timer != null)
            {
                return false;
            }

            // A period of Infinite makes the timer fire only once. For example, expireAfter 30000
            // calls callback(userState) once after 30 seconds. The callback and its state travel
            // together in the Tuple.
            timer = new Timer(new TimerCallback(TimerCallback), new Tuple<Action<object>, object>(
                callback, userState), expireAfter, Timeout.Infinite);
            return true;
        }

        public void Stop()
        {
            DisposeTimer();
        }

        /// <summary>
        /// From IDisposable, called when object is disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeTimer();
            }
        }

        private void TimerCallback(object state)
        {
            Tuple<Action<object>, object> callbackAndUserState = state as Tuple<Action<object>, object>;
            // Disposed before the callback runs, so the callback sees IsRunning false and may
            // start a new countdown.
            DisposeTimer();

            Action<object> callback = callbackAndUserState.Item1;
            object userState = callbackAndUserState.Item2;
            callback.Invoke(userState);
        }

        private void DisposeTimer()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
    }
}
