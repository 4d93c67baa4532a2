/*
 * Plain data: a local media id, its playback type and a shuffle flag.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public class TrackDataObject
    {
        public bool IsShuffled { get; set; }
        public ulong MediaId { get; set; }
        public LocalMediaPlaybackType Type { get; set; }
    }
}
