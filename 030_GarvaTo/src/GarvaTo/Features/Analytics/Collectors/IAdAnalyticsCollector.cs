/*
 * Records advert analytics: impressions and clicks per AdType, with the clicked Uri, and the start
 * and dismissal of a display advert along with who dismissed it.
 */
using System;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IAdAnalyticsCollector
    {
        void Impression(AdType adType);

        void Click(AdType adType, Uri uri);

        void RecordStartAdvertDisplay();

        void RecordDismissDisplayAdvert(UserEventInitiator initiator);
    }
}
