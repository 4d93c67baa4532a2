/*
 * Holds the OEM publisher host id for an OEM data controller; it starts as an empty string, and
 * writes to it take the controller's shared lock.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.OEM
{
    [DataContract]
    class OEMSettings : DataSubordinate
    {
        #region Object Properties

        [DataMember]
        public String PublisherHostId
        {
            get
            {
                return this.publisherHostId;
            }

            // Taking ControllerLock makes a write wait while the controller is saving, loading or
            // resetting, since those hold the same lock.
            set
            {
                lock (ControllerLock)
                {
                    this.publisherHostId = value;
                }
            }  // set

        }  // PublisherHostId
        #endregion // Object Properties

        #region Framework Methods

        private String publisherHostId;

        public OEMSettings(OEMData controller)
            : base((DataController)controller)
        {
            this.publisherHostId = String.Empty;

        }  // OEMSettings()


        #endregion // Framework Methods

    }  // class OEMSettings

}  // namespace Nokia.Analytics.Internal.Data.OEM
