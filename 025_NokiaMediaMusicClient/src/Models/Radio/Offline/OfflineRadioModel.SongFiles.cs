/*
 * Takes a radio station offline: a play session request fetches a page of tracks at normal or high
 * quality, the station is updated with them, and each track's artwork and audio are queued as one
 * download list for the download pipeline. Results are kept only for a station already in
 * OfflineStations, which AddOfflineAsync inserts at the top. A failed request shows a station
 * error when the user started it and is only logged otherwise. ModifyOfflineAsync removes the
 * oldest of a station's song list files, releases its cache references and rebuilds the station
 * list, and GetCachedTrackCountAsync counts a station's tracks found in the cache.
 */
using Nokia.Music;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Commands;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using SoundQuality = Nokia.Music.Private.Commands.SoundQuality;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.Translations;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using PlaySessionSoundQuality = Nokia.Music.Private.Commands.SoundQuality;
using Nokia.Utilities.Logging;
using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        /// <summary>
        /// Requests a play session for the station's seeds and, if the station is still listed,
        /// numbers the returned songs, starts the station update, queues the downloads and records
        /// the download start with the session id before awaiting the update.
        /// </summary>
        private async Task InternalAddOfflineAsync(Nokia.Music.Types.Mix radioStation, UserEventInitiator eventInitiator, bool? userAllowsDownloadOverMobileConnection)
        {
            var mixClient = this.ClientFactory.Create();
            var soundQuality = SoundQuality.Normal;

            // Quality is chosen once here and decides both the request and which source URI each
            // download uses.
            if (this.HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline))
            {
                soundQuality = SoundQuality.High;
            }

            // OfflinePageSize bounds how many songs the session returns; after
            // ConfigureAwait(false) the rest of the method may run off the UI thread.
            var psr = await mixClient.StartPlaySessionAsync(OfflinePageSize, radioStation.Seeds, soundQuality, true).ConfigureAwait(false);

            if (!this.OfflineStations.Any(x => x.Station.Id == radioStation.Id))
            {
                // The station left the list while the request was running. No further work is needed.
                return;
            }

            if (psr.Succeeded)
            {
                // Each song object is changed in place to hold its position in the response, so
                // the third song gets StationTrackIndex 2; ToList makes this run once, before the
                // songs are passed on.
                var tracks = psr.Result.Songs.Select((prod, index) =>
                {
                    prod.StationTrackIndex = index;
                    return prod;
                }).ToList();

                // The update is started before the downloads are queued and awaited only after the
                // start is recorded, so these steps overlap.
                var updateTask = this.UpdateStationAsync(radioStation, tracks);

				// High quality media is requested only when High was chosen above.
				this.AddOrUpdateSongsFileAsync(radioStation, tracks, soundQuality == SoundQuality.High, userAllowsDownloadOverMobileConnection);
				this.RecordDownloadStart(radioStation, eventInitiator, psr.Result.SessionId);

                await updateTask.ConfigureAwait(false);
            }
            else
            {
                // We don't show error dialogs for client-initiated requests (e.g. recene played refresh caused
                // by changed filters).
                if (eventInitiator == UserEventInitiator.User)
                {
                    // Handle various connectivity issues with mix service API gracefully
                    if (psr.Error is NetworkUnavailableException)
                    {
                        // Each known network error type maps to its own RadioError; any other
                        // error falls through to Generic.
                        this.OnStationError(radioStation, RadioError.NoConnection);
                    }
                    else if (psr.Error is NetworkLimitedException)
                    {
                        this.OnStationError(radioStation, RadioError.NetworkLimited);
                    }
                    else if (psr.Error is ApiCallFailedException)
                    {
                        this.OnStationError(radioStation, RadioError.BadResponse);
                    }
                    else
                    {
                        this.OnStationError(radioStation, RadioError.Generic);
                    }
                }
                else
                {
                    Logger.Warning(this, "Client-initiated dynamic mix service call failed: {0}", psr.Error);
                }
            }
        }

        /// <summary>
        /// Marks the station offline, gives it its mix name, writes its JSON to its station path,
        /// then shows it first in the list.
        /// </summary>
        private async Task AddOfflineAsync(Nokia.Music.Types.Mix radioStation)
        {
            radioStation.IsOffline = true;

            // Ensures the folder exists so the write below has somewhere to go.
            Serialiser.EnsureFolderExists("OfflineStations");

            radioStation.Name = this.GetMixName(radioStation);

            Serialiser.WriteJToken(CreateStationPath(radioStation), radioStation.ToJToken(false));

			// The new entry is placed at the top of the list on the UI thread, as the list is
			// shown on screen, and is awaited: the tracks fetched next are kept only for a
			// station in the list.
			await this._applicationDispatcher.UiDispatchAsync(async () =>
			{
				var viewEntry = new RadioOfflineViewModelEntry(this._applicationDispatcher, radioStation, this, true) { LastRefreshed = DateTime.UtcNow };
				this.OfflineStations.Insert(0, viewEntry);
			});
        }

        /// <summary>
        /// Builds one download list for the station with two elements per usable track, artwork
        /// then audio, and returns the pipeline's result, or false after reporting
        /// NothingToDownload when no track was usable.
        /// </summary>
        private async Task<bool> AddOrUpdateSongsFileAsync(Mix station, IEnumerable<Product> songs, bool downloadHighQualityMedia, bool? userAllowsDownloadOverCellularConnection)
        {
            // Reuses the array when songs already is one, so the sequence is enumerated only once.
            var currentSongs = songs as Product[] ?? songs.ToArray();

            // A station with no name takes a localised fallback as its list name.
            var downloadList = new SimpleDownloadList
            {
                Id = CreateStationId(station),
                Name = station.Name ?? Resource.PanoPlayMeButton,
                LocalStorageFolder = "OfflineCache",
                Artwork120x120 = station.Thumb200Uri.NullOrProperty(t => t.ToString()),
                Artwork200x200 = station.Thumb200Uri.NullOrProperty(t => t.ToString()),
                UserAllowsDownloadOverMobileConnection = userAllowsDownloadOverCellularConnection
            };

            // Add all tracks and track artwork to the download list.
            foreach (var track in currentSongs)
            {
                // Every kept track adds two elements with its id, so one check finds a repeated
                // song and skips it rather than adding its files twice.
                if (downloadList.Elements.Any(download => download.EntityId == track.Id))
                {
                    continue;
                }

                // A track with neither source is logged and skipped.
                if (track.HighQualitySource == null && track.StandardSource == null)
                {
                    Logger.Error(this, "No source information track.HighQualitySource != null && track.StandardSource != null");
                    continue;
                }

                // The chosen quality needs its own source as an absolute URI; a high quality
                // download with only a standard source skips that track rather than falling back.
                if (downloadHighQualityMedia)
                {
                    if (track.HighQualitySource == null || (track.HighQualitySource != null && !track.HighQualitySource.IsAbsoluteUri))
                    {
                        Logger.Error(this, "HightQuality Track information is not provided");
                        continue;
                    }
                }
                if (!downloadHighQualityMedia)
                {
                    if (track.StandardSource == null || (track.StandardSource != null && !track.StandardSource.IsAbsoluteUri))
                    {
                        Logger.Error(this, "Standard Track information is not provided");
                        continue;
                    }
                }

                // The checks above ensure the chosen source is non-null and absolute here.
                var uri = downloadHighQualityMedia ? track.HighQualitySource.AbsoluteUri : track.StandardSource.AbsoluteUri;
                var soundQuality = downloadHighQualityMedia ? SoundQuality.High : SoundQuality.Normal;

                // Url is null when the track has no thumbnail; artwork and audio both set
                // FailIsFatal false.
                DownloadElement trackArtwork = new DownloadElement
                {
                    EntityId = track.Id,
                    FileType = "jpg",
                    MediaType = MediaType.Image,
                    Url = track.Thumb200Uri != null ? track.Thumb200Uri.ToString() : null,
                    FailIsFatal = false
                };
                downloadList.Elements.Add(trackArtwork);

                DownloadElement audio = new DownloadElement()
                {
                    EntityId = track.Id,
                    FileType = MusicFileExtention,
                    MediaType = MediaType.Track,
                    Url = uri,
                    FailIsFatal = false,
                    SoundQuality = soundQuality
                };
                downloadList.Elements.Add(audio);
            }

            // Count is zero when every track was skipped, including when songs is empty.
            if (downloadList.Elements.Count <= 0)
            {
                this.OnStationError(station, RadioError.NothingToDownload);
                return false;
            }


            bool ret = await Pipeline.BeginProcessing(downloadList).ConfigureAwait(false);

            return ret;
        }

		/// <summary>
		/// Removes the oldest song list file and its cache references, then replaces
		/// _offlineStations with a freshly built list.
		/// </summary>
		private async Task ModifyOfflineAsync(Mix station)
        {
            await DestroyOldSongFileAsync(station).ConfigureAwait(false);

            this._offlineStations = RepopulateStations();
        }

        private async Task DestroyOldSongFileAsync(Mix station)
        {
            // A station's song list files sit under its station path with ".songs" appended.
            string songsPath = CreateStationPath(station) + ".songs";

            // Names are sorted by invariant culture and the first is treated as oldest; with one
            // file or none nothing is removed, so the current list stays.
            var songListFileNames = this.Serialiser.FilesInPath(songsPath, "*").OrderBy(filename => filename, StringComparer.InvariantCulture).ToList();

            if (songListFileNames.Count > 1)
            {
                // remove older child
                string songListFileName = songListFileNames.First();

                // Make sure to decrement post destroy so that cache data can also be destroyed.
                var oldFileData = SongData.FromJToken(this.Serialiser.ReadJToken(songListFileName));

                // The data was read before the delete, so the decrement below still has the song
                // list even after the file is gone.
                try
                {
                    Logger.Info(this, "Destroying oldest song list file {0}", songListFileName);
                    this.Serialiser.Destroy(songListFileName);

                }
                catch (IsolatedStorageException ex)
                {
                    Logger.Error(this, "DestroyOldSongFileAsync: Exception when destroying file {0}: {1}", songListFileName, ex);
                    // When the delete fails the file is overwritten with a serialised null, and
                    // the decrement below still runs.
                    this.Serialiser.Serialise<object>(songListFileName, null); // replace with dummy file
                }

                await this.DecrementCacheReferencesAsync(oldFileData.Songs, true).ConfigureAwait(false);

            }
        }

		/// <summary>
		/// Gets the number of songs in the specified station to've been
		/// cached with the selected audio quality.
		/// </summary>
		/// <param name="offlineMix">The offline mix.</param>
		public async Task<int?> GetCachedTrackCountAsync(Mix offlineMix)
        {

            // Returns null when the station isn't found or has no tracks; otherwise counts its
            // tracks that match the cache, so a station with 10 tracks, 7 of them cached, gives 7.
            var station = GetStation(offlineMix);
            // The cached tracks are fetched before the null check, so they are read even when null
            // is returned.
            var cachedTracks = await GetCachedTracksAsync().ConfigureAwait(false);
			if (station == null || !station.RadioTracks.AnySafe())
			{
				return null;
			}
			return station.RadioTracks.Count(t => CacheMatchFound(t, cachedTracks));
		}
    }
}
