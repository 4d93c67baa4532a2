/*
 * Initialisable model of offline mixes. Taking a mix offline returns an OfflineResult of over
 * limit, already offline or success. Mixes can also be refreshed, deleted and checked for expiry.
 * The model exposes the limit, the unlimited and limit-reached flags, and an observable
 * collection, and it clears finished downloads.
 */
using Nokia.Music.Features.Types.Radio;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Offline
{
    public interface IOfflineMixesModel : IInitialisable
    {
        Task DeleteOfflineMix(Mix mix);
        bool HasExpired(Mix mix);
        Task RefreshMix(Mix mix);
        Task<OfflineResult> TakeMixOffline(Mix mix);
        int OfflineStationsLimit { get; }
        bool UnlimitedOfflineMixes { get; }

        bool HasReachedOfflineLimit { get; }

        ObservableCollection<OfflineMix> OfflineMixes { get; }

        void ClearFinishedDownloads();
    }
}
