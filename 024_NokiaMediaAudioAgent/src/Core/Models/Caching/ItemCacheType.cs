namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    /// <summary>
    /// Cache categories; CleanUp and ItemsOfType work on one at a time.
    /// </summary>
    public enum ItemCacheType
    {
        ArtistImage,
        Track,
        PlayerBackground,
        Packshot,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        PackshotImage = Packshot,
        Image = ArtistImage
    }
}
