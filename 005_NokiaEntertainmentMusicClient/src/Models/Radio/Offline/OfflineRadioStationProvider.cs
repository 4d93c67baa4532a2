/*
 * Keeps the list of radio stations saved for offline play, stores each station and its tracks
 * through the radio data context, and queues the audio and image downloads for them. Adding,
 * refreshing, resuming at start-up and retrying after the network returns all follow one path:
 * fetch a mix from the music client, rewrite the station's tracks in the database, then queue the
 * station artwork and, for each track, its audio, track artwork and any artist image. Each
 * download is tagged with the station Id as its group. The download-complete handler counts
 * finished downloads per station and marks the station Complete when the count reaches the
 * expected total. Stations move through the OfflineStationStatus values, and several methods
 * refuse to act or stop early depending on that status.
 */
namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Nokia.Entertainment.Music.Client.Logging;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Download;
    using Nokia.Entertainment.Music.Client.Models.Image;
    using Nokia.Entertainment.Music.Client.Models.Networking;
    using Nokia.Entertainment.Music.Client.Models.Notification;
    using Nokia.Entertainment.Music.Client.Models.Player;
    using Nokia.Entertainment.Music.Client.Models.Radio.Data;
    using Nokia.Entertainment.Music.Client.Models.Settings;
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Nokia.Music;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Account.Entitlements;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Features.Player;
    using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types;
    using Nokia.Music.Types;
    using Models.Premium;
    using Strings;
    #endregion

    /// <summary>
    /// Initialisation comes from InitialisableLockBase, which also supplies Dispatch for moving
    /// work between the background and the UI thread.
    /// </summary>
    internal sealed class OfflineRadioStationProvider : InitialisableLockBase, IOfflineRadioStationProvider
    {
        private readonly IAudioQualityManager _audioQualityManager;
        private readonly IBackgroundTransferAgent _backgroundTransferAgent;
        private readonly IRadioDataContext _radioDataContext;
        private readonly ISettingFlyouts _settingFlyouts;
        private readonly IOfflineFileStore _offlineFileStore;
        
        /// <summary>
        /// Source of the mixes and artist stations whose tracks are taken offline.
        /// </summary>
        private readonly IMusicClient _musicClient;
        
        /// <summary>
        /// Every argument is checked for null before use. The network information object is not
        /// kept; the constructor only subscribes to its change event, and it also subscribes to
        /// download completions so progress can be counted.
        /// </summary>
        public OfflineRadioStationProvider(IDispatcher dispatcher,
                                           IRadioDataContext radioDataContext,
                                           IBackgroundTransferAgent backgroundTransferAgent,
                                           IMusicClient musicClient,
                                           IDeviceNetworkInformation deviceNetworkInformation,
                                           IAudioQualityManager audioQualityManager,
                                           ISettingFlyouts settingFlyouts,
                                           IOfflineFileStore offlineFileStore)
            : base(dispatcher)
        {
            if (backgroundTransferAgent == null)
            {
                throw new ArgumentNullException("backgroundTransferAgent");
            }

            _backgroundTransferAgent = backgroundTransferAgent;

            if (radioDataContext == null)
            {
                throw new ArgumentNullException("radioDataContext");
            }

            _radioDataContext = radioDataContext;

            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;

            if (deviceNetworkInformation == null)
            {
                throw new ArgumentNullException("deviceNetworkInformation");
            }

            if (audioQualityManager == null)
            {
                throw new ArgumentNullException("audioQualityManager");
            }

            _audioQualityManager = audioQualityManager;

            if (settingFlyouts == null)
            {
                throw new ArgumentNullException("settingFlyouts");
            }

            _settingFlyouts = settingFlyouts;

            if (offlineFileStore == null)
            {
                throw new ArgumentNullException("offlineFileStore");
            }

            _offlineFileStore = offlineFileStore;

            // The collection exists from construction, but it stays empty until the background
            // load started by InitialiseCore replaces its contents.
            OfflineStations = new OptimisedObservableCollection<ObservableRadioStation>();

            _backgroundTransferAgent.DownloadComplete += OnDownloadComplete;

            deviceNetworkInformation.IsNetworkAvailableChanged += OnIsNetworkAvailableChanged;
        }

        #region Events

        public event VoidDelegate OfflineStationAdded;

        public event VoidDelegate OfflineStationRemoved;

        #endregion

        #region Injected Dependencies

        /// <summary>
        /// The injected members are set after construction, so they must be assigned before Add,
        /// Delete, Refresh or a download callback runs; the shown code never checks them for null.
        /// </summary>
        [Inject]
        public IToastNotification ToastNotification { private get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }

        [Inject]
        public ISubscription Subscription { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        #endregion

        /// <summary>
        /// Newest stations are inserted at index 0. The collection is also the lock object used
        /// when download callbacks look up a station.
        /// </summary>
        public OptimisedObservableCollection<ObservableRadioStation> OfflineStations { get; private set; }

        #region Implementation of IOfflineRadioStationProvider

        /// <summary>
        /// Takes a station offline unless it already has an offline status or a matching station is
        /// already in the collection. The new entry appears in the list and raises
        /// OfflineStationAdded before any network work, so a failed mix request leaves it in the
        /// list with status Failed and nothing queued; a later network-available event will retry
        /// it.
        /// </summary>
        public async Task AddAsync(ObservableRadioStation station)
        {
            if (station.OfflineStatus != OfflineStationStatus.NotOffline)
            {
                Logger.Debug(this, "Station {0} cant be offlined again!", station.Name);
                return;
            }

            if (Station(station) != null)
            {
                Logger.Debug(this, "Station {0} already in offline collection!", station.Name);
                return;
            }
            
            Logger.Debug(this, "Taking station '{0}' ({1}) offline.", station.Name, station.Id);

            // Waits for the account to reach its minimum required state before any request is
            // made.
            await Account.ToStateAsync(AccountStateRequirement.None);

            // Works on an offline-ready copy, so the station passed in keeps its own state and the
            // copy gets the offline data.
            RadioStation radioStation = station.RadioStation.ToOfflineReadyCopy();
            ObservableRadioStation observableRadioStation = new ObservableRadioStation(Dispatch, radioStation);
            
            OfflineStations.Insert(0, observableRadioStation);

            OnOfflineStationAdded();
            
            ToastNotification.DownloadStarted(station.Name,
                                              station.Artwork200x200);

            // Fetches the mix and writes the station and its tracks to the database; on failure it
            // has already marked the station Failed and returned null.
            IList<RadioTrack> tracks = await PopulateRadioStationAndTracks(observableRadioStation);
            if (observableRadioStation.OfflineStatus == OfflineStationStatus.Failed)
            {
                return;
            }

            observableRadioStation.OfflineStatus = OfflineStationStatus.Downloading;

            await _radioDataContext.UpdateRadioStation(radioStation);

            // Queuing is moved onto a task-factory thread, and this method waits for it, so every
            // download is handed to the transfer agent before it returns.
            await Task.Factory.StartNew(() =>
                {
                    QueueStationArtwork(radioStation);

                    QueueTracks(observableRadioStation, tracks);
                });
        }

        /// <summary>
        /// Deletes all offline data for the radio station.
        /// </summary>
        /// <param name="station">The station to delete tracks and DB entry for.</param>
        public async Task DeleteAsync(ObservableRadioStation station)
        {
            if (station == null)
            {
                throw new ArgumentNullException("station");
            }

            // Removing means a delete is already under way and Pending means a refresh is fetching
            // tracks, so both are refused to avoid two operations on one station.
            if ((station.OfflineStatus == OfflineStationStatus.Removing) || (station.OfflineStatus == OfflineStationStatus.Pending))
            {
                Logger.Warning(this, "Cannot delete a station that is already being deleted or is in a pending state pending.");
                return;
            }

            // Clears the player first if it is playing this station, so playback does not continue
            // from files that are about to be deleted.
            if ((Player.CurrentPlaylistProvider != null) && (Player.CurrentPlaylistProvider.Id == station.Id))
            {
                await Player.SetPlaylistAsync(null, false);
            }

            // Downloads are only cancelled while the station is Downloading; the station Id string
            // is the same group tag given to every queued download.
            if (station.OfflineStatus == OfflineStationStatus.Downloading)
            {
                _backgroundTransferAgent.Cancel(station.Id.ToString());
            }

            // Setting Removing before the awaited database delete makes any second call that
            // arrives meanwhile stop at the check above.
            station.OfflineStatus = OfflineStationStatus.Removing;

            await _radioDataContext.DeleteRadioStation(station.RadioStation);

            OfflineStations.Remove(station);

            OnOfflineStationRemoved();

            MusicAnalytics.LogRadioUsage(AnalyticsEventType.OfflineMixDeleted, station.RadioStation);
        }

        /// <summary>
        /// Re-downloads a station that is already in the collection; any other station throws.
        /// Running downloads are cancelled before the limit check, so a refused refresh still
        /// leaves them cancelled.
        /// </summary>
        public async Task RefreshAsync(ObservableRadioStation offlineStation)
        {
            if (OfflineStations.Contains(offlineStation) == false)
            {
                throw new InvalidOperationException("Can't find the offline station in the collection!");
            }

            if (offlineStation.OfflineStatus == OfflineStationStatus.Downloading)
            {
                _backgroundTransferAgent.Cancel(offlineStation.Id.ToString());
            }

            if (CheckWithinRadioLimit() == false)
            {
                return;
            }

            ToastNotification.DownloadStarted(offlineStation.Name,
                                              offlineStation.Artwork200x200);

            // StartNew with an async lambda returns a nested task; awaiting it waits only until
            // the lambda first awaits, so this method can return while RefreshCoreAsync is still
            // running.
            await Task.Factory.StartNew(async () =>
                {
                    await RefreshCoreAsync(offlineStation);
                });
        }

        /// <summary>
        /// Counts whole days since the station was last populated, truncated toward zero. For
        /// example 29.9 days becomes 29 and is not expired, while 30.0 days is. A date in the
        /// future gives a negative count and never expires.
        /// </summary>
        public bool HasExpired(RadioStation station)
        {
            DateTime utcNow = ServerTime.UtcNow;
            double expiryDays = utcNow.Subtract(station.OfflinedDate).TotalDays;
            return ((int)expiryDays >= 30);
        }

        #endregion

        #region Implementation of IInitialisable

        /// <summary>
        /// Returns true at once while the stations are still being loaded in the background, so
        /// callers cannot rely on OfflineStations being filled when initialisation reports success.
        /// </summary>
        protected override Task<bool> InitialiseCore()
        {
            Dispatch.ToBackground(async () =>
            {
                IList<RadioStation> radioStations = await _radioDataContext.ReadOfflineRadioStations();

                List<ObservableRadioStation> observableRadioStations = new List<ObservableRadioStation>();
                // A null read is treated as no stored stations, so the collection is replaced with
                // an empty list.
                if (radioStations != null)
                {
                    observableRadioStations = radioStations.Select(x => new ObservableRadioStation(Dispatch, x)).ToList();
                }

                Logger.Debug(this, "RadioStationProvider initialised.");

                foreach (ObservableRadioStation observableRadioStation in observableRadioStations)
                {
                    // Any station that did not finish downloading last time is marked Resuming and
                    // refreshed again in the background, which repopulates its tracks and queues
                    // every download anew.
                    if (observableRadioStation.OfflineStatus != OfflineStationStatus.Complete)
                    {
                        observableRadioStation.OfflineStatus = OfflineStationStatus.Resuming;
                        SpinUpRefreshThread(observableRadioStation);
                    }
                }

                // The collection is replaced on the UI thread, after the resume refreshes have
                // already been started.
                Dispatch.ToUi(() =>
                    {
                        OfflineStations.ReplaceWith(observableRadioStations, int.MaxValue);
                    });
            });

            return Task.FromResult(true);            
        }

        #endregion

        #region Private routines

        /// <summary>
        /// Only the change to available matters, and only stations whose last attempt Failed are
        /// retried.
        /// </summary>
        private void OnIsNetworkAvailableChanged(bool isNetworkAvailable)
        {
            if (isNetworkAvailable == false)
            {
                return;
            }

            foreach (ObservableRadioStation station in OfflineStations)
            {
                if (station.OfflineStatus == OfflineStationStatus.Failed)
                {
                    SpinUpRefreshThread(station);
                }
            }
        }

        /// <summary>
        /// Runs RefreshCoreAsync in the background without waiting for it; the log line records the
        /// status the station had before the refresh.
        /// </summary>
        private void SpinUpRefreshThread(ObservableRadioStation radioStation)
        {
            Logger.Debug(this, "Refreshing failed download for station '{0}', status was {1}.", radioStation.Id, radioStation.OfflineStatus);

            Dispatch.ToBackground(async () =>
            {
                await RefreshCoreAsync(radioStation);
            });
        }

        /// <summary>
        /// Finds the collection entry for a station: by Id when the station has one, otherwise, or
        /// when no Id matches, by TypeData. For example an unsaved station with Id 0 whose TypeData
        /// matches a stored station returns that stored entry. SingleOrDefault throws if more than
        /// one entry matches.
        /// </summary>
        private ObservableRadioStation Station(ObservableRadioStation station)
        {
            if (station.Id != 0)
            {
                ObservableRadioStation match = OfflineStations.SingleOrDefault(x => x.Id == station.Id);
                if (match != null)
                {
                    return match;
                }
            }

            return OfflineStations.SingleOrDefault(x => x.TypeData == station.TypeData);
        }

        #endregion

        #region Refreshing

        /// <summary>
        /// Shared refresh path for explicit refreshes, start-up resumes and network retries. It
        /// sets Pending while the mix is fetched, stops if population failed, and otherwise marks
        /// Downloading, saves the station and queues all downloads on the current thread.
        /// </summary>
        async Task RefreshCoreAsync(ObservableRadioStation offlineStation)
        {
            if (CheckWithinRadioLimit() == false)
            {
                return;
            }

            offlineStation.OfflineStatus = OfflineStationStatus.Pending;

            IList<RadioTrack> tracks = await PopulateRadioStationAndTracks(offlineStation);
            if (offlineStation.OfflineStatus == OfflineStationStatus.Failed)
            {
                return;
            }

            offlineStation.OfflineStatus = OfflineStationStatus.Downloading;

            await _radioDataContext.UpdateRadioStation(offlineStation.RadioStation);

            QueueStationArtwork(offlineStation.RadioStation);

            QueueTracks(offlineStation, tracks);
        }

        /// <summary>
        /// The check passes while the count is at or below the entitlement limit. With a limit of
        /// 5, five stored stations pass and six fail. On failure a dialog is shown without being
        /// awaited, and its first button offers a free trial when a subscription object is
        /// injected, otherwise a find-out-more option; both open the settings flyout.
        /// </summary>
        private bool CheckWithinRadioLimit()
        {
            if (OfflineStations.Count > UserEntitlements.OfflineLimit)
            {
                string message = string.Format(Translation.HubOfflineDialogCannotRefreshBody, UserEntitlements.OfflineLimit);
                MessageDialogCommand[] commands = new MessageDialogCommand[2];
                if (Subscription != null)
                {
                    commands[0] = new MessageDialogCommand(MessageDialogCommandType.FreeTrial, ShowFlyout);
                }
                else
                {
                    commands[0] = new MessageDialogCommand(MessageDialogCommandType.FindOutMore, ShowFlyout);
                }

                commands[1] = new MessageDialogCommand(MessageDialogCommandType.Close);

                MessageDialog.ShowAsync(message, string.Empty, commands);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Logs the promo page view before opening the flyout, passing this type and the callback
        /// name.
        /// </summary>
        private void ShowFlyout()
        {
            MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialShowPromoPage);
            _settingFlyouts.ShowNokiaMusicPlusFlyout(true, GetType(), "ShowFlyout");
        }

        #region Downloading

        /// <summary>
        /// Runs for every finished download of any group; the group string is compared with each
        /// station's Id string to find its station. The lookup holds the collection's monitor, and
        /// the lockTaken pattern makes sure the monitor is released only if it was acquired.
        /// </summary>
        private async void OnDownloadComplete(IDownload e)
        {
            Logger.Debug(this, "OnDownloadComplete '{0}' for group '{1}' from '{2}', status was '{3}'.", e.FileName, e.Group, e.Uri, e.StatusCode);

            ObservableRadioStation radioStation;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(OfflineStations, ref lockTaken);

                radioStation = OfflineStations.FirstOrDefault(s => s.Id.ToString() == e.Group);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(OfflineStations);
                }
            }

            if (radioStation != null)
            {
                // This counts every download that finishes under the group, whatever its status
                // code, so a download that ends badly still moves the station toward Complete.
                // Downloads finish on several threads at once, so the count and its comparison are
                // taken together.
                bool allOfflined;
                lock (radioStation)
                {
                    radioStation.FilesOfflined++;
                    allOfflined = radioStation.FilesOfflined == radioStation.FilesToOffline;
                }

                // The status check keeps the toast and analytics event to a single firing per
                // population.
                if (allOfflined && radioStation.OfflineStatus != OfflineStationStatus.Complete)
                {
                    radioStation.OfflineStatus = OfflineStationStatus.Complete;

                    ToastNotification.DownloadComplete(radioStation.Name, radioStation.Artwork200x200);

                    MusicAnalytics.LogRadioUsage(AnalyticsEventType.MixTakenOffline, radioStation.RadioStation);
                }

                // Any completion that finds the station Complete writes its offline status to the
                // database, so later stray completions write it again.
                if (radioStation.OfflineStatus == OfflineStationStatus.Complete)
                {
                    await _radioDataContext.UpdateRadioStationOfflineStatus(radioStation.RadioStation);
                }
            }
            else
            {
                Logger.Warning(this, "Didn't find offline station for a completed download!  Was looking for station '{0}'.", e.Group);
            }
        }

        #endregion

        #region Track population

        /// <summary>
        /// Asks the music client for tracks in the quality currently set by the audio quality
        /// manager, stores the station and tracks in the database, and resets the download
        /// counters. On success it returns the track list; on a failed request it marks the station
        /// Failed and returns null.
        /// </summary>
        private async Task<IList<RadioTrack>> PopulateRadioStationAndTracks(ObservableRadioStation observableRadioStation)
        {
            Logger.Debug(this, "Populating station '{0}' ({1}) offline.", observableRadioStation.Name, observableRadioStation.Id);

            RadioStation radioStation = observableRadioStation.RadioStation;
            IList<RadioTrack> tracks = null;

            SoundQuality soundQuality = _audioQualityManager.Quality;
            SoundQuality[] soundQualities = { soundQuality };
            List<SoundQuality> soundQualityList = soundQualities.ToList();

            // artist stations need to be handled differently because when we try to pull artist stations
            // with the mix API, we get unexpected results (we get a mix of the same name (it seems, anyway), but it may not have anything to do with that artist at all)
            if (radioStation.StationType == RadioStationKind.Artist)
            {
                // The artist names are stored serialised in TypeData and become both the request
                // and the seeds.
                List<string> artists = (List<string>)SerialisationUtility.DeserialiseArtists(radioStation.TypeData);

                // Artist stations always ask for 50 tracks; TrackCount is then set to -1 instead
                // of a count from the response.
                Response<Mix> response = await _musicClient.CreateArtistRadioStationAsync(artists, 50, soundQualityList);
                if (response.Succeeded && response.Result != null)
                {
                    Seed[] seeds = artists.Select(Seed.FromArtistName).ToArray();
                    response.Result.Seeds = new SeedCollection(seeds);
                }

                Mix mix = response.Result;

                if (response.Succeeded && mix != null)
                {
                    tracks = mix.RadioTracks.Select(x => x.ToRadioTrack()).ToList();
                    observableRadioStation.TrackCount = -1;
                    observableRadioStation.RadioStation.Quality = soundQuality;
                }
                else
                {
                    radioStation.OfflineStatus = OfflineStationStatus.Failed;
                }
            }
            else
            {
                // Count and start index come from OfflineRequestLimits based on the station, and
                // TypeData is used as the mix Id for both the request and the seed.
                OfflineRequestLimits limits = OfflineRequestLimits.Create(radioStation);
                string typeData = radioStation.TypeData;
                Response<Mix> response = await _musicClient.GetRadioStationAsync(typeData, limits.Count, limits.StartIndex, soundQualityList);
                if (response.Succeeded && response.Result != null)
                {
                    response.Result.Seeds = new SeedCollection(new[] { Seed.FromMixId(typeData) });
                }
                Mix mix = response.Result;

                if (response.Succeeded && mix != null)
                {
                    tracks = mix.RadioTracks.Select(x => x.ToRadioTrack()).ToList();
                    observableRadioStation.TrackCount = mix.TrackCount;
                    observableRadioStation.RadioStation.Quality = soundQuality;
                }
                else
                {
                    radioStation.OfflineStatus = OfflineStationStatus.Failed;
                }
            }

            if (observableRadioStation.OfflineStatus == OfflineStationStatus.Failed)
            {
                Logger.Warning(this, "Failed to populate station and tracks, offline status is now Failed.");

                // A station that was never saved has Id 0 and is not written, so its Failed status
                // exists only in memory.
                if (radioStation.Id != 0)
                {
                    await _radioDataContext.UpdateRadioStation(radioStation);
                }

                return null;
            }

            observableRadioStation.FilesOfflined = 0;
            // Stamping the date here renews the 30-day expiry checked by HasExpired at every
            // successful population.
            observableRadioStation.OfflinedDate = ServerTime.UtcNow;
            // Two downloads per track (audio and track artwork) plus one for the station artwork.
            // For example 20 tracks give 41; each artist image found later adds one more.
            observableRadioStation.FilesToOffline = tracks != null ? tracks.Count * 2 + 1 : 0;
            
            // A saved station has its previous tracks deleted so the new list replaces them, while
            // a new station is inserted.
            if (radioStation.Id > 0)
            {
                await _radioDataContext.UpdateRadioStation(radioStation);
                await _radioDataContext.DeleteTracks(radioStation.Id);
            }
            else
            {
                await _radioDataContext.InsertRadioStation(radioStation);
            }
   
            if (tracks != null)
            {
                Logger.Debug(this, "Populating {0} tracks for station {1}.", tracks.Count, radioStation.Id);
                await InsertTracksIntoDatabaseAsync(radioStation, tracks, 0);
            }

            return tracks;
        }

        /// <summary>
        /// Numbers the tracks consecutively from startIndex and points them at the station before
        /// one bulk insert; the track objects are changed in place. With startIndex 0 and three
        /// tracks the indexes are 0, 1 and 2.
        /// </summary>
        private async Task InsertTracksIntoDatabaseAsync(RadioStation radioStation, IList<RadioTrack> tracks, int startIndex)
        {
            Logger.Debug(this, "Inserting {0} tracks for station '{1}' into db.", tracks.Count, radioStation.Name);
            foreach (RadioTrack track in tracks)
            {
                track.StationIndex = startIndex++;
                track.StationId = radioStation.Id;
            }

            await _radioDataContext.InsertRadioTracks(tracks);
        }

        /// <summary>
        /// Queues, for each track, an encrypted audio download, the track artwork and, if one
        /// exists, the artist image, all tagged with the station Id group used by
        /// OnDownloadComplete.
        /// </summary>
        private void QueueTracks(ObservableRadioStation radioStation, IEnumerable<RadioTrack> tracks)
        {
            foreach (RadioTrack track in tracks)
            {
                string groupId = radioStation.Id.ToString(CultureInfo.InvariantCulture);
                string fileName = _offlineFileStore.BuildOfflineTrackFilename(radioStation.RadioStation, track);

                // Allow the source to be empty when deserialising a radio track.  In this instance we
                // don't use the source, but instead retreive the tracks from the DB and stream from there.
                Uri uri;
                // When the source is not an absolute URI, TryCreate leaves uri null and the item
                // is still queued with it.
                Uri.TryCreate(track.Source, UriKind.Absolute, out uri);

                try
                {
                    DownloadItem downloadItem = new DownloadItem(Dispatch, _offlineFileStore.OfflineFolder)
                        {
                            Uri = uri,
                            DisplayTitlePrimary = string.Empty,
                            FileName = fileName,
                            Group = groupId,
                            Encrypt = true
                        };
                    _backgroundTransferAgent.QueueDownload(downloadItem);
                    Logger.Debug(this, "Queued audio for track '{0}'", track.TrackId);
                }
                catch (Exception e)
                {
                    // A track whose audio cannot be queued is logged and skipped; its artwork is
                    // still attempted and the loop goes on.
                    Logger.Error(this, e.Message);
                }
                
                DownloadTrackArtwork(track, groupId);

                DownloadArtistArtwork(track, groupId, radioStation);
            }
        }

        /// <summary>
        /// Track artwork is stored unencrypted, and a queuing error is logged without stopping the
        /// remaining tracks.
        /// </summary>
        private void DownloadTrackArtwork(RadioTrack track, string groupId)
        {
            try
            {
                Uri uri;
                Uri.TryCreate(track.Artwork, UriKind.Absolute, out uri);
                string fileName = _offlineFileStore.BuildOfflineArtworkFilename(track);

                DownloadItem downloadItem = new DownloadItem(Dispatch, _offlineFileStore.OfflineFolder)
                {
                    Uri = uri,
                    DisplayTitlePrimary = string.Empty,
                    FileName = fileName,
                    Group = groupId,
                    Encrypt = false
                };

                _backgroundTransferAgent.QueueDownload(downloadItem);
                Logger.Debug(this, "Queued artwork for track '{0}'", track.TrackId);
            }
            catch(Exception e)
            {
                Logger.Error(this, "Error downloading track artwork: {0}", e.Message);
            }
        }

        /// <summary>
        /// Declared async void, so QueueTracks does not wait for it; the image lookup finishes
        /// later, and every exception is caught here because none can reach a caller.
        /// </summary>
        private async void DownloadArtistArtwork(RadioTrack track, string groupId, ObservableRadioStation radioStation)
        {
            try
            {
                string fileName = _offlineFileStore.BuildOfflineArtistArtworkFilename(track.ArtistId, track.ArtistName);

                Uri uri = await ArtistImageProvider.GetFullScreenArtistImage(track.ArtistId, track.ArtistName);

                // we don't have artwork for this one, so don't bother queuing it offline.
                if (uri != null)
                {
                    DownloadItem downloadItem = new DownloadItem(Dispatch, _offlineFileStore.OfflineFolder)
                    {
                        Uri = uri,
                        DisplayTitlePrimary = string.Empty,
                        FileName = fileName,
                        Group = groupId,
                        Encrypt = false
                    };

                    // The expected total only grows when an artist image exists, and before the
                    // download is queued, so its completion is never counted ahead of it.
                    lock (radioStation)
                    {
                        radioStation.FilesToOffline++;
                    }

                    _backgroundTransferAgent.QueueDownload(downloadItem);

                    Logger.Debug(this, "Queued artwork for track '{0}'", track.TrackId);
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, "Error downloading artist artwork: {0}", e.Message);
            }
        }
        #endregion

        /// <summary>
        /// This is the single extra download counted by the +1 in FilesToOffline, queued
        /// unencrypted under the station's group.
        /// </summary>
        private void QueueStationArtwork(RadioStation radioStation)
        {
            Logger.Debug(this, "Queueing station artwork for station'{0}' ({1}), status is '{2}' and artwork uri is '{3}'.", radioStation.Name, radioStation.Id, radioStation.OfflineStatus, radioStation.Artwork200x200);

            Uri uri;
            Uri.TryCreate(radioStation.Artwork200x200, UriKind.Absolute, out uri);
            string fileName = _offlineFileStore.BuildOfflineStationArtworkFilename(radioStation);

            DownloadItem downloadItem = new DownloadItem(Dispatch, _offlineFileStore.OfflineFolder)
            {
                Uri = uri,
                DisplayTitlePrimary = string.Empty,
                FileName = fileName,
                Group = radioStation.Id.ToString(CultureInfo.InvariantCulture),
                Encrypt = false
            };
            _backgroundTransferAgent.QueueDownload(downloadItem);
        }

        /// <summary>
        /// The handler is copied to a local first so a listener unsubscribing between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        private void OnOfflineStationAdded()
        {
            VoidDelegate handler = OfflineStationAdded;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Same local-copy pattern as OnOfflineStationAdded, raised after the station leaves the
        /// collection.
        /// </summary>
        private void OnOfflineStationRemoved()
        {
            VoidDelegate handler = OfflineStationRemoved;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
