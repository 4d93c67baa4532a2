using System;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.Client
{
    /// <summary>
    ///     This class represents state and behaviors that relate to OTA configurations received from CCS.
    /// </summary>
    [DataContract]
    internal class ClientDataOverTheAirConfig : DataSubordinate
    {
        #region Constants

        /// <summary>
        ///     The frequency capping value at or below which frequency capping is considered disabled.
        /// </summary>
        private const int FREQUENCY_CAPPING_DISABLED_VALUE = 1;

        #endregion Constants

        #region Fields

        /// <summary>
        ///     Reference to the client data.
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        ///     Indicates whether or not a OTA config request is currently in progress.
        /// </summary>
        private bool isCCSRequestInProgress;

        /// <summary>
        ///     Records whether or not this OTA Configuration has been requested in this session
        /// </summary>
        private bool hasOverTheAirConfigBeenRequestedInThisSession;

        /// <summary>
        ///     Expriration time of the flow (overall)
        /// </summary>
        private DateTime ccsExprirationTime = DateTime.MinValue;

        /// <summary>
        ///     Last time an OTA configuration request was initiated
        /// </summary>
        private DateTime lastOTAConfigRequestTime = DateTime.MinValue;

        /// <summary>
        ///     OTA Configuration object.
        /// </summary>
        private JSONCCSEnvelope ccsSettings = new JSONCCSEnvelope();

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ClientDataOverTheAirConfig" /> class.
        /// </summary>
        /// <param name="controller">The global ClientData controller object containing pointers to all subordinate objects</param>
        public ClientDataOverTheAirConfig(ClientData controller)
            : base(controller)
        {
            // The controller is kept so server settings can be pushed into the data cache
            // configuration and persisted with Save.
            this.clientData = controller;
        }

        #endregion Constructors

        #region Members

        /// <summary>
        ///     Executed when a new OTA Configuration request is initiated.
        /// </summary>
        public void HandleOTAConfigRequestInitiated()
        {
            // All three flags change under one lock, so a reader never sees the request marked in
            // progress without its session flag and timestamp.
            lock (ControllerLock)
            {
                this.HasOTAConfigBeenRequestedInThisSession = true;
                this.IsConfigRequestInProgress = true;
                // This timestamp drives InvalidateConfigIf24HoursHaveElapsed, so it is set when
                // the request starts, not when it completes.
                this.TimestampOfPreviousOTARequest = DateTime.UtcNow;
            }
        }

        /// <summary>
        ///     Executed when the OTA Configuration has been retrieved from CCS.
        /// </summary>
        public void HandleOTAConfigRequestComplete(bool wasSuccessful)
        {
            // The flag is cleared whether or not the request succeeded; a failed request leaves
            // ExprirationTime unchanged, so IsConfigRequestNeeded can become true again after the
            // next deactivation or SetExpired.
            this.IsConfigRequestInProgress = false;
        }

        /// <summary>
        ///     Executed when the app is deactivated, so that a new OTA request can be attempted when next activated.
        /// </summary>
        public void HandleAppDeactivated()
        {
            // This will permit another transaction as soon as app is re-awakened...
            this.HasOTAConfigBeenRequestedInThisSession = false;
        }

        /// <summary>
        ///     Processes the specified OTA configuration and updates the running configuration
        /// </summary>
        /// <param name="config">The overall OTA configuration</param>
        public void UpdateConfigurationFromServerResponse(string config)
        {
            // The whole update runs under one lock so readers never see new settings paired with
            // an old expiry or an unsaved cache limit.
            lock (ControllerLock)
            {
                // The settings must be parsed first, because the expiry and the cache limit below
                // are read from the newly applied values.
                this.ccsSettings.UpdateConfigurationFromServerResponse(config);

                // Update the expiration time for this OTA Configuration
                this.ExprirationTime = DateTime.UtcNow.AddMinutes(this.ccsSettings.Server.Expiration);
                
                // Update the maximum file count for the local data cache from the caching settings
                this.clientData.DataCache.Configuration.MaxFileCount = this.clientData.Caching.MaximumBundlesInCache;
                
                // Save the updates
                this.clientData.Save();
            }
        }

        /// <summary>
        ///     Invalidate the current OTA Configuration if 24 hours have elapsed since the previous request.
        /// </summary>
        public void InvalidateConfigIf24HoursHaveElapsed()
        {
            lock (ControllerLock)
            {
                // The sum uses the time the previous request started, so a request that never
                // completes still ages out. With no recorded request, MinValue plus 24 hours is
                // always in the past and the configuration expires at once.
                if (this.TimestampOfPreviousOTARequest.AddHours(24) < DateTime.UtcNow)
                {
                    // SetExpired takes the same lock again; Monitor locks are re-entrant, so this
                    // call from inside the lock does not deadlock.
                    SetExpired();
                }
            }
        }

        /// <summary>
        ///     Invalidate the current OTA Configuration.
        /// </summary>
        public void SetExpired()
        {
            lock (ControllerLock)
            {
                // MinValue is always earlier than UtcNow, so the expiry half of
                // IsConfigRequestNeeded becomes true.
                this.ExprirationTime = DateTime.MinValue;
                // Clearing the session flag is required too; otherwise the expiry alone would not
                // trigger a new request within the same session.
                this.HasOTAConfigBeenRequestedInThisSession = false;
            }
        }
        
        #endregion Members

        #region Properties - Public

        /// <summary>
        ///     Gets the backend server URI from the OTA configuration.
        /// </summary>
        [IgnoreDataMember]
        public Uri BackendUri
        {
            get
            {
                lock (ControllerLock)
                {
                    Uri result = null;

                    var backendUri = this.ccsSettings.Server.URL;

                    // A null or empty URL yields null rather than an exception, and
                    // IsKillSwitchEnabled treats that same empty URL as the kill switch being on.
                    if (!string.IsNullOrEmpty(backendUri))
                    {
                        // A non-empty value that is not an absolute URI makes this constructor
                        // throw a UriFormatException to the caller.
                        result = new Uri(backendUri);
                    }

                    return result;
                }
            }
        }

        /// <summary>
        ///     Gets the maximum cache size for the local data cache.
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
        ///     Gets the minimum bundle size for the local data cache.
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
        ///     Gets the frequency capping for data.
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
        ///     Gets a value indicating whether the frequency capping is enabled.
        /// </summary>
        [IgnoreDataMember]
        public bool IsFrequencyCappingEnabled
        {
            // The test uses >, so any value of 1 or below, including 0 and negatives, counts as
            // capping disabled, as the constant's name says.
            get { return this.FrequencyCapping > FREQUENCY_CAPPING_DISABLED_VALUE; }
        }

        /// <summary>
        ///     Gets a flag indicating whether all analytics data is always anonymous on the server-side.
        /// </summary>
        [IgnoreDataMember]
        public bool IsAnonymous
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    result = this.ccsSettings.Logging.AlwaysAnonymous;
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets the minimum time interval between automated upload attempts, as handled by the Idler.
        /// </summary>
        [IgnoreDataMember]
        public TimeSpan MinimumTimeIntervalBetweenUploads
        {
            get
            {
                var minimumSendingIntervalInHours = 0;
                TimeSpan result;

                lock (ControllerLock)
                {
                    minimumSendingIntervalInHours = this.ccsSettings.Storage.MinimumSendingInterval;
                    // The server value is taken as whole hours, e.g. 6 gives 06:00:00; 0 gives
                    // TimeSpan.Zero, so RecordUploadInitiation sets no real delay.
                    result = new TimeSpan(minimumSendingIntervalInHours, 0, 0);
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether or not the kill switch is enabled.
        /// </summary>
        [IgnoreDataMember]
        public bool IsKillSwitchEnabled
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    // The server turns collection off by sending no backend URL, not through a
                    // separate flag.
                    result = string.IsNullOrEmpty(this.ccsSettings.Server.URL);
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether or not event logging is supported in the current OTA configuration.
        /// </summary>
        [IgnoreDataMember]
        public bool IsEventLoggingSupportEnabled
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    // Raw and Both turn on event logging; Counters, None and any unknown value
                    // turn it off.
                    switch (this.ccsSettings.Logging.Policy)
                    {
                        case JSONCCSLogging.LoggingPolicies.Raw:
                            result = true;
                            break;

                        case JSONCCSLogging.LoggingPolicies.Both:
                            result = true;
                            break;

                        case JSONCCSLogging.LoggingPolicies.Counters:
                            result = false;
                            break;

                        case JSONCCSLogging.LoggingPolicies.None:
                            result = false;
                            break;

                        default:
                            result = false;
                            break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether or not counters are supported in the current OTA configuration.
        /// </summary>
        [IgnoreDataMember]
        public bool IsCounterSupportEnabled
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    // Counters and Both turn on counters; Raw, None and any unknown value turn
                    // them off.
                    switch (this.ccsSettings.Logging.Policy)
                    {
                        case JSONCCSLogging.LoggingPolicies.Raw:
                            result = false;
                            break;

                        case JSONCCSLogging.LoggingPolicies.Counters:
                            result = true;
                            break;

                        case JSONCCSLogging.LoggingPolicies.Both:
                            result = true;
                            break;

                        case JSONCCSLogging.LoggingPolicies.None:
                            result = false;
                            break;

                        default:
                            result = false;
                            break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether or not an OTA configuration request is needed.
        /// </summary>
        [IgnoreDataMember]
        public bool IsConfigRequestNeeded
        {
            get
            {
                bool result = false;

                // The lock covers only the single statement that follows, which is also the only
                // thing it needs to protect.
                lock (ControllerLock)

                    result = ((this.BackendUri == null) && (!this.IsKillSwitchEnabled)) || ((this.
                        ExprirationTime < DateTime.UtcNow) && (!this.HasOTAConfigBeenRequestedInThisSession));
                return result;
            }
        }

        /// <summary>
        ///     Gets or sets a flag indicating whether or not an OTA config request is currently in progress.
        /// </summary>
        [IgnoreDataMember]
        public bool IsConfigRequestInProgress
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    result = this.isCCSRequestInProgress;
                }

                return result;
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
        /// Gets or sets a value indicating whether the OTA configuration has been requested in this session.
        /// </summary>
        [IgnoreDataMember]
        public bool HasOTAConfigBeenRequestedInThisSession
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    result = this.hasOverTheAirConfigBeenRequestedInThisSession;
                }

                return result;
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
        /// Gets or sets the timestamp of previous OTA request.
        /// </summary>
        [DataMember]
        public DateTime TimestampOfPreviousOTARequest
        {
            get
            {
                var result = DateTime.MinValue;

                lock (ControllerLock)
                {
                    result = this.lastOTAConfigRequestTime;
                }

                return result;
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
        /// Gets or sets the expiration time.
        /// </summary>
        [DataMember]
        public DateTime ExprirationTime
        {
            get
            {
                var result = DateTime.MinValue;

                lock (ControllerLock)
                {
                    result = this.ccsExprirationTime;
                }

                return result;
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
        /// Gets or sets the raw OTA JSON settings.
        /// </summary>
        [DataMember]
        public JSONCCSEnvelope RawSettings
        {
            get
            {
                JSONCCSEnvelope result = null;

                lock (ControllerLock)
                {
                    result = this.ccsSettings;
                }

                return result;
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
        ///     Gets OTA configuration.
        /// </summary>
        private JSONCCSEnvelope Settings
        {
            get
            {
                lock (ControllerLock)
                {
                    // Deserialization can leave the field null, so it is recreated lazily here.
                    // Other members use the field directly and do not get this protection.
                    if (this.ccsSettings == null)
                    {
                        this.ccsSettings = new JSONCCSEnvelope();
                    }

                    return this.ccsSettings;
                }
            }
        }

        #endregion Properties
    }
}
