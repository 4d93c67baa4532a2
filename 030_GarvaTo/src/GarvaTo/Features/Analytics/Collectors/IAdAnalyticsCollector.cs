using System;
using GarvaTo.Private.Types.Advertising;
using GarvaTo.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    /// <summary>
    /// Records advert impressions, clicks and display timing.
    /// </summary>
    public interface IAdAnalyticsCollector
    {
        void Impression(AdType adType);

        void Click(AdType adType, Uri uri);

        void RecordStartAdvertDisplay();

        /// <summary>
        /// The initiator records who dismissed the advert.
        /// </summary>
        void RecordDismissDisplayAdvert(UserEventInitiator initiator);
    }
}
