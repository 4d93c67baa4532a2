/*
 * Sends one application start-timing event, using static flags that every instance shares.
 * RegisterAppStart stores the UTC start time and arms the send. RegisterAppReady hands that time
 * to the base timing and ends it, but only once per arming. Suspension or interruption marks the
 * start flow as altered, and nothing in this class clears that mark, so no event is sent after it.
 */
using System;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class AppStartAnalyticsCollector : TimingAnalyticsCollectorBase, IAppStartAnalyticsCollector
    {

        private static DateTime _appStarted;
        private static bool _appStartFlowAltered;
        private static bool _sendAppStart;

        public AppStartAnalyticsCollector(IAnalyticsEngine engine, IClock clock, IDeviceDetails deviceDetails)
            : base(engine, clock, UserEventTarget.Application, deviceDetails) {}


        public static void AppIsSuspending()
        {
            _appStartFlowAltered = true;
        }

        public static void Interrupted()
        {
            _appStartFlowAltered = true;
        }

        public static void RegisterAppStart()
        {
            _appStarted = DateTime.UtcNow;
            _sendAppStart = true;
        }

        public void RegisterAppReady()
        {
            // Clearing _sendAppStart first makes repeated ready calls send nothing until
            // RegisterAppStart runs again.
            if (_sendAppStart && !_appStartFlowAltered)
            {
                _sendAppStart = false;
                SetStartTime(_appStarted);
                EndTiming(null);
            }
        }
    }
}
