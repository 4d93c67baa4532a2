/*
 * Declares pinning for six start tiles: my music, store, radio, create radio, offline radio and
 * favourites.
 */
namespace Nokia.Media.MusicClient.Models.Panorama
{
    public interface IPanoramaTileModel
    {
        void PinMyMusic();
        void PinStore();
        void PinRadio();
        void PinCreateRadio();
        void PinOfflineRadio();
        void PinFavourites();
    }
}
