/*
 * Manages radio stations kept offline: a list of offline entries, adding, deleting and refreshing
 * mixes, readiness and track availability checks, and auto refresh switches for Wi-Fi and 3G.
 * Station additions, removals and errors arrive as events.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Service.Media.Types.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public interface IOfflineRadio : IOfflineCore
    {
        event EventHandler<RadioInstanceEventArgs> StationAdded;
        event EventHandler<RadioInstanceEventArgs> StationRemoved;
        event EventHandler<RadioInstanceErrorEventArgs> StationError;

        IList<RadioOfflineViewModelEntry> OfflineStations { get; }

        bool AutoRefreshOverWIFIEnabled { get; set; }
        bool AutoRefreshOver3GEnabled { get; set; }

        Task CheckStationsAndRefreshAsync();
        void Delete(Mix offlineInstance);
        void DeleteAll();
        Task RefreshAsync(Mix offlineMix);
        bool IsReadyToPlay(Mix offlineMix);
        /// <summary>
        /// Checks a single download element, apart from the station-level checks.
        /// </summary>
        bool IsBrokenDownloadElement(IDownloadElement downloadElement);
        bool IsReadyToRefresh(Mix station);
        Task<bool> AddStation(Mix radioStation);
        bool CanCreateOfflineInstance(Mix station);
        /// <summary>
        /// The result is nullable, so a track count may be absent.
        /// </summary>
        Task<int?> GetTracksAvailable(Mix station);
    }
}
