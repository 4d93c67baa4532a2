/*
 * Lists four library views; Artists is zero, so it is the default value.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    public enum MyMusicFilter
    {
        Artists,
        Albums,
        Songs,
        Genres
    }
}
