/*
 * Builds a collection query URI from the collection ID and the locale and device values in
 * IAHDownloadParameters, then starts an asynchronous string download through IWebClient. The
 * completion handler reports the result through one of two events: CollectionDownloaded or
 * AppsDownloadCanceled. A parsed download carries a collection, and a failed one carries null. A
 * parsed download's raw XML is also stored in IDataStorage under the collection ID. The collection
 * ID travels as the download's user state, so the handler can say which request finished.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Discovery.Common;
    using Nokia.DeviceHub.Models;

    public class MarketplaceCollectionDownloader : IMarketplaceCollectionDownloader
    {
        #region internal members
        /// <summary>
        /// This constant is passed through AppHighlightsSettings.AdapterUri, and that call's return
        /// value becomes the start of every query.
        /// </summary>
        private const string AH_ADAPTER_URI = "http://apphighlights.example/highlights-adapter-1.0/1/";
        /// <summary>
        /// The collection ID is appended directly after this, so the query string reads
        /// collection-id=&lt;id&gt;.
        /// </summary>
        private const string AH_COLLECTION_QUERY = "collection?collection-id="; // Note: a parameter must follow immediately after.
        private const string AH_COUNTRY_PARAMETER = "&country=";
        private const string AH_LOCALE_PARAMETER = "&locale=";
        private const string AH_DISPLAY_LANGUAGE_PARAMETER = "&display-language=";
        /// <summary>
        /// The page and page size are fixed, so a single request asks for at most 100 items.
        /// </summary>
        private const string AH_PAGE_PARAMETER = "&page=1&page-size=100";
        private const string AH_DEVICE_PARAMETER = "&device=";
        private const string AH_OS_VERSION_PARAMETER = "&os=";

        #endregion

        #region public members
        public MarketplaceCollectionDownloader(IMarketplaceCollectionXmlParser inParser,
            IWebClient inWebClient,
            IDataStorage inDataStorage,
            IAHDownloadParameters inAHDownloadParameters)
        {
            this.dataStorage = inDataStorage;
            this.parser = inParser;
            this.webClient = inWebClient;
            this.apphlDownloadParameters = inAHDownloadParameters;
            // The handler is attached once, here, so every download started by this instance
            // reports through the same events.
            webClient.DownloadStringCompleted += DownloadStringCompleted;
        }

        public event CollectionDownloadedEventHandler CollectionDownloaded;
        public event AppsDownloadCanceledEventHandler AppsDownloadCanceled;

        public void Download(string collectionId)
        {
            // The same CultureName is sent as both locale and display language. For collection
            // "abc" the result is the adapter base, then
            // "collection?collection-id=abc&country=..." with the remaining parameters appended in
            // the order written.
            Uri currentAppHighlightsApiUri = new Uri(
                AppHighlightsSettings.AdapterUri(AH_ADAPTER_URI) +
                AH_COLLECTION_QUERY + collectionId +
                AH_COUNTRY_PARAMETER + apphlDownloadParameters.CountryCode +
                AH_LOCALE_PARAMETER + apphlDownloadParameters.CultureName +
                AH_DISPLAY_LANGUAGE_PARAMETER + apphlDownloadParameters.CultureName +
                AH_PAGE_PARAMETER +
                AH_DEVICE_PARAMETER + apphlDownloadParameters.PhoneModel +
                AH_OS_VERSION_PARAMETER + apphlDownloadParameters.OsVersionNumber);

            // Passing the collection ID as user state is how DownloadStringCompleted gets it back
            // in e.UserState.
            this.webClient.DownloadStringAsync(currentAppHighlightsApiUri, collectionId);
        }

        /// <summary>
        /// Cancellation is asynchronous. The outcome arrives later in DownloadStringCompleted with
        /// e.Cancelled set.
        /// </summary>
        public void CancelDownload()
        {
            this.webClient.CancelAsync();
        }
        #endregion

        #region private members
        private IWebClient webClient;
        private IMarketplaceCollectionXmlParser parser;
        private IAHDownloadParameters apphlDownloadParameters;
        private IDataStorage dataStorage;

        /// <summary>
        /// Handler for the DownloadStringCompleted event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void DownloadStringCompleted(object sender, DHDownloadStringCompletedEventArgs e)
        {
            string collectionId = string.Empty;
                        
            collectionId = (string)e.UserState;
            // Cancellation is checked before the error, so a cancelled request raises only
            // AppsDownloadCanceled and never CollectionDownloaded.
            if (e.Cancelled)
            {
                this.NotifyCollectionDownloadCanceled();
                return;
            }

            if (e.Error != null)
            {
                // On a transport error, subscribers receive a null collection but still get the
                // collection ID.
                this.NotifyCollectionDownloaded(null, collectionId);
                return;
            }

            if (string.IsNullOrWhiteSpace(e.Result))
            {
                // An empty or whitespace body is reported as a null collection with the
                // out-of-disk-space flag set to true.
                this.NotifyCollectionDownloaded(null, collectionId, true);
                return;
            }          

            try
            {
                // Parsing runs before storing, so if Parse throws, nothing is written to storage.
                var collection = this.parser.Parse(e.Result);
                this.dataStorage.StoreCollection(e.Result, collectionId);
                this.NotifyCollectionDownloaded(collection, collectionId);
            }
            catch (Exception exp)
            {
                // Any exception from parsing or storing is traced and reported as a null
                // collection.
                Tracer.Trace("CollectionDownload exception:" + exp.Message);
                this.NotifyCollectionDownloaded(null, collectionId);
            }
        }

        /// <summary>
        /// Invokes the collection downloaded event.
        /// </summary>
        /// <param name="collection">Collection.</param>
        /// <param name="collectionId">Colletion ID.</param>
        private void NotifyCollectionDownloaded(IMarketplaceCollection collection, string collectionId, bool isOutOfDiskspaceError = false)
        {
            // The event arguments always carry the current country and culture from the download
            // parameters, even when the collection is null.
            if (this.CollectionDownloaded != null)
            {
                this.CollectionDownloaded(this,
                    new CollectionDownloadedEventArgs(
                        collection,
                        collectionId,
                        this.apphlDownloadParameters.CountryCode,
                        this.apphlDownloadParameters.CultureName,
                        isOutOfDiskspaceError));
            }
        }

        private void NotifyCollectionDownloadCanceled()
        {
            if (this.AppsDownloadCanceled != null)
            {
                // The cancel event is raised with null event arguments, so handlers must not read
                // them.
                this.AppsDownloadCanceled(this, null);
            }
        }
        #endregion
    }
}
