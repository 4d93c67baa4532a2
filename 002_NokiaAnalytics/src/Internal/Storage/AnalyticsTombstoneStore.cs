/*
 * Keeps per-client session state across deactivation as one file per client key in an
 * application-storage directory. CaptureClientDeactivation snapshots a ClientData into an
 * in-memory list. Save then writes each entry, switching the shared
 * Configuration.TemplateParameter to that entry's client key before every write. Load reads every
 * matching file, skips metrics clients, builds an AnalyticsHandle per record and pushes the saved
 * session into it, then deletes all files and the list. FindTombstoneRecord and
 * RemoveTombstoneRecord set the template parameter to one client key and reset it to empty
 * afterward; because that parameter is shared instance state, calls on one instance should not run
 * concurrently.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;

using AnalyticsTombstoneMetaData = Nokia.Analytics.Internal.Storage.AnalyticsTombstoneStore.TombstoneMetaData;
using StoreType = Nokia.Analytics.Internal.Storage.Private.StoreConfiguration.StoreType;

namespace Nokia.Analytics.Internal.Storage
{
    internal class AnalyticsTombstoneStore : DataStoreManager
    {
        public const PlatformDirectoryFactory.StorageType StorageType = PlatformDirectoryFactory.StorageType.Application;

        private const string TombstoneDirectory = @"analytics\tombstone-metadata";
        private const string SearchFormat = @"analytics-tombstone-metadata-*.dat";
        private const string FileTemplate = @"analytics-tombstone-metadata-{0}.dat";

        /// <summary>
        /// Pending snapshots waiting for Save. Load replaces this list with what it read, and Clear
        /// then empties it.
        /// </summary>
        private List<AnalyticsTombstoneMetaData> metaDataEntries = new List<AnalyticsTombstoneMetaData>();

        public AnalyticsTombstoneStore() :
            base(PlatformDirectoryFactory.StorageType.Application, TombstoneDirectory,
                SearchFormat, FileTemplate, StoreType.Tombstone)
        {
            // Replaces the base configuration's file cap with 10 for the tombstone directory.
            Configuration.MaxFileCount = 10;
        }
        public void CaptureClientDeactivation(ClientData data)
        {
            AnalyticsTombstoneStore.TombstoneMetaData metaData;
            // The snapshot is taken under the client's own lock, so its info and session fields
            // are read together.
            lock (data.Lock) // lock since CaptureClientDeactivation is public
            {
                metaData = new AnalyticsTombstoneMetaData(data);
                this.metaDataEntries.Add(metaData);
            }
        }

        public void Save()
        {
            foreach (var md in this.metaDataEntries)
            {
                // The parameter is changed before every write so each record goes to its own
                // per-client file. After the loop it is left at the last entry's key.
                this.Configuration.TemplateParameter = md.ClientKey;
                this.Cache.CreateCacheFile(md, true);
            }
        }

        public AnalyticsTombstoneMetaData FindTombstoneRecord(ClientData data)
        {
            AnalyticsTombstoneMetaData result = null;

            //Check for the legacy formatted file names and rename to the 
            //new HashSha256 format file name (this is a one time operation)
            MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(data.Info.ClientKey);

            this.Configuration.TemplateParameter = data.Info.ClientKey;
            // Example: client key abc gives analytics-tombstone-metadata-abc.dat, built from the
            // raw key after the legacy rename above.
            var fileName = string.Format(FileTemplate, this.Configuration.TemplateParameter);

            try
            {
                result = new AnalyticsTombstoneMetaData();
                // A false read sets result back to null. If the read throws, the exception is
                // swallowed and result keeps the freshly reset record created above.
                if (!Store.ReadCacheFile(Configuration.StorageType, TombstoneDirectory, fileName, result))
                {
                    result = null;
                }
            }
            catch (Exception)
            {
            }


            // Clears the shared template parameter so the next operation on this instance does not
            // start with this client's key.
            this.Configuration.TemplateParameter = string.Empty;

            return result;
        }

        /// <summary>
        /// Passes the store's type and directory, the raw key and the template-formatted legacy
        /// name to the base helper that performs the rename.
        /// </summary>
        private void MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(string clientKeyForOldFormat)
        {
            var legacyFileName = string.Format(FileTemplate, clientKeyForOldFormat);
                
            DataStoreManager.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(Configuration.StorageType, Configuration.Directory, clientKeyForOldFormat, legacyFileName);
        }

        public void RemoveTombstoneRecord(ClientData data)
        {
            this.Configuration.TemplateParameter = data.Info.ClientKey;
            var fileName = string.Format(FileTemplate, this.Configuration.TemplateParameter);

            // Deletion is attempted only when the file exists, and any exception during it is
            // swallowed. The parameter is reset either way.
            var exists = Store.FileExists(this.Configuration.StorageType, TombstoneDirectory, fileName);
            if (exists)
            {
                try
                {
                    Store.ClearFilesFromCache(this.Configuration.StorageType, TombstoneDirectory, new string[] { fileName });
                }
                catch (Exception)
                {
                }
            }

            this.Configuration.TemplateParameter = string.Empty;
        }

        public IEnumerable<AnalyticsHandle> Load()
        {
            List<AnalyticsTombstoneMetaData> metaDataList = new List<AnalyticsTombstoneMetaData>();

            // Every file matching analytics-tombstone-metadata-*.dat in the directory is
            // considered, whichever client wrote it.
            IList<string> files = Store.GetCacheFiles(Configuration.StorageType, TombstoneDirectory, SearchFormat);
            foreach (string file in files)
            {
                try
                {
                    var item = new TombstoneMetaData();
                    // Files whose read returns false are skipped here, and files whose read throws
                    // are skipped by the catch below.
                    if (!Store.ReadCacheFile(Configuration.StorageType, Configuration.Directory, file, item))
                    {
                        continue;
                    }

                    // Records whose key MetricUtils classifies as metrics are dropped and get no
                    // handle.
                    var isMetric = Nokia.Analytics.Internal.Metrics.MetricUtils.IsMetrics(item.ClientKey);
                    if(!isMetric)
                    {
                        metaDataList.Add(item);
                    }
                }
                catch (Exception)
                {
                }
            }

            // The list read from disk replaces any entries captured earlier and not yet saved.
            this.metaDataEntries = metaDataList;

            List<AnalyticsHandle> response = new List<AnalyticsHandle>();
            foreach (var md in metaDataList)
            {
                try
                {
                    // Each record yields a new handle from its key, name, version and type, then
                    // receives the saved session. A failure for one record drops only that record.
                    AnalyticsInstantiationData instantiationData = md.InstanceData();
                    AnalyticsHandle analyticsObject = AnalyticsHandle.DoInstance(instantiationData);
                    md.PropagateStateToAnalytics(analyticsObject);
                    response.Add(analyticsObject);
                }
                catch (Exception)
                {
                }
            }

            // Runs after the handles are built and removes every tombstone file, including ones
            // that failed to read or belonged to metrics clients. A later Load therefore finds
            // none of them.
            this.Clear();

            return (response);
        }

        public void Clear()
        {
            // Deletes every file in the directory, not only those belonging to the current
            // entries.
            Store.ClearCache(this.Configuration.StorageType, TombstoneDirectory);
            this.metaDataEntries.Clear();
        }

        /// <summary>
        /// Remove the files related with this cache
        /// </summary>
        public static int PurgeAll()
        {
            // Static counterpart of Clear that needs no instance and leaves no in-memory list to
            // empty.
            return Store.ClearCache(StorageType, TombstoneDirectory);
        }

        /// <summary>
        /// Only properties marked DataMember are serialized, so a property added without that
        /// attribute is not stored in the file.
        /// </summary>
        [DataContract]
        public class TombstoneMetaData
        {
            [DataMember]
            public string ClientKey
            {
                get;
                set;
            }

            [DataMember]
            public string ClientName
            {
                get;
                set;
            }

            [DataMember]
            public string ClientVersion
            {
                get;
                set;
            }

            [DataMember]
            public ClientType ClientType
            {
                get;
                set;
            }

            [DataMember]
            public string SessionId
            {
                get;
                set;
            }

            [DataMember]
            public bool SessionIsCapped
            {
                get;
                set;
            }

            [DataMember]
            public int SessionDurationInSeconds
            {
                get;
                set;
            }

            /// <summary>
            /// Null after Reset, so a record read without a start event carries null into
            /// ResumeTombstonedSession.
            /// </summary>
            [DataMember]
            public JSONAnalyticsEvent SessionStartEvent
            {
                get;
                set;
            }

            [DataMember]
            public ClientDataSession.SessionState SessionState
            {
                get;
                set;
            }

            public TombstoneMetaData()
            {
                // Gives the object known defaults before a read fills it.
                this.Reset();
            }

            /// <summary>
            /// Copies identity from Info and session fields from Session, with the duration taken
            /// from TimingInfo, as they stand at call time. CaptureClientDeactivation calls it
            /// under the client's lock.
            /// </summary>
            public TombstoneMetaData(ClientData clientData)
            {
                ClientDataClientInfo clientDataClientInfo = clientData.Info;
                this.ClientVersion = clientDataClientInfo.ClientVersion;
                this.ClientName = clientDataClientInfo.ClientName;
                this.ClientType = clientDataClientInfo.ClientType;
                this.ClientKey = clientDataClientInfo.ClientKey;

                ClientDataSession clientDataSession = clientData.Session;
                this.SessionId = clientDataSession.Id;
                this.SessionState = clientDataSession.State; 
                this.SessionIsCapped = clientDataSession.IsCapped;
                this.SessionStartEvent = clientDataSession.StartSessionEvent;
                this.SessionDurationInSeconds = clientDataSession.TimingInfo.SessionDurationInSeconds;
            }

            public void Reset()
            {
                this.ClientKey = string.Empty;
                this.ClientName = string.Empty;
                this.ClientVersion = string.Empty;
                // Defaults are an Application client with an Inactive session, zero duration and
                // no start event.
                this.ClientType = ClientType.Application;

                this.SessionId = string.Empty;
                this.SessionState = ClientDataSession.SessionState.Inactive;
                this.SessionIsCapped = false;
                this.SessionStartEvent = null;
                this.SessionDurationInSeconds = 0;
            }

            public AnalyticsInstantiationData InstanceData()
            {
                // Only the four identity fields go into instantiation. Session fields are applied
                // afterward by PropagateStateToAnalytics.
                var data = new AnalyticsInstantiationData(this.ClientKey, this.ClientName, this.ClientVersion, this.ClientType);
                return data;
            }

            public void PropagateStateToAnalytics(AnalyticsHandle analyticsObject)
            {
                ClientData clientData = analyticsObject.Data.ClientSpecificData;
                ClientDataSession clientDataSession;
                // The lock is taken on the new handle's client data, so resuming the session does
                // not interleave with other code holding that lock.
                lock (clientData.Lock)
                {
                    clientDataSession = clientData.Session;

                    // Hands the saved id, duration, state, start event and capped flag to the live
                    // session in one call.
                    clientDataSession.ResumeTombstonedSession(this.SessionId, this.SessionDurationInSeconds, this.SessionState, this.SessionStartEvent, this.SessionIsCapped);
                }
            }
        }
    }
}
