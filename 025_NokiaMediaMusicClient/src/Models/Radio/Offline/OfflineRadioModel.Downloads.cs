using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Utilities;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.Translations;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using System.ServiceModel;
using System.Globalization;
using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    /// <summary>
    /// Manages the downloaded stations and downloaded track in their directory.
    /// </summary>
    public sealed partial class OfflineRadioModel : Nokia.Media.AudioAgent.Core.Models.Radio.OfflineCore, IOfflineRadio
    {
        #region Public methods (12) 

        /// <summary>
        /// Checks that the station can be created offline.
        /// </summary>
        /// <param name="station">The station.</param>
        /// <returns>True if can create otherwise false.</returns>
        public bool CanCreateOfflineInstance(Mix station)
        {
            if (station == null)
            {
                return false;
            }

            var alreadyExists = Exists(station);

            return !alreadyExists;
        }

        /// <summary>
        /// Gets the number of tracks currently in the offline mix.
        /// </summary>
        /// <param name="offlineMix">The offline mix for which to get the number of songs.</param>
        /// <returns>The number of songs available offline, null if no information is available.</returns>
        public async Task<int?> GetTracksAvailable(Mix offlineMix)
        {
            List<SongData> songs = await RetrieveTracksAsync(offlineMix);

            if (songs == null)
            {
                return null;
            }

            // Only the stored songs whose files are on the phone count, as for IsReadyToPlay.
            var cachedTracks = await GetCachedTracksAsync();
            return songs.SelectMany(sd => sd.Songs).Where(p => CacheMatchFound(p, cachedTracks)).Select(p => p.Id).Distinct().Count();
        }
        #endregion Public methods 

        #region Methods (18) 

        // Private Methods (18) 

        private DateTime GetLastRefreshedDate(StationData s)
        {

            // This picks the earliest DateDownloaded across all stored song lists, not the most
            // recent one. A refresh is therefore due once the oldest list passes the threshold.
            DateTime firstDateTime =
                s.SongData.Select(sd => sd.DateDownloaded).OrderBy(d => d).FirstOrDefault();

            //If we do not have any songs then we have never downloaded this station.
            //Should not really happen.
            if (firstDateTime == DateTime.MinValue)
            {
                firstDateTime = DateTime.UtcNow;
            }

            return firstDateTime;
        }

        private void LoadInitatorInformation()
        {
            // A missing or unreadable cache deserializes to null. The fallback to an empty
            // dictionary means the ContainsKey calls never see null.
            _downloadInitiatorlist = 
                    Serialiser.Deserialize<Dictionary<string, DownloadInitator>>(InitiatorCache)
                    ?? new Dictionary<string, DownloadInitator>();
        }

        private bool AutoRefreshAllowed
        {
            get
            {
                if (AutoRefreshOverWIFIEnabled &&
                    _network.NetworkConnectionType == NetworkConnectionType.Wifi)
                {
                    return true;
                }

                // Any connection other than 802.11 counts as cellular here, including when there
                // is no connection at all.
                if (AutoRefreshOver3GEnabled &&
                    _network.NetworkConnectionType != NetworkConnectionType.Wifi)
                {
                    return true;
                }

                return false;
            }
        }

        private async Task<bool> AutoRefreshRequiredStationsAsync(StationData stationData, RadioOfflineViewModelEntry radioStation)
        {
            DateTime firstDateTime = GetLastRefreshedDate(stationData);

            // No refresh happens until the threshold has passed. Example: with a 7-day threshold
            // and the oldest list from 3 days ago, this returns false.
            if ((firstDateTime +
                        radioStation.Station.TrackListRefreshThresholdTimeSpan) >
                    DateTime.UtcNow)
            {
                return false;
            }

            //Unmetered connection or preference
            if (AutoRefreshAllowed)
            {
                await DownloadMissingTracksAsync(
                    radioStation,
                    HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline));

                return true;
            }
            //There is a cellular connection, but no preference was set to download over said connection
            if ((AutoRefreshOverWIFIEnabled || AutoRefreshOver3GEnabled) &&
                _network.NetworkConnectionType != NetworkConnectionType.Wifi)
            {
                //Ask user, but not every time
                const int daysBetweenPrompts = 2;
                // At most one prompt every 2 days. If the last prompt was 1 day ago, nothing is
                // shown and nothing is downloaded.
                bool demandedRecently =
                    (DateTime.UtcNow - GetLastPrompt() <
                    TimeSpan.FromDays(daysBetweenPrompts));

                if (!demandedRecently)
                {
                    //Ask permission, whether to redownload
                    SetLastPrompt();

                    await StartMusicTask.ShowDownloadStationConfirmationAsync(radioStation.Station, false, false);
                }
            }
            // A prompt never counts as a refresh, so it returns false even if the user goes on to
            // accept.
            return false;
        }

        private async Task DownloadMissingTracksAsync(RadioOfflineViewModelEntry radioStation, bool downloadHighQuality)
        {
            //This should always be approved, as this method is only called if a download preference is set.
            await AddOrUpdateSongsFileAsync(
                    radioStation.Station,
                    (await ProductUtil.GetStationProductsAsync(radioStation.Station)).Products,
                    downloadHighQuality, null);
            
            //It is called here afterwards to remove the station should not be added regardless.
            if (_operatingSystemEnvironment.IsWindowsPhone81() == false)
            {
                CheckForLowDiskSpace();
            }

            double nextExpireInDays = GetNextExpiredInDays();
            if (nextExpireInDays >= 0)
            {
                this.CallerNotLocalized(string.Format(CultureInfo.CurrentUICulture, 
                    "Next expiry of Old offline songs will happen in {0} days", nextExpireInDays));
            }
        }

        // Built once: GetCachedTracksAsync stands in OfflineRadioModel.NewSongLists.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task<Dictionary<string, HashSet<SoundQuality>>> GetCachedTracksAsync()
        {
            return await DeserializeCachedListAsync();
        }
#endif

        /// <summary>
        /// This method is async void, as a further download should not be blocked till all 
        /// operations started here are finished as well. E.g. should not cancel a download just 
        /// because the old file destruction is not finished yet.
        /// </summary>
        /// <param name="download">The download.</param>
        private async void DownloadFinishedAsync(IDownload download)
        {
            // Regardless of the success of the download, the operation is finished.
            // Remove it from the list of active download operations.
            RadioOfflineViewModelEntry radioInstance =
                OfflineStations.FirstOrDefault(
                    x => download.EntityId == this.CreateStationId(x.Station));

            if (radioInstance != null)
            {
                radioInstance.Download = download;

                if (!radioInstance.IsRefreshing || radioInstance.IsExpired)
                {
                    lock (_downloadWatchLock)
                    {
                        List<IDownloadElement> downloadElements = download.ToChangeableDownload().DownloadElements;

                        // Only downloads whose station is in OfflineStations reach this point, and
                        // only when the station is not mid-refresh or has expired. At least
                        // MinimumTracksRequired non-broken music files must exist before the
                        // download counts as usable. Fewer than that and it stays on the watchlist
                        // for a later event.
                        if (downloadElements.Count(x => x.FileType == MusicFileExtention && !DownloadPipelinev2.IsBrokenDownloadElement(x)) >=
                            MinimumTracksRequired)
                        {
                            // The watchlist check is what makes this run once per download. The
                            // first caller to get here removes the entry, so a Finished event and
                            // an element-completed event arriving for the same download cannot
                            // both start the product-list swap.
                            if (_downloadWatchlist.Any(x => x.EntityId == download.EntityId))
                            {
                                _downloadWatchlist.Remove(download);

                                //Stop watching individual download items as well
                                download.TransferDownloadElementCompleted -= DownloadOnTransferDownloadElementCompleted;

                                // This is not awaited and runs while the lock is held, so only its
                                // synchronous part runs under the lock. Any exception after its
                                // first await is not seen here.
                                ManageStationProductListChangedAsync(radioInstance.Station);
                            }
                        }
                    }
                }
            }
        }

        // Built once: IsNewSongListReadyToPlayAsync stands in OfflineRadioModel.NewSongLists.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task<bool> IsNewSongListReadyToPlayAsync(Mix station)
        {
            List<SongData> availableTracks = await RetrieveTracksAsync(station);

            // A single song list has nothing to compare against. With zero or one list the answer
            // is always false.
            if (availableTracks.Count <= 1)
            {
                return false;
            }

            // Tracks are matched on Id plus StationTrackIndex, so the same song at a different
            // index counts as a change. Except is one-way: it only finds entries in the first list
            // that are missing from the second. A list that only shrinks relative to the other
            // reads as no change. Example: {a.1} against {a.1, b.2} gives no differences.
            IEnumerable<string> sdOne = availableTracks[0].Songs.Select(x => x.Id + "." + x.StationTrackIndex.ToString(CultureInfo.InvariantCulture));
            IEnumerable<string> sdTwo = availableTracks[1].Songs.Select(x1 => x1.Id + "." + x1.StationTrackIndex.ToString(CultureInfo.InvariantCulture));

            IEnumerable<string> differences = sdOne.Except(sdTwo);

            return differences.Any();
        }
#endif

        // Built once: DestroyNewSongFileAsync stands in OfflineRadioModel.NewSongLists.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task DestroyNewSongFileAsync(Mix station, IDownload download)
        {
            // An expired station returns early, so its files are left in place and it is not
            // checked for a failed download.
            bool stationExpired = ExpiredMixes.Any(i => i.PrivateEquals(station));

            if (stationExpired)
            {
                Debug.WriteLine("Stopped deleting all files as station expired download completed.");
                return;
            }

            // Removes an unsuccessful download.
            bool error = await DetermineIfMixContainsErrorDownload(station);

            if (error)
            {
                this.CallerNotLocalized("ERROR: Removing download as it only has one song or a zero length.");

                // A failed download removes the station, shows an error to the user and sends a
                // telemetry fault.
                await RemoveMixAsync(station, removeFromExpiredList: false);
                MessageBox.Show(Resource.C_DownloadError60, Resource.C_DownloadErrorTitle, MessageBoxButton.OK);
                TelemetryClient.ErrorUnhandled(new FaultException("Download error occurred. We could not download a station."), this);
            }
        }
#endif

        // Built once: ManageStationProductListChangedAsync stands in OfflineRadioModel.NewSongLists.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task ManageStationProductListChangedAsync(Mix station)
        {
            //Check to make sure we have new songs to manage.
            //This protects us from duplicate Finished downloads.
            bool newSongDownloaded = await IsNewSongListReadyToPlayAsync(station);
            // Returning when nothing differs keeps a repeated completion for the same download
            // from removing songs and re-adding the station twice.
            if (!newSongDownloaded)
            {
                return;
            }

            //Finally destroy the old song folder, because we have downloaded a new set of songs.
            await DestroyOldSongFileAsync(station);

            //Save the new song information holder.
            await UpdateStationAsync(station, (await ProductUtil.GetStationProductsAsync(station)).Products);

            // This removes the mix and calls AddStation again. AddStation only re-downloads when
            // the music is insufficient or the request changed.
            await DestroyAndRefreshOfflineStationAsync(station);
        }
#endif

        /// <summary>
        /// To keep an eye on what is going on with our downloads.
        /// </summary>
        /// <param name="download">The download.</param>
        private void DownloadAdded(IDownload download)
        {
            var radioInstance = OfflineStations.FirstOrDefault(x => download.EntityId == this.CreateStationId(x.Station));

            if (radioInstance != null)
            {
                radioInstance.Download = download;

                lock (_downloadWatchLock)
                {
                    // A download is added only once per EntityId, so the element handler is
                    // subscribed a single time.
                    if (_downloadWatchlist.All(x => x.EntityId != download.EntityId))
                    {
                        _downloadWatchlist.Add(download);

                        //Watch individual download items as well
                        download.TransferDownloadElementCompleted += DownloadOnTransferDownloadElementCompleted;
                    }
                }
            }
        }

        /// <summary>
        /// Records the download start event for the music station indicated by the serverId.
        /// </summary>
        /// <param name="mix">The music station.</param>
        /// <param name="initiator">The user event initiator.</param>
        /// <param name="playSessionId">The play session id if applicable.</param>
        private void RecordDownloadStart(Mix mix, UserEventInitiator initiator, string playSessionId = null)
        {
            if (_downloadInitiatorlist == null)
            {
                LoadInitatorInformation();
            }

            // Only the first start for a station is stored, so a repeated start keeps the original
            // initiator and session. The start event is raised every time, though.
            if (!_downloadInitiatorlist.ContainsKey(this.CreateStationId(mix)))
            {
                _downloadInitiatorlist.Add(
                    this.CreateStationId(mix),
                    new DownloadInitator { Initiator = initiator, PlaySessionId = playSessionId });

                Serialiser.Serialise(InitiatorCache, _downloadInitiatorlist);
            }

            UserHistoryDownloading.RaiseDownloadingMix(
                mix, 
                0, 
                new NavigationFields(), 
                initiator, 
                playSessionId);
        }

        /// <summary>
        /// Records the download end event for the music station indicated by the serverId.
        /// </summary>
        /// <param name="mix">The music station.</param>
        private void RecordDownloadEnded(Mix mix)
        {
            if (_downloadInitiatorlist == null)
            {
                LoadInitatorInformation();
            }

            // An end event is raised only if a start was recorded. After that the entry is removed
            // and persisted, so a second end does nothing.
            if (_downloadInitiatorlist.ContainsKey(this.CreateStationId(mix)))
            {
                DownloadInitator info = _downloadInitiatorlist[this.CreateStationId(mix)];
                UserHistoryDownloading.RaiseDownloadingMix(
                    mix, 
                    100, 
                    new NavigationFields(), 
                    info.Initiator,
                    info.PlaySessionId);
                _downloadInitiatorlist.Remove(this.CreateStationId(mix));

                Serialiser.Serialise(InitiatorCache, _downloadInitiatorlist);
            }
        }

        /// <summary>
        /// Ensures that the StationProductsChanged event is not raised unnecessarily.
        /// This would occur with the cached track change workflow, since when an exception 
        /// occurred while downloading a track.
        /// </summary>
        /// <param name="mix">The radio to check.</param>
        /// <returns>True if should raise the event; otherwise false;</returns>
        private bool ShouldRaiseMixChanged(Mix mix)
        {
            //When the song list has lesser than 1 item, do not fire the list changed event since the 
            //task is just rescheduled
            IList<SongData> availableTracks = base.RetrieveTracks(mix);

            if (availableTracks.Count > 1)
            {
                // This is the same one-way Id.StationTrackIndex comparison as
                // IsNewSongListReadyToPlayAsync, but it uses the synchronous base RetrieveTracks.
                IEnumerable<string> differences = availableTracks[0].Songs.Select(x => x.Id + "." + x.StationTrackIndex.ToString(CultureInfo.InvariantCulture)).Except(
                    availableTracks[1].Songs.Select(x1 => x1.Id + "." + x1.StationTrackIndex.ToString(CultureInfo.InvariantCulture)));

                if (differences.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When a new Mix has been downloaded from a Web URL, this should be the API for Adding the Offline Station to the 
        /// Service Model and Adding the songs to our private folder.
        /// Returns true if the method has succeeded to download the songs.
        /// </summary>
        /// <param name="radioStation">The station.</param>
        public async Task<bool> AddStation(Mix radioStation)
        {
            return await CheckLimitAndDoAsync(radioStation, DoAddStationAsync, true);
        }


        private void CheckForLowDiskSpace()
        {
            if (IsLowDiskSpace(HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline)))
            {
                if (_operatingSystemEnvironment.IsWindowsPhone81() == false)
                {
                    MessageBox.BeginShow(Resource.LowDiskSpaceTitle, Resource.C_OfflineDiskFullError80Body);
                }
                else
                {
                    MessageBox.BeginShow(Resource.LowDiskSpaceTitle, Resource.C_OfflineDiskFullError81Body);
                }
            }
        }

        private bool IsLowDiskSpace(bool useHighQualityAudio)
        {
            long diskFreeSpaceCutOff = useHighQualityAudio ? DiskFreeSpaceForHighQuality : DiskFreeSpaceForLowQuality;
            // Free space is divided by 1024, so both cut-offs are in the same units. Example:
            // 512000 raw gives 500.
            long freeSpaceLeft = Serialiser.AvailableFreeSpace / 1024;
            // Zero is excluded, so a reported free space of 0 never counts as low.
            if (freeSpaceLeft > 0 && freeSpaceLeft < diskFreeSpaceCutOff)
            {
                return true;
            }

            return false;
        }

        // Built once: CheckLimitAndDoAsync stands in OfflineRadioModel.AddStation.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task<bool> CheckLimitAndDoAsync(Mix radioStation, Func<Mix, Task> doAction, bool actionIncreasesStationCount)
        {
            // Check for existing stations
            bool exists = Exists(radioStation);

            // The station limit applies only to new stations that add to the count. A re-download
            // of an existing station bypasses it.
            if (actionIncreasesStationCount && !exists && HasMaximumDownloadedStations)
            {
                this.CallerNotLocalized("Cannot to add a station at the moment. Too many offline instances already exist.");
                return false;
            }

            // If not exists or exists but does not have the music (download interrupted on a previous attempt)
            if (!HasSufficientMusic(radioStation) || this.RadioRequestChanged(radioStation))
            {
                this.CallerNotLocalized("Mix not sufficiently downloaded. Going to add to the download pipeline");

                try
                {
                    await doAction(radioStation);
                }
                catch (FaultException<RadioOnDemandServiceFault> ex)
                {
                    // A service fault saying no track was retrieved is reported as false. Every
                    // other fault is rethrown to the caller.
                    if (ex.Detail.CustomFault is FacadeNoTrackRetrievedException)
                    {
                        //Suppress this, as this is a service error that needs no action from our side.
                        return false;
                    }

                    throw;
                }

                return true;
            }

            return false;//This happens when trying to re-download a non-expired station or one that the user has modified.
        }
#endif

        // Built once: DoAddStationAsync stands in OfflineRadioModel.AddStation.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task DoAddStationAsync(Mix radioStation)
        {
            await PopulateTracksFromServiceAsync(
                radioStation,
                UserEventInitiator.PinDownload,
                HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline));
        }
#endif

        private void OnStationAdded(Mix radioStation)
        {
            EventHandler<RadioInstanceEventArgs> handler = StationAdded;

            if (handler != null)
            {
                handler(this, new RadioInstanceEventArgs(radioStation));
            }
        }

        // Built once: PopulateTracksFromServiceAsync stands in OfflineRadioModel.AddStation.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task PopulateTracksFromServiceAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection = null)
        {
            // Register the mix we are to hookup.
            RecordDownloadStart(radioStation, eventInitiator);
            DownloadSource downloadSource = this.GetDownloadSource(radioStation);

            try
            {
                switch (downloadSource)
                {
                    case DownloadSource.Curated:
                        await PopulateTracksFromServiceCuratedAsync(radioStation, eventInitiator, userAllowsDownloadOverMobileConnection);
                        break;
                    case DownloadSource.Dynamic:
                    case DownloadSource.Free:
                        await PopulateTracksFromServiceDynamicOrPlayMeAsync(radioStation, eventInitiator, userAllowsDownloadOverMobileConnection);
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected mix type");
                }

                // The low-space warning is shown only when the OS is not 8.1. CheckForLowDiskSpace
                // also picks its message by OS version.
                if (_operatingSystemEnvironment.IsWindowsPhone81() == false)
                {
                    CheckForLowDiskSpace();
                }

                double nextExpireInDays = GetNextExpiredInDays();
                if (nextExpireInDays >= 0)
                {
                    this.CallerNotLocalized(string.Format(CultureInfo.CurrentUICulture,
                        "Next expiry of Old offline songs will happen in {0} days", nextExpireInDays));
                }
            }
            finally
            {
                RecordDownloadEnded(radioStation);
            }
        }
#endif

        /*
         If the mix allows download to happen only in connections permitted by license, then pass the control to DownloadPipelinev2.
         */
        // Built once: PopulateTracksFromServiceCuratedAsync stands in OfflineRadioModel.AddStation.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task PopulateTracksFromServiceCuratedAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection)
        {
            this.CallerNotLocalized("Retrieving song information from service for Curated Mix");

            StationProducts stationProducts = await ProductUtil.GetStationProductsAsync(radioStation);
            // Schedule the download, don't show the license consent again since it is displayed there.
            Debug.Assert(stationProducts.Products != null);

            await InvokeDownloadPipelineAsync(
                 radioStation,
                 stationProducts.Products,
                 HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline),
                 userAllowsDownloadOverMobileConnection);
        }
#endif

        // Built once: PopulateTracksFromServiceDynamicOrPlayMeAsync stands in OfflineRadioModel.AddStation.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task PopulateTracksFromServiceDynamicOrPlayMeAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection)
        {
            this.CallerNotLocalized("Populating song information from service for Dynamic/FREE Mix");

            // If the mix does not allow downloads, play streaming.
            // Or if no non-preview tracks exist (i.e. every track has the same non-preview (human readable) location URI
            if (!await DoesStationAllowDownloadsAsync(radioStation))
            {
                this.CallerNotLocalized("Mix does not allow downloads 0_O!");
                return;
            }

            // Here, the download is for freed content for which no confirmation dialog is needed.
            // Instantiate a mix-backing webservice client to retrieve songs.
            StationProducts stationProducts = await ProductUtil.GetStationProductsAsync(radioStation);

            await InvokeDownloadPipelineAsync(
                radioStation,
                stationProducts.Products,
                HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline));
        }
#endif

        private List<SoundQuality> DetermineSoundQuality()
        {
            // Normal quality is always in the list. When high quality is chosen, High goes first,
            // giving [High, Normal].
            var soundQualityList = new List<SoundQuality>() { SoundQuality.Normal };

            if (HighQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Offline))
            {
                soundQualityList.Insert(0, SoundQuality.High);
            }

            return soundQualityList;
        }

        // Built once: SaveStationDetailsAsync stands in OfflineRadioModel.SongFiles.cs (AddOrUpdateSongsFileAsync schedules the songs, AddOfflineAsync stores the station), the copies that are built.
#if OFFLINE_RADIO_MODEL_REPEATS
        /// <summary>
        /// Save details of the mix such as optimisation preferences. 
        /// Done once at the start of a download so once someone chooses when we should reload 
        /// </summary>
        /// <param name="radioStation">Radio Station</param>
        private async Task SaveStationDetailsAsync(Mix radioStation)
        {
            string path = Path.Combine(GetDetailsPath(radioStation.Identity), OptimiseDataFileName);

            PreferencesData prefs = await DeserializePreferencesDataAsync(path)
                                    ?? new PreferencesData();

            prefs.AutoRefreshOn = OptimiseAlbumCoverImagery;
            // The battery threshold is written as 20 on every save, replacing any stored value.
            prefs.BatteryLowerThanForRefresh = 20;

            await SerializePreferencesDataAsync(path, prefs);
        }
#endif

        // Built once: InvokeDownloadPipelineAsync stands in OfflineRadioModel.SongFiles.cs (AddOrUpdateSongsFileAsync schedules the songs, AddOfflineAsync stores the station), the copies that are built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task<bool> InvokeDownloadPipelineAsync(
            Mix station,
            IEnumerable<Product> songs,
            bool downloadHighQualityMedia,
            bool? userAllowsDownloadOverCellularConnection = null)
        {
            Guard.ArgumentNotNull(station, "station");

            await SaveStationDetailsAsync(station);

            //Update Data model
            var offlineMix = new StationData
            {
                StationType = StationType.StationSongData
            };

            //Version control
            offlineMix.Songs.Add(new SongData
            {
                Songs = songs.ToList()
            });

            var path = Serialiser.CalculateWorkingDirectory(station, ForwardSlashToHyphen);

            // The full song list is written to the working directory before scheduling, so it is
            // on disk even if Schedule returns null.
            await Serialiser.SerialiseAsync(path + ".songs", offlineMix);

            //Download the songs to a folder
            IDownload newDownload = Pipeline.Schedule(station, songs, userAllowsDownloadOverCellularConnection, downloadHighQualityMedia: downloadHighQualityMedia);
            
            // A null from Schedule means nothing was scheduled. Most callers ignore this result.
            return newDownload != null;
        }
#endif

        private IDownload GetDownloadForStation(Mix station)
        {
            string id = this.CreateStationId(station);
            IDownload download = Pipeline.Downloads.FirstOrDefault(d => d.EntityId == id);
            return download;
        }

        private async void DownloadOnTransferDownloadElementCompleted(object sender, IDownloadElement downloadElement)
        {
            var download = sender as IDownload;

            if (download != null && !IsBrokenDownloadElement(downloadElement))
            {
                RadioOfflineViewModelEntry radioInstance =
                OfflineStations.FirstOrDefault(
                    x => download.EntityId == this.CreateStationId(x.Station));

                if (radioInstance != null)
                {
                    if (!radioInstance.IsRefreshing || radioInstance.IsExpired)
                    {
                        lock (_downloadWatchLock)
                        {
                            List<IDownloadElement> downloadElements = download.ToChangeableDownload().DownloadElements;

                            // This uses the same threshold and the same once-only watchlist
                            // removal as the finished handler. Whichever of the two fires first
                            // does the swap, and the other finds the entry gone.
                            if (downloadElements.Count(x => x.FileType == MusicFileExtention && !DownloadPipelinev2.IsBrokenDownloadElement(x)) >=
                                MinimumTracksRequired)
                            {
                                if (_downloadWatchlist.Any(x => x.EntityId == download.EntityId))
                                {
                                    _downloadWatchlist.Remove(download);

                                    //Stop watching individual download items as well
                                    download.TransferDownloadElementCompleted -= DownloadOnTransferDownloadElementCompleted;

                                    // This is not awaited, so the handler returns while the old
                                    // songs are removed and the station is re-added in the
                                    // background.
                                    ManageStationProductListChangedAsync(radioInstance.Station);
                                }
                            }
                        }
                    }
                }
            }
        }

        //WILL be called from where download is completed successfully, but we need to remove the existing download and refresh the instance with latest songs.
        private async Task DestroyAndRefreshOfflineStationAsync(Mix station)
        {
            //Destroy the preview folder
            await RemoveMixAsync(station, true);

            //Re-download
            await AddStation(station);
        }

        // Built once: DestroyOldSongFileAsync stands in OfflineRadioModel.SongFiles.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task DestroyOldSongFileAsync(Mix station)
        {
            // We have to ensure that song repository has at least 2 items
            await RemoveOldSongs(station);
        }
#endif

        /// <summary>
        /// Cancel all pending downloads.
        /// </summary>
        /// <param name="station"></param>
        private void CancelPendingDownloads(Mix station)
        {
            IDownload download = GetDownloadForStation(station);
            // With no matching download in the pipeline, nothing is removed.
            if (download != null)
            {
                Pipeline.Remove(download);
            }
        }

        private async Task UpdateStationAsync(Mix station, IEnumerable<Product> songs)
        {
            string path = CreateStationPath(station);

            path += ".songs";
            // Each update is written to its own file named after the UTC ticks of the moment.
            // Updates never overwrite each other, and file names sort in time order.
            Serialiser.EnsureFolderExists(path);
            DateTime downloadDate = DateTime.UtcNow;
            path = path + @"/" + downloadDate.Ticks;

            var songData = new SongData
            {
                Songs = songs.ToList(),
                DateDownloaded = downloadDate
            };

            Serialiser.WriteJToken(path, songData.Serialise());

            RadioOfflineViewModelEntry entry =
                                (from s in OfflineStations
                                 where s.Station.PrivateEquals(station)
                                     select s).FirstOrDefault();

            // The entry is looked up on the calling thread, but its properties are set on the UI
            // dispatcher because they are bound to the view.
            this._applicationDispatcher.UiLazyDispatch(() =>
                {
                    if (entry != null)
                    {
                        entry.LastRefreshed = downloadDate;
                        entry.IsMixSufficientlyDownloaded = IsReadyToPlay(station);
                    }
                });
        }

        #endregion Methods 
    }
}
