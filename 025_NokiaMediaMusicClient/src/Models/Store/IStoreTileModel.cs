/*
 * Declares artist pinning that takes either a common Artist or a more-info model; the second
 * overload is obsolete.
 */
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Store
{
    public interface IStoreTileModel
    {
        void PinArtist(Nokia.Music.Types.Artist artist);

        [System.Obsolete("Move over the artist type used in moreinfo model to the new common type and then switch to the other pinArtist method")]
        void PinArtist(ViewModels.MoreInfo.IMoreInfoModel artistMoreInfo);
    }
}
