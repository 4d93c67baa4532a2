/*
 * Keeps a client's API-set anonymous flag and combines it with the over-the-air config to decide
 * whether the client is anonymous. Every read and write takes ControllerLock, which is the Lock of
 * the owning ClientData passed to the constructor.
 */
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
    [DataContract]
    internal class ClientDataAnonymousConfig : DataSubordinate
    {
        #region Member Fields
        /// <summary>
        /// The controlling object
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        /// The OTA config object
        /// </summary>
        private readonly ClientDataOverTheAirConfig overTheAirConfig;

        /// <summary>
        /// Whether or not anonymous mode is enabled via the API
        /// </summary>
        private bool anonymousModeViaApi;
        #endregion



        #region Constructor
        public ClientDataAnonymousConfig(ClientData controller)
            : base(controller)
        {
            this.clientData = controller;
            // The over-the-air config is captured once here, so the controller must already expose
            // OverTheAirConfig when this object is constructed.
            this.overTheAirConfig = controller.OverTheAirConfig;
        }
        #endregion

        #region Queries
        [IgnoreDataMember]
        public bool IsAnonymous
        {
            get
            {
                bool anonymous;
                lock (ControllerLock)
                {
                    // True when either source enables anonymity, so neither source can turn off
                    // anonymity that the other one turns on. C# lock is reentrant, so taking
                    // ControllerLock again inside IsAnonymousViaApi does not deadlock.
                    anonymous = (IsAnonymousViaApi || overTheAirConfig.IsAnonymous);
                }
                return anonymous;
            }
        }

        /// <summary>
        /// Only this API flag is serialized; IsAnonymous is derived from it and is excluded by
        /// IgnoreDataMember.
        /// </summary>
        [DataMember]
        public bool IsAnonymousViaApi
        {
            get
            {
                bool onViaApi;
                lock (ControllerLock)
                {
                    onViaApi = this.anonymousModeViaApi;
                }
                return onViaApi;
            }

            set
            {
                lock (ControllerLock)
                {
                    this.anonymousModeViaApi = value;
                }
            }
        }
        #endregion
    }
}
