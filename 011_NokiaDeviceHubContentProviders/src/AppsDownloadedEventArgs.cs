namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Apps Downloaded Event Argument
    /// </summary>
    public class AppsDownloadedEventArgs : EventArgs
    {
        /// <summary>
        /// Intialize an event with a master collection downloaded
        /// </summary>
        /// <param name="masterCollection">Master collection of apps</param>
        /// <param name="inAppsMaxAge">Master collection max age.</param>
        /// <param name="inStoreCountry">The store country</param>
        /// <param name="inStoreLanguage">The store language</param>
        /// <param name="isOutOfDiskSpaceError">The flag that indicates if there was a download error caused by out of disk space issue</param>
        public AppsDownloadedEventArgs(IMarketplaceCollection masterCollection, string inAppsMaxAge, string inStoreCountry, string inStoreLanguage, bool isOutOfDiskSpaceError = false)
        {
            // A null collection with null strings signals a failed master download; check
            // IsOutOfDiskSpaceError to see if disk space was the cause.
            this.MasterCollection = masterCollection;
            this.AppsMaxAge = inAppsMaxAge;
            this.StoreCountry = inStoreCountry;
            this.StoreLanguage = inStoreLanguage;
            this.IsOutOfDiskSpaceError = isOutOfDiskSpaceError;
        }

        /// <summary>
        /// Gets Master collection of Apps
        /// </summary>
        public IMarketplaceCollection MasterCollection { get; private set; }

        /// <summary>
        /// Gets Max age settings for apps collection
        /// </summary>
        public string AppsMaxAge { get; private set; }

        /// <summary>
        /// Gets the store country.
        /// </summary>
        public string StoreCountry { get; private set; }

        /// <summary>
        /// Gets the store language.
        /// </summary>
        public string StoreLanguage { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is there any isOutOfDiskSpaceError error while downloading apps.
        /// </summary>
        public bool IsOutOfDiskSpaceError { get; private set; }
    }
}
