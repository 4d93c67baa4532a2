/*
 * Owns the OEM settings and the store that persists them; the inherited controller lock keeps test
 * resets, saves and loads from overlapping each other or settings writes.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Data.OEM
{
    [DataContract]
    class OEMData : DataController
    {
        /// <summary>
        /// Swaps in a new settings instance with an empty publisher host id; the store still refers
        /// to this controller.
        /// </summary>
        public override void ClearForTestCode()
        {
            lock (Lock)
            {
                this.settings = new OEMSettings(this);
            }
        }
        private OEMSettings settings;

        private readonly AnalyticsOEMSettingsStore oemSettingsStorage;

        /// <summary>
        /// Settings are created first, then the store is given this controller, and Load runs last,
        /// so construction ends with whatever the store loads.
        /// </summary>
        public OEMData()
        {
            settings = new OEMSettings(this);
            oemSettingsStorage = new AnalyticsOEMSettingsStore(this);
            Load();
        }

        public void Save()
        {
            lock (Lock)
            {
                oemSettingsStorage.Save();
            }
        }

        public void Load()
        {
            lock (Lock)
            {
                oemSettingsStorage.Load();
            }
        }

        #region Object Properties

        [DataMember]
        public OEMSettings Settings
        {
            get
            {
                return settings;
            }
        }
        #endregion // Object Properties
    }  // class OEMData
}  // namespace Nokia.Analytics.Internal.Data.OEM
