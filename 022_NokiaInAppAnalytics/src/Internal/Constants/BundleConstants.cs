namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// Bundle sizes count events and cache limits count files. Each default sits inside its own
    /// range: 10 within 1..100 and 20 within 1..50. With SINGLE_EVENT_SIZE at 0.2, a full bundle of
    /// 100 events estimates 100 × 0.2 = 20, the 20Kb ceiling named below.
    /// </summary>
    internal static class BundleConstants
    {
        /// <summary>
        /// Default minimum bundle size 
        /// </summary>
        public const int MINIMUM_BUNDLE_SIZE_DEFAULT = 10;

        /// <summary>
        /// Minimum number of events the queue allows inside of a bundle
        /// </summary>
        public const int MINIMUM_BUNDLE_SIZE = 1;

        /// <summary>
        /// Maximum number of events allowed inside a bundle
        /// </summary>
        public const int MAXIMUM_BUNDLE_SIZE = 100;

        /// <summary>
        /// Maximum number of bundles that may be stored on the phone at any given time.
        /// 
        /// After this limit is reached, the bundle cache is purged.
        /// </summary>
        public const int MAXIMUM_FILES_IN_CACHE_DEFAULT = 20;

        /// <summary>
        /// Minimum number of files allows in the cache
        /// </summary>
        public const int MINIMUM_FILES_IN_CACHE = 1;

        /// <summary>
        /// Maximum number of files allows in the cache
        /// </summary>
        public const int MAXIMUM_FILES_IN_CACHE = 50;

        /// <summary>
        /// This is the average size event that we count on sending.
        /// 
        /// We use this to estimate the total size of a bundle, which
        /// we want to keep below 20Kb.
        /// 
        /// In this example, the average is taken as the total size
        /// of all events generated in the pipeline over 100 bundles.
        /// </summary>
        public const double SINGLE_EVENT_SIZE = 0.2;
    }
}
