using Nokia.Music.Private.Commands;

namespace Nokia.Music.Features.Offline.Types
{
    /// <summary>
    /// A stored offline track, as the music database hands it out.
    /// </summary>
    public class OfflineTrackData
    {
        public int Id { get; set; }

        public string ServiceId { get; set; }

        public int OfflineMixId { get; set; }

        public string TrackName { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public bool IsOfflined { get; set; }

        public SoundQuality Quality { get; set; }
    }
}
