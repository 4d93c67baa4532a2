/*
 * Records advert analytics: impressions and clicks by ad type, the start of a display advert, and
 * who dismissed it.
 */
namespace Nokia.Music.Features.Analytics.Collectors
{
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Types;
    using System;

    public interface IAdAnalyticsCollector
    {
        void Impression(AdType adType);

        void Click(AdType adType, Uri uri);

        void RecordStartAdvertDisplay();

        void RecordDismissDisplayAdvert(UserEventInitiator initiator);
    }
}
