/*
 * Holds the app-wide analytics values that are serialized as a data contract: the application's
 * language, the analytics version string and the app's own consent status. Each property reads and
 * writes its backing field under the lock supplied by the owning controller, so threads sharing
 * that controller see consistent values.
 */
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using System.IO.IsolatedStorage;

namespace Nokia.InAppAnalytics.Internal.Data.Global
{
    [DataContract]
    internal class GlobalDataPersistent : DataSubordinate
    {
        /// <summary>
        /// Empty rather than null until set, so readers get a non-null string unless null is
        /// assigned.
        /// </summary>
        private string appLanguage = string.Empty;
        private string apiVersion = string.Empty;
        /// <summary>
        /// Starts as opted in, and the constructor sets the same value again through the locked
        /// property.
        /// </summary>
        private AnalyticsConsentStatus consentStatus = AnalyticsConsentStatus.OptedIn;

        public GlobalDataPersistent(DataController controller)
            : base(controller)
        {
            this.ApplicationSpecificConsentStatus = AnalyticsConsentStatus.OptedIn;
        }

        /// <summary>
        /// Only members marked DataMember take part in serialization, and the backing fields
        /// themselves are not marked.
        /// </summary>
        [DataMember]
        public string ApplicationLanguage
        {
            get
            {
                lock (this.ControllerLock)
                {
                    return this.appLanguage;
                }
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.appLanguage = value;
                }
            }
        }

        [DataMember]
        public string AnalyticsVersion
        {
            get
            {
                lock (this.ControllerLock)
                {
                    return this.apiVersion;
                }
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.apiVersion = value;
                }
            }
        }

        [DataMember]
        public AnalyticsConsentStatus ApplicationSpecificConsentStatus
        {
            get
            {
                lock (this.ControllerLock)
                {
                    return this.consentStatus;
                }
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.consentStatus = value;
                }
            }
        }
    }
}
