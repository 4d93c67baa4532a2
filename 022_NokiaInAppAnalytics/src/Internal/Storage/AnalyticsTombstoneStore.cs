/*
 * Saves and restores the session state of deactivated clients so their Analytics objects can be
 * rebuilt later. CaptureClientDeactivation snapshots a client into an in-memory list, and Save
 * writes one file per entry, named from its client key. Load reads every tombstone file and skips
 * metrics clients. It recreates each remaining client through Analytics.Instance, pushes the saved
 * session into it, and then deletes all tombstone files. FindTombstoneRecord and
 * RemoveTombstoneRecord read or delete the file for a single client.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Storage.Private;

namespace Nokia.InAppAnalytics.Internal.Storage
{
    /// <summary>
    ///     Stores and restores the session metadata of deactivated clients
    /// </summary>
    internal class AnalyticsTombstoneStore : DataStoreManager
    {
        #region Const
        const string SearchFormat = "analytics-tombstone-metadata-*.dat";
        const string FileTemplate = "analytics-tombstone-metadata-{0}.dat";
        #endregion //Const

        #region Fields
        List<TombstoneMetaData> metaDataEntries = new List<TombstoneMetaData>();
        #endregion //Members

        #region Classes
        /// <summary>
        ///     Stores metadata about the session state, so that it can safely be resumed upon a saved state launch
        /// </summary>
        [DataContract]
        public class TombstoneMetaData
        {
            /// <summary>
            /// Starts from the defaults set by Reset. FindTombstoneRecord and Load create instances
            /// this way and let Store.ReadCacheFile fill them.
            /// </summary>
            public TombstoneMetaData()
            {
                Reset();
            }

            /// <summary>
            /// Copies client identity and session state. CaptureClientDeactivation calls this while
            /// holding the client's lock, so all fields come from one consistent state.
            /// </summary>
            public TombstoneMetaData(ClientData clientData)
            {
                ClientDataClientInfo clientInfo = clientData.Info;
                ClientVersion = clientInfo.ClientVersion;
                ClientName = clientInfo.ClientName;
                ClientType = clientInfo.ClientType;
                ClientKey = clientInfo.ClientKey;
                ClientDataSession session = clientData.Session;
                SessionId = session.Id;
                SessionState = session.State;
                SessionIsCapped = session.IsCapped;
                SessionStartEvent = session.StartSessionEvent;
                SessionDurationInSeconds= session.TimingInfo.SessionDurationInSeconds;
            }

            public void Reset()
            {
                ClientKey = string.Empty;
                ClientName = string.Empty;
                ClientVersion = string.Empty;
                ClientType = ClientType.Application;

                SessionId = string.Empty;
                SessionState = ClientDataSession.SessionState.Inactive;
                SessionIsCapped = false;
                SessionStartEvent = null;
                SessionDurationInSeconds = 0;
            }

            #region Methods
            /// <summary>
            /// Carries only the four identity fields. Session values are applied afterwards by
            /// PropagateStateToAnalytics, so the Analytics object is first created as if it were
            /// new.
            /// </summary>
            public AnalyticsInstantiationData InstanceData()
            {
                // Do not initialize the session object other than for restoring it with the 
                // initial instantiation values
                var instantiationValues =
                    new AnalyticsInstantiationData(ClientKey, ClientName,
                                                   ClientVersion, ClientType);

                return instantiationValues;
            }

            /// <summary>
            /// Writes the saved session id, duration, state, start event and cap flag into the
            /// client's live session under the client lock. Load calls this right after
            /// Analytics.Instance.
            /// </summary>
            public void PropagateStateToAnalytics(Analytics analyticsObject)
            {
                ClientData clientData = analyticsObject.Data.ClientSpecificData;
                lock (clientData.Lock) {
                    ClientDataSession session = clientData.Session;
                    // Update session object with values to resume

                    session.ResumeTombstonedSession(SessionId, SessionDurationInSeconds,
                                                    SessionState, SessionStartEvent,
                                                    SessionIsCapped);
                }
            }
            #endregion //Methods

            #region Properties
            /// <summary>
            /// Only members marked DataMember are written to the file. ClientKey also determines
            /// the file name in Save and in the lookups below.
            /// </summary>
            [DataMember]
            public string ClientKey { get; set; }
            [DataMember]
            public string ClientName { get; set; }
            [DataMember]
            public string ClientVersion { get; set; }
            [DataMember]
            public ClientType ClientType { get; set; }

            [DataMember]
            public string SessionId { get; set; }
            [DataMember]
            public bool SessionIsCapped { get; set; }
            [DataMember]
            public int SessionDurationInSeconds { get; set; }
            [DataMember]
            public JSONAnalyticsEvent SessionStartEvent { get; set; }
            [DataMember]
            public ClientDataSession.SessionState SessionState { get; set; }
            #endregion //Properties
        }
        #endregion //Classes

        #region Constructor
        /// <summary>
        /// The directory literal is repeated in the lookup, load and purge methods below, and all
        /// copies must stay identical. At most 10 files are configured.
        /// </summary>
        public AnalyticsTombstoneStore()
            : base("analytics\\tombstone-metadata", SearchFormat, 
                   FileTemplate, StoreConfiguration.StoreType.Tombstone)
        {
            Configuration.MaxFileCount = 10;
        }
        #endregion //Constructor

        #region Methods
        /// <summary>
        /// Adds a snapshot taken under the client's lock; nothing is written until Save. Capturing
        /// the same client twice adds two entries.
        /// </summary>
        public void CaptureClientDeactivation(ClientData data)
        {
            TombstoneMetaData tombstoneData;
            lock (data.Lock) {
                tombstoneData = new TombstoneMetaData(data);
                metaDataEntries.Add(tombstoneData);
            }
        }

        /// <summary>
        /// Sets the shared configuration's template parameter to each entry's key before writing,
        /// so each file is named from its client key. The last key stays in Configuration
        /// afterwards, and entries with equal keys map to the same file name.
        /// </summary>
        public void Save()
        {
            foreach (var dataEntry in metaDataEntries) {
                Configuration.TemplateParameter = dataEntry.ClientKey;
                Cache.CreateCacheFile(dataEntry, true);
            }
        }

        /// <summary>
        /// Returns null when no file exists for the client key. If reading throws, the error is
        /// logged and the instance created before the read is returned rather than null.
        /// </summary>
        public TombstoneMetaData FindTombstoneRecord(ClientData data)
        {
            TombstoneMetaData metadata = null;

            var fileName = string.Format(FileTemplate, data.Info.ClientKey);
            var fileExists = Store.FileExists("analytics\\tombstone-metadata", fileName);
            if (fileExists) {
                // > There is a metadata file
                try {
                    metadata = new TombstoneMetaData();
                    Store.ReadCacheFile("analytics\\tombstone-metadata",
                                        fileName, metadata);
                }
                catch (Exception e) {
                    LoggingManager.Exception(e);
                }
            }
            return metadata;
        }

        /// <summary>
        /// Deletes only this client's file. A missing file is not an error, and delete failures are
        /// logged and swallowed.
        /// </summary>
        public void RemoveTombstoneRecord(ClientData data)
        {
            var fileName = string.Format(FileTemplate, data.Info.ClientKey);
            var fileExists = Store.FileExists("analytics\\tombstone-metadata", fileName);
            if (fileExists) {
                // > There is a metadata file
                try {
                    Store.ClearFilesFromCache("analytics\\tombstone-metadata", new[] {fileName});
                }
                catch (Exception e) {
                    LoggingManager.Exception(e);
                }
            }
        }

        public IEnumerable<Analytics> Load()
        {
            List<TombstoneMetaData> resultingMetaDataEntries = new List<TombstoneMetaData>();

            // Files are listed straight from the directory using SearchFormat rather than through
            // Cache.
            var fileNames = Store.GetCacheFiles("analytics\\tombstone-metadata",
                                                    SearchFormat, null);

            foreach (var fileName in fileNames) {
                TombstoneMetaData metaData;
                try {
                    metaData = new TombstoneMetaData();
                    Store.ReadCacheFile(Configuration.Directory, fileName, metaData);
                    // Records whose key MetricUtils reports as metrics are skipped, so only
                    // regular clients are recreated here.
                    var metrics = MetricUtils.IsMetrics(metaData.ClientKey);
                    if (!metrics)
                        resultingMetaDataEntries.Add(metaData);
                }
                catch (Exception e) {
                    LoggingManager.Exception(e);
                }
            }
            // The pending list now holds only what was read from disk, which drops earlier
            // captures.
            metaDataEntries = resultingMetaDataEntries;
            var objects = new List<Analytics>();
            // Each restore is independent, so a failure is logged and the other clients still come
            // back. Clear still runs afterwards, so the files of clients that failed are also
            // deleted. The returned list can therefore be shorter than the number of files read.
            foreach (var data in resultingMetaDataEntries) {
                try {
                    var instanceData = data.InstanceData();
                    var analytics = Analytics.Instance(instanceData);
                    data.PropagateStateToAnalytics(analytics);
                    objects.Add(analytics);
                }
                catch (Exception e) {
                    LoggingManager.Exception(e);
                }
            }

            // Once successfully loaded, we need to discard the old tombstoned files,
            // as they will be updated by the next tombstone
            Clear();
            return objects;
        }

        /// <summary>
        /// Deletes every tombstone file and empties the pending list. After Load, that list is the
        /// same object Load filled.
        /// </summary>
        public void Clear()
        {
            Store.ClearCache("analytics\\tombstone-metadata");
            metaDataEntries.Clear();
        }

        /// <summary>
        /// Removes the files only; unlike Clear, it needs no instance and leaves any instance's
        /// pending list untouched.
        /// </summary>
        public static int PurgeAll()
        {
            return Store.ClearCache("analytics\\tombstone-metadata");
        }
        #endregion //Methods
    }
}
