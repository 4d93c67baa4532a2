using System;
using System.Collections.Generic;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;
using Nokia.Music.Features.ClientSpecific;

namespace Nokia.Music.Features.Analytics.Collectors.Timers
{
    /// <summary>
    /// Collects timing information for a random sample of ~1%, using a simple "StartTiming" - "EndTiming"
    /// model.
    /// </summary>
    public abstract class TimingAnalyticsCollectorBase : ITimingAnalyticsCollector
    {
        /// <summary>
        /// Percentage of completed timings to report, compared against a draw of 1 to 100.
        /// </summary>
        private const int CaptureRate = 1;

        private readonly Random _rand;
        private readonly IAnalyticsEngine _engine;
        private readonly IClock _clock;
        private readonly UserEventTarget _target;
        private DateTime _startTime;
        private IMusicClient _musicClient;
        private IDeviceDetails _deviceDetails;

        /// <summary>
        /// Simple flag to determine whether or not you've called StartTiming
        /// </summary>
        protected bool IsTiming { get; private set; }

        /// <summary>
        /// Simple flag to determine whether or not you've called EndTiming
        /// </summary>
        protected bool IsComplete { get; private set; }

        protected TimingAnalyticsCollectorBase(IAnalyticsEngine engine, 
            IClock clock, 
            UserEventTarget target,
            IMusicClient musicClient,
            IDeviceDetails deviceDetails)
        {
            _engine = engine;
            _clock = clock;
            _target = target;
            // Seeding by the current millisecond means instances created in the same millisecond
            // draw the same sequence.
            _rand = new Random(DateTime.Now.Millisecond);
            _musicClient = musicClient;
            _deviceDetails = deviceDetails;
        }

        ///  <summary>
        ///  Stops the timing of the data collection
        ///  </summary>
        public void TimingInterrupted()
        {
            IsTiming = false;
            IsComplete = false;
        }

        /// <summary>
        /// This is where simple "StartTiming" / "EndTiming" fits in, simply determine when this call should
        /// be made, and call it.
        /// </summary>
        public virtual void StartTiming()
        {
            this.SetStartTime(DateTime.UtcNow);
        }

        /// <summary>
        /// Targets that have already been captured, shared by all timing collectors
        /// </summary>
        private static readonly List<UserEventTarget> CapturedEvents = new List<UserEventTarget>();

        /// <summary>
        /// To make life simple, provide a basic method to empty the class 
        /// level, 'Captured Events' container
        /// </summary>
        public static void ClearCaptureEvents()
        {
            // Clears all the events from the class level CapturedEvent list
            CapturedEvents.Clear();
        }

        /// <summary>
        /// Starts the timing from the given start time, e.g. one recorded earlier as a hint
        /// </summary>
        protected void SetStartTime(DateTime startTime)
        {
            _startTime = startTime;
            IsTiming = true;
        }

        /// <summary>
        /// Stops the timing, and randomly captures the data.
        /// </summary>
        public void EndTiming()
        {
            // Without a prior StartTiming or SetStartTime nothing is sent, and a second EndTiming
            // is ignored.
            if (IsTiming)
            {
                IsTiming = false;
                IsComplete = true;
                var time = _clock.GetCurrentDateTimeUtc() - _startTime;

                if (CaptureThis())
                {
                    Logger.Info(this, "It took {0}ms to StartUp", time.TotalMilliseconds);
                    _engine.Process(new UserEvent
                    {
                        Action = UserEventAction.View,
                        Target = this._target,
                        Initiator = UserEventInitiator.System,
                        ElapsedTime = time,
                        OSversion = _deviceDetails.OSVersion,
                    });
                }
            }
        }

        /// <summary>
        /// Works out if this call should randomly be stored as a UserEvent
        /// </summary>
        private bool CaptureThis()
        {
            // Next's upper bound is exclusive, giving 1 to 100; with CaptureRate 1 only a draw of
            // 1 passes, about 1 in 100.
            var captureIt = _rand.Next(1, 101);
            // The target check comes second, so a target is recorded as captured only when the
            // draw succeeds.
            if (captureIt <= TimingAnalyticsCollectorBase.CaptureRate
                && !CapturedEvents.Contains(_target))
            {
                CapturedEvents.Add(_target);
                return true;
            }
            
            return false;
        }
    }
}
