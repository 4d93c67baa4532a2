/*
 * Signature for track-download events; it matches the mix delegate but takes a Product and has no
 * play session id.
 */
using GarvaTo.Features.UserHistory;
using Nokia.Music.Types;

namespace GarvaTo.Features.Download
{
  public delegate void DownloadTrackDelegate(Product product, int offset, NavigationFields navigationFields, UserEventInitiator initiator);
}
