using System;

namespace Nokia.Music.Features.Offline.Types
{
    /// <summary>
    /// A stored offline mix, as the music database hands it out.
    /// </summary>
    public class OfflineMixData
    {
        public int Id { get; set; }

        public bool IsSeeded { get; set; }

        public string ServiceId { get; set; }

        public string Name { get; set; }

        public DateTime LastDownloadedDate { get; set; }

        public bool IsComplete { get; set; }

        public string Thumb { get; set; }

        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the index of the next track to play in the mix.
        /// </summary>
        public int NextTrackIndex { get; set; }
    }
}
