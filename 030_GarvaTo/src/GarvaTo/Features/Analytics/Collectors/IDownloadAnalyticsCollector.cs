/*
 * Records download analytics for a mix, either alone or together with the NavigationFields that
 * came with the download.
 */
using GarvaTo.Features.UserHistory;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IDownloadAnalyticsCollector
    {
    #region Methods

        void RegisterMixDownload(Mix mix);

        void RegisterDownload(Mix mix, NavigationFields navigation);

    #endregion
    }
}
