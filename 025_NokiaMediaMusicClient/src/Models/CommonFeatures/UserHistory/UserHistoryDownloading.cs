/*
 * Raises mix and track download events for user-history analytics. The constructor registers the
 * instance with the analytics object made by the feature injection, so that object can subscribe
 * before any event is raised.
 */
using Nokia.Music.Features.Download;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    public class UserHistoryDownloading : IUserHistoryDownloading, IDownloading
    {
        public event DownloadMixDelegate DownloadingMix;
        public event DownloadTrackDelegate DownloadingTrack;

        public UserHistoryDownloading(IFeatureInjection featureInjection)
        {
            var userAnalytics = featureInjection.CreateUserAnalytics();
            userAnalytics.RegisterEventGenerator((IDownloading)this);
        }

        public void RaiseDownloadingMix(Mix mix, int offset, NavigationFields navigationFields, UserEventInitiator initiator, string playSessionId = null)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException. With no subscribers
            // the call does nothing.
            var handler = DownloadingMix;
            if (handler != null)
            {
                handler(mix, offset, navigationFields, initiator, playSessionId);
            }
        }

        public void RaiseDownloadingTrack(Product product, int offset, NavigationFields navigationFields, UserEventInitiator initiator)
        {
            var handler = DownloadingTrack;
            if (handler != null)
            {
                handler(product, offset, navigationFields, initiator);
            }
        }
    }
}
