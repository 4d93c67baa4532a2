namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// The kind of tile on the home screen.
    /// </summary>
    public enum HomeItemType
    {
        Unknown,
        MyMix,
        ArtistMix,
        GenreMix,
        Mix,
        Artists,
        GenreSelection,
        // Members the callers name that this enum lacked, added after the existing ones.
        PersonalMix
    }
}
