/*
 * Holds the client's in-memory batch of analytics events as one serializable JSON envelope and
 * keeps its header and common fields up to date. Every read or change of the envelope is done
 * under the controller lock from the base class, so it can be called from several threads.
 * Identifiers and client info are stamped into the envelope, events collect in it, and
 * SaveToPersistentStorageAndClear hands it to the client's disk cache, builds a write or overflow
 * metric, and empties the event list.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows;

using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Info;

using Nokia.InAppAnalytics.Internal.Common;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
    [DataContract]
    class ClientDataEventContainer : Framework.DataSubordinate
    {
        private readonly ClientData     clientData;
        private JSONAnalytics           json                    = new JSONAnalytics();

        public ClientDataEventContainer(ClientData controller) : base(controller)
        {
            clientData = controller;
        }

        public void ClearAllEvents()
        {
            LoggingManager.InfoEntry(LogCategory.ClientData);

            lock (ControllerLock)
            {
                Json.Envelope.Events.Clear();
            }

            LoggingManager.InfoExit(LogCategory.ClientData);
        }

        /// <summary>
        /// Keeps only primary data and session start events, in their order, and drops every other
        /// event type.
        /// </summary>
        public void ClearSecondaryEvents()
        {
            LoggingManager.InfoEntry(LogCategory.ClientData);

            lock (ControllerLock)
            {
                List<JSONAnalyticsEvent> mainEvents = new List<JSONAnalyticsEvent>();

                foreach (JSONAnalyticsEvent e in Json.Envelope.Events)
                {
                    if (e.EventType == (int)InternalEventType.PrimaryDataEvent || e.EventType == (int)InternalEventType.SessionStartEvent)
                    {
                        mainEvents.Add(e);
                    }
                }

                // Replaces the list rather than removing items while the foreach above is still
                // enumerating it.
                Json.Envelope.Events = new List<JSONAnalyticsEvent>(mainEvents);
            }

            LoggingManager.InfoExit(LogCategory.ClientData);
        }

        public void ApplyIdentifiers()
        {
            LoggingManager.InfoEntry(LogCategory.ClientData);

            String rid = String.Empty;
            String duid = String.Empty;

            // The global identifiers are read under their own lock and released before
            // ControllerLock is taken, so the two locks are never held together here.
            Data.Global.GlobalData gd = Data.DataManager.ProcessGlobalData;
            lock (gd.Lock)
            {
                rid = gd.Identifiers.RegenerableId.Value;
                duid = gd.Identifiers.UserId.Value;
            }

            lock (ControllerLock)
            {
                // In anonymous mode only the user id is blanked; the regenerable id is still
                // written.
                if (clientData.AnonymousSettings.IsAnonymous)
                {
                    duid = String.Empty;
                }

                Json.Envelope.CommonFields.RID       = rid;
                Json.Envelope.CommonFields.DeviceId  = duid;
            }

            LoggingManager.InfoExit(LogCategory.ClientData);
        }

        public void ApplyClientInfo(Data.Framework.ClientInfo clientInfo)
        {
            lock (ControllerLock)
            {
                Json.Envelope.Header.ApplicationType = "app";                
                Json.Envelope.Header.ApplicationKey = clientInfo.Key;
                Json.Envelope.CommonFields.ClientName = clientInfo.Name;
                Json.Envelope.CommonFields.ClientVersion = clientInfo.Version;
            }
        }

        /// <summary>
        /// Returns a CacheWrite metric when the save succeeds and CacheOverflow when the cache
        /// reports it is full; in both cases the in-memory events are then discarded.
        /// </summary>
        public MetricEvent SaveToPersistentStorageAndClear()
        {
            LoggingManager.InfoEntry(LogCategory.ClientData);

            MetricEvent result = null;

            lock (ControllerLock)
            {
                LoggingManager.Info(LogCategory.ClientData, "Saving {0} events to disk...", NumberOfEventsInCache);

                AnalyticsDataCacheStore dataCache = clientData.DataCache;
                MetricType type = MetricType.CacheWrite;

                try
                {
                    dataCache.Save(json);
                }
                catch (AnalyticsCacheFullException)
                {                    
                    LoggingManager.Info(LogCategory.ClientData, "Cache is full");
                    type = MetricType.CacheOverflow;
                }

                // Built before ClearAllEvents so the metric still sees the saved envelope.
                result = MetricUtils.PrepareCacheWriteOrOverflowMetric(json, type);

                LoggingManager.Info(LogCategory.ClientData, "Events saved, clearing {0} events from in-memory list...", NumberOfEventsInCache);
                // ClearAllEvents takes ControllerLock again; a C# lock can be re-entered by the
                // thread that already holds it, so this does not deadlock.
                ClearAllEvents();
            }

            LoggingManager.InfoExit(LogCategory.ClientData);

            return result;
        }
        
        [DataMember]
        public JSONAnalytics Json
        {
            // The lock covers only fetching the reference; callers that change the returned
            // envelope do so outside it unless they hold ControllerLock themselves.
            get
            {
                lock (ControllerLock)
                {
                    return json;
                }
            }

            set
            {
                lock (ControllerLock)
                {
                    json = value;
                }
            }
        }

        /// <summary>
        /// Left out of serialization because it is derived from the event list inside Json.
        /// </summary>
        [IgnoreDataMember]
        public int NumberOfEventsInCache
        {
            get
            {
                lock (ControllerLock)
                {
                    return json.Envelope.Events.Count;
                }
            }
        }
    }
}
