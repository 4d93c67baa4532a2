/*
 * Checks, pins and removes the tile in its online or offline form. Pin defaults to online.
 */
namespace Nokia.Media.MusicClient.Models.Radio.PlayMe
{
    public interface IPlayMeTileModel
    {
        bool IsPinned(bool isOffline);

        void Pin(bool isOffline = false);

        void Remove(bool isOffline);
    }
}
