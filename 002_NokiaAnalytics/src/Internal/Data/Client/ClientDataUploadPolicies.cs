using System;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.Client
{
    /// <summary>
    ///     This class represents state and behaviors that handle the policies for sending/uploading data.
    /// </summary>
    [DataContract]
    internal class ClientDataUploadPolicies : DataSubordinate
    {
        internal enum UploadInitiationStatus
        {
            OkToSend = 0,
            NoNetwork = -1,
            OTAConfigRequestNeeded = -2,
            TooSoonToUpload = -3,
            KillSwitchEnabled = -4,
            NothingToUpload = -5,
            SendInProgress = -6
        }

        #region Fields

        /// <summary>
        ///     A reference to the client data controller.
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        ///     Indicates whether or not a network request is currently in progress.
        /// </summary>
        private bool isSendInProgress;

        /// <summary>
        ///     The earliest date and time when a network request will be allowed.
        /// </summary>
        private DateTime earliestTimeWhenNetworkRequestAllowed = DateTime.MinValue;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ClientDataUploadPolicies" /> class.
        /// </summary>
        /// <param name="controller">The global ClientData controller object containing pointers to all subordinate objects</param>
        public ClientDataUploadPolicies(ClientData controller)
            : base(controller)
        {
            // The controller gives access to the data cache, counters and OTA configuration that
            // the upload rules depend on.
            this.clientData = controller;
        }

        #endregion Constructors

        #region Members

        /// <summary>
        ///     Checks if upload can be initiated.
        /// </summary>
        public UploadInitiationStatus CheckUploadInitiationRules()
        {
            // The checks run in priority order and the first failure wins: an upload in progress,
            // then nothing to send, no network, an OTA request needed, too soon to upload, and
            // finally the kill switch.
            var result = UploadInitiationStatus.OkToSend;

            lock (ControllerLock)
            {
                if (this.IsSendInProgress)
                {
                    // Only one network request at a time!
                    result = UploadInitiationStatus.SendInProgress;
                }
                else
                {
                    // An empty cache still allows an upload when the counters report they are due
                    // to be sent.
                    int fileCount = this.clientData.DataCache.FileCount;
                    bool isTransientCounterDataTimeToSend = this.clientData.Counters.IsAppropriateToSend;

                    // If we have any data to upload or if we have any counter logs to send...
                    if (fileCount > 0 || isTransientCounterDataTimeToSend)
                    {
                        bool isNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();

                        if (!isNetworkAvailable)
                        {
                            // Device network access is required before continuing...
                            result = UploadInitiationStatus.NoNetwork;
                        }
                        else if (clientData.OverTheAirConfig.IsConfigRequestNeeded)
                        {
                            // OTA request is required before continuing...
                            result = UploadInitiationStatus.OTAConfigRequestNeeded;
                        }
                        else if (clientData.UploadPolicies.IsTooSoonToUpload)
                        {
                            // Too soon to upload...
                            result = UploadInitiationStatus.TooSoonToUpload;
                        }
                        else if (clientData.OverTheAirConfig.IsKillSwitchEnabled)
                        {
                            // Kill switch is On...
                            result = UploadInitiationStatus.KillSwitchEnabled;
                        }
                    }
                    else
                    {
                        // Nothing to upload...
                        result = UploadInitiationStatus.NothingToUpload;
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///     Executed when a network request is beginning.
        /// </summary>
        public void HandleNetworkAccessBeginning()
        {
            lock (ControllerLock)
            {
                this.IsSendInProgress = true;
            }
        }

        /// <summary>
        ///     Executed when a network request is ending.
        /// </summary>
        public void HandleNetworkAccessEnding()
        {
            lock (ControllerLock)
            {
                this.IsSendInProgress = false;
            }
        }

        /// <summary>
        ///     Record the upload initiated so that there will be a dampening effect until the next wake up
        /// </summary>
        public void RecordUploadInitiation()
        {
            lock (ControllerLock)
            {
                var now = DateTime.UtcNow;
                // The value is a TimeSpan, despite its name. For example, an interval of 6 hours
                // starting at 10:00 UTC stores 16:00 UTC.
                var hours = this.clientData.OverTheAirConfig.MinimumTimeIntervalBetweenUploads;
                var result = now.Add(hours);

                this.EarliestTimeWhenNetworkRequestAllowed = result;
            }
        }

        #endregion Members

        #region Properties

        /// <summary>
        ///     Gets or sets a flag indicating whether or not a send operation is currently in progress.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSendInProgress
        {
            get
            {
                var result = false;

                lock (ControllerLock)
                {
                    result = this.isSendInProgress;
                }

                return result;
            }
            set
            {
                lock (ControllerLock)
                {
                    this.isSendInProgress = value;
                }
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether or not it's too soon to ask for upload a subsequent time.
        /// </summary>
        [IgnoreDataMember]
        public bool IsTooSoonToUpload
        {
            get
            {
                // This getter reads the backing field directly, outside the lock, and never uses
                // the local variable earliest.
                bool result = true;
                DateTime now = DateTime.UtcNow;
                var earliest = this.EarliestTimeWhenNetworkRequestAllowed;

                // The MinValue sentinel means no upload has been recorded yet, so an upload is
                // allowed immediately.
                if (earliestTimeWhenNetworkRequestAllowed == DateTime.MinValue)
                {
                    // No upload has been recorded yet...
                    result = false;
                }
                else
                {
                    // Too soon while the earliest allowed time has not yet passed...
                    result = now <= earliestTimeWhenNetworkRequestAllowed;
                }

                return result;
            }
        }

        /// <summary>
        ///     Gets or sets the earliest date and time when a network request will be allowed.
        /// </summary>
        [DataMember]
        public DateTime EarliestTimeWhenNetworkRequestAllowed
        {
            get
            {
                var result = DateTime.MinValue;

                lock (ControllerLock)
                {
                    result = this.earliestTimeWhenNetworkRequestAllowed;
                }

                return result;
            }
            set
            {
                lock (ControllerLock)
                {
                    this.earliestTimeWhenNetworkRequestAllowed = value;
                }
            }
        }
        #endregion Properties
    }
}
