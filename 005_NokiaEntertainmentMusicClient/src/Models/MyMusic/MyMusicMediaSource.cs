/*
 * Lists four song origins; LocalLibrary is zero, so it is the default value.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    public enum MyMusicMediaSource
    {
        LocalLibrary,
        Network,
        Cloud,
        LocalFileLaunch
    }
}
