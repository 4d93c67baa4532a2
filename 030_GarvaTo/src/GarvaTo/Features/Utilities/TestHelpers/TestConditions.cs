/*
 * Constant names for audio ad test playlists, covering empty, normal, middle-placed and no-artwork
 * cases, so callers share one spelling.
 */
namespace GarvaTo.Features.Utilities.TestHelpers
{
    public static class TestConditions
    {
        public const string EmptyAudioAdPlaylist = "EMPTY_AUDIO_AD";
        public const string AudioAdPlaylist = "AUDIO_AD";
        public const string AudioAdPlaylistMiddle = "AUDIO_AD_MIDDLE";
        public const string AudioAdPlaylistNoArt = "AUDIO_AD_NO_ART";
    }
}
