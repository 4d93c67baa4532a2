/*
 * Raises user history events when a mix or a track starts downloading. Only the mix variant
 * accepts an optional play session id.
 */
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    public interface IUserHistoryDownloading
    {
        void RaiseDownloadingMix(Mix mix, int offset, NavigationFields navigationFields, UserEventInitiator initiator, string playSessionId=null);
        void RaiseDownloadingTrack(Product product, int offset, NavigationFields navigationFields, UserEventInitiator initiator);
    }
}
