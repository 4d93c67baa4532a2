using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Analytics.Collectors.DataSnapshots;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Download;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Private.Types.Radio;
using Nokia.Music.Types;
using Nokia.Music;
using ClientSpecific = GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Features.Offline
{
    /// <summary>
    /// Represents a user's library of offline mixes, all stored locally.
    /// </summary>
    public sealed class OfflineMixesModel : InitialisableLockBase, IOfflineMixesModel
    {
        private readonly IDispatcher _dispatcher;
        private readonly IMusicDataContext _musicDataContext;
        private readonly ClientSpecific.IFileOperations _fileOperations;
        private readonly IDownloader _downloader;
        private readonly SemaphoreSlim _offlineSemaphore = new SemaphoreSlim(1);

        private readonly IPlayer _player;
        private readonly IMusicClient _musicClient;
        private readonly IAccount _account;
        private readonly IOfflinePath _offlinePath;
        private readonly ClientSpecific.IScreen _screen;
        private readonly IDownloadingListener _downloadingListener;
        private readonly IOfflineDownloadNotifier<OfflineMix> _offlineDownloadNotifier;
        private readonly IDownloadAnalyticsCollector _downloadAnalyticsCollector;
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly ClientSpecific.IDeviceDetails _deviceDetails;
        private readonly IApplicationSettings _applicationSettings;
        private readonly ClientSpecific.IImageResolutionModel _imageResolutionModel;
        private readonly ClientSpecific.ITileGeneratorFactory _tileGeneratorFactory;
        private readonly ClientSpecific.IHasher _hasher;

        private IOnDemandConfiguration _onDemandConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineMixesModel" /> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="musicDataContext">The music data context.</param>
        /// <param name="fileOperations">The file operations.</param>
        /// <param name="downloader">The downloader.</param>
        /// <param name="player">The player.</param>
        /// <param name="musicClient">The music client.</param>
        /// <param name="account">The account.</param>
        /// <param name="offlinePath">The offline path.</param>
        /// <param name="screen">The screen.</param>
        /// <param name="downloadingListener">The downloading listener.</param>
        /// <param name="downloadAnalyticsCollector">The download analytics collector.</param>
        /// <param name="analyticsEngine">The analytics engine.</param>
        /// <param name="storeConfiguration">The store configuration.</param>
        /// <param name="deviceDetails">The device details.</param>
        /// <param name="applicationSettings">The application settings.</param>
        /// <param name="imageResolutionModel">The image resolution model.</param>
        /// <param name="onDemandConfiguration">The on demand configuration.</param>
        /// <param name="tileGeneratorFactory">The tile generator factory.</param>
        /// <param name="hasher">The hasher.</param>
        /// <param name="offlineDownloadNotifier">The offline download notifier.</param>
        public OfflineMixesModel(
            IDispatcher dispatcher,
            IMusicDataContext musicDataContext,
            ClientSpecific.IFileOperations fileOperations,
            IDownloader downloader,
            IPlayer player,
            IMusicClient musicClient,
            IAccount account,
            IOfflinePath offlinePath,
            ClientSpecific.IScreen screen,
            IDownloadingListener downloadingListener,
            IDownloadAnalyticsCollector downloadAnalyticsCollector,
            IAnalyticsEngine analyticsEngine,
            ICurrentStoreConfiguration storeConfiguration,
            ClientSpecific.IDeviceDetails deviceDetails,
            IApplicationSettings applicationSettings,
            ClientSpecific.IImageResolutionModel imageResolutionModel,
            IOnDemandConfiguration onDemandConfiguration,
            ClientSpecific.ITileGeneratorFactory tileGeneratorFactory,
            ClientSpecific.IHasher hasher,
            IOfflineDownloadNotifier<OfflineMix> offlineDownloadNotifier = null )
            : base( dispatcher )
        {
            _dispatcher = dispatcher;
            _musicDataContext = musicDataContext;
            _fileOperations = fileOperations;
            _downloader = downloader;

            _player = player;
            _musicClient = musicClient;
            _account = account;
            _offlinePath = offlinePath;
            _screen = screen;
            _downloadingListener = downloadingListener;
            _downloadAnalyticsCollector = downloadAnalyticsCollector;
            _analyticsEngine = analyticsEngine;
            _storeConfiguration = storeConfiguration;
            _deviceDetails = deviceDetails;
            _applicationSettings = applicationSettings;
            _imageResolutionModel = imageResolutionModel;
            _onDemandConfiguration = onDemandConfiguration;
            _tileGeneratorFactory = tileGeneratorFactory;
            _hasher = hasher;
            _offlineDownloadNotifier = offlineDownloadNotifier;
            OfflineMixes = new System.Collections.ObjectModel.ObservableCollection<OfflineMix>();
        }

        /// <summary>
        /// Gets a value indicating whether the offline limit has been reached.
        /// </summary>
        public bool HasReachedOfflineLimit
        {
            // The limit is reached when the count is equal to or greater than the store limit. A
            // limit of 0 blocks every new mix.
            get { return OfflineMixes.Count >= _storeConfiguration.OfflineStationLimit; }
        }
        
        /// <summary>
        /// Gets the size of the offline mixes limit.
        /// </summary>
        public int OfflineStationsLimit
        {
            get { return _storeConfiguration.OfflineStationLimit; }
        }

        /// <summary>
        /// Gets a value indicating whether unlimited mixes are (essentially) available.
        /// </summary>
        public bool UnlimitedOfflineMixes
        {
            // int.MaxValue is the store's value for an unlimited number of mixes.
            get { return _storeConfiguration.OfflineStationLimit == int.MaxValue; }
        }

        /// <summary>
        /// Gets a value indicating whether a user has offlined a mix or not
        /// </summary>
        public bool HasOfflinedAMix
        {
            get { return _applicationSettings.HasOfflinedAMix; }
        }

        /// <summary>
        /// Gets the offline mixes.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OfflineMix> OfflineMixes { get; private set; }

        /// <summary>
        /// Gets a backup offline mix.
        /// </summary>
        public OfflineMix BackupOfflineMix
        {
            get
            {
                // A completed PlayMe mix is preferred, then any completed mix. Null is returned
                // when no mix is complete.
                return OfflineMixes.FirstOrDefault( x => x.IsPlayMeMix && x.DownloadStatus == DownloadStatus.Complete ) ??
                       OfflineMixes.FirstOrDefault( x => x.DownloadStatus == DownloadStatus.Complete );
            }
        }

        /// <summary>
        /// Updates the app when a full refresh is compelled
        /// </summary>
        public event Action OnMixDeleteRefresh;

        /// <summary>
        /// Deletes the offline mix.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns></returns>
        public async Task DeleteOfflineMix( Mix mix )
        {
            // Reset is playing  if necessary.
            await _player.ResetIfPlaying( MixToPlayable( mix ) )
                         .ConfigureAwait( false );

            // Remove from the offline collection
            OfflineMix offlineMixToDelete = OfflineMixes.Single( x => x.Mix.IsEquivalent( mix ) );
            // Removal happens on the UI thread because the collection is observable and bound to
            // the UI. It is removed before the database row and the queued downloads, so the UI
            // stops showing the mix first.
            await Dispatch.ToUiLazyAsync( () => OfflineMixes.Remove( offlineMixToDelete ) );

            // Notify user about deleting of OfflineMix.
            if ( _offlineDownloadNotifier != null )
            {
                _offlineDownloadNotifier.DeleteOfflineNotification( offlineMixToDelete );
            }

            // Remove from the database
            _musicDataContext.DeleteOfflineMix( mix );

            // Stop any in-progress downloads
            await _downloader.CleanQueueAsync( item => ((IOfflineItemDownload)item).OfflineMixId == offlineMixToDelete.Id )
                             .ConfigureAwait( false );

            // Kick off the task to delete the Offline files
            BeginPurgeOfflineFiles();

            // Raise Event that an offline mix has been deleted
            RaiseMixDeleteOrRefresh(mix);
        }

        /// <summary>
        /// Determines whether the specified mix has expired.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns>
        ///   <c>true</c> if the specified mix has expired; otherwise, <c>false</c>.
        /// </returns>
        public bool HasExpired( Mix mix )
        {
            var expiredOfflineMix = OfflineMixes.FirstOrDefault( x => x.Mix.IsEquivalent( mix ) );
            // Returns false for a mix that is not offline.
            return expiredOfflineMix != null && expiredOfflineMix.HasExpired;
        }

        /// <summary>
        /// Refreshes the mix with new music.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns></returns>
        public async Task RefreshMix(Mix mix)
        {
            IPlayable playable = MixToPlayable( mix );
            await _player.ResetIfPlaying( playable ).ConfigureAwait( false );

            // Single throws if the mix is not offline.
            OfflineMix offlineMix = OfflineMixes.Single( x => x.Mix.IsEquivalent( mix ) );

            // Update the refresh date.
            DateTime newLastDownloadedDate = ConfigurableDateTime.UtcNow;
            // The in-memory state and the database are both reset before the new download starts,
            // so status events for the new session apply to a fresh mix.
            offlineMix.Reset( newLastDownloadedDate );
            _musicDataContext.UpdateOfflineMixForRefresh( mix, newLastDownloadedDate );

            // Update the mix to remove and replace old track information.
            var refreshedMix = new Mix
                        {
                            IsOffline = false,
                            Seeds = mix.Seeds, Name = mix.Name,
                            Thumb200Uri = _imageResolutionModel.GetSceenDependentUri( mix.ThumbnailSet )
                        };

            // Raise Event that a mix refresh
            RaiseMixDeleteOrRefresh(mix);

            // Download the refreshed mix.
            await DownloadMixAsync( refreshedMix, offlineMix ).ConfigureAwait( false );
        }

        /// <summary>
        /// Resumes any in-progress downloads that may have been interrupted.
        /// </summary>
        public Task ResumePendingDownloadsAsync()
        {
            // Resume anything that hasn't actually been taken off the download queue yet
            var pendingMixes = OfflineMixes.Where( x => x.DownloadStatus == DownloadStatus.Pending );
            
            // Only mixes still Pending are refreshed. Mixes whose items were already queued are
            // picked up by RestoreQueueAsync instead.
            foreach ( OfflineMix pendingMix in pendingMixes )
            {
                // These refreshes are started without being awaited. They run alongside the queue
                // restore below, and their exceptions do not reach this method's caller.
                RefreshMix( pendingMix.Mix ).ConfigureAwait( false );
            }

            return _downloader.RestoreQueueAsync();
        }
        
        /// <summary>
        /// Takes the mix offline.
        /// </summary>
        /// <param name="playable">The mix.</param>
        /// <param name="lowQualityOnly">Force low quality only. True = yes, false = no preference.</param>
        /// <param name="isAutoOffline">Specifies Whether or not the call is a user-initiated or auto-initiated.</param>
        /// <returns>The Async status of the task.</returns>
        public async Task<OfflineResult> TakeMixOffline( IPlayable playable, bool lowQualityOnly = false, bool isAutoOffline = false)
        {
            var mix = playable.ToMix();
            if ( mix != null )
            {
                return await TakeMixOffline( mix, lowQualityOnly, isAutoOffline );
            }

            // A playable that cannot be turned into a Mix is reported as AlreadyOffline, not as a
            // failure.
            return OfflineResult.AlreadyOffline;
        }

        /// <summary>
        /// Takes the mix offline.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <param name="lowQualityOnly">Force low quality only. True = yes, false = no preference.</param>
        /// <param name="isAutoOffline">Specifies Whether or not the call is a user-initiated or auto-initiated.</param>
        /// <returns>The Async status of the task.</returns>
        public async Task<OfflineResult> TakeMixOffline( Mix mix, bool lowQualityOnly = false, bool isAutoOffline = false)
        {
            // Serialises the duplicate check, the limit check and the insert. Without it, two
            // concurrent calls could both pass the checks and exceed the store limit or add the
            // same mix twice. The semaphore is released before the download, so downloads
            // themselves can overlap. The model is initialised first (stored mixes, folders and the
            // download listener that reports progress and completion).
            await InitialiseAsync();
            await _offlineSemaphore.WaitAsync();
            OfflineMix offlineMix;

            Logger.Debug( this, "Taking '{0}' offline: {1}", mix.Name, mix.Seeds?.RawParameters ?? mix.Seeds?.ToString() );

            try
            {
                // Set to true once any attempt to offline has been made. This is just a flag that instructs the UI it can start showing its offline progress etc.
                _applicationSettings.HasOfflinedAMix = true;

                // Equivalence is judged by IsEquivalent, not by reference. A separately built Mix
                // with the same identity counts as already offline.
                if ( OfflineMixes.Count( x => x.Mix.IsEquivalent( mix ) ) != 0 )
                {
                    return OfflineResult.AlreadyOffline;
                }

                // Checked after the duplicate test, so re-offlining an existing mix at the limit
                // reports AlreadyOffline.
                if ( HasReachedOfflineLimit )
                {
                    return OfflineResult.OverLimit;
                }

                DateTime lastDownloadedDate = ConfigurableDateTime.UtcNow;
                
                // A tile previously generated for this mix's hashed service id is preferred over
                // the remote, screen-dependent artwork.
                string thumbnailName = _tileGeneratorFactory.GetTilePath( _hasher.HashForPath( mix.GetServiceId() ), true );
                bool localThumbnailExists = await _fileOperations.ExistsAsync( thumbnailName );

                Uri thumbnail = localThumbnailExists ? new Uri( thumbnailName, UriKind.Absolute ) : _imageResolutionModel.GetSceenDependentUri( mix.ThumbnailSet );
                                
                // The server is asked for details only when there is neither a thumbnail nor a
                // name. A null result leaves both unset, and the placeholder below is used.
                if ( thumbnail == null && mix.Name == null )
                {
                    Mix tempMix = await _musicClient.GetMixAsync( mix.Id );
                    if ( tempMix != null )
                    {
                        thumbnail = _imageResolutionModel.GetSceenDependentUri( tempMix.ThumbnailSet );
                        mix.Name = tempMix.Name;
                    }
                }

                // Falls back to a fixed placeholder so that the thumbnail Uris on the stored mix
                // are never null.
                thumbnail = thumbnail ?? new Uri( "file://dummy.jpg/" );
                offlineMix = new OfflineMix( 
                    new Mix
                    {
                        IsOffline = true,
                        Seeds = mix.Seeds,
                        Name = mix.Name,
                        Thumb200Uri = thumbnail,
                        Thumb320Uri = thumbnail,
                        Thumb640Uri = thumbnail,
                    }, 
                    false, 
                    lastDownloadedDate, 
                    _dispatcher );

                // The database id must be set before the mix is added to the collection, because
                // progress and status events match mixes by this id.
                int id = _musicDataContext.CreateOfflineMix( offlineMix.Mix, lastDownloadedDate );
                offlineMix.Id = id;
                await _dispatcher.ToUiAsync(()=>OfflineMixes.Add( offlineMix ));
            }
            finally
            {
                _offlineSemaphore.Release();
            }

            // Blocked wait until DownloadMixAsync is done.
            await DownloadMixAsync( mix, offlineMix, lowQualityOnly ).ConfigureAwait( false );

            // Raised only after the downloads have been queued. It is not raised when the session
            // request fails.
            RaiseMixDownloadStarted();
            
            return OfflineResult.Success;
        }

        /// <summary>
        /// Initialises the core.
        /// </summary>
        /// <returns></returns>
        protected override async Task<bool> InitialiseCore()
        {
            Logger.Info( this, "Initialising OfflineMixesModel" );

            // Mixes are loaded from the database before the listener is hooked up, so early
            // progress and status events can find their mix.
            InitalizeOfflineMixes();

            await _offlinePath.InitializeDirectories();

            // Hook up listener events so that you can receive progress information once it is available.
            _downloadingListener.ProgressCalculated += DownloadingListenerProgressCalculated;
            _downloadingListener.StatusCalculated += DownloadingListenerStatusCalculatedAsync;
            // The listener is registered before pending downloads resume, so their events are not
            // missed.
            _downloader.RegisterDownloadListener( _downloadingListener );

            // If anonymous, resume offline mix downloads
            if ( await _account.EnsureAnonStateAsync() )
            {
                await ResumePendingDownloadsAsync().ConfigureAwait( false );
            }
            
            // Housekeeping
            BeginPurgeOfflineFiles();

            // Analytics Snapshots
            DataSnapshotBuilder.BuildOfflineCountSnapshot( _analyticsEngine, _musicDataContext ).Collect();

            return true;
        }

        /// <summary>
        /// Initialises the offline mixes.
        /// </summary>
        private void InitalizeOfflineMixes()
        {
            var offlineMixes = _musicDataContext.FetchOfflineMixesData()
                .Select( offlineMixData => new OfflineMix(
                    new Mix
                    {
                        IsOffline = true,
                        Seeds = offlineMixData.IsSeeded ? SeedCollection.Parse( offlineMixData.ServiceId ) : new SeedCollection( Seed.FromMixId( offlineMixData.ServiceId ) ),
                        Name = offlineMixData.Name,
                        Thumb200Uri = !string.IsNullOrWhiteSpace( offlineMixData.Thumb ) ? new Uri( offlineMixData.Thumb ) : null,
                        Thumb320Uri = !string.IsNullOrWhiteSpace( offlineMixData.Thumb ) ? new Uri( offlineMixData.Thumb ) : null,
                        Thumb640Uri = !string.IsNullOrWhiteSpace( offlineMixData.Thumb ) ? new Uri( offlineMixData.Thumb ) : null
                    },
                    offlineMixData.IsComplete,
                    offlineMixData.LastDownloadedDate,
                    _dispatcher ) { Id = offlineMixData.Id } ).ToList();

            // Must run before the loop below, so that analytics and artwork lookups are not
            // started for duplicates that are about to be removed.
            RemoveDuplicateMyMixes( offlineMixes );

            foreach ( OfflineMix offlineMix in offlineMixes )
            {
                // if there is an offline mix that is in a pending state then record it being downloaded again
                if ( offlineMix.DownloadStatus == DownloadStatus.Pending )
                {
                    // A mix still pending at start-up is counted again as a download for
                    // analytics.
                    _downloadAnalyticsCollector.RegisterMixDownload( offlineMix.Mix );
                }

                // build the effective Uri for all the Offline Mixes
                _dispatcher.ToBackground( UpdateOfflineMixLocalArtworkUriAsync( offlineMix ) );
            }

            // Add to the Offline Mix collection
            OfflineMixes.Clear();
            foreach ( OfflineMix offlineMix in offlineMixes )
            {
                OfflineMixes.Add( offlineMix );
            }
        }

        /// <summary>
        /// Keeps only the first PlayMe mix in database order. Each later one is deleted from both
        /// the database and the in-memory list before the collection is filled. With zero or one
        /// PlayMe mix, nothing changes.
        /// </summary>
        private void RemoveDuplicateMyMixes(List<OfflineMix> offlineMixes)
        {
            var originalMyMixes = offlineMixes.Where( x => x.IsPlayMeMix ).ToList();

            if ( originalMyMixes.Count > 1 )
            {
                // Starts at index 1, so the first PlayMe mix survives.
                for ( int i = 1; i < originalMyMixes.Count; i++ )
                {
                    // Fix duplicate MyMixes
                    _musicDataContext.DeleteOfflineMix( originalMyMixes[i].Mix );
                    offlineMixes.Remove( originalMyMixes[i] );
                }
            }
        }

        /// <summary>
        /// Downloadings the listener status calculated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="StatusEventArgs" /> instance containing the event data.</param>
        private async void DownloadingListenerStatusCalculatedAsync( object sender, StatusEventArgs e )
        {
            // Only OfflineStatusEventArgs are handled. Events for other downloads, or for a mix
            // that has since been deleted, are ignored.
            var args = e as OfflineStatusEventArgs;

            if ( args != null )
            {
                OfflineMix offlineMix = OfflineMixes.FirstOrDefault( item => item.Id == args.OfflineMixId );

                if ( offlineMix != null )
                {
                    offlineMix.DownloadStatus = args.Status;

                    // The database is marked complete only for the Complete status. Other finished
                    // states are logged and left incomplete. In both cases, queued items matching
                    // the event's predicate are removed.
                    if ( offlineMix.IsFinished() )
                    {
                        if ( offlineMix.DownloadStatus == DownloadStatus.Complete )
                        {
                            // Set the offline mix as being recently offlined
                            offlineMix.DisplayFinishedText = true;

                            // Flag it as Complete in the Database
                            _musicDataContext.MarkOfflineMixComplete( offlineMix.Mix );
                        }
                        else
                        {
                            Logger.Error( this, string.Format( "Offline mix {0} failed with status {1}", offlineMix.Id, offlineMix.DownloadStatus.ToString() ) );
                        }

                        // remove redundant items from download queue
                        await _downloader.CleanQueueAsync( args.RemovePredicate );
                    }
                    
                    // Update Downloading Notification in status bar if such exists.
                    UpdateDownloadNotification( offlineMix.Id );
                    
                    // Notify the UI
                    StatusCalculated.SafeInvoke( sender, new OfflineEventArgs( offlineMix ) );
                }
            }
        }

        /// <summary>
        /// Downloadings the listener progress calculated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ProgressEventArgs" /> instance containing the event data.</param>
        private void DownloadingListenerProgressCalculated( object sender, ProgressEventArgs e )
        {
            var args = e as OfflineProgressEventArgs;
            if ( args != null )
            {
                // Progress events identify the mix by a group tag, not by an id. The tag is
                // compared to the id formatted with the invariant culture, so the queue builder
                // must tag items the same way.
                OfflineMix offlineMix = OfflineMixes.FirstOrDefault( item => item.Id.ToString( System.Globalization.CultureInfo.InvariantCulture ) == args.GroupTag );

                if ( offlineMix != null )
                {
                    offlineMix.DownloadProgress = args.Progress;

                    // Update Downloading Notification in status bar if such exists.
                    UpdateDownloadNotification( offlineMix.Id );
                    
                    // Notify the UI
                    this.ProgressCalculated.SafeInvoke( sender, new OfflineEventArgs( offlineMix ) );
                }
            }
        }

        /// <summary>
        /// Update notification in status bar if exist one.
        /// </summary>
        /// <param name="id">Offline Mix id.</param>
        private void UpdateDownloadNotification( int id )
        {
            OfflineMix offlineMix = OfflineMixes.FirstOrDefault( item => item.Id == id );

            // The notifier is optional in the constructor, so every use of it checks for null.
            if ( _offlineDownloadNotifier != null && offlineMix != null )
            {
                _offlineDownloadNotifier.UpdateOfflineDownloadNotification( offlineMix );
            }
        }

        /// <summary>
        /// Downloads the mix async.
        /// </summary>
        /// <param name="originalMix">The mix.</param>
        /// <param name="offlineMix">The offline mix.</param>
        /// <param name="lowQualityOnly">Force low quality only. True = yes, false = no preference.</param>
        /// <returns></returns>
        private async Task DownloadMixAsync( Mix originalMix, OfflineMix offlineMix, bool lowQualityOnly = false )
        {
            // Medium is the default. High is chosen only when the store enables high quality
            // audio, the caller did not force low quality, and the current connection type does
            // not have its high quality setting turned off. Any connection other than Cellular or
            // WiFi gets High once the first two conditions hold.
            SoundQuality quality = SoundQuality.Medium;
            if ( _storeConfiguration.IsHighQualityAudioEnabled &&
                 !lowQualityOnly )
            {
                if ( _deviceDetails.NetworkConnectionType == ConnectionType.Cellular &&
                     !_applicationSettings.UseHighQualityOverCellular )
                {
                    quality = SoundQuality.Medium;
                }
                else if ( _deviceDetails.NetworkConnectionType == ConnectionType.WiFi &&
                          !_applicationSettings.UseHighQualityOverWiFi )
                {
                    quality = SoundQuality.Medium;
                }
                else
                {
                    quality = SoundQuality.High;
                }
            }
            

            Logger.Debug( this, "Requesting '{0}' offline session: {1}", offlineMix.Mix.Name, offlineMix.Mix.Seeds?.RawParameters ?? offlineMix.Mix.Seeds?.ToString() );

            var playlistResponse = await _musicClient.StartAdsPlaySessionAsync( OfflineMixConstants.OfflineStationSize, offlineMix.Mix.Seeds, null, quality, true );
            if ( !playlistResponse.Succeeded )
            {
                Logger.Error( this, "Offline session request failed" );
                ErrorState error = playlistResponse.AsGarvaToError();
                // A failed session request marks the mix as failed without queuing anything.
                // ServiceIssue or no recognised error maps to PermanentDownloadFailure; every
                // other error maps to PermanentDownloadFailureUnsupported. StatusCalculated is
                // raised directly here because the download listener never sees this mix.
                offlineMix.DownloadStatus = error == ErrorState.ServiceIssue || error == ErrorState.None ? DownloadStatus.PermanentDownloadFailure : DownloadStatus.PermanentDownloadFailureUnsupported;
                StatusCalculated.SafeInvoke( this, new OfflineEventArgs( offlineMix ) );
                return;
            }

            // The session id is stored before any track is queued.
            _musicDataContext.UpdateOfflineMixSessionId( offlineMix.Mix, playlistResponse.Result.SessionId );

            // Queue all the downloads
            var queueBuilder = new OfflineQueueBuilder(
                originalMix,
                _musicDataContext,
                _offlinePath,
                _musicClient,
                _screen,
                _imageResolutionModel );
            // Mix artwork is queued first, followed by each track and its artist artwork. Session
            // items whose metadata is not a Product are skipped.
            await queueBuilder.AddMixArtwork();

            foreach ( IPlaySessionItem playSessionItem in playlistResponse.Result.PlaySessionItems )
            {
                Product product = playSessionItem.Metadata as Product;
                if ( product != null )
                {
                    var playlistItem = new ProductPlaylistItem( product, quality );
                    // The track row is created before the download is queued, so the queue item
                    // can carry the track's database id.
                    int trackId = _musicDataContext.CreateTrackForOfflineStation( offlineMix.Mix, playlistItem );
                    await queueBuilder.AddTrack( playlistItem, trackId );
                    await queueBuilder.AddArtistArtwork( product );
                }
            }

            // Everything is queued in a single call after the whole list has been built. If an
            // earlier await fails, nothing from this session is queued.
            await _downloader.QueueDownloadAsync( queueBuilder.ToQueue().ToArray() );

            // Show the download on the native notification bar.
            this.UpdateDownloadNotification( offlineMix.Id );
        }

        private IPlayable MixToPlayable( Mix mix )
        {
            return new RadioPlayable( 
                mix.Name, 
                mix.Seeds,
                !mix.IsOffline, 
                true, 
                mix.Thumb50Uri, 
                mix.Thumb100Uri, 
                mix.Thumb200Uri,
                mix.Thumb320Uri,
                mix.Thumb640Uri,
                mix.ShareId,
                mix.Description,
                mix.IsPreReleaseContent);
        }
       
        /// <summary>
        /// Begin the task of checking and removing Missing and Redundent Offline Files, such as tracks and artwork.
        /// </summary>
        private void BeginPurgeOfflineFiles()
        {
            _dispatcher.ToBackground( async () =>
            {
                Logger.Info( this, "Offline Purge: started" );

                // The set of files to keep comes from the database. A file survives only if its
                // name ends with the track or artwork path built for a service id still in use.
                IList<string> offlineTrackIds = _musicDataContext.FetchOfflineServiceIdsInUse();

                // The null check applies only to this log line. The loop below enumerates the list
                // directly.
                Logger.Info( this, "Offline Purge: Got this many offline service ids: {0}", offlineTrackIds == null ? 0 : offlineTrackIds.Count );

                var tracksPath = _offlinePath.GetTracksPath();
                var artworkPath = _offlinePath.GetArtworkPath();

                Logger.Info( this, "Offline Purge: Tracks path: {0}", tracksPath );
                Logger.Info( this, "Offline Purge: Artwork path: {0}", artworkPath );
                
                // Find all the location of files already existing on device
                List<string> trackFiles = ( await _fileOperations.FetchFilesInDirectoryAsync( tracksPath ).ConfigureAwait( false ) ).ToList();
                List<string> artworkFiles = ( await _fileOperations.FetchFilesInDirectoryAsync( artworkPath ).ConfigureAwait( false ) ).ToList();

                Logger.Info( this, "Offline Purge: Got this many trackFiles: {0}", trackFiles.Count );
                Logger.Info( this, "Offline Purge: Got this many artworkFiles: {0}", artworkFiles.Count );

                var neededArtworkFiles = new List<string>();
                var neededTrackFiles = new List<string>();

                // Find all the needed tracks and artwork that already exists on device
                // using both database and filesystem access
                foreach ( string id in offlineTrackIds )
                {
                    // SingleOrDefault throws if two files match the same id, and the whole
                    // background purge then stops.
                    string artworkIdMatch = artworkFiles.SingleOrDefault( x => x.EndsWith( _offlinePath.CreateArtworkPath( id ).Path ) );
                    string trackIdMatch = trackFiles.SingleOrDefault( x => x.EndsWith( _offlinePath.CreateTrackPath( id ).Path ) );

                    if ( artworkIdMatch != null )
                    {
                        neededArtworkFiles.Add( artworkIdMatch );
                    }

                    if ( trackIdMatch != null )
                    {
                        neededTrackFiles.Add( trackIdMatch );
                    }
                }
                
                Logger.Info( this, "Offline Purge: Got this many neededTrackFiles: {0}", neededTrackFiles.Count );
                Logger.Info( this, "Offline Purge: Got this many neededArtworkFiles: {0}", neededArtworkFiles.Count );
                
                // Get a list of all the files that are no longer needed (stray files) by taking the set 
                // of files we have on disk and subtracting the ones we need
                IEnumerable<string> strayTracks = trackFiles.Except( neededTrackFiles );
                // The stray set is artwork not needed plus tracks not needed. For example, with 3
                // track files of which 2 are needed, and 4 artwork files of which 1 is needed, 4
                // files are deleted.
                var strayFiles = artworkFiles.Except( neededArtworkFiles ).Union( strayTracks );

                // remove stray files
                foreach ( string file in strayFiles )
                {
                    await _fileOperations.DeleteAsync( file )
                        .ConfigureAwait( false );
                }

                Logger.Info( this, "Offline Purge: complete" );
            } );
        }

        /// <summary>
        /// Update the Offline Mix local Artwork Uri if it exists.
        /// </summary>
        /// <param name="offlineMix"></param>
        /// <returns></returns>
        private async Task UpdateOfflineMixLocalArtworkUriAsync(OfflineMix offlineMix)
        {
            string offlineMixServiceId = offlineMix.Mix.GetServiceId();
            // Mixes without a service id keep their stored thumbnail.
            if ( !String.IsNullOrEmpty( offlineMixServiceId ) )
            {
                string artworkPath = _offlinePath.CreateArtworkPath( offlineMixServiceId ).Path;
                var localArtworkUriExists = await _fileOperations.ExistsAsync( artworkPath )
                    .ConfigureAwait( false );

                if ( localArtworkUriExists )
                {
                    var localArtworkUri = _fileOperations.CreateFullNativeUri( artworkPath );
                    // EffectiveArtworkUri is set on the UI thread because the mix is bound to the
                    // UI.
                    await _dispatcher.ToUiAsync( () => offlineMix.EffectiveArtworkUri = localArtworkUri )
                        .ConfigureAwait( false );
                }
            }
        }

        /// <summary>
        /// Clears the status text from all the downloads
        /// </summary>
        public void ClearFinishedDownloads()
        {
            foreach ( OfflineMix mix in this.OfflineMixes )
            {
                mix.DisplayFinishedText = false;
            }
        }

        /// <summary>
        /// Raises the mix delete or refresh event if something being played is about to be deleted, and leaves the players music collection in an unknown state.
        /// </summary>
        /// <param name="mix">The Mix</param>
        public void RaiseMixDeleteOrRefresh( Mix mix )
        {
            // The event is raised only when this mix is the one playing and the event has
            // handlers.
            if ( _player.IsPlaying( MixToPlayable( mix ) ) && OnMixDeleteRefresh != null )
            {
                OnMixDeleteRefresh();
            }
        }
        
        /// <summary>
        /// Updates the app when a download is started
        /// </summary>
        public event Action OnMixDownloadStart;

        /// <summary>
        /// A percentage of progress for a specific offline mix in the library is now available
        /// </summary>
        public event EventHandler<OfflineEventArgs> ProgressCalculated;

        /// <summary>
        /// The status of an offline mix in the library is now available
        /// </summary>
        public event EventHandler<OfflineEventArgs> StatusCalculated;

        /// <summary>
        /// Raises the mix download started event
        /// </summary>
        public void RaiseMixDownloadStarted()
        {
            if ( OnMixDownloadStart != null )
            {
                OnMixDownloadStart();
            }
        }

        /// <summary>
        /// Determines whether the specified playable has already offlined.
        /// </summary>
        /// <param name="playable">The playable.</param>
        /// <returns>
        /// <c>true</c> if the specified playable has already offlined; otherwise, <c>false</c>.
        /// </returns>
        public bool HasAlreadyOfflined( IPlayable playable )
        {
            Mix mix = playable.ToMix();
            return HasAlreadyOfflined( mix );
        }

        private bool HasAlreadyOfflined( Mix mix )
        {
            // A null mix, including a playable that cannot be converted, counts as not offlined.
            return mix != null && OfflineMixes.AnySafe( x => x.Mix.IsEquivalent( mix ) );
        }

        /// <summary>
        /// Can this mix be offlined?
        /// </summary>
        /// <param name="mix">Mix to offline</param>
        /// <returns>True if the mix can be offlined</returns>
		public bool CanOfflineMix(Mix mix)
        {
            // Offlining is refused once the limit is reached, or for pre-release content, whatever
            // the mix's other state.
            if ( !HasReachedOfflineLimit && !mix.IsPreReleaseContent )
            {
                return true;
            }
            return false;
        }
    }
}
