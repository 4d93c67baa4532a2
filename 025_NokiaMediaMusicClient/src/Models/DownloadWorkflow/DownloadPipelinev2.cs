/*
 * Runs each download through a master list and a chain of processors: payment, operator payment,
 * the background-transfer download processor, artwork and `_zuneProcessor`. When a processor
 * raises its completion event, the handler here reads the download's state and picks the next
 * processor, or ends the run. Album and song requests first put their store metadata into a shared
 * cache, which is read when the download is added. The list-based overload instead checks the
 * media cache and queues only the tracks and images that are missing. Download state is written as
 * ".queue" files under the transfers folder, and `Initialise` reloads, filters and resumes them;
 * `Initialise` must run before any `BeginProcessing` call succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.ArtworkProcessing;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.OpePaymentProcessing;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Private;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    /// <summary>
    /// `Initialise` throws if it is called a second time, so each instance is set up once. Every
    /// read or change of the master list goes through a context created by
    /// `_downloadPipelineMasterListContextFactory`.
    /// </summary>
    public class DownloadPipelinev2 : IDownloadPipeline
    {
        /// <summary>
        /// Folder scanned by `DeserialiseAll` and `CleanOrphansInDeserialisationFolder`. File stems
        /// are built as this prefix, then '/', then a file name without its extension.
        /// </summary>
        public const string LocalStorageFolderPrefix = "shared/transfers";

        // If the type of download engine that we're using changes we destroy all serialisations.
        private const int DownloadEngineVersion = 6;

        private IArtworkProcessor _artworkProcessor;
        /// <summary>
        /// Assigned only in `Initialise`, from `_downloadBtsProcessor`. Every download-stage call
        /// and every download event subscription goes through this field.
        /// </summary>
        private IDownloadProcessor _chosenDownloadProcessor;
        private IMusicClientLogger _clientLogger;
        private IDownloadBtsProcessor _downloadBtsProcessor;
        private IDownloadPipelineMasterListContextFactory _downloadPipelineMasterListContextFactory;
        private IMediaCache _mediaCache;
        private IMusicClientFactory _musicClient;
        private IMusicClientAnalytics _musicClientAnalytics;
        private IOpePaymentProcessor _opePaymentProcessor;
        private IPaymentProcessor _paymentProcessor;
        private ISerialiser _serialiser;
        private Account.ISignInManager _signInManager;
        private IStoreSettings _storeSettings;
        private IUserIdleDetection _userIdleDetection;
        /// <summary>
        /// Receives the constructor's generic `IProcessor`. It is the stage after artwork, and
        /// `Retry` also sends `DownloadFinished` and Zune-state downloads here.
        /// </summary>
        private IProcessor _zuneProcessor;
        /// <summary>
        /// The TimeSpan arguments are days, hours, minutes and seconds, so this is 30 days. It is
        /// given to each track and packshot cache item created here and to each reference-count
        /// increase on an item that is already cached.
        /// </summary>
        private readonly TimeSpan _cacheExpiry = new TimeSpan(30, 0, 0, 0);

        // The elements being added to the cache; a download is completed only after them.
        private readonly List<Task> _addingToCache = new List<Task>();

        /// <summary>
        /// Guards `MetaDataCache` only; the master list is guarded by the context factory instead.
        /// It is held while `BeginProcessing` writes metadata and while `PopulateMetadata` reads or
        /// removes it.
        /// </summary>
        private readonly object _metaDataCachePadlock = new object();

        /// <summary>
        /// Only stores the dependencies and creates an empty list and an empty cache. No events are
        /// subscribed and nothing is read from storage until `Initialise`.
        /// </summary>
        public DownloadPipelinev2(IDownloadBtsProcessor downloadBtsProcessor, IPaymentProcessor paymentProcessor, IArtworkProcessor artworkProcessor, IOpePaymentProcessor opePaymentProcessor, ISerialiser serialiser, IProcessor processor, IStoreSettings storeSettings, Account.ISignInManager signInManager, IDownloadPipelineMasterListContextFactory downloadPipelineMasterListContextFactory, IMusicClientAnalytics musicClientAnalytics, IUserIdleDetection userIdleDetection, IMusicClientLogger clientLogger, IMediaCache mediaCache, IMusicClientFactory musicClient)
        {
            _downloadBtsProcessor = downloadBtsProcessor;
            _paymentProcessor = paymentProcessor;
            _artworkProcessor = artworkProcessor;
            _opePaymentProcessor = opePaymentProcessor;
            _serialiser = serialiser;
            _zuneProcessor = processor;
            _storeSettings = storeSettings;
            _signInManager = signInManager;
            _downloadPipelineMasterListContextFactory = downloadPipelineMasterListContextFactory;
            _musicClientAnalytics = musicClientAnalytics;
            _userIdleDetection = userIdleDetection;
            _clientLogger = clientLogger;
            _mediaCache = mediaCache;
            _musicClient = musicClient;
            MasterDownloadList = new List<IChangeDownload>();
            MetaDataCache = new Dictionary<string, IStoreDownloadableItem>();
        }

        /// <summary>
        /// Keyed by store entity id. `PopulateMetadata` removes a song's entry once it has been
        /// used, but keeps album entries so that later songs of the same album can still find the
        /// album artist and file type.
        /// </summary>
        protected IDictionary<string, IStoreDownloadableItem> MetaDataCache { get; private set; }

        // Don't really like this, we know we have a deserialised master download list on startup,
        // but we don't want to deserialise all the data before the consumers of DownloadPipeline
        // have got their subscriptions set up, so as to lead to unnecessary delays, so we need an event.
        public event DownloadDelegate DownloadAdded;

        /// <summary>
        /// Raised through `NotifyDownloadFinished` when a run ends, whether it succeeded, failed or
        /// was cancelled. It is also raised when an album or song that is already `Complete` is
        /// requested again.
        /// </summary>
        public event DownloadDelegate DownloadFinished;

        /// <summary>
        /// Raised at the end of `Initialise`, after the reload and resume steps, so subscribers see
        /// the list that was restored.
        /// </summary>
        public event EventHandler<EventArgs> Initialised;

        /// <summary>
        /// An element is broken when it has no positive size, or when its last HTTP status is
        /// neither 200 (full body) nor 206 (partial content). For example, FileSize 5000 with
        /// status 206 passes, while FileSize 5000 with status 404, or FileSize 0 with status 200,
        /// is broken.
        /// </summary>
        public static bool IsBrokenDownloadElement(IDownloadElement downloadElement)
        {
            return downloadElement.FileSize <= 0 || (downloadElement.LastHttpStatus != 200 && downloadElement.LastHttpStatus != 206);
        }

        public int ActiveDownloads
        {
            get
            {
                int count;
                using (_downloadPipelineMasterListContextFactory.Create())
                {
                    // Album parent entries are excluded, so only song-level entries in an
                    // in-progress state are counted.
                    count = MasterDownloadList.Count(x => !x.IsAlbum && x.DownloadState.IsInProgresState());
                }

                return count;
            }
        }

        /// <summary>
        /// Returns a copy made inside the context. Callers therefore enumerate a snapshot rather
        /// than the live list, which `AddToMasterListCore` replaces and `RemoveFromMasterList`
        /// shrinks.
        /// </summary>
        public IEnumerable<IDownload> Downloads
        {
            get
            {
                IEnumerable<IDownload> downloads;
                using (_downloadPipelineMasterListContextFactory.Create())
                {
                    downloads = MasterDownloadList.Cast<IDownload>().ToList();
                }

                return downloads;
            }
        }

        public bool IsInitialised { get; private set; }

        public int TotalDownloads
        {
            get
            {
                int count;
                using (_downloadPipelineMasterListContextFactory.Create())
                {
                    // Album parents are excluded, so an album counts only through those of its
                    // songs that are in the list.
                    count = MasterDownloadList.Count(x => !x.IsAlbum);
                }

                return count;
            }
        }

        /// <summary>
        /// Kept ordered by `DownloadPriority`. `AddToMasterListCore` assigns a newly sorted list
        /// after each add, so a list reference held elsewhere goes stale. Read and change it only
        /// inside a context from the factory.
        /// </summary>
        protected IList<IChangeDownload> MasterDownloadList { get; private set; }

        /// <summary>
        /// Matches on `ParentEntityId` only, so the entry whose own `EntityId` equals `entityId` is
        /// not checked; only its children are.
        /// </summary>
        public bool AlbumHasFailedDownloads(string entityId)
        {
            bool hasFailedDownloads;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                hasFailedDownloads = MasterDownloadList.Any(x => x.ParentEntityId == entityId && x.DownloadState.IsFailureState());
            }

            return hasFailedDownloads;
        }

        /// <summary>
        /// Like `AlbumHasFailedDownloads`, this looks only at children whose `ParentEntityId` is
        /// `entityId`, and tests them for a payment-in-progress state.
        /// </summary>
        public bool AlbumHasPaymentInProgress(string entityId)
        {
            bool hasFailedDownloads;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                hasFailedDownloads = MasterDownloadList.Any(x => x.ParentEntityId == entityId && x.DownloadState.IsAPaymentInProgressState());
            }

            return hasFailedDownloads;
        }

        public bool AlbumIsComplete(string entityId)
        {
            IEnumerable<IChangeDownload> downloads;
            bool isComplete;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                downloads = MasterDownloadList.Where(x => x.ParentEntityId == entityId);
                // `downloads` is a lazy query, so `Any` and `All` each run it again over the live
                // list, both inside the context. The `Any` check makes an album with no children
                // report false; `All` alone would return true for an empty sequence.
                isComplete = downloads.Any() && downloads.All(x => x.DownloadState == DownloadState.Complete);
            }

            return isComplete;
        }

        public bool AlbumIsInProgress(string entityId)
        {
            bool inProgress;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // `NotStarted` counts as in progress here, so children that are queued but not yet
                // handed to a processor keep the album in progress.
                inProgress = MasterDownloadList.Any(x => x.ParentEntityId == entityId
                                                         && (x.DownloadState.IsInProgresState()
                                                             || x.DownloadState == DownloadState.NotStarted));
            }

            return inProgress;
        }

        /// <summary>
        /// Returns false before `Initialise`. Caches metadata for the album and each song, then
        /// adds a high-priority album parent and hands it to the payment processor. Songs are not
        /// added to the list here; their metadata waits in `MetaDataCache` for any song download
        /// later passed to `AddToMasterListWithMetaData`.
        /// </summary>
        public bool BeginProcessing(IStoreAlbum storeAlbum, IEnumerable<IStoreSong> songList, string referralId = null)
        {
            if (!IsInitialised)
            {
                return false;
            }

            // This must be synchronous because consumers need to be able to check
            // whether the album has begun processing when we return from this method.
            DownloadParent newDownload;
            
            // Keep our meta-data synchronized before queueing
            lock (_metaDataCachePadlock)
            {
                // Metadata must be cached before `AddToMasterListWithMetaData`. That method throws
                // `InvalidOperationException` when `PopulateMetadata` cannot find an entry for a
                // new download.
                MetaDataCache[storeAlbum.Id] = storeAlbum;

                foreach (var storeSong in songList)
                {
                    MetaDataCache[storeSong.Id] = storeSong;
                }
            }

            newDownload = new DownloadParent 
            {
                EntityId = storeAlbum.Id,
                IsAlbum = true,
                DownloadPriority = DownloadPriority.High,
                AffiliateId = referralId,
            };

            // False means the entity is already tracked: either it is complete, in which case
            // `DownloadFinished` has been raised, or it is still running, in which case its cached
            // metadata has been dropped. A tracked entry already at `PaymentComplete` also returns
            // true.
            if (AddToMasterListWithMetaData(newDownload))
            {
                ProcessNextThenSerialise(_paymentProcessor, newDownload);
                return true;
            }

            return false;
        }

        /// <summary>
        /// `ParentEntityId` defaults to the song's `TakenFromId` and is replaced by the album's id
        /// when `containingAlbum` is given. Album metadata is cached only in that case.
        /// `PopulateMetadata` looks up album data by `TakenFromId`, not by `ParentEntityId`.
        /// </summary>
        public bool BeginProcessing(IStoreSong storeItem, IStoreAlbum containingAlbum, string referralId = null)
        {
            if (!IsInitialised)
            {
                return false;
            }

            var newDownload = new DownloadParent
            {
                EntityId = storeItem.Id,
                IsAlbum = false,
                ParentEntityId = storeItem.TakenFromId,
                DownloadPriority = DownloadPriority.High,
                AffiliateId = referralId,
            };

            lock (_metaDataCachePadlock)
            {
                MetaDataCache[storeItem.Id] = storeItem;

                if (containingAlbum != null)
                {
                    newDownload.ParentEntityId = containingAlbum.Id;
                    MetaDataCache[containingAlbum.Id] = containingAlbum;
                }
            }

            if (AddToMasterListWithMetaData(newDownload))
            {
                ProcessNextThenSerialise(_paymentProcessor, newDownload);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null list throws before the initialisation check. This overload does not use
        /// `MetaDataCache`: every field comes from the list, and `AddToMasterListCore` is called
        /// directly. It returns true both when transfers start and when everything was already
        /// cached.
        /// </summary>
        public async Task<bool> BeginProcessing(SimpleDownloadList simpleDownloadList)
        {
            if (simpleDownloadList == null)
            {
                throw new ArgumentNullException("simpleDownloadList");
            }

            if (!IsInitialised)
            {
                return false;
            }

            var newDownload = new DownloadParent
            {
                UserAllowsDownloadOverMobileConnection = simpleDownloadList.UserAllowsDownloadOverMobileConnection,
                EntityId = simpleDownloadList.Id,
                Name = simpleDownloadList.Name,
                Artwork120x120 = simpleDownloadList.Artwork120x120,
                Artwork200x200 = simpleDownloadList.Artwork200x200,
                IsAlbum = false,
                IsZuneTransferable = false,
                LocalStorageSubfolder = simpleDownloadList.LocalStorageFolder,
                DownloadPriority = DownloadPriority.Low,
                IsMultiPartDownload = true,
            };

            // The state is set before the entry appears in the list, so any reader sees
            // `NotStarted` while the cache lookups below are awaited.
            newDownload.SetDownloadState(DownloadState.NotStarted);

            // False when an entry with the same `EntityId` exists. That entry is left untouched,
            // and `DownloadAdded` has still been raised for it.
            if (AddToMasterListCore(newDownload))
            {
                // Move url's that are already cached into the cache and add the rest to the downloaded DownloadElement
                List<DownloadElement> listToDownload = await GetItemsToDownload(simpleDownloadList).ConfigureAwait(false);

                // Example: 10 elements of which 7 are already cached leaves 3 to download. The 7
                // cached ones had their reference counts and expiry refreshed in
                // `GetItemsToDownload`.
                if (listToDownload.Any())
                {
                    // The download's elements become only the uncached ones, so the processor
                    // transfers just those.
                    newDownload.SetUrls(listToDownload);

                    // The serialisation relies on the contents of the media cach not being changed
                    // while it's in progress, so run it synchronously.
                    await Task.Run(() => ProcessNextThenSerialise(_chosenDownloadProcessor, newDownload)).ConfigureAwait(false);
                }
                else
                {
                    // Everything was already cached, so no processor is used. The download is
                    // marked `Complete`, announced and removed. This goes through
                    // `NotifyDownloadFinished` rather than `OnPipelineComplete`, so no file
                    // cleanup runs.
                    newDownload.SetDownloadState(DownloadState.Complete);
                    NotifyDownloadFinished(newDownload);
                    RemoveFromMasterList(newDownload);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Contains(string entityId)
        {
            bool result;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // Matches on `EntityId` alone, so an album parent and a song are both found by
                // their own ids.
                result = MasterDownloadList.Any(x => x.EntityId == entityId);
            }

            return result;
        }

        public IDownload GetDownloadForId(string id)
        {
            IDownload download;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // Returns the first entry with that `EntityId`, or null if there is none.
                download = MasterDownloadList.FirstOrDefault(x => x.EntityId == id);
            }

            return download;
        }

        /// <summary>
        /// Throws when settings or their `FeatureConfiguration` are missing, or on a second call.
        /// The order matters: handlers are attached before anything resumes, so completions from
        /// resumed work reach this class. The folder is ensured before orphans are cleaned.
        /// `DeserialiseAll` needs an empty list. Live transfers are reconciled before the
        /// `ReEvaluate` passes start the remaining work.
        /// </summary>
        public void Initialise()
        {
            if (_storeSettings == null || _storeSettings.FeatureConfiguration == null)
            {
                throw new InvalidOperationException("StoreSettings should have beeen injected with non-null configuration.");
            }

            if (IsInitialised)
            {
                throw new InvalidOperationException("DownloadPipeline is already initialised!");
            }

            // Set before the handlers are attached and before the reload, so a second call is
            // refused even if a later step throws.
            IsInitialised = true;
            _chosenDownloadProcessor = _downloadBtsProcessor;

            _paymentProcessor.ProcessComplete += OnPaymentProcessorProcessComplete;
            // Both payment processors share one spawn handler, so downloads they create follow the
            // same add-and-route rules.
            _paymentProcessor.SpawnNewDownload += OnAnyPaymentProcessorSpawningNewDownload;

            _opePaymentProcessor.ProcessComplete += OnOpeProcessorProcessComplete;
            _opePaymentProcessor.SpawnNewDownload += OnAnyPaymentProcessorSpawningNewDownload;

            _chosenDownloadProcessor.ProcessComplete += OnDownloadProcessorProcessComplete;
            _chosenDownloadProcessor.ProcessElementComplete += OnDownloadElementProcessorProcessComplete;

            _artworkProcessor.ProcessComplete += OnArtworkProcessorProcessComplete;

            _zuneProcessor.ProcessComplete += OnZuneProcessorProcessComplete;

            EnsureLocalStorageFolderExists();
            CleanOrphansInDeserialisationFolder();
            DeserialiseAll();
            PurgeAndResumeDownloadProcessing();
            ReEvaluateAllProcessing();
            ReEvaluateArtworkProcessing();

            if (Initialised != null)
            {
                Initialised(this, new EventArgs());
            }
        }

        /// <summary>
        /// A null item is ignored. Matches the entity itself or its children that are in a payment
        /// state or `NotStarted`. The matches are copied inside the context, so `RemovePayment`,
        /// which opens its own context, runs after this one is released.
        /// </summary>
        public void NotifyPaymentCancelled(IStoreDownloadableItem item)
        {
            if (item == null)
            {
                return;
            }

            List<IChangeDownload> cancelledItems;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                cancelledItems = MasterDownloadList.Where(x => (x.EntityId == item.Id || x.ParentEntityId == item.Id) && (x.DownloadState.IsAPaymentState() || x.DownloadState == DownloadState.NotStarted)).ToList();
            }

            foreach (IChangeDownload changeDownload in cancelledItems)
            {
                RemovePayment(changeDownload);
            }
        }

        public bool PaymentCancelled(string entityId)
        {
            bool isCancelled;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // Checks only the entity's own entry, and only for the exact `PaymentCancelled`
                // state.
                isCancelled = MasterDownloadList.Any(x => x.EntityId == entityId && x.DownloadState == DownloadState.PaymentCancelled);
            }

            return isCancelled;
        }

        public bool PaymentFailed(string entityId)
        {
            bool isFailed;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // Checks only the entity's own entry, and only for the exact `PaymentFailed`
                // state.
                isFailed = MasterDownloadList.Any(x => x.EntityId == entityId && x.DownloadState == DownloadState.PaymentFailed);
            }

            return isFailed;
        }

        /// <summary>
        /// Every processor is asked to drop the download, whatever stage it is at, and the results
        /// are ignored. The state is then forced to `DownloadCanceled`, so `OnPipelineComplete`
        /// deletes its files and notifies. `RemoveFromMasterList` runs afterwards whatever
        /// `IsToBeRemoved` reports.
        /// </summary>
        public void Remove(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IChangeDownload changeableDownload = download.ToChangeableDownload();

            _chosenDownloadProcessor.TryRemove(changeableDownload);
            _paymentProcessor.TryRemove(changeableDownload);
            _opePaymentProcessor.TryRemove(changeableDownload);
            _artworkProcessor.TryRemove(changeableDownload);
            _zuneProcessor.TryRemove(changeableDownload);

            changeableDownload.SetDownloadState(DownloadState.DownloadCanceled);

            OnPipelineComplete(changeableDownload);
            RemoveFromMasterList(changeableDownload);
        }

        /// <summary>
        /// Works only for songs that are still in the master list; an album, or a song no longer
        /// listed, throws. The state chooses the stage: `DownloadFinished` or a Zune state redoes
        /// the `_zuneProcessor` step. A failed or cancelled download is reset to `DownloadPending`
        /// and downloaded again. Other download states are handed to the download processor as they
        /// are. Any other state, such as a payment state, returns false and does nothing.
        /// </summary>
        public bool Retry(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IChangeDownload changeableDownload = download.ToChangeableDownload();

            if (changeableDownload.IsAlbum)
            {
                throw new InvalidOperationException("You cannot call retry for an album, only songs");
            }

            using (_downloadPipelineMasterListContextFactory.Create())
            {
                if (!MasterDownloadList.Contains(changeableDownload))
                {
                    throw new InvalidOperationException("Cannot retry a download that has been ejected from the master list");
                }
            }

            bool result = false;

            // The branches are tested in order, so a state that matches more than one test goes to
            // the first branch that matches.
            if (changeableDownload.DownloadState == DownloadState.DownloadFinished
                || changeableDownload.DownloadState.IsAZuneState())
            {
                result = ProcessNextThenSerialise(_zuneProcessor, changeableDownload);
            }
            else if (changeableDownload.DownloadState.IsFailureOrCancelledState())
            {
                changeableDownload.SetDownloadState(DownloadState.DownloadPending);
                result = ProcessNextThenSerialise(_chosenDownloadProcessor, changeableDownload);
            }
            else if (changeableDownload.DownloadState.IsADownloadState())
            {
                result = ProcessNextThenSerialise(_chosenDownloadProcessor, changeableDownload);
            }

            return result;
        }

        /// <summary>
        /// Does nothing before `Initialise`. Processors are shut down before their handlers are
        /// detached, so a completion raised from inside a processor's `Shutdown` still reaches this
        /// class.
        /// </summary>
        public void Shutdown()
        {
            if (!IsInitialised)
            {
                return;
            }

            _paymentProcessor.Shutdown();
            _opePaymentProcessor.Shutdown();
            _chosenDownloadProcessor.Shutdown();
            _artworkProcessor.Shutdown();
            _zuneProcessor.Shutdown();

            _paymentProcessor.ProcessComplete -= OnPaymentProcessorProcessComplete;
            _paymentProcessor.SpawnNewDownload -= OnAnyPaymentProcessorSpawningNewDownload;

            _opePaymentProcessor.ProcessComplete -= OnOpeProcessorProcessComplete;
            _opePaymentProcessor.SpawnNewDownload -= OnAnyPaymentProcessorSpawningNewDownload;

            _chosenDownloadProcessor.ProcessComplete -= OnDownloadProcessorProcessComplete;
            _chosenDownloadProcessor.ProcessElementComplete -= OnDownloadElementProcessorProcessComplete;

            _artworkProcessor.ProcessComplete -= OnArtworkProcessorProcessComplete;

            _zuneProcessor.ProcessComplete -= OnZuneProcessorProcessComplete;
        }

        /// <summary>
        /// Called only for image elements, so the `MediaType` test is true whenever it runs. A
        /// missing packshot is queued for download; a cached one gets its reference count raised
        /// with a fresh 30-day expiry.
        /// </summary>
        private async Task AddOrUpdateImageCacheExpiry(DownloadElement element, IEnumerable<CacheItemBase> cachedImages, List<DownloadElement> listToDownload)
        {
            string packshotCacheItemKey = PackshotImageCacheItem.GenerateKey(element.EntityId);
            CacheItemBase cacheItem = cachedImages.FirstOrDefault(x => packshotCacheItemKey.Equals(x.Key));

            // Add to queue and update cached image
            if (element.MediaType == MediaType.Image && cacheItem == null)
            {
                listToDownload.Add(element);
            }
            else
            {
                if (cacheItem != null)
                {
                    // Since we are in the package store, there is no style file, yet since the image is on the packages we've
                    // downloaded, we really have no need to download the style file as well, so increase the expiry date anyway!
                    await _mediaCache.IncrementReferenceCount(cacheItem, _cacheExpiry).ConfigureAwait(false);
                }
            }
        }

        private async Task AddOrUpdateTrackCacheExpiry(DownloadElement element, IEnumerable<CacheItemBase> cachedTracks, List<DownloadElement> listToDownload)
        {
            // The key includes `SoundQuality`, so a track that is cached at a different quality is
            // treated as missing and queued.
            string trackCacheItemKey = TrackCacheItem.GenerateKey(element.EntityId, element.SoundQuality);

            CacheItemBase cacheItem = cachedTracks.FirstOrDefault(x => trackCacheItemKey.Equals(x.Key));

            // Add to queue and update cached song
            if (element.MediaType == MediaType.Track && cacheItem == null)
            {
                listToDownload.Add(element);
            }
            else
            {
                if (cacheItem != null)
                {
                    await _mediaCache.IncrementReferenceCount(cacheItem, _cacheExpiry).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Adds only when no entry has the same `EntityId`, then re-sorts by priority into a new
        /// list. `OrderBy` is stable, so entries of equal priority keep their insertion order. On a
        /// duplicate nothing changes and false is returned.
        /// </summary>
        private bool AddToMasterListCore(IChangeDownload download)
        {
            bool result = false;

            using (_downloadPipelineMasterListContextFactory.Create())
            {
                string entityId = download.EntityId;
                IChangeDownload existingDownload = MasterDownloadList.FirstOrDefault(x => x.EntityId == entityId);

                if (existingDownload == null)
                {
                    MasterDownloadList.Add(download);
                    MasterDownloadList = MasterDownloadList.OrderBy(x => x.DownloadPriority).ToList();
                    result = true;
                }
                else
                {
                    // This is to help us code defensively especially when we have two objects representing 
                    // the same download on the B2 (or part of the same price model on the BitesPayment).
                    download = existingDownload;
                }
            }

            // Raised after the context is released, for a new entry and for a duplicate alike. For
            // a duplicate, the entry passed is the existing one.
            RaiseDownloadAdded(download);

            return result;
        }

        /// <summary>
        /// Decides what to do when `EntityId` is already listed. `Complete`: notify finished and
        /// return false. Failed or cancelled: delete its files and replace it. `PaymentComplete`:
        /// return true without adding. Any other state: drop the new metadata and return false. A
        /// new or replacing download must then find metadata in `MetaDataCache`, or this throws.
        /// </summary>
        private bool AddToMasterListWithMetaData(IChangeDownload newDownload)
        {
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                string id = newDownload.EntityId;

                IChangeDownload existingAlbumDownload = MasterDownloadList.FirstOrDefault(x => x.EntityId == id);

                if (existingAlbumDownload != null)
                {
                    if (existingAlbumDownload.DownloadState == DownloadState.Complete)
                    {
                        newDownload.SetDownloadState(DownloadState.Complete);
                        NotifyDownloadFinished(newDownload);
                        return false;
                    }

                    if (existingAlbumDownload.DownloadState.IsFailureOrCancelledState())
                    {
                        CleanUpAllFilesFor(existingAlbumDownload);
                        // `RemoveFromMasterList` opens a context nested inside the one held here.
                        RemoveFromMasterList(existingAlbumDownload);
                    }
                    else if (existingAlbumDownload.DownloadState == DownloadState.PaymentComplete)
                    {
                        // We might have completed payment very quickly while the user
                        // was navigating from the store to the client.
                        return true;
                    }
                    else
                    {
                        // If the download already exists in the Master Download List, then
                        // Clear the Metadata cache and call it done.
                        lock (_metaDataCachePadlock)
                        {
                            MetaDataCache.Remove(newDownload.EntityId);
                        }

                        return false;
                    }
                }
            }

            // At this point we are _sure_ that we have a new object, _or_ a new object that is replacing the existing
            // object. Populate the metadata.
            var populateMetadata = PopulateMetadata(newDownload);

            if (!populateMetadata)
            {
                lock (_metaDataCachePadlock)
                {
                    // For example: "S1 (Parent: A1) Could not find metadata for song! (2 in cache:
                    // A1, S2, )". The fold leaves a trailing comma, and the lock keeps the count
                    // and the keys consistent while they are read.
                    string error = string.Format(
                        "{0} (Parent: {1}) Could not find metadata for song! ({2} in cache: {3})",
                        newDownload.EntityId,
                        newDownload.ParentEntityId,
                        MetaDataCache.Count,
                        MetaDataCache.Aggregate(string.Empty, (current, item) => current + (item.Key + ", ")));

                    throw new InvalidOperationException(error);
                }
            }

            return AddToMasterListCore(newDownload);
        }

        /// <summary>
        /// Deletes every non-queue file in the transfers folder that has no ".queue" file with the
        /// same stem. For example, "abc.mp4" survives only if "shared/transfers/abc.queue" exists.
        /// </summary>
        private void CleanOrphansInDeserialisationFolder()
        {
            string suffix = String.Format(".{0}", "queue");
            IEnumerable<string> filesInfolder = _serialiser.FilesInPath(LocalStorageFolderPrefix, "*.*");

            foreach (string filename in filesInfolder.OrderBy(x => x))
            {
                if (filename.EndsWith(suffix) == false)
                {
                    string expectedQueueFilename = LocalStorageFolderPrefix + Path.AltDirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename) + "." + "queue";
                    if (_serialiser.Exists(expectedQueueFilename) == false)
                    {
                        _serialiser.TryDestroy(filename);
                    }
                }
            }
        }

        /// <summary>
        /// A null download throws. For a multi-part download only its queue file is deleted, and
        /// element files are left in place. For a single-part download every file sharing its stem
        /// is deleted.
        /// </summary>
        private void CleanUpAllFilesFor(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            if (download.IsMultiPartDownload)
            {
                _serialiser.TryDestroy(download.FilenameQueue);
            }
            else
            {
                CleanUpAllFilesFor(download.FilenameStem);
            }
        }

        private void CleanUpAllFilesFor(string filestem)
        {
            // The wildcard matches the queue file and any downloaded file sharing the stem, such
            // as "stem.queue" and "stem.mp4".
            _serialiser.TryDestroyAll(filestem + ".*");
        }

        /// <summary>
        /// Reads each ".queue" file as a `DownloadParent`. A file is deleted together with its
        /// companion files when it fails to read, reads as null, carries another engine version, or
        /// is in `None`, `DownloadError`, `ZuneAddFailed`, a cancelled state, a payment state or
        /// `Complete`. The files that remain are added through `AddToMasterListCore`, which needs
        /// no `MetaDataCache` entry.
        /// </summary>
        private void DeserialiseAll()
        {
            if (MasterDownloadList.Count != 0)
            {
                throw new InvalidOperationException("Queue should be empty when this is called. Makes code simpler.");
            }

            string download_path = String.Format("*.{0}", "queue");

            IEnumerable<string> filesInfolder = _serialiser.FilesInPath(LocalStorageFolderPrefix, download_path);
            foreach (string fullFilename in filesInfolder)
            {
                string filestem = LocalStorageFolderPrefix + Path.AltDirectorySeparatorChar + Path.GetFileNameWithoutExtension(fullFilename);

                IChangeDownload download;
                try
                {
                    download = _serialiser.Deserialize<DownloadParent>(fullFilename);
                }
                catch (Exception ex)
                {
                    // A read failure is logged with the file name and is not rethrown, so one bad
                    // file does not stop the others from loading.
                    _clientLogger.LogAsync(
                        ex,
                        ClientLogCategory.Downloads,
                        false,
                        new KeyValuePair<string, string>("Exception Context", "Failure to deserialise download."),
                        new KeyValuePair<string, string>("File", fullFilename));
                    CleanUpAllFilesFor(filestem);
                    continue;
                }

                if (download == null)
                {
                    CleanUpAllFilesFor(filestem);
                }
                else if (download.SerialisedDownloadEngineVersion != DownloadEngineVersion)
                {
                    CleanUpAllFilesFor(filestem);
                }
                else if (download.DownloadState == DownloadState.None
                         || download.DownloadState == DownloadState.DownloadError
                         || download.DownloadState == DownloadState.ZuneAddFailed
                         || download.DownloadState.IsCancelledState()
                         || download.DownloadState.IsAPaymentState())
                {
                    CleanUpAllFilesFor(filestem);
                }
                else if (download.DownloadState == DownloadState.Complete)
                {
                    CleanUpAllFilesFor(filestem);
                }
                else
                {
                    // Active download states are set back to `DownloadPending` before the transfer
                    // reconciliation; waiting states keep the reason they are waiting.
                    if (download.DownloadState.IsADownloadState() && !download.DownloadState.IsADownloadWaitingState())
                    {
                        download.SetDownloadState(DownloadState.DownloadPending);
                    }

                    AddToMasterListCore(download);
                }
            }
        }

        private void EnsureLocalStorageFolderExists()
        {
            _serialiser.EnsureFolderExists(LocalStorageFolderPrefix);
        }

        /// <summary>
        /// Uses the Cwm file type when `NmuSettings.Activated` is set, and the Alc type otherwise.
        /// Availability in that format is checked only when `isFromParent` is true, and a missing
        /// format throws. "eaacp" is reported as "mp4".
        /// </summary>
        private string GetAppropriateFileType(IStoreDownloadableItem metadata, bool isFromParent)
        {
            string fileType;
            if (_signInManager.NmuSettings.Activated)
            {
                fileType = metadata.CwmFileType;

                if (isFromParent && !metadata.AvailableAsCwm)
                {
                    throw new InvalidOperationException("DownloadPipeline should never be given a download that is not available");
                }
            }
            else
            {
                fileType = metadata.AlcFileType;

                if (isFromParent && !metadata.AvailableAsAlc)
                {
                    throw new InvalidOperationException("DownloadPipeline should never be given a download that is not available");
                }
            }

            if (fileType == "eaacp")
            {
                fileType = "mp4";
            }

            return fileType;
        }

        /// <summary>
        /// Loads the cached image and track lists once, then for each element either queues it or
        /// refreshes its cache entry. Elements of other media types are neither queued nor
        /// refreshed.
        /// </summary>
        private async Task<List<DownloadElement>> GetItemsToDownload(SimpleDownloadList simpleDownloadList)
        {
            // Get the list of cached images and connect.
            IList<CacheItemBase> cachedImages = await _mediaCache.ItemsOfType(ItemCacheType.Image).ConfigureAwait(false);
            IList<CacheItemBase> cachedTracks = await _mediaCache.ItemsOfType(ItemCacheType.Track).ConfigureAwait(false);
            var listToDownload = new List<DownloadElement>();

            foreach (var element in simpleDownloadList.Elements)
            {
                switch (element.MediaType)
                {
                    case MediaType.Track:
                        await AddOrUpdateTrackCacheExpiry(element, cachedTracks, listToDownload).ConfigureAwait(false);
                        break;
                    case MediaType.Image:
                        await AddOrUpdateImageCacheExpiry(element, cachedImages, listToDownload).ConfigureAwait(false);
                        break;
                }
            }

            // Logs the difference as found in cache. For example, 10 elements with 3 queued logs
            // "7 of 10".
            Logger.Info(
                this,
                "{0} {1} of {2} download elements already found in cache",
                simpleDownloadList.Id,
                simpleDownloadList.Elements.Count - listToDownload.Count,
                simpleDownloadList.Elements.Count);
            return listToDownload;
        }

        private void NotifyDownloadFinished(IChangeDownload download)
        {
            // The event is read from the field directly; `RaiseDownloadAdded` copies it to a local
            // first.
            if (DownloadFinished != null)
            {
                DownloadFinished(download);
            }
        }

        /// <summary>
        /// Handles downloads created by either payment processor. If `AddToMasterListWithMetaData`
        /// accepts one in `PaymentComplete`, it is moved to `DownloadPending` and persisted, but it
        /// is not handed to the download processor here. Any other accepted state ends its run
        /// through `OnPipelineComplete`.
        /// </summary>
        private void OnAnyPaymentProcessorSpawningNewDownload(IChangeDownload download)
        {
            bool shouldProceed = AddToMasterListWithMetaData(download);

            if (shouldProceed)
            {
                // In this scenario we're dealing with an apply-payment that's given us
                // a data-allocation to consume.
                if (download.DownloadState == DownloadState.PaymentComplete)
                {
                    download.SetDownloadState(DownloadState.DownloadPending);
                    Serialise(download);
                }
                else
                {
                    OnPipelineComplete(download);
                }
            }
        }

        private void OnArtworkProcessorProcessComplete(IChangeDownload download)
        {
            // `ArtworkComplete` sends the download on to `_zuneProcessor`; any other state ends
            // its run.
            if (download.DownloadState == DownloadState.ArtworkComplete)
            {
                ProcessNextThenSerialise(_zuneProcessor, download);
            }
            else
            {
                OnPipelineComplete(download);
            }
        }

        /// <summary>
        /// Being async void, it returns to the raiser at its first await. That is why the cache
        /// write is registered in `_addingToCache` before it is awaited:
        /// `OnDownloadProcessorProcessComplete` can then wait for it.
        /// </summary>
        private async void OnDownloadElementProcessorProcessComplete(IChangeDownload download, IDownloadElement downloadElement)
        {
            if (downloadElement != null)
            {
                // A leftover transfer id is only logged; processing of the element continues.
                if (!String.IsNullOrEmpty(downloadElement.BackgroundTransferServiceId))
                {
                    _clientLogger.LogInfoAsync(
                        "Download processor should have cleared BackgroundTransferServiceId on exit",
                        ClientLogCategory.Downloads,
                        String.Empty,
                        new KeyValuePair<string, string>("Download State", download.DownloadState.ToString()));
                }

                // Track elements persist the download's progress; image elements do not trigger a
                // write.
                if (downloadElement.MediaType != MediaType.Image)
                {
                    Serialise(download);
                }

                if (IsOfflineStation(download))
                {
                    // Only offline-station downloads write their finished elements into the media
                    // cache.
                    Task adding = AddToCache(download, downloadElement);
                    lock (_addingToCache)
                    {
                        _addingToCache.RemoveAll(t => t.IsCompleted);
                        _addingToCache.Add(adding);
                    }

                    await adding.ConfigureAwait(false);
                }

                // Analytics are logged after any cache write has finished, for every element,
                // whether or not it was cached.
                _musicClientAnalytics.LogDownloadComplete(download, downloadElement);
            }
        }

        private bool IsOfflineStation(IChangeDownload download)
        {
            // True for downloads that are neither albums nor transferable, as the list overload of
            // `BeginProcessing` creates them.
            return !download.IsAlbum && !download.IsZuneTransferable;
        }

        private async Task AddToCache(IChangeDownload download, IDownloadElement downloadElement)
        {
            // Runs only for completed transfers of downloads that are not waiting, failed or
            // cancelled.
            if (!download.DownloadState.IsADownloadWaitingState() && !download.DownloadState.IsFailureOrCancelledState()
                && downloadElement.TransferStatus == TransferStatus.Completed)
            {
                var cachePath = downloadElement.FilenameDownload(download.FilenameStem, downloadElement.FileType);
                // A broken element's file is deleted and nothing is injected.
                if (IsBrokenDownloadElement(downloadElement))
                {
                    _serialiser.Destroy(cachePath);
                    return;
                }

                switch (downloadElement.MediaType)
                {
                    case MediaType.Track:
                        // A track is injected only when every byte arrived, for example 4,000,000
                        // of 4,000,000. A short file is left on disk untouched.
                        if (downloadElement.FileSize == downloadElement.BytesReceived)
                        {
                            var trackAddResult = await _mediaCache.Inject(new TrackCacheItem(_cacheExpiry, downloadElement.Url, downloadElement.EntityId, downloadElement.SoundQuality), null, cachePath).ConfigureAwait(false);
                            if (trackAddResult == AddResult.Failed)
                            {
                                _serialiser.Destroy(cachePath);
                            }
                        }

                        break;

                    case MediaType.Image:
                        // Images are injected without a size check. In both cases a failed
                        // injection deletes the file.
                        var addResult = await _mediaCache.Inject(new PackshotImageCacheItem(_cacheExpiry, downloadElement.Url, downloadElement.EntityId), null, cachePath).ConfigureAwait(false);

                        if (addResult != AddResult.Failed)
                        {
                            break;
                        }
                        
                        _serialiser.Destroy(cachePath);
                        break;
                }
            }
        }

        /// <summary>
        /// Routes the download by the state the processor left it in. `Downloading` (multi-part
        /// only) or `DownloadFinished` moves to the next element, or to artwork, or to completion.
        /// `DownloadPending` returns at once, skipping idle detection and re-evaluation. Waiting
        /// states are persisted. Cancel and HTTP error end the run. Any other state is persisted
        /// and then ends the run.
        /// </summary>
        private void OnDownloadProcessorProcessComplete(IChangeDownload download)
        {
            DownloadState downloadState = download.DownloadState;

            switch (downloadState)
            {
                case DownloadState.Downloading:
                case DownloadState.DownloadFinished:
                {
                    // Transient state, if we see this that means that there are multiple
                    // downloads of the same file taking place.
                    if (downloadState == DownloadState.Downloading && !download.IsMultiPartDownload)
                    {
                        throw new InvalidOperationException("A single-part download should never be ejected from a download processor in the Downloading state");
                    }

                    // Make sure we get at least one more download going
                    if (download.NextElement())
                    {
                        Serialise(download);
                    }
                    else if (download.IsZuneTransferable)
                    {
                        // Transferable downloads go on to artwork and then to `_zuneProcessor`,
                        // and are not marked complete here.
                        ProcessNextThenSerialise(_artworkProcessor, download);
                    }
                    else
                    {
                        // The element handlers have returned before this is raised, having listed
                        // their cache writes; these are waited for, so a complete offline list is in
                        // the cache when it shows complete.
                        Task[] adding;
                        // Copied under the lock and waited on outside it, so element handlers can
                        // still add and prune while this thread blocks. The array holds pending
                        // writes for every download, not just this one.
                        lock (_addingToCache)
                        {
                            adding = _addingToCache.ToArray();
                        }

                        Task.WaitAll(adding);

                        // Yay!
                        download.SetDownloadState(DownloadState.Complete);
                        // For a multi-part download `OnPipelineComplete` deletes only the queue
                        // file, so the downloaded element files stay on disk.
                        OnPipelineComplete(download);

                        // All done, we can forget about this one now.
                        RemoveFromMasterList(download);
                    }

                    break;
                }

                case DownloadState.DownloadPending:
                    return;

                case DownloadState.DownloadWaitingForWiFi:
                case DownloadState.DownloadWaitingForExternalPower:
                case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                    // Persisted so that the waiting reason survives a restart; `DeserialiseAll`
                    // keeps waiting states as they are.
                    Serialise(download);
                    break;

                case DownloadState.DownloadCanceled:
                case DownloadState.DownloadHttpError:
                {
                    OnPipelineComplete(download);
                    break;
                }

                default:
                {
                    Serialise(download);
                    OnPipelineComplete(download);
                    break;
                }
            }

            // Idle detection is enabled only when no download is in progress.
            UpdateIdleDetection();

            // We do need to check all downloads as we may now have enough connections to start one that was
            // already waiting.
            ReEvaluateDownloadProcessing(download);
        }

        /// <summary>
        /// A failure or cancellation ends the run. A song is reset to `DownloadPending`, persisted
        /// and handed to the download processor. An album parent is not downloaded itself, so
        /// `ReEvaluateAllProcessing` looks for other entries ready for `_zuneProcessor` or for
        /// download.
        /// </summary>
        private void OnOpeProcessorProcessComplete(IChangeDownload download)
        {
            if (download.DownloadState.IsFailureOrCancelledState())
            {
                OnPipelineComplete(download);
                return;
            }

            // Now that we're all set to go we can effectively treat this download
            // as a payment-free download.
            if (!download.IsAlbum)
            {
                download.SetDownloadState(DownloadState.DownloadPending);

                Serialise(download);
                ProcessNextThenSerialise(_chosenDownloadProcessor, download);
            }
            else
            {
                ReEvaluateAllProcessing();
            }
        }

        private void OnPaymentProcessorProcessComplete(IChangeDownload download)
        {
            if (download.DownloadState.IsFailureOrCancelledState())
            {
                OnPipelineComplete(download);
                return;
            }

            // Operator billing is handled by a separate processor before any download starts; its
            // completion comes back through `OnOpeProcessorProcessComplete`.
            if (download.DownloadState == DownloadState.PaymentByOpeRequired)
            {
                ProcessNextThenSerialise(_opePaymentProcessor, download);
                return;
            }

            // Past this point payment succeeded, so a song continues exactly as in
            // `OnOpeProcessorProcessComplete`.
            if (!download.IsAlbum)
            {
                download.SetDownloadState(DownloadState.DownloadPending);

                Serialise(download);
                ProcessNextThenSerialise(_chosenDownloadProcessor, download);
            }
            else
            {
                ReEvaluateAllProcessing();
            }
        }

        /// <summary>
        /// Deletes files first, then removes the entry if its state calls for removal, and notifies
        /// last. Subscribers therefore see the final state with the files already gone.
        /// </summary>
        private void OnPipelineComplete(IChangeDownload download)
        {
            CleanUpAllFilesFor(download);

            if (download.DownloadState.IsToBeRemoved())
            {
                RemoveFromMasterList(download);
            }

            NotifyDownloadFinished(download);
        }

        private void OnZuneProcessorProcessComplete(IChangeDownload download)
        {
            // `ZuneIsSyncing` leaves the download with `_zuneProcessor`; every other state ends
            // its run. Afterwards the next syncing or pending entry is offered to
            // `_zuneProcessor`.
            switch (download.DownloadState)
            {
                case DownloadState.Complete:
                    OnPipelineComplete(download);
                    break;
                case DownloadState.ZuneCanceled:
                    OnPipelineComplete(download);
                    break;
                case DownloadState.ZuneAddFailed:
                    OnPipelineComplete(download);
                    break;
                case DownloadState.ZuneIsSyncing:
                    break;
                default:
                    OnPipelineComplete(download);
                    break;
            }

            ReEvaluateZuneProcessing();
        }

        /// <summary>
        /// A null download throws. Returns false when no metadata is cached for the entity. A
        /// song's entry is removed once it is read, so it is used for one download only; album
        /// entries stay. Copying the fields happens outside the lock.
        /// </summary>
        private bool PopulateMetadata(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IStoreDownloadableItem metadata;
            string entityId;

            // Populate download with meta-data
            lock (_metaDataCachePadlock)
            {
                entityId = download.EntityId;
                metadata = MetaDataCache.ContainsKey(entityId) ? MetaDataCache[entityId] : null;

                if (metadata == null)
                {
                    return false;
                }

                if (!download.IsAlbum)
                {
                    MetaDataCache.Remove(download.EntityId);
                }
            }

            PopulateMetadata(download, metadata);
            return true;
        }

        /// <summary>
        /// Only a `DownloadParent` can be filled; any other type throws. `AlbumArtistName` starts
        /// as the item's own artist and is replaced when album metadata is cached under the song's
        /// `TakenFromId`. A missing `StreetReleaseDate` becomes the default `DateTime`.
        /// </summary>
        private void PopulateMetadata(IDownload privateDownload, IStoreDownloadableItem metadata)
        {
            var coreDownload = privateDownload as DownloadParent;

            if (coreDownload == null)
            {
                throw new InvalidOperationException("Download is not of type Download");
            }

            // `isFromParent` is false, so the item's own availability in the chosen format is not
            // checked.
            string fileType = GetAppropriateFileType(metadata, false);

            coreDownload.Name = metadata.Name;
            coreDownload.ArtistName = metadata.ArtistName;
            coreDownload.AlbumArtistName = metadata.ArtistName;
            coreDownload.GenreName = metadata.GenreName;
            coreDownload.SetFileType(fileType);
            coreDownload.Artwork120x120 = metadata.Artwork120x120;
            coreDownload.Artwork200x200 = metadata.Artwork200x200;
            coreDownload.CurrencyCode = metadata.PriceCurrency;
            coreDownload.Price = metadata.PriceValue;
            coreDownload.StreetReleaseDate = metadata.StreetReleaseDate.GetValueOrDefault();

            var storeSong = metadata as IStoreSong;

            if (storeSong != null)
            {
                coreDownload.Sequence = storeSong.Sequence;
                coreDownload.Duration = storeSong.Duration;
                coreDownload.TakenFrom = storeSong.TakenFrom;

                IStoreDownloadableItem albumMetadata = null;

                if (!String.IsNullOrEmpty(storeSong.TakenFromId))
                {
                    lock (_metaDataCachePadlock)
                    {
                        if (MetaDataCache.ContainsKey(storeSong.TakenFromId))
                        {
                            albumMetadata = MetaDataCache[storeSong.TakenFromId];
                        }
                    }
                }

                if (albumMetadata != null)
                {
                    coreDownload.AlbumArtistName = albumMetadata.ArtistName;

                    // Priority given to a song's use of the specific fileType
                    if (String.IsNullOrEmpty(coreDownload.FileType))
                    {
                        // The album's file type is used only when the song has none, and only then
                        // is the album's availability in that format checked, which can throw.
                        string fromFileType = GetAppropriateFileType(albumMetadata, true);
                        coreDownload.SetFileType(fromFileType);
                    }
                }
            }
        }

        /// <summary>
        /// Within one list context, this hands the download to the processor, refreshes idle
        /// detection and persists whatever state the processor left. It returns the processor's
        /// answer; the `ReEvaluate` loops stop at the first false.
        /// </summary>
        private bool ProcessNextThenSerialise(IProcessor processor, IChangeDownload download)
        {
            bool result;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                result = processor.ProcessNext(download);
                UpdateIdleDetection();
                Serialise(download);
            }

            return result;
        }

        /// <summary>
        ///     Syncs the master download list with the background transfers and resumes
        ///     the downloads that are still backed by a transfer, all in one go.
        /// </summary>
        private void PurgeAndResumeDownloadProcessing()
        {
            // A copy of the list is iterated, so the loop is unaffected if the master list is
            // changed or replaced while downloads are processed.
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                var downloads = new List<IChangeDownload>(MasterDownloadList);

                // Now sync our list with BTS.
                if (downloads.Any())
                {
                    // Only elements that still hold a transfer id are sent to `PurgeOrphans`; a
                    // null result is treated as no valid ids.
                    List<IDownloadElement> downloadElements = downloads.SelectMany(x => x.DownloadElements).Where(x => !String.IsNullOrEmpty(x.BackgroundTransferServiceId)).ToList();

                    // Now detach the Downloads from BTS and sync with our queue
                    IList<string> validIds = _chosenDownloadProcessor.PurgeOrphans(downloadElements.Select(x => x.BackgroundTransferServiceId).ToList()) ?? new List<string>();

                    // any Download elements that are not backed by valid transfers are reset.
                    List<IDownloadElement> dossiersToBeReset = downloadElements.Where(x => !validIds.Contains(x.BackgroundTransferServiceId)).ToList();
                    // Elements whose ids were not returned lose their id and transfer status. For
                    // example, if ids a, b and c are sent and a and c come back, only b is reset.
                    foreach (IDownloadElement dossier in dossiersToBeReset)
                    {
                        dossier.SetBackgroundTransferServiceId(String.Empty);
                        dossier.TransferStatus = TransferStatus.None;
                    }

                    // Now go back through and start any of the partially-downloaded downloads.
                    foreach (IChangeDownload download in downloads)
                    {
                        List<IDownloadElement> downloadElement = download.DownloadElements;
                        // A download with at least one live transfer is resumed; all others have
                        // every transfer id cleared (active download states are reset to pending,
                        // other states are kept), and are picked up later by ReEvaluateAllProcessing.
                        if (downloadElement.Any(x => validIds.Contains(x.BackgroundTransferServiceId)))
                        {
                            // A single live element is enough to resume the whole download.
                            ProcessNextThenSerialise(_chosenDownloadProcessor, download);
                        }
                        else
                        {
                            if (download.DownloadState.IsADownloadState() && !download.DownloadState.IsADownloadWaitingState())
                            {
                                download.SetDownloadState(DownloadState.DownloadPending);
                            }

                            // Clears every element's id, including those already reset above, then
                            // persists the download.
                            download.DownloadElements.ForEach(x => x.SetBackgroundTransferServiceId(String.Empty));
                            Serialise(download);
                        }
                    }
                }
                else
                {
                    // When nothing was reloaded, `PurgeOrphans` is still called, with an empty
                    // list.
                    _chosenDownloadProcessor.PurgeOrphans(new List<string>());
                }
            }
        }

        private void RaiseDownloadAdded(IChangeDownload download)
        {
            // Copied to a local first, so a handler unsubscribing between the null check and the
            // call cannot leave a null delegate.
            DownloadDelegate handler = DownloadAdded;

            if (handler != null)
            {
                handler(download);
            }
        }

        /// <summary>
        /// `_zuneProcessor` is offered work first. Download processing is then re-evaluated with no
        /// preferred starting point.
        /// </summary>
        private void ReEvaluateAllProcessing()
        {
            ReEvaluateZuneProcessing();
            ReEvaluateDownloadProcessing(null);
        }

        /// <summary>
        /// Hands `ArtworkPending` downloads to the artwork processor in list order, stopping at the
        /// first refusal.
        /// </summary>
        private void ReEvaluateArtworkProcessing()
        {
            IEnumerable<IChangeDownload> pendingDownloads;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                pendingDownloads = MasterDownloadList.Where(x => x.DownloadState == DownloadState.ArtworkPending);
            }

            foreach (IChangeDownload download in pendingDownloads)
            {
                if (!ProcessNextThenSerialise(_artworkProcessor, download))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing when the processor reports no spare capacity. Otherwise it scans the list
        /// once, round-robin, starting just after the download that finished. With 5 entries and
        /// index 2 finished, the order is 3, 4, 0, 1, 2. A null or unlisted download starts from
        /// index 0, so the order is 1, 2, 3, 4, 0.
        /// </summary>
        private void ReEvaluateDownloadProcessing(IChangeDownload theOneThatJustFinished)
        {
            if (!_chosenDownloadProcessor.CanProcessMore)
            {
                return;
            }

            using (_downloadPipelineMasterListContextFactory.Create())
            {
                int listLength = MasterDownloadList.Count;

                int curIdx = 0;

                // For 'fairness' we want to favour the next item after the one that just finished, and go around
                // This way a big one can't starve a small one
                if (theOneThatJustFinished != null)
                {
                    curIdx = MasterDownloadList.IndexOf(theOneThatJustFinished);
                    if (curIdx < 0)
                    {
                        curIdx = 0;
                    }
                }

                for (int i = 0; i < listLength; i++)
                {
                    int idx = curIdx + i + 1;
                    if (idx >= listLength)
                    {
                        idx -= listLength;
                    }

                    IChangeDownload download = MasterDownloadList[idx];

                    // A download is handed on only when it is ready or waiting and the processor
                    // is not already handling it. The scan stops at the first refusal.
                    if ((download.DownloadState.IsADownloadStateThatWillProcess() || download.DownloadState.IsADownloadWaitingState())
                        && !_chosenDownloadProcessor.IsProcessing(download))
                    {
                        if (!ProcessNextThenSerialise(_chosenDownloadProcessor, download))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers at most one download per call: the first in list order that is either syncing or
        /// pending.
        /// </summary>
        private void ReEvaluateZuneProcessing()
        {
            IChangeDownload download;
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                download =
                    MasterDownloadList.FirstOrDefault(
                        x => x.DownloadState == DownloadState.ZuneIsSyncing || x.DownloadState == DownloadState.ZunePending);
            }

            if (download != null)
            {
                ProcessNextThenSerialise(_zuneProcessor, download);
            }
        }

        private void RemoveFromMasterList(IChangeDownload download)
        {
            using (_downloadPipelineMasterListContextFactory.Create())
            {
                // Removing an entry that is no longer listed leaves the list unchanged.
                MasterDownloadList.Remove(download);
            }
        }

        /// <summary>
        /// A null download throws. Both payment processors are asked to drop the download. If
        /// either one held it, its files are deleted, `DownloadFinished` is raised and the entry is
        /// removed.
        /// </summary>
        private void RemovePayment(IChangeDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IChangeDownload changeableDownload = download.ToChangeableDownload();

            bool cancelled = _paymentProcessor.TryRemove(changeableDownload);
            bool cancelledOpeProcessor = _opePaymentProcessor.TryRemove(changeableDownload);

            if (cancelled || cancelledOpeProcessor)
            {
                OnPipelineComplete(changeableDownload);
                RemoveFromMasterList(changeableDownload);
            }
        }

        private void Serialise(IChangeDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            DownloadState downloadState = download.DownloadState;

            // Persists only states that can be resumed, stamping the engine version that
            // `DeserialiseAll` checks. The cast throws for anything that is not a
            // `DownloadParent`.
            if (downloadState == DownloadState.DownloadPending
                || downloadState == DownloadState.ArtworkPending
                || downloadState == DownloadState.ZunePending
                || downloadState == DownloadState.DownloadHttpError
                || downloadState.IsADownloadWaitingState()
                || downloadState == DownloadState.Downloading)
            {
                download.SetDownloadEngineVersion(DownloadEngineVersion);
                _serialiser.Serialise(download.FilenameQueue, (DownloadParent)download);
            }
            else if (downloadState.IsFailureOrCancelledState())
            {
                // A failed or cancelled download loses its queue file. Any other state, such as
                // `Complete` or a payment state, leaves an existing file as it is.
                _serialiser.TryDestroy(download.FilenameQueue);
            }
        }

        private void UpdateIdleDetection()
        {
            // A null list also enables idle detection. With a single download in progress,
            // detection is turned off.
            bool shouldEnableIdleDetection = MasterDownloadList == null
                                             || !MasterDownloadList.Any(d => d.DownloadState.IsInProgresState());

            _userIdleDetection.Enabled = shouldEnableIdleDetection;
        }
    }
}
