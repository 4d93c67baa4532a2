namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Application collection Downloaded Event Argument
    /// </summary>
    public class CollectionDownloadedEventArgs : EventArgs
    {
        /// <summary>
        /// Intializes the event with a id of the downloaded apps collection and its entity model.
        /// </summary>
        /// <param name="collection">Downloaded collection entity model</param>
        /// <param name="collectionId">Downloaded collection id</param>
        /// <param name="inStoreCountry">The store country</param>
        /// <param name="inStoreLanguage">The store language</param>
        /// <param name="isOutOfDiskSpaceError">The flag that indicates if there was a download error caused by out of disk space issue</param>
        public CollectionDownloadedEventArgs(IMarketplaceCollection collection, string collectionId, string inStoreCountry, string inStoreLanguage, bool isOutOfDiskSpaceError = false)
        {
            // A null collection signals a failed download; its handlers check that before reading
            // other fields.
            this.Collection = collection;
            this.StoreCountry = inStoreCountry;
            this.CollectionId = collectionId;
            this.StoreLanguage = inStoreLanguage;
            this.IsOutOfDiskSpaceError = isOutOfDiskSpaceError;
        }

        /// <summary>
        /// Gets the downloaded collection's ID
        /// </summary>
        public string CollectionId { get; private set; }

        /// <summary>
        /// Gets the downloaded collection
        /// </summary>
        public IMarketplaceCollection Collection { get; private set; }

        /// <summary>
        /// Gets the store country.
        /// </summary>
        public string StoreCountry { get; private set; }

        /// <summary>
        /// Gets the store language
        /// </summary>
        public string StoreLanguage { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is there any  isOutOfDiskSpaceError error while downloading collections.
        /// </summary>
        public bool IsOutOfDiskSpaceError { get; private set; }
    }
}
