using System;
using Nokia.Music.Features.Analytics.Collectors.Timers;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Collector for the time taken by the app to start up.
    /// </summary>
    public class AppStartAnalyticsCollector : TimingAnalyticsCollectorBase, IAppStartAnalyticsCollector
    {
        /// <summary>
        /// When did this app start?
        /// </summary>
        private static DateTime _appStarted;

        /// <summary>
        /// Every instance shares the static start time and flags below, so they describe the single
        /// app start of this process.
        /// </summary>
        public AppStartAnalyticsCollector(
            IAnalyticsEngine engine, 
            IClock clock,
            IMusicClient musicClient,
            IDeviceDetails deviceDetails)
            : base(engine, clock, UserEventTarget.StartAppResume, musicClient, deviceDetails)
        {

        }

        /// <summary>
        /// Marks our start up sequence as being altered if the app is being suspended
        /// </summary>
        public static void AppIsSuspending()
        {
            _appStartFlowAltered = true;
        }

        /// <summary>
        /// Marks that the FTU flow has been invoked preventing the app resume collector from collecting the data.
        /// </summary>
        public static void FTUInvoked()
        {
            _appStartFlowAltered = true;
        }

        /// <summary>
        /// Start collection the analytics for app start. If app start flow is altered then the hints are discarded.
        /// </summary>
        public static void RegisterAppStart()
        {
            // Uses the system clock, while EndTiming measures with the injected clock.
            _appStarted = DateTime.UtcNow;
            _sendAppStart = true;
        }

        /// <summary>
        /// Finish of collecting start up times.
        /// </summary>
        public void RegisterAppReady()
        {
            // Flow has already been altered as in it started from the start menu or user is suspending and this will prevent hints be sent.
            if (_sendAppStart && !_appStartFlowAltered)
            {
                 // We need to set the /current/ startup time as a hint.
                 base.SetStartTime(_appStarted);
				 // The base class still applies its 1% sampling and once-per-target rule.
				 base.EndTiming();
            }
        }

        private static bool _appStartFlowAltered = false;

        private static bool _sendAppStart = false;
    }
}
