/*
 * Handles refreshing of offline radio mixes. It checks whether a mix is playable from the cached
 * tracks, and it builds a view-model entry for each station file stored under "OfflineStations".
 * It also decides whether a stored station needs new tracks from the service or its media
 * downloaded again. A manual refresh validates the mix, checks disk space and whether a refresh is
 * due, then hands DoRefreshAsync to CheckLimitAndDoAsync. The private helpers use the System
 * initiator, and the user-driven refresh uses Client.
 */
using Newtonsoft.Json;
using Nokia.Music.Features.Extensions;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Service.Analytics;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading.Tasks;
using IsolatedStorageFile = System.IO.IsolatedStorage.IsolatedStorageFile;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        public async Task<bool> IsOfflineReadyToPlayAsync(Mix offlineMix)
        {
            // The cached track set is fetched once and then checked against the mix.
            // ConfigureAwait(false) lets the rest run off the caller's synchronisation context.
            var cache = await GetCachedTracksAsync().ConfigureAwait(continueOnCapturedContext: false);
            return this.GetIsReadyToPlay(offlineMix, cache);
        }

        public async Task RefreshAsync(Mix offlineMix)
        {
            if (offlineMix == null)
            {
                throw new ArgumentNullException("offlineMix");
            }

            this.CheckForLowDiskSpace();
            if (this.IsReadyToRefresh(offlineMix))
            {
                // DoRefreshAsync is passed as a delegate, so it runs only if CheckLimitAndDoAsync
                // decides to invoke it.
                await CheckLimitAndDoAsync(offlineMix, this.DoRefreshAsync, false);
            }
        }
        public async Task DoRefreshAsync(Mix offlineMix)
        {
            this.NokiaAccountProxy.Initialise();
            // Station data is read from the path built for this mix. A null result means nothing
            // is stored for it, so refreshing a mix that was never taken offline throws.
            var station = this.GetStationData(this.CreateStationPath(offlineMix));
            if (station == null)
            {
                throw new InvalidOperationException("Attempted to refresh mix that wasn't offline.");
            }

            await PopulateTracksFromServiceAsync(station.Station, UserEventInitiator.Client, null).ConfigureAwait(continueOnCapturedContext: false);
        }
        public async Task<IList<RadioOfflineViewModelEntry>> GetStationNamesList()
        {
            var cache = await this.GetCachedTracksAsync().ConfigureAwait(continueOnCapturedContext: false);
            // Every file in the folder is deserialised. The single cache fetch above is shared by
            // the readiness check of each entry.
            var stationDataList = this.Serialiser.FilesInPath("OfflineStations", "*").Select(this.DeserialiseStationData).ToList();
            var stationNames = stationDataList.Select(s => new RadioOfflineViewModelEntry(this._applicationDispatcher, s.Station, this)
            {
                IsMixSufficientlyDownloaded = this.GetIsReadyToPlay(s.Station, cache),
                Download = this.GetDownloadForStation(s.Station),
                LastRefreshed = this.GetLastRefreshedDate(s),
                IsRefreshing = s.SongData.Count > 1,
            });
            return new List<RadioOfflineViewModelEntry>(stationNames);
        }

        /// <summary>
        /// Returns true when the station is fully expired or a refetch was started. It returns
        /// false when there is no song data or the songs are not yet near expiry.
        /// </summary>
        private async Task<bool> CheckStationIsUpToDateAsync(StationData stationData, RadioOfflineViewModelEntry radioStation)
        {
            if (stationData.SongData.AnySafe())
            {
                // Only the newest download date counts. One recent download therefore keeps the
                // whole station from being treated as expired or near expiry.
                var lastDownloadDate = stationData.SongData.Select(d => d.DateDownloaded).Max();
                if (this.SongsAreAllExpired(lastDownloadDate))
                {
                    return true;
                }
                // Automatic refetch needs auto refresh allowed and the station limit not exceeded.
                // The 3G auto-refresh setting is passed on to the service call.
                if (this.AutoRefreshAllowed && !this.StationLimitExceeded && this.SongsAreNearingExpiry(lastDownloadDate))
                {
                    Logger.Info(this, "Offline mix '{0}' refetching from service", radioStation.Name);
                    radioStation.IsRefreshing = true;
                    await PopulateTracksFromServiceAsync(radioStation.Station, UserEventInitiator.System, this.AutoRefreshOver3GEnabled).ConfigureAwait(continueOnCapturedContext: false);
                    return true;
                }
            }

            return false;
        }
        private async Task CheckAndUpdateStationMediaAsync(RadioOfflineViewModelEntry radioStation, bool downloadHighQuality)
        {

            // If the station already has tracks, only their media is downloaded again. Otherwise
            // the track list itself is refetched from the service.
            if (radioStation.Station.RadioTracks.AnySafe())
            {
                if (IsUpgradedStation(radioStation.Station))
                {
                    Logger.Warning(this, "Offline mix '{0}' not complete but cannot redownload missing media as it was upgraded from 4.0 or earlier", radioStation.Name);
                    return;
                }

                Logger.Info(this, "Offline mix '{0}' not complete - redownloading", radioStation.Name);
                // Cache references are released before re-adding the songs. If the add fails or
                // throws, they are taken back unless the station has expired.
                await DecrementCacheReferencesAsync(radioStation.Station.RadioTracks, false).ConfigureAwait(continueOnCapturedContext: false);
                try
                {
                    bool result = await AddOrUpdateSongsFileAsync(radioStation.Station, radioStation.Station.RadioTracks, downloadHighQuality, null).ConfigureAwait(continueOnCapturedContext: false);
                    
                    if (result)
                    {
                        RecordDownloadStart(radioStation.Station, UserEventInitiator.System);
                    }
                    else if (!radioStation.IsExpired)
                    {
                        // This is not awaited, so this method can finish before the references are
                        // restored. Any error from that call is not seen here.
                        IncrementCacheReferencesAsync(radioStation.Station.RadioTracks).ConfigureAwait(false); // Fire and forget
                    }
                }
                catch (Exception ex)
                {
                    // Only the message is logged, and the exception does not propagate to the
                    // caller.
                    Logger.Error(this, ex.Message);
                    if (!radioStation.IsExpired)
                    {
                        IncrementCacheReferencesAsync(radioStation.Station.RadioTracks).ConfigureAwait(false); // Fire and forget
                    }
                }
            }
            else
            {
                Logger.Info(this, "Offline mix '{0}' not complete - refetching from service", radioStation.Name);
                await PopulateTracksFromServiceAsync(radioStation.Station, UserEventInitiator.System, null).ConfigureAwait(continueOnCapturedContext: false);
            }
        }
    }
}
