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
        SearchResults
    }
}
