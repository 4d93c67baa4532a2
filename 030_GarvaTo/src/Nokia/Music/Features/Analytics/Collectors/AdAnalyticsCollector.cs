/*
 * Turns ad impressions, ad clicks and display-ad view durations into UserEvents and hands each one
 * to the analytics engine. Impression and Click tag the event with the current page from the
 * navigation collector. RecordStartAdvertDisplay stores a clock reading in a field, and
 * RecordDismissDisplayAdvert later subtracts it, so a start call must come before each dismiss.
 */
using System;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Analytics.Collectors
{
    using Nokia.Music.Private.Analytics;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Types;

    public class AdAnalyticsCollector : IAdAnalyticsCollector
    {
        private IAnalyticsEngine _analyticsEngine;
        private INavigationAnalyticsCollector _navigationAnalytics;
        private IClock _clock;
        private DateTime _displayAdvertStart;

        /// <summary>
        /// Each dependency is checked for null in turn, and an ArgumentNullException naming the
        /// parameter aborts construction.
        /// </summary>
        public AdAnalyticsCollector(IAnalyticsEngine analyticsEngine, INavigationAnalyticsCollector navigationAnalytics, IClock clock)
        {
            if (analyticsEngine == null)
            {
                throw new ArgumentNullException("analyticsEngine");
            }

            this._analyticsEngine = analyticsEngine;

            if (navigationAnalytics == null)
            {
                throw new ArgumentNullException("navigationAnalytics");
            }

            this._navigationAnalytics = navigationAnalytics;
            if (clock == null)
            {
                throw new ArgumentNullException("clock");
            }
            this._clock = clock;
        }

        public void Impression(AdType adType)
        {
            var currentPage = this._navigationAnalytics.CurrentPage;

            this._analyticsEngine.Process(
                new UserEvent
                {
                    Action = UserEventAction.Load, 
                    Target = UserEventTarget.Ad, 
                    SourcePage = currentPage.ToString(), 
                    AdType = adType.ToString()
                });
        }

        /// <summary>
        /// The uri must not be null, because its ToString is called while the event is built.
        /// </summary>
        public void Click(AdType adType, Uri uri)
        {
            this._analyticsEngine.Process(
                new UserEvent
                {
                    Action = UserEventAction.Navigation, 
                    Target = UserEventTarget.Ad, 
                    SourcePage = this._navigationAnalytics.CurrentPage.ToString(), 
                    NavigateUri = uri.ToString(), 
                    AdType = adType.ToString()
                });
        }

        /// <summary>
        /// The timestamp overwrites any earlier one, so only the latest start counts toward the
        /// next dismiss.
        /// </summary>
        public void RecordStartAdvertDisplay()
        {
            _displayAdvertStart = _clock.GetCurrentDateTimeUtc();
        }

        public void RecordDismissDisplayAdvert(UserEventInitiator initiator)
        {
             // For example, a start at 10:00:00 and a dismiss at 10:00:07 give an ElapsedTime of 7
             // seconds. Without an earlier start, the field still holds DateTime's default value.
             var viewTime = _clock.GetCurrentDateTimeUtc() - _displayAdvertStart;

             this._analyticsEngine.Process(
                 new UserEvent
                 {
                     Action = UserEventAction.View, 
                     Target = UserEventTarget.DisplayAd,
                     Initiator = initiator,
                     ElapsedTime = viewTime
                 });
        }
    }
}
