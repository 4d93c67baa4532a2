/*
 * Defines the key names and the playback type values that describe what a playback request starts
 * from, such as an album, a radio station or a mix.
 */
namespace Nokia.Media.AudioAgent.Core.InitiatePlayback
{
    /// <summary>
    /// Several constants store a string that differs from their member name, for example one
    /// beginning with History, so renaming a constant leaves the stored key unchanged.
    /// </summary>
    public static class InitiatePlaybackKeys
    {
        public const string InitiatePlaybackCollectionTrackName = "HistoryPlaybackCollectionTrackName";
        public const string InitiatePlaybackItemName = "HistoryPlaybackItemName";
        public const string InitiatePlaybackItemStartIndex = "HistoryPlaybackStartIndex";
        public const string InitiatePlaybackIsShuffled = "HistoryPlaybackIsShuffled";
        public const string InitiatePlaybackRadioStationId = "HistoryPlaybackRadioStationId";
        public const string InitiatePlaybackRadioInstanceId = "RadioInstanceId";
        public const string InitiatePlaybackRadioType = "RadioType";
        public const string InitiatePlaybackType = "HistoryPlaybackContainerType";
        public const string InitiatePlaybackIsOffline = "IsOffline";
        public const string Mix = "Mix";
    }

    /// <summary>
    /// Each alias has the same underlying value as the member it names; for example, Radio and
    /// ArtistRadio both equal Mix. A value read back cannot tell an alias from its target, and a
    /// switch cannot list both as separate cases.
    /// </summary>
    public enum InitiatePlaybackType
    {
        None,
        Artist,
        Album,
        Genre,
        Playlist,
        RadioStation,
        Collection,
        NowPlaying,
        DeeplinkArtistRadioStation,
        PlayMe,
        OfflinePlayMe,
        MixShare,
        Mix,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        HistoryPlayback = RadioStation,
        LocalMediaAlbum = Album,
        LocalMediaArtist = Artist,
        LocalMediaGenre = Genre,
        LocalMediaPlaylist = Playlist,
        LocalMediaTracks = Collection,
        PlayMeRadio = PlayMe,
        PlayMeRadioOffline = OfflinePlayMe,
        DeepLinkRadioStation = DeeplinkArtistRadioStation,
        NowPlayingItem = NowPlaying,
        ArtistRadio = Mix,
        Radio = Mix
    }
}
