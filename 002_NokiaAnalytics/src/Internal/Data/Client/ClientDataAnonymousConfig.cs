using Nokia.Analytics.Internal.Data.Framework;
using System.Runtime.Serialization;

namespace Nokia.Analytics.Internal.Data.Client
{
    /// <summary>
    /// This class is responsible for contolling the anonymous saving with client model
    /// </summary>
    [DataContract]
    class ClientDataAnonymousConfig : DataSubordinate
    {
        #region Fields

        /// <summary>
        /// Private reference to the <code>ClientData</code> controller.
        /// </summary>
        private readonly ClientData clientData;

        /// <summary>
        /// Private reference to the <code>ClientDataOverTheAirConfig</code> controller.
        /// </summary>
        private readonly ClientDataOverTheAirConfig overTheAirConfig;

        /// <summary>
        /// Private flag to indicate if the SDK is running in anonymous mode via Nokia Analytics API.
        /// </summary>
        private bool anonymousModeViaApi;

        #endregion

        /// <summary>
        /// Keeps both the controller and its over-the-air config, so the controller's
        /// OverTheAirConfig must already be set when this runs.
        /// </summary>
        public ClientDataAnonymousConfig(ClientData controller)
            : base(controller)
        {
            this.clientData = controller;
            this.overTheAirConfig = controller.OverTheAirConfig;
            this.anonymousModeViaApi = false;
        }

        #region Properties

        [IgnoreDataMember]
        public bool IsAnonymous
        {
            // Anonymous if either source asks for it: the API flag cannot turn off anonymity that
            // the over-the-air config requires.
            get { lock (this.ControllerLock) { return this.IsAnonymousViaApi || this.overTheAirConfig.IsAnonymous; } }
        }

        /// <summary>
        /// Only the API flag is persisted; the combined value is recomputed from the over-the-air
        /// config on every read.
        /// </summary>
        [DataMember]
        public bool IsAnonymousViaApi
        {
            get { lock (this.ControllerLock) { return this.anonymousModeViaApi; } }
            set { lock (this.ControllerLock) { this.anonymousModeViaApi = value; } }
        }

        #endregion
    }
}
