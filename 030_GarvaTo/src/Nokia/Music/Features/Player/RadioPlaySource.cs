namespace Nokia.Music.Features.Player
{
    /// <summary>
    /// Records where radio playback was started from; Unknown is the default.
    /// </summary>
    public enum RadioPlaySource
    {
        Unknown,
        ArtistDetailsArtistMix,
        ArtistDetailsFeaturedIn,
        RadioTopStation,
        RadioStations,
        RelatedMixes,
        RecentMixes,
        OfflineMixes,
        CreateRadio,
        ProtocolCreateMix,
        ProtocolMix,
        Resume,
        PinnedTile,
        PlayMeButton,
        PlayMeButtonFirstTimeUse,
        /// <summary>
        /// Playback started from search results.
        /// </summary>
        SearchResults,

        // Where the tablet app starts playback (appended).
        Browse,
        Featured,
        MoreFromArtist,
        Offline = OfflineMixes,
        RadioSearch = SearchResults,
        RecentStations = RecentMixes,
        RecentStationsPlayMe = 19, // Play Me from the recent mixes: a value of its own, after MoreFromArtist
        RelatedToCurrentlyPlaying = RelatedMixes,
        SecondaryTile = PinnedTile,
        CreateRadioSetup = PlayMeButtonFirstTimeUse,
        CeeUri = ProtocolMix,
        CeeCreateRequest = ProtocolCreateMix
    }
}
