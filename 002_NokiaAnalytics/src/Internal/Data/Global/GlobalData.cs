using System.Runtime.Serialization;

using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Enums;


namespace Nokia.Analytics.Internal.Data.Global
{
    /// <summary>
    /// Holds state information that is common to all object that are trying to log events.  This object is serializable.
    /// </summary>
    [DataContract]
    internal class GlobalData : DataController
    {
        #region Fields
        private GlobalDataPrivacy privacy;
        private GlobalDataPersistent persistent;
        private GlobalDataIdentifiers identifiers;
        private GlobalDataApplicationInfo appInfo;
        private GlobalDataTelephony telephony;
        private readonly object dataLock;
        #endregion // Fields

        #region Constructor
        /// <summary>
        /// Sub-objects start as null and are created the first time their property is read.
        /// </summary>
        public GlobalData()
        {
            // Create the object but don't initialize anything just yet.
            this.persistent = null;
            this.identifiers = null;
            this.appInfo = null;
            this.privacy = null;
            this.telephony = null;

            this.dataLock = new object();
        }
        #endregion // Constructor

        #region Methods
        /// <summary>
        /// Replaces every sub-object with a new instance. This uses the base Lock, not dataLock, so
        /// it is not serialized against the property getters.
        /// </summary>
        public override void ClearForTestCode()
        {
            lock (this.Lock)
            {
                this.persistent = new GlobalDataPersistent(this);
                this.identifiers = new GlobalDataIdentifiers(this);
                this.appInfo = new GlobalDataApplicationInfo(this);
                this.privacy = new GlobalDataPrivacy(this);
                this.telephony = new GlobalDataTelephony(this);
            }
        }
        #endregion // Methods

        #region Properties
        /// <summary>
        /// Each getter rebuilds its sub-object if it is null, for example after deserializing saved
        /// data that lacks it, so callers never receive null. These properties have only getters.
        /// </summary>
        [DataMember]
        public GlobalDataPrivacy Privacy
        {
            get
            {
                lock (this.dataLock)
                {
                    // Protect against a null object (data recovery after hard crash)
                    if (null == this.privacy)
                    {
                        this.privacy = new GlobalDataPrivacy(this);
                    }

                    return this.privacy;
                }
            }
        }

        [DataMember]
        public GlobalDataIdentifiers Identifiers
        {
            get
            {
                lock (this.dataLock)
                {
                    // Protect against a null object (data recovery after hard crash)
                    if (null == this.identifiers)
                    {
                        this.identifiers = new GlobalDataIdentifiers(this);
                    }

                    return this.identifiers;
                }
            }
        }

        [DataMember]
        public GlobalDataPersistent Persistent
        {
            get
            {
                lock (this.dataLock)
                {
                    // Protect against a null object (data recovery after hard crash)
                    if (null == this.persistent)
                    {
                        this.persistent = new GlobalDataPersistent(this);
                    }

                    return this.persistent;
                }
            }
        }

        [DataMember]
        public GlobalDataApplicationInfo AppInfo
        {
            get
            {
                lock (this.dataLock)
                {
                    // Protect against a null object (data recovery after hard crash)
                    if (null == this.appInfo)
                    {
                        this.appInfo = new GlobalDataApplicationInfo(this);
                    }

                    return this.appInfo;
                }
            }
        }

        [DataMember]
        public GlobalDataTelephony Telephony
        {
            get
            {
                lock (this.dataLock)
                {
                    // Protect against a null object (data recovery after hard crash)
                    if (null == this.telephony)
                    {
                        this.telephony = new GlobalDataTelephony(this);
                    }

                    return this.telephony;
                }
            }
        }
        #endregion // Properties
    }
}
