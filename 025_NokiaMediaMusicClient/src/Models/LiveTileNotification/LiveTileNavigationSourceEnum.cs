/*
 * Names the two sources a live tile navigation can come from.
 */
namespace Nokia.Media.MusicClient.Models.LiveTileNotification
{
    public enum LiveTileNavigationSourceEnum
    {
        Inbox,
        FavouriteArtist
    }
}
