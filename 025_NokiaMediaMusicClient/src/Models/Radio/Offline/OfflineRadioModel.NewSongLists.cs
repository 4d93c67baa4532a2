namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.Xna.Framework.Media;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.AudioAgent.Core.Models.Caching;
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.MusicClient.Models.Caching;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow;
    using Nokia.Music;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Types;
    using Nokia.Utilities.IO;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone;

    /// <summary>
    ///     When a user holds a mix they come into the offline radio scenario.
    ///     This class is at the heart of the offline radio and holds in encapsulation the top level business logic.
    /// </summary>
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        /// <summary>
        ///     Gets the cached tracks grouped by entity id, with the sound qualities held for each.
        /// </summary>
        /// <returns>
        ///     The <see cref="Task" />.
        /// </returns>
        private async Task<Dictionary<string, HashSet<SoundQuality>>> GetCachedTracksAsync()
        {
            IList<CacheItemBase> cacheItems = await this.MediaCache.ItemsOfType(ItemCacheType.Track).ConfigureAwait(false);

            // Several cache items can share an entity id, one per sound quality, so they are
            // grouped into a set of qualities per id. For example, two items for one id at two
            // qualities give one entry holding both.
            return cacheItems.OfType<TrackCacheItem>()
                .GroupBy(i => i.EntityId)
                .ToDictionary(g => g.Key, g => new HashSet<SoundQuality>(g.Select(i => i.Quality)));
        }

        /// <summary>
        ///     Manage changes to the product list.
        /// </summary>
        /// <param name="station">The station.</param>
        /// <returns>
        ///     The <see cref="Task" />.
        /// </returns>
        private async Task ManageStationProductListChangedAsync(Mix station)
        {
            // A null station skips straight to removing the old song file.
            if (station != null && this.ShouldRaiseMixChanged(station))
            {
                Logger.Info(this, "ManageStationProductListChangedAsync: ShouldRaiseMixChanged true");

                // The station is read again from its stored path so the refreshed copy, not the
                // one passed in, is rebuilt and announced.
                StationData stationData = this.GetStationData(this.CreateStationPath(station), false);

                await this.DestroyAndRefreshOfflineStationAsync(stationData.Station).ConfigureAwait(false);

                this.RaiseStationChanged(stationData.Station);
            }
            else
            {
                Logger.Info(this, "ManageStationProductListChangedAsync: ShouldRaiseMixChanged false");
                await this.DestroyOldSongFileAsync(station).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The is new song list ready to play async.
        /// </summary>
        /// <param name="station">
        /// The station.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<bool> IsNewSongListReadyToPlayAsync(Mix station)
        {
            IList<SongData> songList = this.RetrieveTracks(station);
            // First throws if the station has no song lists; the newest one is judged by download
            // date.
            SongData newestTrack = songList.OrderByDescending(s => s.DateDownloaded).First();

            Dictionary<string, HashSet<SoundQuality>> cachedTracks =
                await this.GetCachedTracksAsync().ConfigureAwait(false);

            // The list is ready when at least MinimumTracksRequired of its products have a
            // matching cached track.
            return newestTrack.Songs.AtLeast(
                product => this.CacheMatchFound(product, cachedTracks), MinimumTracksRequired);
        }

        /// <summary>
        /// The destroy new song file async.
        /// </summary>
        /// <param name="station">
        /// The station.
        /// </param>
        /// <param name="download">
        /// The download.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task DestroyNewSongFileAsync(Mix station, IDownload download)
        {
            IList<SongData> songList = this.RetrieveTracks(station);

            // With one list or none there is no older list to fall back on, so nothing is
            // destroyed.
            if (songList.Count <= 1)
            {
                return;
            }

            SongData newestTrack = songList.OrderByDescending(s => s.DateDownloaded).First();

            // Find the path to the songs file and destroy
            string stationPath = this.CreateStationPath(station);
            stationPath += ".songs";
            // The file name is the newest list's download time as UTC ticks, so it must match how
            // the list was saved.
            string pathToSongData = stationPath + "/" + newestTrack.DateDownloaded.ToUniversalTime().Ticks;
            this.Serialiser.Destroy(pathToSongData);

            // find out which tracks need to be clean up (only downloaded tracks for this mix)
            var downloadedTracks =
                download.ToChangeableDownload().DownloadElements.Where(
                    x => x.FileType == MusicFileExtention && DownloadPipelinev2.IsBrokenDownloadElement(x) == false)
                    .ToList();

            // Only tracks this download actually fetched, with the music file type and not broken,
            // have their cache references released, so tracks shared with other lists stay cached.
            List<Product> songsToCleanup = newestTrack.Songs.Where(x => downloadedTracks.Exists(x1 => x.Id == x1.EntityId)).ToList();

            await this.DecrementCacheReferencesAsync(songsToCleanup, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Called when music triggers TransferDownloadElementCompleted - this method still handles other services and functions that rely on
        /// the DownloadFinished event.
        /// </summary>
        /// <param name="sender">Irrelivant parameter but required for subscribing to the event</param>
        /// <param name="download">download which is used to look up the matching  station</param>
        private async void DownloadOnTransferDownloadElementCompleted(object sender, IDownload download)
        {
            // The watchlist is shared across download callbacks, so it is only changed under the
            // lock.
            lock (this._downloadWatchLock)
            {
                if (this._downloadWatchlist.Any(x => x.EntityId == download.EntityId))
                {
                    this._downloadWatchlist.Remove(download);
                }
            }

            // Only the whole download has no file type; completed single elements carry one and
            // are ignored here.
            if (download.FileType != null)
            {
                return;
            }

            if (string.IsNullOrEmpty(download.EntityId))
            {
                return;
            }

            // Unsubscribing here means later element completions for this download are not handled
            // again.
            download.TransferDownloadElementCompleted -= this.DownloadOnTransferDownloadElementCompleted;

            string stationPath = this.CreateStationPath(download.EntityId);
            StationData stationData = this.GetStationData(stationPath, true);

            if (stationData == null)
            {
                return;
            }

            this.RecordDownloadEnded(stationData.Station);

            // A cancelled download deletes the whole station rather than keeping a partial mix.
            if (download.DownloadState == DownloadState.DownloadCanceled)
            {
                Logger.Info(this, "DownloadFinished: Download was cancelled");
                this.Delete(stationData.Station);
                return;
            }

            bool isReady = await this.IsNewSongListReadyToPlayAsync(stationData.Station).ConfigureAwait(false);

            if (isReady)
            {
                Logger.Info(this, "DownloadFinished: Download complete");

                // Enough new tracks are cached, so the station is either rebuilt from the new list
                // or its older song file is removed.
                await this.ManageStationProductListChangedAsync(stationData.Station).ConfigureAwait(false);
                return;
            }

            await this.DestroyNewSongFileAsync(stationData.Station, download).ConfigureAwait(false);

            this._offlineStations = this.RepopulateStations();

            this.RaiseStationChanged(stationData.Station);
        }
    }
}
