/*
 * Records an acquired radio item from a station. The overload that takes a radio context is marked
 * obsolete.
 */
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    public interface IAcquiredItem
    {
        [System.Obsolete]
        void WriteAcquiredItem(IRadioContext radioContext);
        void WriteAcquiredItem(IRadioStation station);
    }
}
