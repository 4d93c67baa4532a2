namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// The kind of label shown on a home-screen tile.
    /// </summary>
    public enum HomeItemTagType
    {
        Unknown,
        New,
        Recommended,
        RecommendationUser,
        ArtistMix,
        Award,
        Exclusive,
        Play,
        Premium,
        Remix,
        Repeat,
        Shuffle,
        RingStore931,
        RingStore940,
    }
}
