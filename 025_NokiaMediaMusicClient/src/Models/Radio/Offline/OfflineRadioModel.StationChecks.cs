using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Phone.Reactive;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music.Features.Account;
using Nokia.Music.Types;
using Nokia.Service.Media;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Application;
using Nokia.Music.Private.Commands;
using Nokia.Utilities.Network;
using UserEvent = Nokia.Music.Types.UserEvent;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    /// <summary>
    /// Model handling offline and download support for radio.
    /// </summary>
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        #region Public methods and operators

        /// <summary>
        /// Checks the offline stations that are not downloading and redownloads missing or corrupted tracks.
        /// </summary>
        public async Task CheckStationsAndRefreshAsync()
        {
            // Refresh only runs on Wi-Fi, or on mobile data when the user allows it; otherwise
            // nothing is checked or downloaded.
            if (NetworkConnectionType.Wifi != _network.NetworkConnectionType && !AutoRefreshOver3GEnabled)
            {
                Logger.Info(
                    this,
                    "CheckStationsAndRefreshAsync: Not performing auto-refresh or missing media check as we're not on Wifi and AutoRefreshOver3GEnabled is false");
                return;
            }

            var cachedTracks = await GetCachedTracksAsync().ConfigureAwait(false);

            // Stations that are still downloading, or that have no station, are skipped so a
            // running download is not restarted.
            foreach (var offlineMix in OfflineStations.Where(s => s.Station != null && (s.Download == null)))
            {
                var stationData = GetStationData(CreateStationPath(offlineMix.Station), true);

                // A station handled by the auto-refresh check needs no separate missing-track
                // pass.
                if (
                    await
                    AutoRefreshRequiredStationsAsync(stationData, offlineMix))
                {
                    continue;
                }

                var senseTracks =
                    stationData.SongData.SelectMany(d => d.Songs).ToList();

                var bestQuality = await GetAllowedStationQualityAsync(offlineMix.Station);

                // The disk space check uses the larger high quality size when that is the quality
                // that would be downloaded.
                if (IsLowDiskSpace(bestQuality == SoundQuality.High))
                {
                    continue;
                }

                // We check if any tracks are missing or broken before auto-refreshing a station.
                // Also, importantly, if a non HiQ offline station is upgraded in the player, then we must be able to redownload a Hi Quality version that might be missing too.
                if (
                    !senseTracks.Any()
                    || senseTracks.Any(
                        t =>
                        !CacheMatchFound(t, cachedTracks)))
                {
                    // An empty song list also triggers a download, so a station with no tracks on
                    // record is filled rather than left empty.
                    await DownloadMissingTracksAsync(offlineMix, bestQuality == SoundQuality.High);
                }
            }

            // Resubscribes only while no earlier subscription is pending; _raisedOnceUnderLimit
            // stays non-null afterwards, so this retry hook is set up at most once per instance
            // unless it is reset.
            if (AutoRefreshAllowed && StationLimitExceeded && _raisedOnceUnderLimit == null)
            {
                // Waits for the first StationRemoved that brings the count back under the limit,
                // then reruns this whole check; Take(1) unsubscribes after that single retry. The
                // Select result is not filtered, so the rerun happens even if AutoRefreshAllowed
                // is false by then.
                _raisedOnceUnderLimit = Observable.FromEvent<RadioInstanceEventArgs>(
                        h => StationRemoved += h,
                        h => StationRemoved -= h)
                        .Where(m => !StationLimitExceeded)
                        .Select(m => AutoRefreshAllowed)
                        .Take(1)
                        .Subscribe(m => CheckStationsAndRefreshAsync());
            }
        }

        public async Task<SoundQuality> GetBestPossibleQualityAsync(Mix mix)
        {
            // High quality needs all three: at least one track with a high quality source, a
            // signed-in account, and a current high quality entitlement. Missing any one gives
            // Standard.
            return mix.RadioTracks.Any(x => x.HighQualitySource != null)
                          && await FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn)
                          && UserEntitlements.HighQualityAudio.Current
                       ? SoundQuality.High
                       : SoundQuality.Normal;
        }
        #endregion

        private bool CacheMatchFound(Product product, IDictionary<string, HashSet<SoundQuality>> cachedTracks)
        {
            if (cachedTracks.ContainsKey(product.Id))
            {
                // The quality checked against the cache is the best source the product carries, so
                // a track upgraded to a high quality source no longer matches a cached standard
                // copy.
                var qualityOnDevice = DetermineQuality(product);
                if (cachedTracks[product.Id].Contains(qualityOnDevice))
                {
                    switch (qualityOnDevice)
                    {
                        case SoundQuality.High:
                            // A cached high quality file only counts when its source is absolute
                            // or starts with "shared"; other relative sources fall through to
                            // false, so the track is treated as missing and downloaded again.
                            return product.HighQualitySource.IsAbsoluteUri ||
                                   product.HighQualitySource.OriginalString.StartsWith("shared");

                        case SoundQuality.Normal:
                            return product.StandardSource.IsAbsoluteUri ||
                                   product.StandardSource.OriginalString.StartsWith("shared");

                        // Low quality has no source to check, so a cache entry at that quality is
                        // enough.
                        case SoundQuality.Low:
                            return true;
                    }
                }
            }
            return false;
        }

        private SoundQuality DetermineQuality(Product product)
        {
            if (product.HighQualitySource != null)
            {
                return SoundQuality.High;
            }

            if (product.StandardSource != null)
            {
                return SoundQuality.Normal;
            }

            return SoundQuality.Low;
        }

        /// <summary>
        /// Invokes the offline task if the StationLimitExceeded status check returns ok
        /// </summary>
        /// <param name="statusOk">The StationLimitExceeded status.</param>
        /// <param name="offlineTask">The task to invoke.</param>
        /// <returns>Returns a bool indicating if the offline task was invoked or not.</returns>
        private async Task<bool> OnOfflineLimitStatusCheckedAsync(bool statusOk, Func<Task> offlineTask)
        {
            // Returns false without running the task, so callers can tell a skipped task from a
            // completed one.
            if (!statusOk)
            {
                return false;
            }

            await offlineTask().ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Deletes a radio station asynchronously.
        /// </summary>
        /// <param name="mix">Radio station to delete.</param>
        /// <param name="entry">The view model entry.</param>
        private void DeleteRadioStationCore(Mix mix, RadioOfflineViewModelEntry entry)
        {
            Logger.Info(this, "Deleting offline station {0}", (mix == null ? null : mix.Id) ?? string.Empty);

            // A null mix is only logged; nothing is removed.
            if (null != mix)
            {
                var download = GetDownloadForStation(mix);
                if (null != download)
                {
                    // The pipeline download is removed before the background cleanup so it cannot
                    // write files for a station being deleted.
                    Pipeline.Remove(download);
                }

                // The player is stopped before the cache references are released, so a station
                // that is playing does not lose its files mid-playback. StationRemoved is raised
                // last, after the history and cache cleanup.
                _applicationDispatcher.ThreadPoolDispatch(() =>
                {
                    if (IsCurrentlyPlayingStation(mix))
                    {
                        RestoreModel.Clear();
                        _playerModel.DeactivateRadioStation();
                    }

                    CancelPendingDownloads(mix);
                    History.Delete(new UserEvent { Target = UserEventTarget.Mix, Mix = mix });
                    // Not awaited; the station removal event can fire before the cache entries are
                    // deleted.
                    DecrementCacheReferencesAsync(mix.RadioTracks, true);

                    OnStationRemoved(mix);
                });

                _applicationDispatcher.UiDispatch(
                    () =>
                    {
                        if (entry.IsPlayMe)
                        {
                            PlayMeTileModel.Remove(true);
                        }
                        else
                        {
                            RadioTileModel.Remove(mix);
                        }
                    });
            }
        }

        // Built once: IncrementCacheReferencesAsync stands in OfflineRadioModel.CacheReferences.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task IncrementCacheReferencesAsync(IList<Product> radioTrackProducts)
        {
            CacheCore cache = (await AttachableCacheHelper.GetListOfAttachableCachesAsync());
            foreach (var product in radioTrackProducts)
            {
                var engineType = product.Offering.ContentType;
                var cacheMetadata = cache.GetCacheEntries<RadioRadioOfflineCacheMetadata>(item => item.ContentType == engineType)
                                .FirstOrDefault(item => item.MixId == product.Offering.RadioId);

                // Adds an entry only when this track's tuple is not yet recorded for the mix, so a
                // second call does not add a duplicate reference.
                if (null == cacheMetadata || cacheMetadata.Products == null ||
                    !cacheMetadata.Products.Contains(product.Offering.RadioTuple))
                {
                    var filename = cache.GetPostCacheFilePath(product);
                    // When the mix already has cache metadata, the new entry reuses the directory
                    // of the computed path but the file name of the existing metadata, so tracks
                    // of one mix share one cached file.
                    filename = cacheMetadata == null ? filename : Path.Combine(Path.GetDirectoryName(filename), cacheMetadata.Files.First().Key);
                    await cache.AddCacheEntryAsync<RadioRadioOfflineCacheMetadata>(product, new[] { filename });
                }
            }
        }
#endif

        // Built once: DecrementCacheReferencesAsync stands in OfflineRadioModel.CacheReferences.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task DecrementCacheReferencesAsync(IList<Product> radioTrackProducts, bool immediateDeletion = false)
        {
            CacheCore cache = (await AttachableCacheHelper.GetListOfAttachableCachesAsync());
            foreach (var product in radioTrackProducts)
            {
                var engineType = product.Offering.ContentType;
                // Only entries whose content type, mix id and product tuple all match are deleted,
                // so other mixes sharing the same cache keep their entries.
                await cache.DeleteCacheEntryAsync<RadioRadioOfflineCacheMetadata>(
                                    item => item.ContentType == engineType && item.MixId == product.Offering.RadioId && item.Products.Contains(product.Offering.RadioTuple),
                                    immediateDeletion);
            }
        }
#endif

        private void OnStationRemoved(Mix radioContext)
        {
            if (radioContext == null)
            {
                throw new ArgumentNullException("radioContext");
            }

            var handler = StationRemoved;

            if (handler != null)
            {
                handler(this, new RadioInstanceEventArgs(radioContext));
            }
        }

        private bool IsCurrentlyPlayingStation(Mix radioInstance)
        {
            return _playerModel.HasActiveRadioInstance && _playerModel.CurrentStation != null &&
                   _playerModel.CurrentStation.PrivateEquals(radioInstance);
        }

        private void OnStationError(Mix station, RadioError radioError)
        {
            // Seek-out-of-range errors are not logged and never delete the station, but the UI is
            // still told and the download end is still recorded.
            if (RadioError.SeekOutOfRange != radioError)
            {
                ExceptionLog.LogException(new RadioException(radioError));

                //Check if it's a playback issue where the station should be removed
                try
                {
                    // A station that cannot play or has expired is deleted; an exception here is
                    // swallowed because its files may already be gone.
                    if (!IsReadyToPlay(station) || HasStationExpired(station))
                    {
                        Delete(station);
                    }
                }
                catch
                {
                    //ignore errors here, station files may have been removed by the above call
                }
            }

            //inform UI of an offline error
            RadioInstanceErrorEventArgs args = new RadioInstanceErrorEventArgs(null, radioError);
            EventHandler<RadioInstanceErrorEventArgs> handler = StationError;

            if (handler != null)
            {
                handler(this, args);
            }

            //record download ended for UsageData
            RecordDownloadEnded(station);
        }

        #region Feature upgradation checks - due to Metro/WP8 to WP8.1 upgrade

        private bool IsUpgradedStation(Mix mix)
        {
            // A track with a relative standard or high quality source marks the whole station as
            // upgraded.
            return
                mix.RadioTracks.Any(
                    t =>
                    (t.StandardSource != null && !t.StandardSource.IsAbsoluteUri) ||
                    (t.HighQualitySource != null && !t.HighQualitySource.IsAbsoluteUri));
        }
        #endregion
    }
}
