/*
 * The payload of the TrackSet and TrackReady events: a source string and a time.
 */
using System;

namespace Nokia.Media.AudioAgent.Core.Player
{
    public class TrackSetEvent
    {
        public string Source { get; set; }

        public DateTime Time { get; set; }
    }
}
