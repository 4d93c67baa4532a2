namespace Nokia.Media.AudioAgent.Core
{
    using Nokia.Music.Types;

    /// <summary>
    /// Specifies the data mode for the radio
    /// </summary>
    public enum RadioDataMode
    {
        /// <summary>
        /// Members sit in a different order from RadioProviderType, so convert by name, never by
        /// integer cast.
        /// </summary>
        Mix,
        Artist,
        Personal,
        Preview,
        PlayMe,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        FullLengthClip
    }
}
