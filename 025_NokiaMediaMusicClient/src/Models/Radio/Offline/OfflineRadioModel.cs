namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    using System;
    using Nokia.Music.Features.Extensions;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Private;
    using Nokia.Music.Types;
    using Nokia.Utilities;
    using Nokia.Utilities.Exceptions;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Serialisation;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.AudioAgent.Core.Models.Caching;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Premium;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
    using Nokia.Media.MusicClient.ViewModels.Radio;
    using Nokia.Media.MusicClient.ViewModels.Premium;
    using Nokia.Media.MusicClient.ViewModels.ErrorHandler;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow;
    using Nokia.Media.MusicClient.Models.Radio.DataChargesWarning;
    using Nokia.Media.MusicClient.Models.Radio.LiveTile;
    using Nokia.Media.MusicClient.Models.Radio.Player;
    using Nokia.Media.MusicClient.Models.Radio.PlayMe;
    using Nokia.Media.MusicClient.Models.Search;
    using Nokia.Music.Features.UserOperations;
    using Nokia.Utilities.Phone.Notification;
    using Nokia.Music.Features.Account;
    using System.Threading;
    using Nokia.Music.Features;
    using Nokia.Media.AudioAgent.Core.Models.History;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Music.Private.Commands;
    
    /// <summary>
    /// OfflineRadioModel implementation.
    /// </summary>
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio, IDisposable
    {
        /// <summary>
        /// Page size requested from the mix service when a broken mix is re-fetched, so at most 50
        /// tracks come back per refresh.
        /// </summary>
        private const int OfflinePageSize = 50;

        /// <summary>
        /// Minimum number of songs required to make a mix ready.
        /// </summary>
        public const int MinimumTracksRequired = 10;

        /// <summary>
        /// File extension for offline cached songs
        /// </summary>
        public const string MusicFileExtention = "m4a";

        private const string AutoRefreshKey = "AutoRefreshOverWIFIEnabled";
        private const string AutoRefresh3gKey = "AutoRefresh3gEnabledKey";
        private const string InitiatorCache = "downloadInitiatorCache";
        private const int DiskFreeSpaceForLowQuality = 1024 * 100;
        private const int DiskFreeSpaceForHighQuality = 1024 * 350;

        private readonly object _downloadWatchLock = new object();
        private readonly List<IDownload> _downloadWatchlist = new List<IDownload>();
        private readonly IApplicationDispatcherService _applicationDispatcher;
        private readonly IPlayerModel _playerModel;
        private readonly IDeviceNetworkInformation _network;
        private readonly IPremiumLimitsMessager _premiumLimitsMessager;
        private readonly IOperatingSystemEnvironment _operatingSystemEnvironment;
        private Dictionary<string, DownloadInitator> _downloadInitiatorlist;
        private Lazy<IList<RadioOfflineViewModelEntry>> _offlineStations;
        private IDownloadPipeline _pipeline;
        private IDisposable _raisedOnceUnderLimit;

        /// <summary>
        /// Whether the current offline stations reach the offline limit.
        /// </summary>
        private bool IsStationLimitReached
        {
            get
            {
                // "Reached" uses >=, so with an OfflineLimit of 5 it is true at exactly 5
                // stations. StationLimitExceeded below needs 6.
                return this.OfflineStations.Count() >=
                    this.UserEntitlements.OfflineLimit;
            }
        }

        /// <summary>
        /// Whether the current offline stations exceeds the offline limit.
        /// </summary>
        private bool StationLimitExceeded
        {
            get
            {
                // True only when there are strictly more stations than the entitlement allows, for
                // example 6 stations against a limit of 5. PopulateStationsAsync trims stations in
                // that case.
                return this.OfflineStations.Count() >
                    this.UserEntitlements.OfflineLimit;
            }
        }

        /// <summary>
        /// Gets list of saved stations.
        /// </summary>
        public IList<RadioOfflineViewModelEntry> OfflineStations
        {
            get
            {
                // Make sure the stations gets populated in case this is the first time accessing
                if (_offlineStations == null)
                {
                    // Starts loading from storage right away. The Lazy wrapper only defers the
                    // blocking wait for that result until Value is first read.
                    _offlineStations = this.RepopulateStations();
                }

                // If theres downloads in progress, then update the entries
                if (this.Pipeline.Downloads.AnySafe())
                {
                    // Entries created before their download was queued get their download attached
                    // here. Entries that already have one are left as they are.
                    foreach (var station in _offlineStations.Value.Where(s => s.Download == null))
                    {
                        station.Download = this.GetDownloadForStation(station.Station);
                    }
                }

                // Force individual stations IsMixSufficientlyDownloaded property to update, so that sufficiency indicated consistently across app in UI whenever this.OfflineStations is accessed. 
                foreach (var station in _offlineStations.Value)
                {
                    // Assigning the property to itself is deliberate and must stay: it re-runs the
                    // setter, so change notification fires on every access.
                    station.IsMixSufficientlyDownloaded = station.IsMixSufficientlyDownloaded;
                }

                return _offlineStations.Value;
            }
        }

        private Lazy<IList<RadioOfflineViewModelEntry>> RepopulateStations()
        {
            var job = GetStationNamesList();
            // Reading Value blocks the calling thread on the task's Result. If the task faulted,
            // its exception surfaces at that point.
            return new Lazy<IList<RadioOfflineViewModelEntry>>(() => job.Result);
        }

        /// <summary>
        /// Gets or sets whether to update the offline radio over WIFI.
        /// </summary>
        public bool AutoRefreshOverWIFIEnabled
        {
            get
            {
                // default value true
                return !this.ApplicationSettings.Contains(AutoRefreshKey) || this.ApplicationSettings.Get<bool>(AutoRefreshKey);
            }

            set
            {
                this.ApplicationSettings.Set(AutoRefreshKey, value);
                this.ApplicationSettings.Persist();
            }
        }

        /// <summary>
        /// Gets or sets whether to update the offline radio over 3G.
        /// </summary>
        public bool AutoRefreshOver3GEnabled
        {
            get
            {
                // default value false
                return this.ApplicationSettings.Contains(AutoRefresh3gKey) && this.ApplicationSettings.Get<bool>(AutoRefresh3gKey);
            }

            set
            {
                this.ApplicationSettings.Set(AutoRefresh3gKey, value);
                this.ApplicationSettings.Persist();
            }
        }

        /// <summary>
        /// Fires when a station is added to the offline.
        /// </summary>
        public event EventHandler<RadioInstanceEventArgs> StationAdded;

        /// <summary>
        /// Fires when a station is removed from the offline.
        /// </summary>
        public event EventHandler<RadioInstanceEventArgs> StationRemoved;

        /// <summary>
        /// Fires when a radio job fails.
        /// </summary>
        public event EventHandler<RadioInstanceErrorEventArgs> StationError;

        /// <summary>
        /// Gets or sets instance to nokia account proxy.
        /// </summary>
        [Inject]
        public INokiaAccountProxy NokiaAccountProxy { private get; set; }

        /// <summary>
        /// Gets or sets instance of user entitlements.
        /// </summary>
        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        /// <summary>
        /// Gets or sets an instance of message box.
        /// </summary>
        [Inject]
        public IMessageBox MessageBox { private get; set; }

        /// <summary>
        /// Gets or sets an instance of playMusic analytics.
        /// </summary>
        [Inject]
        public IMusicClientAnalytics Analytics { private get; set; }

        /// <summary>
        /// Gets or sets an instance of premium concurrency manager.
        /// </summary>
        [Inject]
        public IPremiumConcurrencyManager PremiumConcurrencyManager { private get; set; }

        /// <summary>
        /// Gets or sets an instance of restore model.
        /// </summary>
        [Inject]
        public IRestoreModel RestoreModel { private get; set; }

        /// <summary>
        /// Gets or sets the feature injector.
        /// </summary>
        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets or sets an instance of NMU user operation
        /// </summary>
        [Inject]
        public INmuUserOperationFactory NmuUserOperationFactory { private get; set; }

        /// <summary>
        /// Gets or sets an instance of download pipeline.
        /// </summary>
        [Inject]
        public IDownloadPipeline Pipeline
        {
            private get
            {
                return _pipeline;
            }
            
            set
            {
                // Handlers are detached from the old pipeline before the swap, so re-injection
                // never leaves this model subscribed twice. Assigning null throws on the next
                // line.
                if (_pipeline != null)
                {
                    _pipeline.DownloadFinished -= this.DownloadFinishedAsync;
                    _pipeline.DownloadAdded -= this.DownloadAdded;
                }

                _pipeline = value;
                _pipeline.DownloadAdded += this.DownloadAdded;
                _pipeline.DownloadFinished += this.DownloadFinishedAsync;
            }
        }

        /// <summary>
        /// Gets or sets an instance of the music client factory
        /// </summary>
        [Inject]
        public IMusicClientFactory ClientFactory { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the media cache
        /// </summary>
        [Inject]
        public IMediaCache MediaCache { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the exception log
        /// </summary>
        [Inject]
        public IExceptionLog ExceptionLog { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the radio tile model
        /// </summary>
        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the Play Me tile model
        /// </summary>
        [Inject]
        public IPlayMeTileModel PlayMeTileModel { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the history
        /// </summary>
        [Inject]
        public IHistory History { private get; set; }

        /// <summary>
        /// Gets or sets an instance of the radio data charges warning model
        /// </summary>
        [Inject]
        public IRadioDataChargesWarningModel RadioDataChargesWarningModel { private get; set; }

        /// <summary>
        /// Gets or sets HighQualityModel
        /// </summary>
        [Inject]
        public IHighQualityModel HighQualityModel { private get; set; }

        /// <summary>
        /// Gets or sets the error handler to handle service errors for downloading services.
        /// </summary>
        [Inject]
        public IResponseErrorHandler ResponseErrorHandler { protected get; set; }

        /// <summary>
        /// Gets or sets settings for the application environment.
        /// </summary>
        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }

        /// <summary>
        /// Gets or sets an instance of user history downloading
        /// </summary>
        [Inject]
        public IUserHistoryDownloading UserHistoryDownloading { private get; set; }

        /// <summary>
        /// Creates a new instance of the OfflineRadio class.
        /// </summary>
        public OfflineRadioModel(IApplicationDispatcherService applicationDispatcher, IPlayerModel playerModel, IDeviceNetworkInformation network, ISerialiser serialiser, IPremiumLimitsMessager premiumLimitsMessager, IOperatingSystemEnvironment operatingSystemEnvironment)
            : base(serialiser)
        {
            _applicationDispatcher = applicationDispatcher;
            _playerModel = playerModel;
            _network = network;
            _premiumLimitsMessager = premiumLimitsMessager;
            _operatingSystemEnvironment = operatingSystemEnvironment;
        }

        // Built once: CheckStationsAndRefreshAsync stands in OfflineRadioModel.StationChecks.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        /// <summary>
        /// Deletes downloads that have broken (0 size files)
        /// that are considered elements of a download whose status is completed.
        /// </summary>
        public async Task CheckStationsAndRefreshAsync()
        {
            IEnumerable<IDownload> completedDownloads;
            // The lock only covers building the query. The Where is lazy and only runs at ToList
            // below, outside the lock.
            lock (this.Pipeline.Downloads)
            {
                completedDownloads = this.Pipeline.Downloads.Where(d => d != null && d.Status == DownloadStatus.Completed);
            }

            // Every broken element across all completed downloads is collected. The same mix or
            // song can appear more than once here, and Distinct on the next line collapses those
            // duplicates.
            var brokenElements = (from d in completedDownloads.ToList() from e in d.Elements where this.IsBrokenDownloadElement(e) select e).ToList();
            var brokenElementDistinctIds = brokenElements.Select(e => DownloadElementId.Parse(e.Id)).Distinct(new DownloadElementComparer()).ToList();

            // singling out those element types (it's just a possibility that the
            // entire offline mix may have been cached as whole song, so we should not
            // waste user data internet for songs that are already fully downloaded.
            var brokenElementsMixIds = brokenElementDistinctIds.Where(e => e.DownloadCategory == DownloadCategory.Mix).ToList();
            var brokenElementsSongIds = brokenElementDistinctIds.Where(e => e.DownloadCategory == DownloadCategory.Song).ToList();

            foreach (var brokenMixId in brokenElementsMixIds)
            {
                Mix brokenMix;
                try
                {
                    // A new, uncancellable token is used, and only the first OfflinePageSize
                    // tracks of the mix are requested.
                    var response = await this.ClientFactory.CreateMixService().GetMixAsync(new CancellationToken(), false, brokenMixId.Id, 0, OfflineRadioModel.OfflinePageSize);
                    switch (response.Status)
                    {
                        case ServiceResponseStatus.Ok:
                            {
                                brokenMix = response.Content;
                                break;
                            }

                        case ServiceResponseStatus.BadRequest:
                            {
                                var error = response.ErrorContent;
                                System.Diagnostics.Debug.WriteLine(string.Format("Broken Tracks > Trying to refresh (3) > MIX ID: '{0}'", brokenMixId.Id));
                                System.Diagnostics.Debug.WriteLine(string.Format("Broken Track > Error: '{0}'", error.ServiceErrorMessages != null && error.ServiceErrorMessages.Any() ? error.ServiceErrorMessages.First().Message : "-"));

                                // A failed lookup skips this mix, so its broken download is left
                                // in place and not deleted.
                                continue;
                            }

                        default:
                            {
                                continue;
                            }
                    }
                }
                catch
                {
                    // Any exception from the service call likewise skips this mix and never stops
                    // the loop.
                    continue;
                }

                lock (this.Pipeline.Downloads)
                {
                    var downloads = this.Pipeline.Downloads.Where(download => download != null && download.Status == DownloadStatus.Completed).ToList();

                    // Ids are compared case-insensitively, via ToLower on both sides.
                    var completedDownload = downloads.Where(d => d.Element != null && d.Element.Id.ToLower() == brokenMixId.Id.ToLower());
                    if (completedDownload.Any())
                    {
                        Debug.WriteLine("Broken Mixes > Redownloading (1) > GET tracks.");
                        foreach (var track in brokenMix.RadioTracks)
                        {
                            DownloadService.Instance.DownloadTrack(track);
                        }
                    }
                }

                // The existing completed downloads for this mix are deleted before the mix is
                // queued again on the next statement.
                foreach (var completedDownload in completedDownloads.Where(d => brokenMixId.Equals(DownloadElementId.Parse(d.Element.Id))))
                {
                    this.Pipeline.Delete(completedDownload);
                }

                this.Pipeline.Download(brokenMix);
            }

            foreach (var brokenSongId in brokenElementsSongIds)
            {
                // Broken songs only need their single track fetched again, with no mix lookup.
                this.Pipeline.DownloadTrack(new TrackCacheItem(brokenSongId.Id));
            }
        }
#endif

        /// <summary>
        /// Determines which quality is allowed for the station according to DLP and FUP-L restrictions.
        /// </summary>
        /// <param name="mix">The station to check.</param>
        /// <returns>The allowed quality as SoundQuality.</returns>
        private async Task<SoundQuality> GetAllowedStationQualityAsync(Mix mix)
        {
            SoundQuality allowedQuality = SoundQuality.High;
            // Check order matters: a high-quality entitlement limit wins first, then DLR
            // unavailability, then whether the mix is already offline in high quality, and finally
            // free disk space.
            if (this.UserEntitlements.IsHighQualityLimited)
            {
                allowedQuality = SoundQuality.Normal;
            }
            else
            {
                bool dlrUnavailable = await this.PremiumConcurrencyManager.IsDlrUnavailableOnDeviceAsync();
                if (dlrUnavailable)
                {
                    allowedQuality = SoundQuality.Normal;
                }
                else if (this.HighQualityModel.IsOffline(mix))
                {
                    // A station already stored in high quality stays high quality without a
                    // disk-space check.
                    allowedQuality = SoundQuality.High;
                }
                else
                {
                    bool isThereEnoughSpaceForFullStation = await this.HighQualityModel.IsThereSufficientSpaceForFullyDownloadedStationAsync(mix);
                    allowedQuality = isThereEnoughSpaceForFullStation ? SoundQuality.High : SoundQuality.Normal;
                }
            }

            return allowedQuality;
        }

        /// <summary>
        /// Determines whether a station is ready to refresh, i.e. there is no download in progress for the station.
        /// </summary>
        /// <param name="station">The station to check for.</param>
        /// <returns>True if there is no download in progress for the given station, false otherwise.</returns>
        public bool IsReadyToRefresh(Mix station)
        {
            return this.GetDownloadForStation(station) == null;
        }

        /// <summary>
        /// Determines whether a download element is broken or not.
        /// </summary>
        /// <param name="downloadElement">The download element to check.</param>
        /// <returns>True when the download element is broken, false otherwise.</returns>
        public bool IsBrokenDownloadElement(IDownloadElement downloadElement)
        {
            // An element is broken if it has no bytes on disk or its last HTTP status was anything
            // but 200 (full body) or 206 (partial content). A 304 or a redirect therefore also
            // counts as broken.
            return downloadElement.FileSize <= 0 || (downloadElement.LastHttpStatus != 200 && downloadElement.LastHttpStatus != 206);
        }

        /// <summary>
        /// Checks whether a mix is ready to play, i.e. enough playable tracks are available.
        /// </summary>
        /// <param name="offlineMix">The mix for which playability needs to be checked for.</param>
        /// <returns>True if the mix is ready to play, false otherwise.</returns>
        public bool IsReadyToPlay(Mix offlineMix)
        {
            // Runs on the thread pool and blocks on Result, so callers wait for the cache read.
            // Calling this from a thread the cache read itself needs could stall.
            return Task.Run(async () =>
            {
                var cachedTracks = await this.GetCachedTracksAsync();
                return this.GetIsReadyToPlay(offlineMix, cachedTracks);
            }).Result;
        }

        // Built once: RefreshAsync stands in OfflineRadioModel.Refresh.cs (Refresh, then DoRefreshAsync), the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        /// <summary>
        /// Refreshes the offlineMix
        /// </summary>
        public async Task RefreshAsync(Mix offlineMix)
        {
            if (offlineMix == null)
            {
                throw new ArgumentNullException("offlineMix");
            }

            // Captured once before the secure operation runs, so the later checks inside it use
            // the count as it was at entry.
            bool isStationLimitReached = this.IsStationLimitReached;
            if (isStationLimitReached)
            {
                // This is true when no station is Ready yet; only then is the limit-failed message
                // shown with true.
                var didNotMoreThanOneStationGetDownloaded = await Task.Run(() => !this.OfflineStations.Any(s => s.Station != null && s.Status == RadioInstanceEntryStatus.Ready));
                if (didNotMoreThanOneStationGetDownloaded)
                {
                    this._premiumLimitsMessager.HandleOfflineFailed(true);
                }
            }

            // The work runs as an NMU activation operation, so this method returns before the
            // refresh actually finishes.
            this.PerformAsSecureOperationIfRequired(
                async () =>
                {
                    // Turn off low quality warning if it was there
                    this.RadioDataChargesWarningModel.TurnOffButNoPersist();

                    // check whether the mix doesn't exist in the station cache; return if not unless it is the default one
                    if (!this.Exists(offlineMix) && !offlineMix.IsDefault)
                    {
                        return;
                    }

                    RadioOfflineViewModelEntry offlineStation = null;

                    // if the limit was not reached try to get the offline station from the observable collection
                    if (!this.StationLimitExceeded)
                    {
                        offlineStation = this.OfflineStations.FirstOrDefault(station => offlineMix.Equals(station.Station));

                        // At the limit, a new station can only be added if the entitlement allows
                        // replacing offline content.
                        bool isStationLimitReachedForOneTimeDLStation = isStationLimitReached && !this.UserEntitlements.OfflineReplacingContentAllowed;
                        if (offlineStation == null && isStationLimitReachedForOneTimeDLStation)
                        {
                            this._premiumLimitsMessager.HandleOfflineFailed(false);
                            return;
                        }
                        else if (offlineStation != null)
                        {
                            // An existing station is not refreshed while it is being deleted or
                            // while there is no network.
                            if (this.IsDeleting(offlineMix) || !this._network.IsNetworkAvailable)
                            {
                                return;
                            }
                        }
                    }

                    // create a new station if necessary and insert in proper position
                    if (offlineStation == null)
                    {
                        offlineStation = new RadioOfflineViewModelEntry();
                        this.UpdateMixCover(null, offlineMix);

                        // When over the limit, the new entry is not added to the collection at
                        // all.
                        if (!this.StationLimitExceeded)
                        {
                            offlineStation.InstanceID = Guid.NewGuid();
                            offlineStation.Mix = offlineMix;
                            if (offlineMix.IsDefault)
                            {
                                ((IList<RadioOfflineViewModelEntry>)this.OfflineStations).Insert(0, offlineStation);
                            }
                            else
                            {
                                ((IList<RadioOfflineViewModelEntry>)this.OfflineStations).Add(offlineStation);
                            }
                        }
                    }

                    var allowedStationQuality = await this.GetAllowedStationQualityAsync(offlineMix);

                    // if offlineStation corresponds to an existing station and does not have a mix; add mix
                    if (offlineStation.Mix == null)
                    {
                        offlineStation.Mix = offlineMix;
                    }

                    // if there is an operation in progress, pop it and reset the download
                    if (!offlineStation.IsStopped)
                    {
                        var download = this.GetDownloadForStation(offlineStation.Station);
                        this.Pipeline.Delete(download);

                        // Before redownloading the track we have to clean up when we are replacing tracks to avoid running out of disk space
                        if (this.Refresher.StationIsFull(offlineStation))
                        {
                            this.Refresher.DeleteOldestTrack(offlineStation);
                        }
                    }
                    else
                    {
                        return;
                    }

                    await DoRefreshAsync(offlineMix);
                });
        }
#endif

        // Built once: DoRefreshAsync stands in OfflineRadioModel.Refresh.cs, the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task DoRefreshAsync(Mix offlineMix)
        {
            // Save a reference on the observable collection element - it could be changed on the UI thread in the meantime, but we need to be sure that we have the right object then
            var currentObservableOfflineStation = this.GetObservableOfflineStation(offlineMix);

            // Force the isNew flag to trigger the UI
            currentObservableOfflineStation.Mix = currentObservableOfflineStation.Mix;

            // Save a reference on the station - it could be changed on the refresh in the meantime
            var currentStation = currentObservableOfflineStation.Station;

            // Special cases
            var generation = new HistoryGeneration(currentStation.MixGeneration);
            // Some seed types need their seed state adjusted before the mix is regenerated.
            switch (generation.SeedType)
            {
                case SeedType.User:
                    this.UserHistoryDownloading.ResetRepeatedTracks(offlineMix);
                    break;

                case SeedType.PersonalisedMix:
                    {
                        var nowPlaying = this._playerModel.CurrentTrack;
                        if (nowPlaying == null)
                        {
                            // A now-playing station cannot be refreshed when nothing is playing.
                            return;
                        }

                        offlineMix.RadioSeed = this._playerModel.CurrentTrack;
                        offlineMix.SourceReference = this._playerModel.CurrentTrack.ObjectId;
                        // The stored argument is expected to have the form "x-reference". Its
                        // second dash-separated part is compared with the current track's object
                        // id.
                        var oldReference = generation.Arguments[(int)SeedType.PersonalisedMix].Split('-')[1];

                        // The generation string is only rewritten when the playing track differs
                        // from the one the station was built from.
                        if (!oldReference.Equals(offlineMix.SourceReference))
                        {
                            string newReference = offlineMix.SourceReference;
                            (generation.Options as Dictionary<UserHistoryMixGenerationOptions, string>).Remove(UserHistoryMixGenerationOptions.NowPlayingReferenceId);
                            (generation.Options as Dictionary<UserHistoryMixGenerationOptions, string>).Add(UserHistoryMixGenerationOptions.NowPlayingReferenceId, newReference);
                            currentStation.MixGeneration = generation.ToString();
                            currentObservableOfflineStation.Station = currentStation;
                        }

                        break;
                    }
            }

            // The copy is taken after the seed adjustments above, so it includes them.
            var offlineMixCopy = this.CopyMix(offlineMix);

            // services cannot be reused
            bool trackXmlRequsiteResult;
            if (offlineMix.SeedType == SeedType.DynamicStream)
            {
                trackXmlRequsiteResult = await this.RefreshLanguageMixAsync(offlineMix, offlineMixCopy, currentObservableOfflineStation);
            }
            else
            {
                trackXmlRequsiteResult = await this.RefreshRadioMixAsync(offlineMix, offlineMixCopy, currentObservableOfflineStation, generation);
            }

            // Nothing is persisted or downloaded if fetching the mix's track list failed.
            if (!trackXmlRequsiteResult)
            {
                return;
            }

            // handling DLP and FUP-L limits
            var allowedStationQuality = await GetAllowedStationQualityAsync(offlineMix);
            // The default mix is never downgraded to Low, because no user is present to
            // acknowledge a warning.
            if (offlineMix.IsDefault && allowedStationQuality == SoundQuality.Low)
            {
                // No warning on default - no user interaction, all system initiated
                allowedStationQuality = SoundQuality.Normal;
            }

            // Every track gets the same quality, so the station downloads consistently.
            offlineMix.RadioTracks.ForEach(t => t.SoundQuality = allowedStationQuality);

            // Update the timestamp if needed
            if (SongsAreNearingExpiry(currentStation.LastUpdate))
            {
                var newCreationTime = DateTime.UtcNow;

                // set the timestamp of the current station to now
                currentStation.LastUpdate = newCreationTime;
                currentObservableOfflineStation.Station = currentStation;
            }

            var files = currentStation.IsLanguageStation ? FileResources.MoodMixFiles : FileResources.RadioFiles;

            // validate that the mix is ready for playing
            this.ValidateAndPersist(offlineMix, files);

            if (!offlineMix.IsDefault)
            {
                // check whether a station with the same properties as the refreshed one already exists
                var matchingStation = this.OfflineStations.FirstOrDefault(station => station.Station != null && (station.Station.Source != null ? station.Station.Source.Equals(offlineMix.Source) : station.Station.Seed.ProductType == offlineMix.Seed.ProductType && station.Station.Seed.Product.ObjectId == offlineMix.Seed.Product.ObjectId));

                // A pre-existing entry with the same source, or the same seed product, replaces
                // the one being refreshed.
                if (matchingStation != null)
                {
                    if (matchingStation != currentObservableOfflineStation)
                    {
                        ((IList<RadioOfflineViewModelEntry>)this.OfflineStations).Remove(currentObservableOfflineStation);
                        currentObservableOfflineStation = matchingStation;
                    }
                }

                // in case this was a newly added station to the collection we need to notify about the addition
                HashSet<RadioOfflineViewModelEntry> matchingStations = new HashSet<RadioOfflineViewModelEntry>(this.OfflineStations.Where(station => station.Station != null && (!station.Station.IsLanguageStation && !station.Station.IsPlayMe && station.Station.Source != null ? station.Station.Source.Equals(offlineMix.Source) : station.Station.Seed.ProductType == offlineMix.Seed.ProductType && station.Station.Seed.Product.ObjectId == offlineMix.Seed.Product.ObjectId)));

                // When more than one entry still matches, the loop keeps the last entry that
                // differs from the current one, and every other match is removed and deleted.
                if (matchingStations != null && matchingStations.Count > 1)
                {
                    foreach (var stationItem in matchingStations.ToList())
                    {
                        if (stationItem != currentObservableOfflineStation)
                        {
                            currentObservableOfflineStation = stationItem;
                        }
                    }

                    HashSet<RadioOfflineViewModelEntry> duplicatesToRemove = new HashSet<RadioOfflineViewModelEntry>(matchingStations.Where(station => station.Station != null && station != currentObservableOfflineStation));

                    foreach (var obs in duplicatesToRemove.ToList())
                    {
                        ((IList<RadioOfflineViewModelEntry>)this.OfflineStations).Remove(obs);
                        this.Delete(obs.Station);
                    }

                    // Without permission to replace content, a refresh that collapsed duplicates
                    // stops after cleanup and reports failure.
                    if (!this.UserEntitlements.OfflineReplacingContentAllowed)
                    {
                        this._premiumLimitsMessager.HandleOfflineFailed(false);
                        return;
                    }
                }
            }

            // start to retrieve the media; this will also persist the start state if all else is in place
            RestoreModelItem<Mix> restoreItem = this.GetRestoreItem(offlineMix, allowedStationQuality);
            // Adding the item to the restore model is what starts the media download.
            this.RestoreModel.Add(restoreItem);

            var expectedFiles = currentStation.IsLanguageStation ? FileResources.MoodMixFiles : FileResources.RadioFiles;
            // The per-source mood file is added, so the existence check below also requires it.
            expectedFiles.Add(string.Format(MoodMixResources.MixMoodFile, offlineMix.Source));

            // StationAdded is raised only when the station's files were not already present, which
            // is the case for newly added stations.
            if (!this.FileExists(restoreItem.Content, expectedFiles))
            {
                this.OnStationAdded(new RadioInstanceEventArgs(new RadioInstance(restoreItem.Content)));
            }

            System.Diagnostics.Debug.Assert(this._playerModel.Track == null || this._playerModel.Track.IsDownloadOnly == true, "The player is doing stuff without being asked to!");
        }
#endif

        private void PerformAsSecureOperationIfRequired(Action nmuAction)
        {
            IUserOperation operation = this.NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                default(AccountStateRequirement),
                account => Task.Run(() => nmuAction()),
                null);

            // The returned task is not awaited, so failures in the action do not reach the caller.
            this.FeatureInjection.AccountInstance.ToStateAsync(operation);
        }

        private void PerformAsSecureOperationIfRequired(Func<Task> nmuAction)
        {
            IUserOperation operation = this.NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                default(AccountStateRequirement),
                account => Task.Run(nmuAction),
                null);

            var task = this.FeatureInjection.AccountInstance.ToStateAsync(operation);
            task.ContinueWith(t => Debug.WriteLine("[Offline] Secure operation failed : " + t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Deletes a mix from the offline radio.
        /// </summary>
        public void Delete(Mix offlineMix)
        {
            if (offlineMix == null)
            {
                throw new ArgumentNullException("offlineMix");
            }

            this.DeleteRadioStation(offlineMix);
        }

        /// <summary>
        /// Deletes all saved stations.
        /// </summary>
        public void DeleteAll()
        {
            if (this._offlineStations != null)
            {

                // Every entry is flagged first so that refreshes see IsDeleting while the deletes
                // run.
                foreach (var station in this._offlineStations.Value.Where(x => !x.IsDeleting))
                {
                    station.IsDeleting = true;
                }

                // Iterates over a copy of the list, because Delete removes entries from the
                // collection.
                foreach (var offlineStation in this._offlineStations.Value.ToList().Where(x => x.IsDeleting).ToList())
                {
                    this.Delete(offlineStation.Station);
                }
            }
        }

        /// <summary>
        /// Disposes the offline radio.
        /// </summary>
        public void Dispose()
        {
            if (this._playerModel != null)
            {
                // The player model is disposed here even though it was passed in through the
                // constructor.
                this._playerModel.Dispose();
            }

            if (this._raisedOnceUnderLimit != null)
            {
                this._raisedOnceUnderLimit.Dispose();
            }
        }

        private bool SongsAreNearingExpiry(DateTime stationLastUpdate)
        {
            // A station refreshed 20 or more days ago is treated as nearing expiry. For example,
            // with LastUpdate on day 0, day 19 returns false and day 20 returns true.
            return DateTime.UtcNow >= stationLastUpdate.AddDays(20);
        }

        private bool SongsAreAllExpired(DateTime stationLastUpdate)
        {
            // All songs count as expired once 30 days have passed since the station's LastUpdate,
            // which leaves a 10-day window after the nearing-expiry threshold.
            return DateTime.UtcNow >= stationLastUpdate.AddDays(30);
        }

        /// <summary>
        /// Whether a mix is ready to play, having enough songs to form a PlayMe playlist.
        /// </summary>
        /// <param name="offlineMix">The station being evaluated.</param>
        /// <param name="cachedTracks">The dictionary with the cached tracks</param>
        /// <returns>True if the station is ready to play.</returns>
        private bool GetIsReadyToPlay(Mix offlineMix, IDictionary<string, HashSet<SoundQuality>> cachedTracks)
        {
            if (!this.Exists(offlineMix))
            {
                return false;
            }

            // When the passed mix carries no tracks, the stored copy of the station is used
            // instead.
            var station = offlineMix.RadioTracks.AnySafe() ? offlineMix : this.GetStation(offlineMix);

            // At least MinimumTracksRequired (10) tracks must have a cache match, so a mix with 9
            // cached tracks is not ready.
            return station != null && station.RadioTracks.AtLeast(t => this.CacheMatchFound(t, cachedTracks), OfflineRadioModel.MinimumTracksRequired);
        }

        /// <summary>
        /// To Delete a radio station
        /// </summary>
        /// <param name="mix">Item of mix to be deleted</param>
        private void DeleteRadioStation(Mix mix)
        {
            var station = base.GetStation(mix);

            RadioOfflineViewModelEntry offlineStation = null;
            if (this._offlineStations != null)
            {
                // Throws if any entry has a null Station, since PrivateEquals is called on it.
                offlineStation = this._offlineStations.Value.FirstOrDefault(s => s.Station.PrivateEquals(mix));
            }

            // If the observable collection station exists
            if (offlineStation != null)
            {
                offlineStation.IsDeleting = true;

                // Remove and remember the observable collection station
                this._offlineStations.Value.Remove(offlineStation);

                // Delete the observable collection station
                this.DeleteRadioStationCore(station, offlineStation);

                var stationPath = this.CreateStationPath(station);
                if (base.Serialiser.Exists(stationPath))
                {
                    base.Serialiser.Destroy(stationPath);
                    // The station's song folder is removed together with its serialised file.
                    base.Serialiser.DestroyFolder(stationPath + ".songs");
                }

                Debug.WriteLine("[Mixes] Deleted '{0}'", mix.Name);
            }
        }

        // Built once: the offline stations are loaded by GetStationNamesList (OfflineRadioModel.Refresh.cs), the copy that is built; PopulateStationsAsync is the loader of an earlier store layout.
#if OFFLINE_RADIO_MODEL_REPEATS
        private async Task<IList<RadioOfflineViewModelEntry>> PopulateStationsAsync()
        {
            var serialisedStations = new List<RadioOfflineViewModelEntry>();
            // Maps station source to who started the download. When no cache exists, an empty map
            // is used.
            this._downloadInitiatorlist = base.Serialiser.Exists(OfflineRadioModel.InitiatorCache) ? base.Serialiser.ReadAt<Dictionary<string, DownloadInitator>>(OfflineRadioModel.InitiatorCache) : new Dictionary<string, DownloadInitator>();

            await PopulateStationsFromSerializer(serialisedStations);
            
            try
            {
                await this.MediaCache.RecacheAsync(true);
            }
            catch (CacheException e)
            {
                Debug.WriteLine("[Offline] Failed to recache on startup : " + e.FailureType);
            }

            foreach (var station in serialisedStations)
            {
                try
                {
                    // refresh ready state
                    if (this.IsReadyToPlay(station.Station))
                    {
                        station.Status = RadioInstanceEntryStatus.Ready;
                    }

                    // Stations missing from the initiator map are attributed to the user.
                    station.Initiator = this._downloadInitiatorlist.ContainsKey(station.Station.Source) ? this._downloadInitiatorlist[station.Station.Source] : DownloadInitator.User;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("[Mixes Failure] " + ex.Message);
                    station.Status = RadioInstanceEntryStatus.Error;
                }
            }

            // Newest LastUpdate first, so the stations trimmed beyond the limit are the least
            // recently refreshed.
            serialisedStations.Sort((x, y) => y.Station.LastUpdate.CompareTo(x.Station.LastUpdate));

            if (serialisedStations.Count > this.UserEntitlements.OfflineLimit)
            {
                await this.RemoveStationsBeyondLimit(serialisedStations);
            }

            this.AddNowPlayingDefaultMix(serialisedStations);
            
            // The field is assigned before the tile check and the initiator prune, which read the
            // final list through it.
            this._offlineStations = new Lazy<IList<RadioOfflineViewModelEntry>>(() => serialisedStations);

            await this.CheckMixHasTilesAndAddIfNot(this._offlineStations);
            
            var remainingInitiators = new Dictionary<string, DownloadInitator>();
            // Initiator entries whose station no longer exists are dropped before the map is saved
            // again.
            foreach (var item in this._downloadInitiatorlist)
            {
                if (this._offlineStations.Value.Any(s => s.Station != null && s.Station.Source == item.Key))
                {
                    remainingInitiators.Add(item.Key, item.Value);
                }
            }

            this._downloadInitiatorlist = remainingInitiators;
            base.Serialiser.WriteTo(OfflineRadioModel.InitiatorCache, this._downloadInitiatorlist);

            foreach (var station in this._offlineStations.Value)
            {
                // Status is recomputed after trimming, and anything not playable is marked
                // Refreshing, which overrides the Error status set above.
                station.Status = this.IsReadyToPlay(station.Station) ? RadioInstanceEntryStatus.Ready : RadioInstanceEntryStatus.Refreshing;
            }

            return this._offlineStations.Value;
        }
#endif
    }    
}
