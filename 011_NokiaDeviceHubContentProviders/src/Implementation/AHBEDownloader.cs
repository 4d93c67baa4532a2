/*
 * Downloads a master marketplace collection and then each of its child collections, one at a time,
 * through a single shared downloader. Each downloaded child's data is merged into the matching
 * entry of the master collection. The chain runs from the master download to the promoted child,
 * then through a queue of child ids, and ends by raising AppsDownloadedHandler when the queue is
 * empty. Before each request a handler is attached to the shared CollectionDownloaded event, and
 * it detaches itself when its collection arrives. The master collection, the id queue and the
 * promoted flag persist between calls, which lets ResumeDownload restart at the first stage not
 * yet finished.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Common;

    /// <summary>
    /// AHBEDownloader Implementation for downloading App Hub branded experience information
    /// </summary>
    public class AHBEDownloader : IAHBEDownloader
    {
        /// <summary>
        /// hardcoded capability for looking up a collection to use instantly
        /// </summary>
        private readonly Capability promotedCapability = new Capability
        {
            Properties = new Dictionary<string, string>
            {
                { "promoted-applications", "true" }
            }
        };

        /// <summary>
        /// Apps Marketplace downloader instance
        /// </summary>
        private IMarketplaceCollectionDownloader downloader;

        /// <summary>
        /// Downloaded master collection
        /// </summary>
        private IMarketplaceCollection masterCollection;

        /// <summary>
        /// Did we download the promoted apps collection already?
        /// </summary>
        private bool promotedAppsCollectionDownloaded;

        /// <summary>
        /// Master collection id for later
        /// </summary>
        private string masterCollectionId;

        /// <summary>
        /// List of currently downloading collection ids
        /// </summary>
        private List<string> collectionIds;

        /// <summary>
        /// The store country.
        /// </summary>
        private string storeCountry;

        /// <summary>
        /// The store language.
        /// </summary>
        private string storeLanguage;

        /// <summary>
        /// logger for logging purpose
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// Initializes a new instance of the AHBEDownloader class
        /// </summary>
        /// <param name="inDownloader">Instanse of downloader</param>
        /// <param name="inLogger">logger for logging purpose</param>
        public AHBEDownloader(IMarketplaceCollectionDownloader inDownloader, ILogger inLogger)
        {
            this.logger = inLogger;
            this.downloader = inDownloader;
            // Acts as the download queue: the first id is fetched next, and ids are removed as
            // their collections arrive.
            this.collectionIds = new List<string>();
        }

        /// <summary>
        /// Occurs when all Apps are downloaded entirely
        /// </summary>
        public event AppsDownloadedEventHandler AppsDownloadedHandler;

        /// <summary>
        /// Occurs when promoted Apps are downloaded entirely
        /// </summary>
        public event AppsDownloadedEventHandler PromotedAppsDownloadedHandler;

        /// <summary>
        /// Occurs cancellation is done
        /// </summary>
        public event EventHandler AppsDownloadCancelledHandler;

        /// <summary>
        /// Download app hub branded experience information asynchronously
        /// </summary>
        /// <param name="collectionId">Acessory id</param>
        public void Download(string collectionId)
        {
            Tracer.Trace("                      DOWNLOAD STARTING");
            // Clearing the flag makes a new download fetch the promoted collection again; the
            // previous master collection is not cleared here.
            this.promotedAppsCollectionDownloaded = false;
            this.masterCollectionId = collectionId;
            // The handler is attached before the request is issued and detaches itself once the
            // master collection arrives.
            this.downloader.CollectionDownloaded += this.Downloader_MasterCollectionDownloaded;
            this.downloader.Download(collectionId);
        }

        /// <summary>
        /// Cancels the download.
        /// </summary>
        public void CancelDownload()
        {
            Tracer.Trace("                      DOWNLOAD CANCELLED");
            // This is a one-shot subscription: the cancel handler removes itself when the
            // cancellation is reported.
            this.downloader.AppsDownloadCanceled += this.AHBEDownloader_AppsDownloadCanceled;
            this.downloader.CancelDownload();
        }

        /// <summary>
        /// Resumes the download.
        /// </summary>
        public void ResumeDownload()
        {
            Tracer.Trace("                      RESUMING DOWNLOAD");
            // The first unfinished stage is chosen. With no master collection, the master is
            // requested again using the saved id. With a master but no promoted collection, the
            // promoted download runs. Otherwise the queue continues.
            if (this.masterCollection == null)
            {
                // Removing and then adding the handler leaves exactly one attachment, even if a
                // handler from an earlier call is still attached.
                this.downloader.CollectionDownloaded -= this.Downloader_MasterCollectionDownloaded;
                this.downloader.CollectionDownloaded += this.Downloader_MasterCollectionDownloaded;
                this.downloader.Download(this.masterCollectionId);
                return;
            }

            if (!this.promotedAppsCollectionDownloaded)
            {
                this.DownloadPromotedCollection();
                return;
            }

            this.DownloadCollections();
        }

        private void DownloadCollections()
        {
            // Only the head of the queue is requested. Its arrival handler removes it and calls
            // back here, so children download one by one in master order.
            if (this.collectionIds.Count > 0)
            {
                this.downloader.CollectionDownloaded -= this.Downloader_CollectionDownloaded;
                this.downloader.CollectionDownloaded += this.Downloader_CollectionDownloaded;
                this.downloader.Download(this.collectionIds.First());
                return;
            }

            if (this.AppsDownloadedHandler != null)
            {
                // This completion event carries the merged master collection, its MaxAge and the
                // stored store country and language, and always reports no disk-space error.
                this.AppsDownloadedHandler(this, new AppsDownloadedEventArgs(this.masterCollection, this.masterCollection.MaxAge, this.storeCountry, this.storeLanguage, false));
            }
        }

        private void DownloadPromotedCollection()
        {
            try
            {
                // The handler is attached only after an id is found, so a failed lookup leaves no
                // promoted handler attached.
                string promotedCollectionID = this.GetPromotedCollectionID();
                this.downloader.CollectionDownloaded += this.Downloader_PromotedCollectionDownloaded;
                this.downloader.Download(promotedCollectionID);
            }
            catch (InvalidOperationException)
            {
                // if we didn't find promoted collection just start regular download regeardless
                this.DownloadCollections();
            }
        }

        private string GetPromotedCollectionID()
        {
            // First throws InvalidOperationException when no child matches, and
            // DownloadPromotedCollection catches it to skip straight to the regular queue.
            IMarketplaceCollection collection = this.masterCollection.Collections
                .Where(c => c.RuleSet != null && c.RuleSet.Matches(this.promotedCapability))
                .First();
            if (collection == null)
            {
                return string.Empty;
            }

            return collection.Id;
        }

        private void Downloader_MasterCollectionDownloaded(object sender, CollectionDownloadedEventArgs e)
        {
            Tracer.Trace("                      MASTER COLLECTION DOWNLOADED");
            this.downloader.CollectionDownloaded -= this.Downloader_MasterCollectionDownloaded;
            // A null collection means the master download gave nothing. Listeners then get
            // all-null values with only the disk-space flag, and no child downloads start.
            if (e.Collection == null)
            {
                if (this.AppsDownloadedHandler != null)
                {
                    this.AppsDownloadedHandler(this, new AppsDownloadedEventArgs(null, null, null, null, e.IsOutOfDiskSpaceError));
                }
            }
            else
            {
                this.masterCollection = e.Collection;
                this.storeCountry = e.StoreCountry;
                this.storeLanguage = e.StoreLanguage;
                // The queue is rebuilt in master order. For example, children A, P, B with P
                // promoted give [A, P, B]; P is fetched first, then A and B.
                this.collectionIds.Clear();
                foreach (IMarketplaceCollection coll in this.masterCollection.Collections)
                {
                    this.collectionIds.Add(coll.Id);
                }

                // The promoted collection is fetched first; it leaves the download queue once it has arrived.
                this.DownloadPromotedCollection();
            }
        }

        private void Downloader_PromotedCollectionDownloaded(object sender, CollectionDownloadedEventArgs e)
        {
            Tracer.Trace("                      PROMOTED COLLECTION DOWNLOADED");
            this.downloader.CollectionDownloaded -= this.Downloader_PromotedCollectionDownloaded;
            // The promoted id leaves the queue before the flag check, so the promoted collection
            // is not downloaded again by DownloadCollections.
            this.collectionIds.Remove(e.CollectionId);
            // A repeated promoted arrival only removes its id and returns, without advancing the
            // queue.
            if (this.promotedAppsCollectionDownloaded)
            {
                Tracer.Trace("                      PROMOTED COLLECTION ALREADY DOWNLOADED");
                return;
            }

            try
            {
                // The flag is set before the merge, so a failed merge still counts as done and
                // ResumeDownload will not fetch the promoted collection again.
                this.promotedAppsCollectionDownloaded = true;
                // Only RuleSet and Applications are copied into the master's entry in place.
                // Listeners then receive the master collection containing the merged data, not the
                // downloaded child.
                IMarketplaceCollection promotedCollection = this.masterCollection.Collections.Where(
                    c => c.Id == e.Collection.Id).First();
                promotedCollection.RuleSet = e.Collection.RuleSet;
                promotedCollection.Applications = e.Collection.Applications;
                if (this.PromotedAppsDownloadedHandler != null)
                {
                    this.PromotedAppsDownloadedHandler(this, new AppsDownloadedEventArgs(this.masterCollection, this.masterCollection.MaxAge, this.storeCountry, this.storeLanguage, false));
                }
            }
            catch (NullReferenceException ex)
            {
                // A null collection in the arrival or the master is traced and swallowed; the
                // finally block still moves on to the queue.
                Tracer.Trace("Downloader_CollectionDownloaded exception:" + ex.Message);
            }
            finally
            {
                // when promoted app is done regardless download other collections
                this.DownloadCollections();
            }
        }

        private void Downloader_CollectionDownloaded(object sender, CollectionDownloadedEventArgs e)
        {
            Tracer.Trace("                      A COLLECTION DOWNLOADED");
            this.downloader.CollectionDownloaded -= this.Downloader_CollectionDownloaded;
            // An arrived id is removed only while the queue is non-empty; an id that is not in the
            // queue leaves it unchanged.
            if (this.collectionIds.Count > 0)
            {
                this.collectionIds.Remove(e.CollectionId);
            }

            try
            {
                // The Any check keeps First from throwing when the arrived collection is not a
                // child of the master; matching entries get RuleSet, Applications and DeviceTypes.
                if (this.masterCollection.Collections.Any(c => c.Id == e.Collection.Id))
                {
                    IMarketplaceCollection collection = this.masterCollection.Collections.Where(
                        c => c.Id == e.Collection.Id).First();
                    collection.RuleSet = e.Collection.RuleSet;
                    collection.Applications = e.Collection.Applications;
                    collection.DeviceTypes = e.Collection.DeviceTypes;
                }
            }
            catch (NullReferenceException ex)
            {
                Tracer.Trace("Downloader_CollectionDownloaded exception:" + ex.Message);
            }
            finally
            {
                // The queue always advances after an arrival, even if the merge failed, so a
                // broken child does not stop the remaining downloads.
                this.DownloadCollections();
            }
        }

        private void AHBEDownloader_AppsDownloadCanceled(object sender, EventArgs e)
        {
            // The handler detaches itself, then forwards the cancellation to listeners with null
            // event data.
            this.downloader.AppsDownloadCanceled -= this.AHBEDownloader_AppsDownloadCanceled;
            if (this.AppsDownloadCancelledHandler != null)
            {
                this.AppsDownloadCancelledHandler(this, null);
            }
        }
    }
}
