/*
 * Tells a tap on fast-forward or rewind apart from a press-and-hold. A start method arms a
 * one-shot 200 ms dispatcher timer. If StopTimer is not called before the timer fires, the
 * matching command runs once and the triggered flag is set. Callers then read HasStartedTracking
 * on release to learn whether seeking happened, and call ResetTrackingState to clear the flag.
 */
using System;
using System.Windows.Threading;

namespace Nokia.Media.MusicClient.ViewModels.Player
{
    public class TrackingState
    {
        private readonly Action _fastForwardCommand;

        private readonly Action _rewindCommand;

        private DispatcherTimer _triggerTrackerTimer;

        /// <summary>
        /// Set only inside a timer tick and cleared by each start method or by ResetTrackingState.
        /// </summary>
        private bool _wasTrackingTriggered;

        public TrackingState(Action fastForwardCommand, Action rewindCommand)
        {
            _fastForwardCommand = fastForwardCommand;
            _rewindCommand = rewindCommand;
        }

        public bool HasStartedTracking()
        {
            return _wasTrackingTriggered;
        }

        public void ResetTrackingState()
        {
            _wasTrackingTriggered = false;
        }

        public void StartFastForwardTimer()
        {
            // The flag is cleared first so an earlier hold does not count for this press; each
            // call puts a new timer into the shared field.
            _wasTrackingTriggered = false;
            _triggerTrackerTimer = new DispatcherTimer();
            _triggerTrackerTimer.Interval = TimeSpan.FromMilliseconds(200.0);
            _triggerTrackerTimer.Tick += delegate
            {
                _wasTrackingTriggered = true;
                _fastForwardCommand();
                // Stopping inside the tick makes the timer fire once, so the command runs a single
                // time per press, 200 ms after the start call.
                _triggerTrackerTimer.Stop();
            };
            _triggerTrackerTimer.Start();
        }

        public void StartRewindTimer()
        {
            _wasTrackingTriggered = false;
            _triggerTrackerTimer = new DispatcherTimer();
            _triggerTrackerTimer.Interval = TimeSpan.FromMilliseconds(200.0);
            _triggerTrackerTimer.Tick += delegate
            {
                _wasTrackingTriggered = true;
                _rewindCommand();
                _triggerTrackerTimer.Stop();
            };
            _triggerTrackerTimer.Start();
        }

        public void StopTimer()
        {
            // Stopping before the 200 ms pass prevents the tick, so the flag stays false and the
            // press counts as a tap; with no timer armed the call does nothing.
            if (_triggerTrackerTimer != null)
            {
                _triggerTrackerTimer.Stop();
                _triggerTrackerTimer = null;
            }
        }
    }
}
