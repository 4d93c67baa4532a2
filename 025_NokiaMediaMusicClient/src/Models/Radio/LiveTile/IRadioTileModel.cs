/*
 * Checks, pins and removes start tiles for a given mix.
 */
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Radio.LiveTile
{
    public interface IRadioTileModel
    {
        bool IsPinned(Mix station);

        void Pin(Mix station);

        void Remove(Mix station);
    }
}
