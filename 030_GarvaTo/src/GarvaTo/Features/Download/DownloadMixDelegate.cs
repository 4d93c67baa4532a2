/*
 * Signature for mix-download events, carrying the mix, an offset, navigation fields, the initiator
 * and an optional play session id.
 */
using GarvaTo.Features.UserHistory;
using Nokia.Music.Types;

namespace GarvaTo.Features.Download
{
  public delegate void DownloadMixDelegate(Mix mix, int offset, NavigationFields navigationFields, UserEventInitiator initiator, string playSessionId = null);
}
