/*
 * Says whether a thumbnail stands for an album, artist or genre.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
    public enum ThumbnailCacheMode
    {
        Album,
        Artist,
        Genre
    }
}
