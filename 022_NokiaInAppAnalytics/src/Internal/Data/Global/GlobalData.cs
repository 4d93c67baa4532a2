/*
 * Holds process-wide analytics data in three parts: persistent data, identifiers and application
 * info, each constructed with this object as its controller. Consent changes go to the persistent
 * data and then to the identifiers while the controller lock is held; application info is not
 * notified. ClearForTestCode swaps in fresh parts under the same lock.
 */
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Data.Global
{
    [DataContract]
    class GlobalData : DataController
    {
        public GlobalData()
        {
            this.persistent = new GlobalDataPersistent(this);
            this.identifiers = new GlobalDataIdentifiers(this);
			this.appInfo = new GlobalDataApplicationInfo(this);
		}

        #region Testing Methods

        /// <summary>
        /// The getters do not lock and return the current objects, so references taken before this
        /// call still point at the replaced parts.
        /// </summary>
        public override void ClearForTestCode()
        {
            lock (this.Lock)
            {
                this.persistent = new GlobalDataPersistent(this);
                this.identifiers = new GlobalDataIdentifiers(this);
				this.appInfo = new GlobalDataApplicationInfo(this);
			}
        }
        #endregion

        #region member access

        /// <summary>
        /// Only getters exist; the parts are replaced only by the constructor and ClearForTestCode.
        /// </summary>
        [DataMember]
        public GlobalDataIdentifiers Identifiers
        {
            get
            {
                return this.identifiers;
            }
        }



        [DataMember]
        public GlobalDataPersistent Persistent
        {
            get
            {
                return this.persistent;
            }
        }

        [DataMember]
		public GlobalDataApplicationInfo AppInfo
        {
            get
            {
				return appInfo;
            }
        }

        #endregion

		#region member variables
		private GlobalDataPersistent persistent;
		private GlobalDataIdentifiers identifiers;
		private GlobalDataApplicationInfo appInfo;
		#endregion

		#region Global Data & Event Handling

		public override void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus)
        {
            lock (this.Lock)
            {
                this.persistent.HandleConsentStateChanged(consentStatus);
                this.identifiers.HandleConsentStateChanged(consentStatus);
            }
        }

        #endregion
    }
}
