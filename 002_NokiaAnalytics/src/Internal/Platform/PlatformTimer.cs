using System.Threading;

namespace Nokia.Analytics.Internal.Platform
{
    internal class PlatformTimer
    {
        public event TimerChangedHandler TimerChanged;

        private object timerState;
        private Timer dumpingTimer;

        /// <summary>
        /// Initializes a new instance of the PlatformTimer class.
        /// </summary>
        public PlatformTimer()
        {

        }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        /// <param name="state">An object that contains information to be used by the callback method, or a null reference if no information is required.</param>
        /// <param name="intervalSeconds">The interval to raise TimerChangedEvent event.</param>
        public void StartTimer(object state, int intervalSeconds)
        {
            // Stored before StopTimer, but callbacks receive the state passed to the Timer
            // constructor, not this field.
            timerState = state;
            // Any previous timer is disposed first, so only one timer is ever active per instance.
            StopTimer();    
            // The due time and the period are equal, so the first tick comes one full interval
            // after start. For example, 30 seconds becomes 30000 ms. Callbacks run on a
            // thread-pool thread.
            dumpingTimer = new Timer(new TimerCallback(TimerFired), state
                                , (intervalSeconds * 1000)
                                , (intervalSeconds * 1000));
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void StopTimer()
        {
            if (dumpingTimer != null)
            {
                // Cancels pending ticks before disposing. A callback already running may still
                // finish after this.
                dumpingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                dumpingTimer.Dispose();
                dumpingTimer = null;
            }
        }

        private void TimerFired(object state)
        {
            if (TimerChanged != null)
                TimerChanged(state);
        }
    }
}
