/*
 * Records mix downloads for analytics, optionally with the navigation that led to them.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    public interface IDownloadAnalyticsCollector
    {
        void RegisterMixDownload(Mix mix);

        void RegisterDownload(Mix mix, UserHistory.NavigationFields navigation);
    }
}
