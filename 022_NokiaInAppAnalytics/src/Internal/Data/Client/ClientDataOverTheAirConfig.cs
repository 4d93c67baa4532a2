using System;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
	using System.Runtime.Serialization;

    /// <summary>
    /// The over the air configuration object model
    /// </summary>
	[DataContract]
	internal class ClientDataOverTheAirConfig : DataSubordinate
	{
        #region Constants

        /// <summary>
        /// The frequency capping value at or below which this configuration object reports frequency capping as disabled.
        /// </summary>
        private const int FREQUENCY_CAPPING_DISABLED_VALUE = 1;

        #endregion

        #region Fields

        /// <summary>
        /// A reference to the data object that was passed via the constructor
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        /// Whether the configuration is being loaded from the server
        /// </summary>
        private bool isCCSRequestInProgress;

        /// <summary>
        /// Whether the configuration has already been read during this session. We won't continually re-request because 
        /// it takes a while and the data upload channel is blocked whilst loading. If the app is restarted then this is 
        /// cleared and the data precache controller will initiate a request if needed.
        /// </summary>
        private bool hasOverTheAirConfigBeenRequestedInThisSession;

	    /// <summary>
        /// A cached copy of the time that the configuration expires. After this time a new configuration request will 
        /// be initiated. If this is <see cref="DateTime.MinValue"/> then the config should be loaded via the CCS servers 
        /// as soon as possible.
        /// </summary>
        private DateTime ccsExprirationTime = DateTime.MinValue;

        /// <summary>
        /// Records the last time that the client successfully contacted the OTA CCS servers and retrieved the config.
        /// </summary>
        private DateTime lastOTAConfigRequestTime = DateTime.MinValue;

        /// <summary>
        /// The JSON envelope object that contains the settings.
        /// </summary>
        private JSONCCSEnvelope ccsSettings = new JSONCCSEnvelope();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDataOverTheAirConfig"/> class.
        /// </summary>
        /// <param name="controller">The <see cref="ClientData"/> object</param>
		public ClientDataOverTheAirConfig(ClientData controller)
			: base(controller)
		{
		    this.clientData = controller;
		}

        #endregion

        #region Initiators

        /// <summary>
        /// Handles the event within the target application when an in-app analytics request for over-the-air 
        /// configuration has been initiated and related flags set.
        /// </summary>
        public void HandleOTAConfigRequestInitiated()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            lock (ControllerLock)
            {
                // All three flags are set under one lock, so readers never see a request in
                // progress without the session flag or the timestamp.
                this.HasOTAConfigBeenRequestedInThisSession = true;
                this.IsConfigRequestInProgress = true;
                // This timestamp is what InvalidateConfigIf24HoursHaveElapsed measures against.
                this.TimestampOfPreviousOTARequest = DateTime.UtcNow;
            }

            LoggingManager.InfoExit(LogCategory.OTAConfig);
        }

        /// <summary>
        /// Handles the event or over-the-air config request being complete and whether is was a success or failure
        /// </summary>
        /// <param name="wasSuccessful">An indicator as to whether the config download was successful or not.</param>
        public void HandleOTAConfigRequestComplete(bool wasSuccessful)
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            this.IsConfigRequestInProgress = false;

            LoggingManager.InfoExit(LogCategory.OTAConfig);
        }

        /// <summary>
        /// Handles the event within the target application when an in-app analytics over-the-air configuration 
        /// contact should be prepared
        /// </summary>
        public void HandleAppDeactivated()
        {
            // Clearing this lets IsConfigRequestNeeded ask again after deactivation, once the
            // expiry time has passed.
            this.HasOTAConfigBeenRequestedInThisSession = false;
        }

        #endregion Initiators

        #region Methods
        /// <summary>
        /// Update internal data object from Server response.
        /// Log the information to highlight the update
        /// </summary>
        /// <param name="config">CCS configuration</param>
	    public void UpdateConfigurationFromServerResponse(string config)
	    {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            lock (ControllerLock)
            {
                // The envelope is updated before the expiry and cache limits are computed, because
                // both read values from the new response.
                this.ccsSettings.UpdateConfigurationFromServerResponse(config);

                // Get current time
                var currentTime = DateTime.UtcNow;

                // Calculate the time will the config expire, add on the expiration time in the reply to it
                this.ExprirationTime = currentTime.AddMinutes(ccsSettings.Server.Expiration);

                // Synchronize the MaxFileCount of Configuration and the MaximumBundleInCache of Caching
                this.clientData.DataCache.Configuration.MaxFileCount = clientData.Caching.MaximumBundlesInCache;

                // Save the configuration locally
                this.clientData.Save();

                LoggingManager.Info(LogCategory.OTAConfig, "expiration:          {0}", this.ExprirationTime.ToString());
                LoggingManager.Info(LogCategory.OTAConfig, "server url:          {0}", this.BackendUri != null ? this.BackendUri.ToString() : "N/A");
                LoggingManager.Info(LogCategory.OTAConfig, "kill switch enabled: {0}", this.IsKillSwitchEnabled);
            }

            LoggingManager.InfoExit(LogCategory.OTAConfig);
	    }
        /// <summary>
        /// Check if 24 hours have been elapsed since last CCS request, if it is, then set config to expire
        /// </summary>
        public void InvalidateConfigIf24HoursHaveElapsed()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            lock (ControllerLock)
            {
                // Once more than 24 hours have passed since the last request, the config expires
                // whatever expiry time the server sent. The starting value of DateTime.MinValue
                // counts as elapsed.
                if (this.TimestampOfPreviousOTARequest.AddHours(24) < DateTime.UtcNow)
                {
                    LoggingManager.Info(LogCategory.OTAConfig, "Expiring OTA config...");

                    this.SetExpired();
                }
            }

            LoggingManager.InfoExit(LogCategory.OTAConfig);
        }
        /// <summary>
        /// Set config to expired, that this current session has not requested CCS config
        /// </summary>
        public void SetExpired()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            lock (ControllerLock)
            {
                // MinValue is earlier than any current time, and the session flag is cleared as
                // well. Together these make IsConfigRequestNeeded true.
                this.ExprirationTime = DateTime.MinValue;
                this.HasOTAConfigBeenRequestedInThisSession = false;
            }

            LoggingManager.InfoExit(LogCategory.OTAConfig);
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the server back end url that the config is pointing to
        /// </summary>
        [IgnoreDataMember]
        public Uri BackendUri
        {
            get
            {
                lock (ControllerLock)
                {
                    Uri uri = null;
                    var stringUri = this.ccsSettings.Server.URL;
                    // An empty or missing URL gives null rather than an exception. A non-empty URL
                    // that is malformed makes the Uri constructor throw.
                    if (!string.IsNullOrEmpty(stringUri))
                    {
                        uri = new Uri(stringUri);
                    }
                    return uri;
                }
            }
        }

        /// <summary>
        /// Gets the maximum size of the cache as specified in the last update from the CCS servers
        /// </summary>
        [IgnoreDataMember]
        public int MaximumCacheSize
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsSettings.Storage.MaximumCacheSize;
                }
            }
        }

        /// <summary>
        /// Gets the minimum size of the bundle as specified in the last update from the CCS servers
        /// </summary>
        [IgnoreDataMember]
        public int MinimumBundleSize
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsSettings.Storage.MinimumBundleSize;
                }
            }
        }

        /// <summary>
        /// Gets the time delay between uploads as specified in the last update from the CCS servers
        /// </summary>
        [IgnoreDataMember]
        public int FrequencyCapping
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsSettings.Logging.FrequencyCapping;
                }
            }
        }

        /// <summary>
        /// Gets whether frequency capping is actually enabled. The use of this helper property makes the logic behind 
        /// the client calculations a little clearer to the reader.
        /// </summary>
        [IgnoreDataMember]
        public bool IsFrequencyCappingEnabled
        {
            get
            {
                // This compares against FREQUENCY_CAPPING_DISABLED_VALUE; values at or below it
                // count as disabled.
                return this.FrequencyCapping > FREQUENCY_CAPPING_DISABLED_VALUE;
            }
        }

        /// <summary>
        /// Gets whether all messages need to be anonymized. This overrides the <see cref="SubscriptionFlags.Policy.Anonymous"/> setting.
        /// </summary>
        [IgnoreDataMember]
        public bool IsAnonymous
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsSettings.Logging.AlwaysAnonymous;
                }
            }
        }

        /// <summary>
        /// Gets the minimum time between uploads, built from the minimum sending interval in hours, this is a convenience method.
        /// </summary>
        [IgnoreDataMember]
        public TimeSpan MinimumTimeIntervalBetweenUploads
        {
            get
            {
                lock (ControllerLock)
                {
                    var hours = this.ccsSettings.Storage.MinimumSendingInterval;

                    // The interval is read as whole hours. For example, 6 gives a span of 6:00:00.
                    var minimumTimeSpan = new TimeSpan(hours, 0, 0);

                    return minimumTimeSpan;
                }
            }
        }

        /// <summary>
        /// Gets whether the entire OTA configuration has been killed
        /// </summary>
        [IgnoreDataMember]
        public bool IsKillSwitchEnabled
        {
            get
            {
                lock (ControllerLock)
                {
                    // The kill switch is on exactly when the server URL is null or empty, which is
                    // also when BackendUri is null.
                    return string.IsNullOrEmpty(this.ccsSettings.Server.URL);
                }
            }
        }

        /// <summary>
        /// Gets the policy stating whether event logging is supported.
        /// </summary>
        [IgnoreDataMember]
        public bool IsEventLoggingSupportEnabled
        {
            get
            {
                bool isSupported = false;
                lock (ControllerLock)
                {
                    // Raw and Both allow event logging. Every other policy leaves it off.
                    switch (this.ccsSettings.Logging.Policy)
                    {
                        case JSONCCSLogging.LoggingPolicies.Raw:
                        case JSONCCSLogging.LoggingPolicies.Both:
                            isSupported = true;
                            break;
                    }
                }
                return isSupported;
            }
        }

        /// <summary>
        /// Gets the policy stating whether counters are supported.
        /// </summary>
        [IgnoreDataMember]
        public bool IsCounterSupportEnabled
        {
            get
            {
                bool isSupported = false;
                lock (ControllerLock)
                {
                    // Counters and Both allow counters. Every other policy leaves them off.
                    switch (this.ccsSettings.Logging.Policy)
                    {
                        case JSONCCSLogging.LoggingPolicies.Counters:
                        case JSONCCSLogging.LoggingPolicies.Both:
                            isSupported = true;
                            break;
                    }
                }
                return isSupported;
            }
        }

        /// <summary>
        /// Gets a flag specifying whether over the air configuration should be considered for reload from the CCS servers.
        /// </summary>
        [IgnoreDataMember]
	    public bool IsConfigRequestNeeded
	    {
            get
            {
                lock (ControllerLock)
                {
                    // The first clause is true only when the URL is empty but the kill switch is
                    // off. The second asks again after expiry, at most once per session.
                    return (this.BackendUri == null && !this.IsKillSwitchEnabled) 
                        || (this.ExprirationTime < DateTime.UtcNow && !this.HasOTAConfigBeenRequestedInThisSession);
                }
            }
	    }

	    /// <summary>
        /// Gets or sets a flag specifying whether the over the air configuration is actually in the middle of a 
        /// request to the server.
        /// </summary>
        [IgnoreDataMember]
        public bool IsConfigRequestInProgress
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.isCCSRequestInProgress;
                }
            }

            set
            {
                lock (ControllerLock)
                {
                    this.isCCSRequestInProgress = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether over the air configuration has already be loaded this session.
        /// </summary>
        [IgnoreDataMember]
        public bool HasOTAConfigBeenRequestedInThisSession
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.hasOverTheAirConfigBeenRequestedInThisSession;
                }
            }

            set
            {
                lock (ControllerLock)
                {
                    this.hasOverTheAirConfigBeenRequestedInThisSession = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the last time this client successfully contacted the OTA servers
        /// </summary>
	    [DataMember]
	    public DateTime TimestampOfPreviousOTARequest
	    {
	        get
	        {
                lock (ControllerLock)
                {
                    return this.lastOTAConfigRequestTime;
                }
	        }

	        set
	        {
                lock (ControllerLock)
                {
                    this.lastOTAConfigRequestTime = value;
                }
	        }
	    }

        /// <summary>
        /// Gets or sets the expiration time for the currently configured settings, if this is DateTimeMinValue then 
        /// a new request should be made to the OTA CCS servers. Otherwise if this has passed then the next 
        /// communication should be made to the OTA CCS servers to retrieve new configuration.
        /// </summary>
        [DataMember]
        public DateTime ExprirationTime
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsExprirationTime;
                }
            }

            set
            {
                lock (ControllerLock)
                {
                    this.ccsExprirationTime = value;
                }
            }
        }

	    /// <summary>
        /// Gets or sets the raw OTA configuration settings (friend access only to allow for client data to access this).
        /// </summary>
        [DataMember]
        public JSONCCSEnvelope RawSettings
        {
            get
            {
                lock (ControllerLock)
                {
                    return this.ccsSettings;
                }
            }

	        set
	        {
	            lock (ControllerLock)
	            {
	                this.ccsSettings = value;
	            }
	        }
        }

        /// <summary>
        /// Gets the settings that have been delivered via OTA configuration (settings do not become active until a restart of the client data).
        /// </summary>
        private JSONCCSEnvelope Settings
        {
            get
            {
                lock (ControllerLock)
                {
                    // This replaces a null envelope, for example one set through RawSettings, with
                    // an empty one.
                    if (this.ccsSettings == null)
                    {
                        this.ccsSettings = new JSONCCSEnvelope();
                    }
                    return this.ccsSettings;
                }
            }
        }

        #endregion
    }
}
