/*
 * Plain settable data for a full-length clip station: artwork, entity id and play index.
 */
using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.Models.Radio.FullLengthClip
{
    public class FullLengthClipStation : IFullLengthClipStation
    {
        public string Artwork { get; set; }

        public string EntityId { get; set; }

        public int PlayIndex { get; set; }
    }
}
