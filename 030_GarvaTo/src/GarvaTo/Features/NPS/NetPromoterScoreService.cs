/*
 * Records a submitted net promoter score with the analytics collector and then tells subscribers,
 * through NpsSent, which rating was given. The work runs synchronously and the returned task is
 * already complete: it carries true on success and false if anything threw.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.NPS
{
    public sealed class NetPromoterScoreService : INetPromoterScoreService
    {
        private readonly INPSAnalyticsCollector _analyticsCollector;

        public event Action<int> NpsSent;

        public NetPromoterScoreService(INPSAnalyticsCollector analyticsCollector)
        {
            _analyticsCollector = analyticsCollector;
        }

        public Task<bool> Submit(int rating, string comments, string emailAddress, Version version, string userName = null, KeyValuePair<string, string>? parameter1 = null, KeyValuePair<string, string>? parameter2 = null)
        {
            try
            {
                _analyticsCollector.Submit(rating, comments, emailAddress);
                // Raised only after the collector call returns without throwing. An exception from
                // the collector or from any NpsSent handler lands in the catch, so some
                // subscribers may already have run when false is returned.
                RaiseRatingEvent(rating);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Process threw exception: {0}", ex);
                return Task.FromResult(false);
            }
        }

        private void RaiseRatingEvent(int rating)
        {
            // With no handler attached, the event is simply not raised.
            if (NpsSent != null)
            {
                NpsSent(rating);
            }
        }
    }
}
