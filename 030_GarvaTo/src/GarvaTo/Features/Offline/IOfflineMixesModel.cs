/*
 * Initialisable model that owns the observable list of offline mixes. It takes mixes or playables
 * offline, refreshes, checks expiry and deletes them, and exposes an offline station limit. It
 * raises events for download start, status, progress and delete refresh.
 */
using GarvaTo.Features.Playables;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GarvaTo.Features.Download;

namespace GarvaTo.Features.Offline
{
    public interface IOfflineMixesModel : IInitialisable
    {
        bool HasReachedOfflineLimit { get; }
        ObservableCollection<OfflineMix> OfflineMixes { get; }
        Task DeleteOfflineMix(Mix mix);
        bool HasExpired(Mix mix);
        Task RefreshMix(Mix mix);
        /// <summary>
        /// The OfflineResult tells the caller whether the request hit the limit, the mix was
        /// already offline, or it succeeded. Both flags default to false.
        /// </summary>
        Task<OfflineResult> TakeMixOffline(Mix mix, bool lowQualityOnly = false, bool isAutoOffline = false);
        Task<OfflineResult> TakeMixOffline(IPlayable playable, bool lowQualityOnly = false, bool isAutoOffline = false);
        int OfflineStationsLimit { get; }
        bool UnlimitedOfflineMixes { get; }
        void ClearFinishedDownloads();
        bool HasOfflinedAMix { get; }
        OfflineMix BackupOfflineMix { get; }
        event Action OnMixDeleteRefresh;
        event EventHandler<OfflineEventArgs> StatusCalculated;
        event EventHandler<OfflineEventArgs> ProgressCalculated;
        event Action OnMixDownloadStart;
        bool HasAlreadyOfflined(IPlayable playable);
        bool CanOfflineMix(Mix mix);
    }

    /// <summary>
    /// Outcome values returned by both TakeMixOffline overloads.
    /// </summary>
    public enum OfflineResult
    {
        OverLimit,
        AlreadyOffline,
        Success
    }
}
