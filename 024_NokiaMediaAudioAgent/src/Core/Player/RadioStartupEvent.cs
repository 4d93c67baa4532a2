using System;
using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.AudioAgent.Core.Player
{
    /// <summary>
    /// Payload of OnRadioStartupComplete; it needs a parameterless constructor so it can be rebuilt
    /// from serialized data.
    /// </summary>
    public class RadioStartupEvent
    {
        public RadioStartupEvent()
        {
        }

        public RadioStartupEvent(DateTime time, bool initialTrackFromService, TagData trackTag)
        {
            // Stored as ticks, not DateTime, so the value goes through serialization unchanged.
            this.Ticks = time.Ticks;
            this.InitialTrackFromService = initialTrackFromService;
            this.TrackTag = trackTag;
        }

        /// <summary>
        /// True indicates the track tag response came from the service
        /// and not from disk.
        /// </summary>
        public bool InitialTrackFromService { get; set; }

        /// <summary>
        /// The time at which the event was generated.
        /// </summary>
        public long Ticks { get; set; }

        public TagData TrackTag { get; set; }
    }
}
