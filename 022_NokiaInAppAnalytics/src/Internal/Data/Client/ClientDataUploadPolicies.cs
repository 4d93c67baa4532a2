/*
 * Decides whether cached analytics data may be uploaded now, and keeps the state behind that
 * decision: a flag for a send under way and the UTC time before which no new upload may start.
 * CheckUploadInitiationRules combines that state with the controller's data cache, event counters,
 * network availability and over-the-air configuration into one UploadInitiationStatus.
 * HandleNetworkAccessBeginning and HandleNetworkAccessEnding set and clear the in-progress flag
 * around network use. RecordUploadInitiation moves the earliest next upload time forward by the
 * configured minimum interval. The state properties lock ControllerLock with Monitor, which is
 * reentrant, so methods already holding it can still go through those properties.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;

#endregion

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
    /// <summary>
    /// Rules and logic for data-uploading.
    /// </summary>
    [DataContract]
    internal class ClientDataUploadPolicies : DataSubordinate
    {
        #region Constructors and Destructors

        /// <summary>
        /// Sets controller reference.
        /// </summary>
        /// <param name="controller">Controller.</param>
        public ClientDataUploadPolicies(ClientData controller) : base(controller)
        {
            // The controller is kept here as well as being passed to the base, because the checks
            // and every log call reach the data cache, counters, over-the-air config and Info
            // through it.
            this.clientData = controller;
        }

        #endregion Constructors and Destructors

        #region Enumerations

        /// <summary>
        /// Result from trying to figure out whether or not to start data report upload process.
        /// </summary>
        internal enum UploadInitiationStatus
        {
            /// <summary>
            /// OK to start a data send.
            /// </summary>
            OkToSend = 0,

            /// <summary>
            /// Data send not permitted because of no network.
            /// </summary>
            NoNetwork = -1,

            /// <summary>
            /// Data send not permitted, OTA config request needs to be done first.
            /// </summary>
            OTAConfigRequestNeeded = -2,

            /// <summary>
            /// Data send not permitted, too soon since last upload initiation.
            /// </summary>
            TooSoonToUpload = -3,

            /// <summary>
            /// Data send not permitted, kill switch is enabled.
            /// </summary>
            KillSwitchEnabled = -4,

            /// <summary>
            /// There is nothing to upload, no need to send anything.
            /// </summary>
            NothingToUpload = -5,

            /// <summary>
            /// Data send not allowed, there is data send going on already.
            /// </summary>
            SendInProgress = -6
        }

        #endregion Enumerations

        #region Fields

        /// <summary>
        /// Controller that owns this object; every other piece of state the checks consult comes
        /// through it.
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        /// Set true by HandleNetworkAccessBeginning and false by HandleNetworkAccessEnding; while
        /// true, CheckUploadInitiationRules answers SendInProgress. It has no DataMember, so it is
        /// not part of the serialized data.
        /// </summary>
        private bool isSendInProgress;

        /// <summary>
        /// DateTime.MinValue means no upload has been recorded yet, and IsTooSoonToUpload treats it
        /// as "never sent" rather than comparing against it.
        /// </summary>
        private DateTime earliestTimeWhenNetworkRequestAllowed = DateTime.MinValue;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets whether we're currently trying to send data.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSendInProgress
        {
            // Reads under ControllerLock; lockTaken ensures Exit runs only when Enter actually
            // succeeded.
            get
            {
                bool lockTaken = false;
                bool retVal;
                try
                {
                    System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                    retVal = this.isSendInProgress;
                }
                finally
                {
                    if(lockTaken)
                    {
                        System.Threading.Monitor.Exit(ControllerLock);
                    }
                }
                return retVal;
            }

            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                    this.isSendInProgress = value;
                }
                finally
                {
                    if(lockTaken)
                    {
                        System.Threading.Monitor.Exit(ControllerLock);
                    }
                }
                // Logging happens after the lock is released and re-reads both values through
                // their locking getters, so each value is locked separately.
                LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
            }
        }

        /// <summary>
        /// Gets whether it's OK to send now based upon rules of minimum time elapsed since last send.
        /// </summary>
        [IgnoreDataMember]
        public bool IsTooSoonToUpload
        {
            // Returns false when no upload was ever recorded; otherwise returns true until the
            // current UTC time is strictly past the stored time.
            get
            {
                bool tooSoon = true;
                DateTime utcTimeNow = DateTime.UtcNow;

                // record cannot be lock protected in this getter
                DateTime nextAllowedSendTime = this.EarliestTimeWhenNetworkRequestAllowed;
                // This compares the field directly, not the locked property, as the comment above
                // notes.
                if(this.earliestTimeWhenNetworkRequestAllowed == DateTime.MinValue)
                {
                    // Never done send so far?
                    tooSoon = false;
                }
                else
                {
                    // Are we past the minimum time when next network data send is allowed?
                    tooSoon = (utcTimeNow <= this.earliestTimeWhenNetworkRequestAllowed);
                }
                LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, tooSoon: {2}, {3}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, tooSoon, this.clientData.Info.Clone());

                return tooSoon;
            }
        }

        /// <summary>
        /// Time when next data upload attempt is allowed (UTC).
        /// </summary>
        [DataMember]
        public DateTime EarliestTimeWhenNetworkRequestAllowed
        {
            // This is the only member of the class marked DataMember, so the next allowed upload
            // time is what DataContract serialization carries; the in-progress flag is not.
            get
            {
                bool lockTaken = false;
                DateTime retVal;
                try
                {
                    System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                    retVal = this.earliestTimeWhenNetworkRequestAllowed;
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(ControllerLock);
                    }
                }
                return retVal;
            }

            // Written under the same lock as the getter; RecordUploadInitiation calls it while
            // already holding ControllerLock, which works because Monitor is reentrant.
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                    this.earliestTimeWhenNetworkRequestAllowed = value;
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(ControllerLock);
                    }
                }
                LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
            }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Check if product of required things allows an attempt to upload data from cache.
        /// </summary>
        /// <returns>Result of the check.</returns>
        public UploadInitiationStatus CheckUploadInitiationRules()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());

            // Starts as OkToSend (0); every refusal below replaces it with one of the negative
            // values, so a caller can treat any non-zero result as "do not send".
            UploadInitiationStatus retVal = UploadInitiationStatus.OkToSend;
            bool lockTaken = false;
            try
            {
                // The whole decision is taken under one hold of ControllerLock, so the in-progress
                // flag and the stored time cannot change partway through the checks.
                System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                // An ongoing send wins over everything else, even if no network is available or
                // nothing is cached.
                if(this.IsSendInProgress)
                {
                    LoggingManager.Warn("Sending underway already -> not allowing repeat send, nextReqTime: {0}, {1}", this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
                    retVal = UploadInitiationStatus.SendInProgress;
                }
                else
                {
                    // There is something to upload if at least one cache file exists or the event
                    // counters report that they are ready to send; either one alone is enough.
                    int dataFileCount = this.clientData.DataCache.FileCount;
                    bool eventCountersReady = this.clientData.Counters.IsAppropriateToSend;
                    if(dataFileCount > 0 || eventCountersReady)
                    {
                        LoggingManager.Info(LogCategory.OTAConfig, "Cache file count: {0}, counters available: {1}, {2}", dataFileCount, eventCountersReady, this.clientData.Info.Clone());
                        // From here, the first rule that fails decides the result, in this order:
                        // no network, config request needed, too soon, kill switch. For example,
                        // with no network and the kill switch on, the result is NoNetwork.
                        bool networkIsAvailable = NetworkInterface.GetIsNetworkAvailable();
                        if(!networkIsAvailable)
                        {
                            LoggingManager.Info(LogCategory.OTAConfig, "No network available -> not allowing data send");
                            retVal = UploadInitiationStatus.NoNetwork;
                        }
                        else if(this.clientData.OverTheAirConfig.IsConfigRequestNeeded)
                        {
                            LoggingManager.Info(LogCategory.OTAConfig, "Must retrieve CSS settings first -> not allowing data send (yet)");
                            retVal = UploadInitiationStatus.OTAConfigRequestNeeded;
                        }
                        else if(this.clientData.UploadPolicies.IsTooSoonToUpload)
                        {
                            LoggingManager.Info(LogCategory.OTAConfig, "Too soon since last upload request -> not allowing data send");
                            retVal = UploadInitiationStatus.TooSoonToUpload;
                        }
                        else if (this.clientData.OverTheAirConfig.IsKillSwitchEnabled)
                        {
                            LoggingManager.Info(LogCategory.OTAConfig, "Kill switch is active -> not allowing data send");
                            retVal = UploadInitiationStatus.KillSwitchEnabled;
                        }
                        else
                        {
                            // The check only reports permission; it neither sets the in-progress
                            // flag nor records the time, which HandleNetworkAccessBeginning and
                            // RecordUploadInitiation do.
                            LoggingManager.Info(LogCategory.OTAConfig, "Nothing preventing send (we have cached data or event counters to send) -> upload allowed");
                        }
                    }
                    else
                    {
                        LoggingManager.Info(LogCategory.OTAConfig, "No data/counters available -> not allowing data send");
                        retVal = UploadInitiationStatus.NothingToUpload;
                    }
                }
            }
            finally
            {
                if(lockTaken)
                {
                    System.Threading.Monitor.Exit(ControllerLock);
                }
            }
            // The exit log is written after the lock is released, so the values it shows are read
            // again through the properties.
            LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, result: {2}, {3}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, retVal, this.clientData.Info.Clone());

            return retVal;
        }

        /// <summary>
        /// Do all marking/recording needed when we're starting to use network.
        /// </summary>
        public void HandleNetworkAccessBeginning()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                // The setter takes ControllerLock again inside this block; Monitor reentrancy
                // means the thread does not block itself.
                this.IsSendInProgress = true;
            }
            finally
            {
                if(lockTaken)
                {
                    System.Threading.Monitor.Exit(ControllerLock);
                }
            }
            LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
        }

        /// <summary>
        /// Do all marking/recording needed when we're ending use network.
        /// </summary>
        public void HandleNetworkAccessEnding()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                // Clearing the flag lets the next CheckUploadInitiationRules call move past the
                // SendInProgress rule; the stored next-upload time is left unchanged.
                this.IsSendInProgress = false;
            }
            finally
            {
                if(lockTaken)
                {
                    System.Threading.Monitor.Exit(ControllerLock);
                }
            }
            LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
        }

        /// <summary>
        /// Do all marking/recording needed when we're starting data upload process.
        /// </summary>
        public void RecordUploadInitiation()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(ControllerLock, ref lockTaken);
                DateTime utcNow = DateTime.UtcNow;
                // The interval comes from the over-the-air configuration, so it is read again on
                // every call rather than cached here.
                TimeSpan minimumTimeBetweenUploads = this.clientData.OverTheAirConfig.MinimumTimeIntervalBetweenUploads;
                // Example: at 10:00:00 UTC with a 5-minute interval, the result is 10:05:00;
                // IsTooSoonToUpload then returns true through 10:05:00 inclusive. DateTime.Add
                // throws ArgumentOutOfRangeException if the sum goes past DateTime.MaxValue.
                DateTime nextUploadAttemptAllowedAt = utcNow.Add(minimumTimeBetweenUploads);
                LoggingManager.Info(LogCategory.OTAConfig, "Next allowed upload time: {0} (interval: {1})", nextUploadAttemptAllowedAt, minimumTimeBetweenUploads);
                // Assigned through the property, so the write is locked and logged; the stored
                // time is always overwritten, not extended.
                this.EarliestTimeWhenNetworkRequestAllowed = nextUploadAttemptAllowedAt;
            }
            finally
            {
                if(lockTaken)
                {
                    System.Threading.Monitor.Exit(ControllerLock);
                }
            }
            LoggingManager.InfoExit(LogCategory.OTAConfig, "isSendInProgress: {0}, nextReqTime: {1}, {2}", this.IsSendInProgress, this.EarliestTimeWhenNetworkRequestAllowed, this.clientData.Info.Clone());
        }

        #endregion Public Methods and Operators
    }
}
