namespace Nokia.Analytics
{
    using Nokia.Analytics.Internal.Constants;
    using Nokia.Analytics.Internal.Core;
    using Nokia.Analytics.Internal.Data;
    using Nokia.Analytics.Internal.Data.Client;
    using Nokia.Analytics.Internal.Data.Framework;
    using Nokia.Analytics.Internal.Storage;

    /// <summary>
    /// Defines a set of configuration which may be used by the client, to configure communications, including, but not limited to caching, and so on.
    /// All these settings represent default values for the current instance of Nokia Analytics.
    /// They are not provided within <see cref="AnalyticsStartData"/>, because they are not supposed to change during analytics collection.
    /// </summary>
    public class AnalyticsConfigurability
    {
        /// <summary>
        /// Taken from the handle once at construction; all cache settings read and write through it
        /// under its lock.
        /// </summary>
        private readonly ClientData clientData;
        private readonly AnalyticsHandle analytics;

        /// <summary>
        /// Instantiates a new object of type <see cref="AnalyticsConfigurability"/> bound to the client data of the provided handle.
        /// </summary>
        internal AnalyticsConfigurability(AnalyticsHandle analytics)
        {
            this.analytics = analytics;
            this.clientData = analytics.Data.ClientSpecificData;

        }

        /// <summary>
        /// Gets or sets the maximum number of bundles in cache
        /// </summary>
        public int MaximumBundlesInCache
        {
            get
            {
                lock (this.clientData.Lock)
                {
                    // Reads the effective value, while the setter writes the client-requested
                    // value. The getter may therefore return something other than what was just
                    // set.
                    return this.clientData.Caching.MaximumBundlesInCache; 
                }
            }

            set
            {
                lock (this.clientData.Lock)
                {
                    this.clientData.Caching.ClientMaximumBundlesInCache = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the minmum size of the bundle, on which the Analytics flushing mechanism needs to be triggered
        /// </summary>
        public int MinimumBundleSize
        {
            get
            {
                lock (this.clientData.Lock)
                {
                    return this.clientData.Caching.MinimumBundleSize;
                }
            }

            set
            {
                lock (this.clientData.Lock)
                {
                    this.clientData.Caching.ClientMinimumBundleSize = value;
                }
            }
        }

        /// <summary>
        /// Sets up the defult ApplicationLangauge during process lifetime
        /// </summary>
        public string ApplicationLanguage
        {
            get
            {
                lock (DataManager.ProcessGlobalData.Lock)
                {
                    return DataManager.ProcessGlobalData.Persistent.ApplicationLanguage;
                }
            }

            set
            {
                bool changed = false;
                lock (DataManager.ProcessGlobalData.Lock)
                {
                    // Limited length parameter implicitly chacked up 
                    if ((value != DataManager.ProcessGlobalData.Persistent.ApplicationLanguage) && (value.Length <= ApiLimitationConstants.MAXIMUM_APP_LANGUAGE_LENGTH && value.Length >= ApiLimitationConstants.MINIMUM_APP_LANGUAGE_LENGTH))
                    {
                        changed = true;
                        DataManager.ProcessGlobalData.Persistent.ApplicationLanguage = value;
                        // Global settings are persisted inside the lock, so the stored value
                        // matches memory before anyone is notified.
                        AnalyticsSettingsStore.SaveGlobalSettings();
                    }
                }

                // Broadcast happens outside the lock, only when the value actually changed, so
                // listeners cannot deadlock on the global lock.
                if (changed)
                {
                    HandleManager.Handle.BeginBroadcastLanguageChanged(value);
                }
            }
        }
    }
}
