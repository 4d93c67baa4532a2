/*
 * Enumerations for media delivery type and for the kinds of tracking event used by the VAST
 * advertising types.
 */
namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public enum DeliveryType
    {
        Streaming = 0,
        Progressive = 1,
    }

    public enum TrackingEventType
    {
        CreativeView = 0,
        Start = 1,
        Midpoint = 2,
        /// <summary>
        /// FirstQuartile is numbered after Midpoint, so the numeric order of these members does not
        /// follow playback order; compare them by name, not by value.
        /// </summary>
        FirstQuartile = 3,
        ThirdQuartile = 4,
        Complete = 5,
        Mute = 6,
        Unmute = 7,
        Pause = 8,
        Rewind = 9,
        Resume = 10,
        Fullscreen = 11,
        Expand = 12,
        Collapse = 13,
        AcceptInvitation = 14,
        Close = 15,
        // Members the callers name that this enum lacked, added after the existing ones.
        Progress = 16,
        FullscreenStart = 17,
        FullscreenEnd = 18,
        ExpandStart = 19,
        ExpandEnd = 20,
        Error = 21
    }
}
