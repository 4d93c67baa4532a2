namespace Nokia.Music.Private.Types.Advertising
{
    public enum AdPlayMode
    {
        Online = 0,
        Offline = 1
    }

    public enum AdTriggerType
    {
        PlayMix = 0,
        // Members the callers name that this enum lacked, added after the existing ones.
        Present = 1,
        None = 2,
        Timer = 3
    }

    public enum AdType
    {
        /// <summary>
        /// The default 0 is None, not Unspecified, so an unset field reads as None.
        /// </summary>
        None = 0,
        Unspecified = 1,
        Overlay = 2,
        Banner = 3,
        Audio = 4,
        Video = 5,
        // Members the callers name that this enum lacked, added after the existing ones.
        PlayerAudio = 6,
        OverlayView = 7
    }
}
