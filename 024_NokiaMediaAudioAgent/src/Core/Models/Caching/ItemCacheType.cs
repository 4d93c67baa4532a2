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
        Packshot
    }
}
