namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Contains constants related to content provider
    /// </summary>
    public class ContentConstants
    {
        /// <summary>
        /// Default application specific value for Time To Live
        /// after which content is required to be reloaded.
        /// </summary>
        public const string MAXAGE_DEFAULT_VALUE = "28800";
        
        /// <summary>
        /// Key for locally stored MaxAge key.
        /// </summary>
        public const string MAXAGE_KEY = "MaxAge";
       
        /// <summary>
        /// Key for locally stored last download timestamp key.
        /// </summary>
        public const string LAST_DOWNLOAD_TIMESTAMP_KEY = "LastDownload";
        
        /// <summary>
        /// Key for locally stored regional url key.
        /// </summary>
        public const string LAST_DOWNLOAD_COUNTRY_KEY = "StoreCountry";

        /// <summary>
        /// Id of the master collection.
        /// </summary>
        public const string MASTER_COLLECTION_ID = "1120558";

        /// <summary>
        /// Key for locally stored last known language key.
        /// </summary>
        public const string LAST_DOWNLOAD_LANGUAGE_KEY = "StoreDisplayLanguage";
    }
}
