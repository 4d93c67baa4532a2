using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows;
using Nokia.InAppAnalytics.Internal.Data.Client;
using static Nokia.InAppAnalytics.Internal.Data.DataManager;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Exceptions;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue;
using Nokia.InAppAnalytics.Internal.Settings.Migration;
using Nokia.InAppAnalytics.Internal.Storage;
using System.Windows.Threading;


namespace Nokia.InAppAnalytics.Internal.API
{
    /// <summary>
    /// This class manages all analytics API instances (which are there one instance per client)
    /// and fulfills the communication between them.
    /// </summary>
    internal class ApiInstanceManager
    {
        /// <summary>
        /// Created eagerly by the static initializer, so network subscription is queued on the
        /// dispatcher as soon as the class is first touched.
        /// </summary>
        private static readonly ApiInstanceManager TheInstanceManager = new ApiInstanceManager();
        /// <summary>
        /// Guards analyticsApiInstances only; callbacks into clients and handlers run outside this
        /// lock on a copied list.
        /// </summary>
        private object locker = new object();

        private MetricManager metrics = new MetricManager();

        /// <summary>
        /// Keyed by ClientInfo, so lookups depend on its equality; at most one Analytics per key
        /// and at most 10 entries in total.
        /// </summary>
        private Dictionary<ClientInfo, Analytics> analyticsApiInstances = new Dictionary<ClientInfo, Analytics>();

        /// <summary>
        /// Static, so subscribers hear about every registered client's queue changes, not those of
        /// one manager.
        /// </summary>
        public static event QueueEventHandler QueueChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public ApiInstanceManager()
        {
            // Public constructor also subscribes; any extra instance would add another handler to
            // NetworkAddressChanged.
            SubscribeToNetworkChanges();
        }

        /// <summary>
        /// Returns the only instance of the ApiInstanceManager.
        /// </summary>
        public static ApiInstanceManager Handle
        {
            get
            {
                return ApiInstanceManager.TheInstanceManager;
            }
        }

        /// <summary>
        /// Accessor for the Metrics AnalyticsApi
        /// </summary>
        public MetricManager Metrics
        {
            get
            {
                return metrics;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Handles a change in network state 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        static void OnNetworkChange(object sender, EventArgs e)
        {
            // Static handler, so it always routes through the singleton rather than the instance
            // that subscribed.
            LoggingManager.InfoEntry(LogCategory.Glue, "");
            // this will send data for all possible clients
            ApiInstanceManager.Handle.BeginBroadcastDataSending();
            LoggingManager.InfoExit(LogCategory.Glue, "");
        }

        /// <summary>
        /// This event is raised, whenever a work queue was extended with a new action.
        /// </summary>
        /// <param name="client">The client whose queue was extended.</param>
        /// <param name="queueEvent">What event took place.</param>
        /// <param name="metaData">Additional meta data.</param>
        private void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "event: {0}, client: {1}", queueEvent, client);

            // Only broadcast, if client api instance is registered.
            bool isClientRegistered = false;
            lock (this.locker)
            {
                // Only the membership test is locked; the handler is raised outside the lock so
                // subscribers cannot deadlock with registration.
                isClientRegistered = analyticsApiInstances.ContainsKey(client);
            }

            // Events from queues already removed or cleared for testing are dropped here.
            if (isClientRegistered)
            {
                // Copying the delegate first avoids a null call if the last subscriber detaches
                // between the check and the invoke.
                QueueEventHandler localHandler = QueueChanged;
                if (localHandler != null)
                {
                    localHandler(client, queueEvent, metaData);
                }
            }

            LoggingManager.InfoExit(LogCategory.Glue, "event: {0}, client: {1}", queueEvent, client);
        }

        #endregion

        #region API

        /// <summary>
        /// Registers a new client with its client info. This method will returns an instance to an API object. If it is
        /// the first registration for the client, a new Analytics object will be created and returned. If it is not the
        /// first registration for the client, the existing instance will be returned.
        /// </summary>
        /// <param name="clientInfo"></param>
        /// <returns></returns>
        public Analytics RegisterInstance(ClientInfo clientInfo)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "client: {0}", clientInfo);

            // Known client registration flag.
            bool newClient = false;
            Analytics analyticsApiInstance = null;

            // Thread sensitive area: API object allocation and registration
            lock (this.locker)
            {
                // Register new client, if unknown.
                int count = analyticsApiInstances.Count;
                LoggingManager.Info(LogCategory.Glue, "client count: {0}", count);

                // Lookup and insertion share one lock, so two concurrent registrations of the same
                // client yield the same instance.
                if (!analyticsApiInstances.TryGetValue(clientInfo, out analyticsApiInstance))
                {
                    // Check for only one app instance
                    CheckForMultipleAppInstances(clientInfo);

                    // Register new client.
                    analyticsApiInstance = RegisterNewClient(clientInfo);
                    newClient = true;
                }
            } // locking

            if (analyticsApiInstance != null)
            {
                // Known client -> throw exception, if registration info is different than from the very first application registration.
                if (!newClient)
                {
                    // A repeat registration must match the first in every field, not just the
                    // dictionary key, or it is rejected.
                    ClientInfo existingClient = analyticsApiInstance.Data.ClientSpecificData.Info.Clone();
                    bool clientInfoIsSame = existingClient.CheckFullEquality(clientInfo);
                    if (!clientInfoIsSame)
                    {
                        LoggingManager.Critical(
                           "Analytics client already registered. Existing: {0}, New: {1}",
                           existingClient,
                           clientInfo);
                        throw new ArgumentException(string.Format(
                           "There is already an analytics client instance registered with the provided information: {0}",
                           existingClient));
                    }
                }

                // If app client was newly registered, then make sure app is actually initialized. The remains of that process
                // will be done by migration management later.
                // NOTE: In migration scenario, this is likely a redundant call, as it would have been called already when
                // the client API was created.
                if (clientInfo.Type == ClientType.Application)
                {
                    // Let the framework know that the app type has been instantiated, so it can send any waiting device data
                    // which may not have been sent yet.
                    ProcessGlobalData.AppInfo.HandleParentAppInitialized(clientInfo);
                }
            }

            // Log function exit.
            LoggingManager.InfoExit(LogCategory.Glue, "Client: {0}, Analytics: {1}, wasNewInstance: {2}",
                 clientInfo, analyticsApiInstance != null, newClient);

            // Finally return a reference.
            return analyticsApiInstance;
        }

        /// <summary>
        /// Removed the client instance from the list of active instances.
        /// </summary>
        /// <param name="analyticsInstance"></param>
        public void RemoveInstance(Analytics analyticsInstance)
        {
            // Removal is by the instance's stored ClientInfo; an instance never registered is
            // simply ignored.
            ClientInfo client = analyticsInstance.Data.ClientSpecificData.Info.Clone();
            RemoveInstance(client);
        }

        /// <summary>
        /// Returns the number of events in all current queues.
        /// </summary>
        /// <returns>total count of events</returns>
        public int QueueCountForAll()
        {
            int totalQueueCount = 0;
            List<Analytics> instancesLocalCopy = null;

            // Thread safety.
            lock (this.locker)
            {
                // The copy lets each WorkQueue be read without holding the lock; one failing
                // client is logged and skipped, so the total can undercount.
                instancesLocalCopy = new List<Analytics>(analyticsApiInstances.Count + 1);
                instancesLocalCopy.AddRange(analyticsApiInstances.Values);
            }

            foreach (Analytics client in instancesLocalCopy)
            {
                try
                {
                    totalQueueCount += client.WorkQueue.Count;
                }
                catch (Exception e)
                {
                    LoggingManager.Exception(e, "{0}", client.ClientInfo);
                }
            }

            return totalQueueCount;
        }

        /// <summary>
        /// Indicates, that initialization was finished successfully for a client.
        /// </summary>
        /// <param name="clientData">data of the successfully initialized client</param>
        public void HandleClientInitialized(ClientData clientData)
        {
            ClientInfo appEnvelopeInfo = null;
            ClientType clientType = ClientType.Middleware;
            JSONAnalyticsEnvelope clientEnvelope = null;
            // Only the reads and migration happen under the client's lock; broadcasting follows
            // outside it to avoid holding it while touching other clients.
            lock (clientData.Lock)
            {
                // Migration to latest settings layout version (should not be user visible)
                clientType = clientData.Info.ClientType;
                if (clientType == ClientType.Application)
                {
                    MigrationManager.MigrateAnyPendingAppData(clientData);
                    appEnvelopeInfo = clientData.Info.Clone();
                }
                else if (clientType == ClientType.Middleware)
                {
                    // Middleware clients get the app's fixed properties copied into their envelope
                    // instead of triggering a broadcast.
                    clientEnvelope = clientData.EventContainer.Json.Envelope;
                }
            }

            // This code can be simplified later on, but for now keep clients separated
            if (clientType == ClientType.Application)
            {
                // Some day we might have a different roll for Developer Platform Clients update common fields
                BeginBroadcastAppPresence(appEnvelopeInfo);
            }
            else
            {
                ProcessGlobalData.AppInfo.AugmentWithAppFixedProperties(clientEnvelope);
            }
        }

        /// <summary>
        /// Indicates, that the interaction with the user's visible screen has become active
        /// </summary>
        public void BroadcastActivate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "screenName: {0}", screenName);

            // Clients come from the tombstone store saved on deactivation, not from the live
            // dictionary.
            AnalyticsTombstoneStore tom = new AnalyticsTombstoneStore();
            IEnumerable<Analytics> analyticsApiInstancesLocalCopy = tom.Load();

            foreach (Analytics client in analyticsApiInstancesLocalCopy)
            {
                try
                {
                    client.HandleActivate(screenName);
                }
                catch (Exception e)
                {
                    LoggingManager.Exception(e, "{0}", client.ClientInfo);
                }
            }

            // Now force data sending.
            BeginBroadcastDataSending();

            LoggingManager.InfoExit(LogCategory.Glue, "");
        }

        /// <summary>
        /// Broadcaster which propagates the screen is going to become deactive
        /// </summary>
        public void BroadcastDeactivate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "screenName: {0}", screenName);

            List<Analytics> analyticsApiInstancesLocalCopy = null;

            // Thread safety.
            lock (this.locker)
            {
                analyticsApiInstancesLocalCopy = new List<Analytics>(analyticsApiInstances.Count + 1);
                analyticsApiInstancesLocalCopy.AddRange(analyticsApiInstances.Values);
            }

            // The store is cleared before capturing, so a client that throws leaves no stale state
            // from an earlier deactivation.
            AnalyticsTombstoneStore tom = new AnalyticsTombstoneStore();
            tom.Clear();

            foreach (Analytics client in analyticsApiInstancesLocalCopy)
            {
                try
                {
                    client.HandleDeactivate(screenName);

                    bool isMetricsInstance = client.IsMetrics;
                    // The metrics instance is excluded from the tombstone; it is aborted below
                    // instead.
                    if (!isMetricsInstance)
                    {
                        ClientData clientData = client.Data.ClientSpecificData;
                        tom.CaptureClientDeactivation(clientData);
                        // Note how we don't need to lock the clientData as it's immutable.
                    }
                }
                catch (Exception e)
                {
                    // Exception means this particular client cannot save state, so we don't save -- continue to next client.
                    LoggingManager.Exception(e, "{0}", client.ClientInfo);
                }
            }

            // Commit client data to tombstone
            tom.Save();

            // Flush the settings so they are persisted as well.
            AnalyticsSettingsStore.SaveGlobalSettings();

            // Metrics is special we do not persist any state.
            metrics.Abort();

            LoggingManager.InfoExit(LogCategory.Glue, "");
        }

        /// <summary>
        /// A broadcaster, which propagates the consent status to all active client
        /// instances. I.e. as this changes a propagator event gets inserted in all
        /// clients' work queues.
        /// </summary>
        /// <param name="newConsentStatus">the new consent</param>
        public void BeginBroadcastLoggingStateChanged(AnalyticsConsentStatus newConsentStatus)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "newConsentStatus: {0}", newConsentStatus);

            // Each broadcast only enqueues work; it returns before any queue has processed it.
            InvokeForAll(workQueue =>
            {
                workQueue.QueueWorkerConsentPropagator(newConsentStatus);
            });

            LoggingManager.InfoExit(LogCategory.Glue, "newConsentStatus: {0}", newConsentStatus);
        }

        /// <summary>
        /// A broadcaster which propagates the new app language to all active clients.
        /// </summary>
        /// <param name="newAppLanguage"></param>
        public void BeginBroadcastLanguageChanged(string newAppLanguage)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "newAppLanguage: {0}", newAppLanguage);

            InvokeForAll(workQueue =>
            {
                workQueue.QueueWorkerAppLanguagePropagator(newAppLanguage);
            });

            LoggingManager.InfoExit(LogCategory.Glue, "newAppLanguage: {0}", newAppLanguage);
        }

        /// <summary>
        /// Injects the "Send Event" message into all Clients' queues
        /// causing all Data to be sent immediately.
        /// </summary>
        public void BeginBroadcastDataSending()
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "");

            InvokeForAll(workQueue =>
            {
                workQueue.QueueWorkerDataUploader();
            });

            LoggingManager.InfoExit(LogCategory.Glue, "");
        }

        /// <summary>
        /// Injects the "Send App Presence Message" in all Clients' queues
        /// causing the application presence to be set
        /// </summary>
        /// <param name="appInfo"></param>
        public void BeginBroadcastAppPresence(ClientInfo appInfo)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "appInfo: {0}", appInfo);

            InvokeForAll(workQueue =>
            {
                workQueue.QueueWorkerAppInfoPropagator(appInfo);
            });

            LoggingManager.InfoExit(LogCategory.Glue, "appInfo: {0}", appInfo);
        }

        #endregion

        #region Testing methods

        /// <summary>
        /// Resets internal instance list and thus allows for clean testing of whether all API instances have processed their
        /// work queues correctly. The metrics instance will also be aborted to free necessary capacity for a subsequent
        /// initialization of a new instance.
        /// </summary>
        [Conditional("ENABLE_UNIT_TESTING")]
        public void ClearForTesting()
        {
            lock (this.locker)
            {
                // Snapshot taken before clearing so handlers can still be detached from the
                // removed queues.
                Dictionary<ClientInfo, Analytics> oldInstances = new Dictionary<ClientInfo, Analytics>(analyticsApiInstances);
                analyticsApiInstances.Clear();

                this.metrics.Abort();

                foreach (KeyValuePair<ClientInfo, Analytics> current in oldInstances)
                {
                    Analytics apiInstance = current.Value;
                    // Queues are emptied and detached so leftover work from one test cannot raise
                    // events in the next.
                    apiInstance.WorkQueue.Clear();
                    apiInstance.WorkQueue.QueueChanged -= HandleQueueChanged;
                }
            }
        }

        #endregion

        #region Helper Methods

        private void RemoveInstance(ClientInfo clientInfo)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "client: {0}", clientInfo);

            Analytics analyticsInstance = null;

            lock (this.locker)
            {
                if (analyticsApiInstances.TryGetValue(clientInfo, out analyticsInstance))
                {
                    // Detaching before removal stops this queue's later events from reaching
                    // HandleQueueChanged.
                    analyticsInstance.WorkQueue.QueueChanged -= HandleQueueChanged;
                    analyticsApiInstances.Remove(clientInfo);
                }
            }

            LoggingManager.InfoExit(LogCategory.Glue, "client: {0}", clientInfo);
        }

        /// <summary>
        /// Check for ONLY ONE app instance
        /// </summary>
        /// <param name="clientInfo"></param>
        private void CheckForMultipleAppInstances(ClientInfo clientInfo)
        {
            // Quick check for 2nd app instantiation
            if (clientInfo.Type == ClientType.Application)
            {
                // At this point, if clientInfo.Type == app, then this must be the FIRST app instance.
                // This is called by RegisterInstance, which is called by the app's OnApplicationLaunching event.
                // However, if ADK3 is in use, it STILL calls onApplicationLaunching for other developers apps
                // if the app happened to be winked out while they were launched (even if 'tomb stoned').
                // > So, check if there is an existing appinfo which has been initialized.
                // If the current one is not initialized, then just call again to try & fix it.
                // If the current one IS initialized, then examine the current vs new to see if they are 
                // the same, as this could happen in ADK3 (so ignore), but would be an exception case in 
                // regular scenarios.

                ClientInfo firstClientInfo = ProcessGlobalData.AppInfo.FixedProperties.Clone();

                // IsValid is read before the null test, so a null FixedProperties result would
                // throw here rather than be skipped.
                if (firstClientInfo.IsValid && firstClientInfo != null && firstClientInfo.Key != clientInfo.Key)
                {
                    // Clearly, the analytics in some form already started with a different app-info!!!
                    // Just throw exception, since this cannot be supported.
                    LoggingManager.Critical(
                        "Two apps attempting to register - existing: {0}, new: {1}",
                        firstClientInfo,
                        clientInfo);
                    throw new AnalyticsException(string.Format(
                        "An analytics application instance ({0}) is already initialized & registered with the analytics framework",
                        clientInfo));
                }
            }
        }

        private Analytics RegisterNewClient(ClientInfo clientInfo)
        {
            // The instance is built before the limit check, so a rejected eleventh client still
            // has its constructor run.
            Analytics analyticsApiInstance = new Analytics(clientInfo);

            // fetch CountOfClients direct from the list
            int countOfAlreadyRegisteredClients;
            
            // Re-entered from RegisterInstance while already holding the lock; Monitor is
            // reentrant so this does not block.
            lock (this.locker)
            {
                countOfAlreadyRegisteredClients = analyticsApiInstances.Count;

                // Exactly 10 triggers the limit; the count cannot pass 10 because every insert
                // goes through this check.
                if (countOfAlreadyRegisteredClients == ApiLimitationConstants.MAXIMUM_SIMULTANEOUS_CLIENTS)
                {
                    LoggingManager.Critical(
                        "Maximum number of clients reached -> not supported");
                    throw new AnalyticsException("Maxmimum simultaneous number of clients reached");
                }

                // First store analytics instance, so that event queues can later later associate their events with a
                // particular analytics API instance.
                if (!analyticsApiInstances.ContainsKey(clientInfo))
                {
                    analyticsApiInstances.Add(clientInfo, analyticsApiInstance);

                    // Allow each working queue to broadcast 
                    analyticsApiInstance.WorkQueue.QueueChanged += HandleQueueChanged;
                }
            }

            return analyticsApiInstance;
        }

        /// <summary>
        /// Subscribe to the network methods in an EXCEPTION SAFE manner
        /// </summary>
        private static void SubscribeToNetworkChanges()
        {
            // The handler is added on the UI dispatcher, so until that callback runs network
            // changes are not observed.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                          {
                                                              NetworkChange.NetworkAddressChanged += OnNetworkChange;
                                                          });
        }

        /// <summary>
        /// Makes sure a method is invoked for every client work queue.
        /// </summary>
        private void InvokeForAll(Action<WorkQueue> workQueueAction)
        {
            LoggingManager.InfoEntry(LogCategory.Glue, "");

            List<Analytics> analyticsApiInstancesLocalCopy = null;
            
            // Thread safety.
            lock (this.locker)
            {
                analyticsApiInstancesLocalCopy = new List<Analytics>(analyticsApiInstances.Count + 1);
                analyticsApiInstancesLocalCopy.AddRange(analyticsApiInstances.Values);
            }

            foreach (Analytics client in analyticsApiInstancesLocalCopy)
            {
                try
                {
                    LoggingManager.Info(LogCategory.Glue, "Broadcasting event to: {0}", client.ClientInfo);
                    WorkQueue workQueue = client.WorkQueue;
                    workQueueAction(workQueue);
                }
                catch (Exception e)
                {
                    LoggingManager.Exception(e, "{0}", client.ClientInfo);
                }
            }

            LoggingManager.InfoExit(LogCategory.Glue, "");
        }

        #endregion
    }
}
