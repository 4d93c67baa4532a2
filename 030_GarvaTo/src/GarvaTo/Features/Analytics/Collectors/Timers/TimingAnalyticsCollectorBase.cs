/*
 * Measures one elapsed interval and reports it as a native Startup event for a fixed target.
 * SetStartTime sets IsTiming. EndTiming clears it, sets IsComplete, builds the event through
 * overridable hooks and sends it. TimingInterrupted resets both flags so timing can start again.
 * Subclasses choose when to start and end, and can extend BuildUserEvent and CaptureThis.
 */
using System;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors.Timers
{
    public abstract class TimingAnalyticsCollectorBase : ITimingAnalyticsCollector
    {
        private const int CaptureRate = 100;
        private readonly Random _rand;
        private readonly IAnalyticsEngine _engine;
        private readonly IClock _clock;
        private readonly UserEventTarget _target;
        private DateTime _startTime;
        private IDeviceDetails _deviceDetails;

        /// <summary>
        /// True between a start and the next end or interruption, and only then will EndTiming send
        /// anything.
        /// </summary>
        protected bool IsTiming { get; private set; }
        /// <summary>
        /// Set when a timing ends. Subclasses can use it to refuse a restart.
        /// </summary>
        protected bool IsComplete { get; private set; }
        
        protected TimingAnalyticsCollectorBase(
            IAnalyticsEngine engine,
            IClock clock,
            UserEventTarget target,
            IDeviceDetails deviceDetails)
        {
            _engine = engine;
            _clock = clock;
            _target = target;
            _rand = new Random(DateTime.Now.Millisecond);
            _deviceDetails = deviceDetails;
        }
       
        /// <summary>
        /// Timing start was interupted.
        /// </summary>
        public void TimingInterrupted()
        {
            IsTiming = false;
            IsComplete = false;
        }

        /// <summary>
        /// Starts the timing.
        /// </summary>
        public virtual void StartTiming()
        {
            SetStartTime(DateTime.UtcNow);
        }

        /// <summary>
        /// Sets the timing start time to a specific point in time (that is in the past).
        /// </summary>
        /// <param name="startTime">The start time.</param>
        protected void SetStartTime(DateTime startTime)
        {
            _startTime = startTime;
            IsTiming = true;
        }

        /// <summary>
        /// Registers the user history event
        /// </summary>
        /// <param name="adjustUserEventDataFunc">function to override base.BuildUserEvent</param>
        public void EndTiming(Func<UserEvent, UserEvent> adjustUserEventDataFunc = null)
        {
            if (IsTiming)
            {
                IsTiming = false;
                IsComplete = true;

                // Computed before the capture decision, so the flags change even when the event is
                // not sent.
                var elapsedTime = _clock.GetCurrentDateTimeUtc() - _startTime;

                if (CaptureThis())
                {
                    Logger.Info(this, "It took {0}ms to StartUp", elapsedTime.TotalMilliseconds);

                    var userEvent = BuildUserEvent(elapsedTime);

                    // The function may return a different event, and that result is what gets
                    // processed.
                    if (adjustUserEventDataFunc != null)
                        userEvent = adjustUserEventDataFunc(userEvent);

                    _engine.Process(userEvent);
                }
            }
        }

        /// <summary>
        /// Subclasses call this base version and then add fields to the event it returns.
        /// </summary>
        protected virtual UserEvent BuildUserEvent(TimeSpan elapsedTime)
        {
            return new UserEvent
            {
                Action = UserEventAction.Startup,
                Target = _target,
                Initiator = UserEventInitiator.Native,
                ElapsedTime = elapsedTime,
                OSversion = _deviceDetails.OSVersion
            };
        }

        /// <summary>
        /// Draws a value from 0 to 99 and compares it with the capture rate to decide whether this
        /// timing is sent.
        /// </summary>
        protected virtual bool CaptureThis()
        {
            if (_rand.Next(0, CaptureRate) <= CaptureRate)
            {
                return true;
            }
            return false;
        }

    }
}
