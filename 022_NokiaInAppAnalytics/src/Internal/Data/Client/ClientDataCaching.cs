using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The client data cache configuration
    /// </summary>
	[DataContract]
	internal class ClientDataCaching : DataSubordinate
	{
		/// <summary>
		/// The controller for this subordinate cache
		/// </summary>
		private readonly ClientData clientData;

		/// <summary>
		/// The maximum files in cache configuration
		/// </summary>
		private int maximumFilesInCache = BundleConstants.MAXIMUM_FILES_IN_CACHE_DEFAULT;

	    /// <summary>
	    /// The minimum bundle size configuration
	    /// </summary>
	    private int minimumEntriesInCacheFile = BundleConstants.MINIMUM_BUNDLE_SIZE_DEFAULT;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDataCaching"/> class.
        /// </summary>
        /// <param name="controller">The controller that is associated with this cache</param>
		public ClientDataCaching(ClientData controller)
			: base(controller)
		{
		    this.clientData = controller;
		}

        /// <summary>
        /// Gets the maximum bundles in cache, this is derived from the maximum cache size either set by the client 
        /// directly or via over the air logs configuration.
        /// </summary>
        [IgnoreDataMember]
	    public int MaximumBundlesInCache
	    {
	        get
	        {
	            lock (ControllerLock)
	            {
                    LoggingManager.InfoEntry(LogCategory.ClientData);

	                // This starts from the client value, which the setter keeps between 1 and 50.
	                var maximumBundlesInCache = this.ClientMaximumBundlesInCache;

	                var overTheAirMaximumCacheSize = this.clientData.OverTheAirConfig.MaximumCacheSize;
	                // A server value of zero or less means no override, so the client's own limit
	                // is returned.
	                if (overTheAirMaximumCacheSize > 0)
	                {
                        LoggingManager.Info(LogCategory.ClientData, "OTA max cache size: {0}", overTheAirMaximumCacheSize);

	                    // Each bundle is budgeted at a fifth of the minimum bundle size, so the
	                    // OTA cache size is divided by that share and the result is cut toward
	                    // zero. For example, a cache size of 100 with a bundle size of 10 gives
	                    // 100 / 2 = 50 bundles. A bundle size of 3 gives 100 / 0.6 = 166.67, which
	                    // becomes 166. The result is not held to the 1 to 50 range that the client
	                    // setter enforces.
	                    maximumBundlesInCache = (int) (overTheAirMaximumCacheSize/(this.MinimumBundleSize*BundleConstants.SINGLE_EVENT_SIZE));
	                }

                    LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", maximumBundlesInCache);
	                return maximumBundlesInCache;
	            }
	        }
	    }

        /// <summary>
        /// Gets the minimum bundle size, this is derived from the minimum bundle size either set by the client 
        /// directly or via over the air logs configuration.
        /// </summary>
        [IgnoreDataMemberAttribute]
	    public int MinimumBundleSize
	    {
	        get
	        {
	            LoggingManager.InfoEntry(LogCategory.ClientData);

	            // This starts from the client value, which the setter keeps between 1 and 100.
	            var bundleSize = this.ClientMinimumBundleSize;

	            var overTheAirMinimumBundleSize = this.clientData.OverTheAirConfig.MinimumBundleSize;
	            // Only a positive server value replaces the client value. Because of this, the
	            // result is never below 1 and can be used as a divisor.
	            if (overTheAirMinimumBundleSize > 0)
	            {
                    LoggingManager.Info(LogCategory.ClientData, "OTA min bundle size: {0}", overTheAirMinimumBundleSize);

	                bundleSize = overTheAirMinimumBundleSize;
	            }

                LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", bundleSize);
	            return bundleSize;
	        }
	    }

	    /// <summary>
        /// Gets or sets the maximum number of files that will be kept in memory, any more will cause the oldest 
        /// file to be deleted.
        /// </summary>
        [DataMember]
        public int ClientMaximumBundlesInCache
        {
            get
            {
                LoggingManager.InfoEntry(LogCategory.ClientData);

                lock (ControllerLock)
                {
                    var maximumCacheFiles = this.maximumFilesInCache;
                    LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", maximumCacheFiles);
                    return maximumCacheFiles;
                }
            }

            set
            {
                LoggingManager.InfoEntry(LogCategory.ClientData);

                lock (ControllerLock)
                {
                    // The accepted range is 1 to 50 inclusive. Anything outside it throws and
                    // leaves the stored value unchanged.
                    if (value >= BundleConstants.MINIMUM_FILES_IN_CACHE && value <= BundleConstants.MAXIMUM_FILES_IN_CACHE)
                    {
                        this.maximumFilesInCache = value;
                    }
                    else
                    {
                        throw new System.ArgumentOutOfRangeException("MaximumBundlesInCache");
                    }
                }

                LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", this.maximumFilesInCache);
            }
        }

        /// <summary>
        /// Gets or sets the minimum number of entries in a cached file before the file will be automatically set to be 
        /// uploaded to the server.
        /// </summary>
        [DataMember]
        public int ClientMinimumBundleSize
        {
            get
            {
                LoggingManager.InfoEntry(LogCategory.ClientData);

                lock (ControllerLock)
                {
                    var minimumCacheEntries = this.minimumEntriesInCacheFile;
                    LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", minimumCacheEntries);
                    return minimumCacheEntries;
                }
            }

            set
            {
                LoggingManager.InfoEntry(LogCategory.ClientData);

                lock (ControllerLock)
                {
                    // The accepted range is 1 to 100 inclusive. Because zero is rejected,
                    // MinimumBundleSize can always be used as a divisor.
                    if (value >= BundleConstants.MINIMUM_BUNDLE_SIZE && value <= BundleConstants.MAXIMUM_BUNDLE_SIZE)
                    {
                        this.minimumEntriesInCacheFile = value;
                    }
                    else
                    {
                        throw new System.ArgumentOutOfRangeException("MinimumBundleSize");
                    }
                }

                LoggingManager.InfoExit(LogCategory.ClientData, "size: {0}", this.minimumEntriesInCacheFile);
            }
        }
    }
}
