/*
 * Declares the delegate shapes and events for downloading a mix or a single track. Both carry an
 * offset, navigation fields and an initiator; only the mix form adds an optional play session id.
 */
using Nokia.Music.Types;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Music.Features.Download
{
   public delegate void DownloadMixDelegate(Mix mix, int offset, NavigationFields navigationFields, UserEventInitiator initiator, string playSessionId = null);
   public delegate void DownloadTrackDelegate(Product product, int offset, NavigationFields navigationFields, UserEventInitiator initiator);

   public interface IDownloading
   {
      event DownloadMixDelegate DownloadingMix;
      event DownloadTrackDelegate DownloadingTrack;
   }
}
