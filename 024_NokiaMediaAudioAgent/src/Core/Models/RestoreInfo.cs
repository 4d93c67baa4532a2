/*
 * Snapshot of a playing track saved by RestoreModel, with source and album art as strings, player
 * controls as a long, and optional progress.
 */
using System;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class RestoreInfo
    {
        public string Album { get; set; }
        public string AlbumArt { get; set; }
        public string Artist { get; set; }
        public long Controls { get; set; }
        public TimeSpan Duration { get; set; }
        public TimeSpan? Progress { get; set; }
        public string Source { get; set; }
        public TagData Tag { get; set; }
        public string Title { get; set; }
    }
}
