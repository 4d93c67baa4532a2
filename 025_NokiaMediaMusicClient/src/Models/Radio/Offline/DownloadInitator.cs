/*
 * Mutable value type pairing a play session id with its user-event initiator.
 */
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public struct DownloadInitator
    {
        public string PlaySessionId { get; set; }

        public UserEventInitiator Initiator { get; set; }
    }
}
