/*
 * Plain data record for one stored offline mix: its ids, name, thumbnail, seeded and complete
 * flags, last download date and the index of its next track.
 */
using System;

namespace GarvaTo.Features.Offline.Types
{
    public class OfflineMixData
    {
        public int Id { get; set; }

        public bool IsSeeded { get; set; }

        public string ServiceId { get; set; }

        public string ParamHash { get; set; }

        public string Name { get; set; }

        public DateTime LastDownloadedDate { get; set; }

        public bool IsComplete { get; set; }

        public string Thumb { get; set; }

        public string SessionId { get; set; }

        public int NextTrackIndex { get; set; }
    }
}
