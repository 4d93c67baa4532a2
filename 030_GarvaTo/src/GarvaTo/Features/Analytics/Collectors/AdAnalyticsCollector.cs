/*
 * Builds advertisement and partner-display events and passes each to the analytics engine's
 * Process. Impressions and clicks record the page reported by the navigation collector at the time
 * of the call. Display time is the gap between RecordStartAdvertDisplay and
 * RecordDismissDisplayAdvert, so the start must be recorded first. Without it the gap is measured
 * from DateTime.MinValue.
 */
using System;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class AdAnalyticsCollector : IAdAnalyticsCollector
    {
        private IAnalyticsEngine _analyticsEngine;
        private INavigationAnalyticsCollector _navigationAnalytics;
        private IClock _clock;
        private DateTime _displayAdvertStart;

        /// <summary>
        /// All three dependencies are required; a null one throws ArgumentNullException naming the
        /// parameter.
        /// </summary>
        public AdAnalyticsCollector(IAnalyticsEngine analyticsEngine, INavigationAnalyticsCollector navigationAnalytics, IClock clock)
        {
            if (analyticsEngine == null)
            {
                throw new ArgumentNullException("analyticsEngine");
            }
            _analyticsEngine = analyticsEngine;

            if (navigationAnalytics == null)
            {
                throw new ArgumentNullException("navigationAnalytics");
            }
            _navigationAnalytics = navigationAnalytics;

            if(clock == null)
            {
                throw new ArgumentNullException("clock");
            }
            _clock = clock;
        }

        public void Impression(AdType adType)
        {
            _analyticsEngine.Process(new UserEvent
            {
                Action = UserEventAction.Impression,
                Target = UserEventTarget.Advertisement,
                SourcePage = _navigationAnalytics.CurrentPage.ToString(),
                AdType = adType.ToString()
            });
        }

        public void Click(AdType adType, Uri uri)
        {
            _analyticsEngine.Process(new UserEvent
            {
                Action = UserEventAction.Click,
                Target = UserEventTarget.Advertisement,
                SourcePage = _navigationAnalytics.CurrentPage.ToString(),
                NavigateUri = uri.ToString(),
                AdType = adType.ToString()
            });
        }

        public void RecordStartAdvertDisplay()
        {
            _displayAdvertStart = _clock.GetCurrentDateTimeUtc();
        }

        public void RecordDismissDisplayAdvert(UserEventInitiator initiator)
        {
            // Example: start recorded at 10:00:00 and dismissal at 10:00:07 gives an ElapsedTime
            // of 7 seconds. A second dismissal without a new start measures again from the same
            // start.
            var displayAdvertTime = _clock.GetCurrentDateTimeUtc() - _displayAdvertStart;
            _analyticsEngine.Process(new UserEvent
            {
                Action = UserEventAction.CompletePartnerDisplay,
                Target = UserEventTarget.PartnerDisplay,
                Initiator = initiator,
                ElapsedTime = displayAdvertTime,
            });
        }
    }
}
