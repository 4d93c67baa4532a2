/*
 * Keeps the observable list of offline stations. It adds, deletes and refreshes them
 * asynchronously, raises events on addition and removal, and checks a station for expiry
 * synchronously.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    internal interface IOfflineRadioStationProvider : IInitialisable
    {
        OptimisedObservableCollection<ObservableRadioStation> OfflineStations { get; }

        event VoidDelegate OfflineStationAdded;

        event VoidDelegate OfflineStationRemoved;

        Task AddAsync(ObservableRadioStation station);

        Task DeleteAsync(ObservableRadioStation station);

        Task RefreshAsync(ObservableRadioStation station);

        bool HasExpired(RadioStation station);
    }

    /// <summary>
    /// Limits of 50 tracks and 30 days. As consts they are compiled into each caller, so a change
    /// only takes effect in callers that are rebuilt.
    /// </summary>
    internal static class OfflineRadioStationProviderConstants
    {
        public const int MaxOfflineTracks = 50;
        public const int MaxOfflineDays = 30;
    }
}
