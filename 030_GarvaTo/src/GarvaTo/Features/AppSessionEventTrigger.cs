using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Timers;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features
{
    /// <summary>
    /// Used to schedule tasks to execute at fixed intervals for a client during an app session
    /// e.g. push notifications local and remote, downloads, etc
    /// </summary>
    public class AppSessionEventTrigger : IAppSessionEventTrigger
    {
       #region AppSessionEvent
       /// <summary>
       /// Events which are added by clients to be triggered / executed in app session
       /// </summary>
        private class AppSessionEvent
        {
            public Func<Task<bool>> SessionEventAsync { get; private set; }

            public TimeSpan Interval { get; private set; }

            public DateTime NextEventTime { get; private set; }

            public AppSessionEvent(Func<Task<bool>> appSessionEvent, TimeSpan interval, DateTime nextEventTime)
            {
                SessionEventAsync = appSessionEvent;
                Interval = interval;
                NextEventTime = nextEventTime;
            }

            public void RescheduleEvent(DateTime nextEventTime)
            {
                NextEventTime = nextEventTime;
            }
        }
        #endregion
        // Stores all **in app** events to be executed
        // events are different to those scheduled by platforms to execute when app is
        // not in the foreground 
        private readonly List<AppSessionEvent> _appSessionEvents = new List<AppSessionEvent>();

        // only process one set of events at a time
        private bool _inProgress;


        private SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        #region Constructors

        public AppSessionEventTrigger()
        {
        }

        #endregion 

        #region IAppSessionEventTrigger implementation

        public void RegisterEvent(Func<Task<bool>> appSessionEvent, TimeSpan interval, bool fireImmediately = false)
        {
            // Times use ServerTime, so the schedule follows the corrected server clock rather than
            // the device clock.
            var nextEventTime = fireImmediately ? ServerTime.UtcNow : ServerTime.UtcNow.Add(interval);

            // The list is locked, and TryFireAsync loops over a copy, so registering an event
            // while a pass is running does not disturb the enumeration.
            lock (_appSessionEvents)
            {
                _appSessionEvents.Add(new AppSessionEvent(appSessionEvent, interval, nextEventTime));
            }
        }

        /// <summary>
        /// Main loop to execute in app session events which have
        /// NextEventTime at or before now
        /// If event succeeded (true) it is rescheduled to be triggered at same interval time
        /// </summary>
        public async Task TryFireAsync()
        {
            // A call made while a run is active returns at once instead of queuing behind the
            // semaphore. The semaphore still covers two calls that both pass this check.
            if (_inProgress == true)
            {
                return;
            }

            await _semaphore.WaitAsync();

            try
            {
                _inProgress = true;

                // The due check reads the clock for each item as the loop runs, so an event that
                // becomes due partway through is still run in this pass.
                List<AppSessionEvent> sessionEvents;
                lock (_appSessionEvents)
                {
                    sessionEvents = _appSessionEvents.ToList();
                }
                foreach (var appSessionEvent in sessionEvents.Where(ev => ev.NextEventTime <= ServerTime.UtcNow))
                {
                    var sessionEventResult = await appSessionEvent.SessionEventAsync();
                    // An event that returns false keeps its past NextEventTime, so it is retried
                    // on every later call. An exception ends the pass and leaves the later events
                    // for the next call.
                    if (sessionEventResult == true)
                    {
                        appSessionEvent.RescheduleEvent(ServerTime.UtcNow.Add(appSessionEvent.Interval));
                    }
                }
            }
            finally
            {
                _inProgress = false;
                _semaphore.Release();
            }
        }

        #endregion 
    }
}
