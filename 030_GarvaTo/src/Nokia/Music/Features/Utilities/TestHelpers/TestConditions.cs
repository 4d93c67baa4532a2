namespace Nokia.Music.Features.Utilities.TestHelpers
{
    /// <summary>
    /// Contains constants used specifically for testing purpose.
    /// </summary>
    public static class TestConditions
    {
        /// <summary>
        /// Specifies an empty audio ad playlist - for testing only
        /// </summary>
        public const string EmptyAudioAdPlaylist =
            "EMPTY_AUDIO_AD";

        /// <summary>
        /// Specifies an audio ad playlist - for testing only
        /// </summary>
        public const string AudioAdPlaylist =
            "AUDIO_AD";

        /// <summary>
        /// Specifies an audio ad playlist with the ad in the middle - for testing only
        /// </summary>
        public const string AudioAdPlaylistMiddle =
            "AUDIO_AD_MIDDLE";

        /// <summary>
        /// Specifies an audio ad playlist without art - for testing only
        /// </summary>
        public const string AudioAdPlaylistNoArt =
            "AUDIO_AD_NO_ART";
    }
}
