using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Data.Global;
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Queue;
using Nokia.Analytics.Internal.Settings.Migration;
using Nokia.Analytics.Internal.Storage;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Core
{
    /// <summary>
    /// ManagerProxy class to handle communication with the Client side instance.
    /// Factory implemented here to create a specific proxy instance (using singleton patter) and stored in the <code>TheInstanceManager</code> static member
    /// </summary>
    /// <remarks></remarks>
    internal class HandleManager
    {
        /// <summary>
        /// Occurs when queue is changed.
        /// </summary>
        public static event QueueEventHandler QueueChanged;

        /// <summary>
        /// The single instance is built when the type is first touched, so its constructor runs
        /// network and consent setup before any client registers.
        /// </summary>
        private static HandleManager TheInstanceManager = new HandleManager();

        private MetricManager metrics;

        private readonly object locker;

        private readonly Dictionary<ClientInfo, AnalyticsHandle> analyticsApiInstances;

        private PlatformTelephony platformTelephony = null;

        private readonly ConsentSource consentSource;

        /// <summary>
        /// Initializes a new instance of the ManagerProxy class.
        /// </summary>
        public HandleManager()
        {
            // The lock and the dictionary must exist before SubscribeToNetworkChanges, because a
            // network event can call InvokeForAll, which locks on locker and reads the dictionary.
            locker = new object();
            analyticsApiInstances = new Dictionary<ClientInfo, AnalyticsHandle>();

            SubscribeToNetworkChanges();

            // create the consent source & refresh the GlobalConsent
            // refresh global consent at this point will not call broadcast handler (as yet no registered apps)
            consentSource = ConsentSourceFactory.Create();
            // Broadcast is disabled here since no client is registered yet and there would be no
            // work queue to receive it.
            consentSource.RefreshGlobalConsent(ConsentSource.BroadcastOp.DisableBroadcast);

            // don't subscribe to telephony changes until an AnalyticsHandle instance has been registered
        }

        /// <summary>
        /// Gets the single manager instance of this class
        /// </summary>
        /// <value>The handle.</value>
        public static HandleManager Handle 
        {
            get
            {
                return TheInstanceManager;
            }
        } 

        /// <summary>
        /// The MetricManager is created lazily under locker so that concurrent first reads share
        /// one instance; later reads return it without locking.
        /// </summary>
        public MetricManager Metrics        
        {
            get
            {
                // LOCK
                lock (locker)
                {
                    if (metrics == null)
                    {
                        metrics = new MetricManager();
                    }
                }
                // LOCK

                return metrics;
            }
        }

        public ConsentSource ConsentManager
        {
            get { return consentSource; }
        }

        /// <summary>
        /// Registers the instance.
        /// </summary>
        /// <param name="clientInfo">The identifier.</param>
        /// <param name="isNewInstance">if initially registering, then <c>true</c> else <c>false</c></param>
        /// <returns>AnalyticsService.</returns>
        /// <remarks></remarks>
        public AnalyticsHandle RegisterInstance(ClientInfo clientInfo, out bool isNewInstance)
        {
            isNewInstance = false;

            // Holds the count from before this registration, so 0 means this call is the first
            // client of the process.
            int apiInstanceCount = 1;                   
            AnalyticsHandle clientInstance = null;

            // LOCK
            lock (DataManager.ProcessGlobalData.Lock)
            {
                // The global data lock is always taken before locker; other paths that take both
                // must keep this order to avoid deadlock.
                lock (locker)
                {
                    apiInstanceCount = analyticsApiInstances.Count; 

                    // get handle instance - if it exists then this is a re-instanciate process - otherwise its a new client handle
                    if (!analyticsApiInstances.TryGetValue(clientInfo, out clientInstance))
                    {
                        // Only a client not yet in the dictionary is checked, so re-registering an
                        // existing application client does not throw here.
                        CheckForMultipleAppInstances(clientInfo);

                        clientInstance = RegisterNewClient(clientInfo);
                        isNewInstance = true;
                    }
                } // LOCK
            
                if (apiInstanceCount == 0)
                {
                    if (isNewInstance)      // i.e. only instigate a data migratation if were are NEW & first registered instance
                    {            
                        // create a work item to validate the cache
                        // - this will be executed when the queue is started
                        clientInstance.WorkQueue.QueueWorkerMigrateData();
                    }
                }

                if (clientInstance != null)
                {
                    if (!isNewInstance)
                    {
                        // cannot change settings mid flight
                        // - this check assumes that all the client data has been parsed in the constructor
                        // - this needs to be repeatable as its the alogrithm for determining if an application has been upgraded
                        ClientInfo cachedInfo = clientInstance.Data.ClientSpecificData.Info.Clone();
                        bool isTheSame = cachedInfo.CheckFullEquality(clientInfo);
                        if (!isTheSame)
                        {
                            throw new ArgumentException(string.Format("There is already an analytics client instance registered with the provided information: {0}", cachedInfo));
                        }
                    }

                    // initialize the gobal data that deals with the app info
                    if (clientInfo.Type == ClientType.Application)
                    {
                        DataManager.ProcessGlobalData.AppInfo.HandleParentAppInitialized(clientInfo);
                    }
                }
            }
            // LOCK 
            
            return clientInstance;
        }

        /// <summary>
        /// Removes the instance.
        /// </summary>
        /// <param name="analyticsInstance">The service.</param>
        /// <remarks></remarks>
        public void RemoveInstance(AnalyticsHandle analyticsInstance)
        {
            // The key is a clone of the stored info, so equality must hold between the clone and
            // the dictionary key for removal to succeed.
            ClientInfo key = analyticsInstance.Data.ClientSpecificData.Info.Clone();

            RemoveInstance(key);
        }

        public void HandleClientInitialized(AnalyticsHandle handle)
        {
            ClientInfo assistanceClientInfo = null;
            ClientType initializedClientType = ClientType.Middleware;
            JSONAnalyticsEnvelope envelope = null;

            // determine the current consent state
            ConsentState consentState = DataManager.ProcessGlobalData.Privacy.ConsentStatus;

            ClientData clientData = handle.Data.ClientSpecificData;
            // LOCK
            lock (clientData.Lock)
            {
                initializedClientType = clientData.Info.ClientType;
                if (initializedClientType == ClientType.Application)
                {
                    // deal with the "willMigrate" flag
                    MigrationManager.MigrateAnyPendingAppData(clientData);

                    assistanceClientInfo = clientData.Info.Clone();
                }
                else if (initializedClientType == ClientType.Middleware)
                {
                    // this is used later in this function, but getting it now avoids locking issues
                    envelope = clientData.EventContainer.Json.Envelope;

                    // this **MUST** be after the assignment to envelope, otherwise there is a possibility of a race condition
                    // where the AppInfo is set to the Middleware instance after clientData has been locked (see AugmentWithAppFixedProperties below) 
                    // since it is ok for a client data reference to get a legacy filename, this is definitely the safer option

                    clientData.DataCache.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(clientData.Info.ClientKey);

                }

                // check the consent state to see if a subsequent consent has been made for this client instance - 
                // before the first activation is hit 
                consentSource.DetectConsentChangesAfterInitialization(handle, consentState);
            } // LOCK
             
            // START TASK
            // which ever client instance is initiallizing needs to fire the work item to ensure
            // all iterations of the client instance sync with the said client instance
            if (initializedClientType == ClientType.Application)
            {
                // this will, crucially, cause the update of fixed properties for each of the clients
                BeginBroadcastAppPresence(assistanceClientInfo);
            }
            else
            {
                // add the application's fixed properties to the middleware envelope
                DataManager.ProcessGlobalData.AppInfo.AugmentWithAppFixedProperties(envelope);
            }
            // END TASK
        }

        public void SubscribeToTelephonyChanges()
        {
            string imei = string.Empty;
            GlobalData globalData = DataManager.ProcessGlobalData;

            // LOCK
            lock (globalData.Lock)
            {
                // The IMEI is read once under the global lock; only an empty value later causes an
                // IMEIChanged subscription.
                imei = globalData.Telephony.IMEI;
            } // LOCK
            
            bool imeiIsEmpty = string.IsNullOrEmpty(imei);

            try
            {
                // LOCK
                lock (locker)
                {
                    // register the IMEI and HomeMCC/MNC event handlers 
                    if (platformTelephony == null)
                    {
                        platformTelephony = new PlatformTelephony();

                        if (platformTelephony.TelephonySupported)
                        {
                            // conditionally register the IMEI event handler
                            if (imeiIsEmpty)
                            {
                                platformTelephony.IMEIChanged += HandleIMEIChanged;
                            }
                    
                            // always register the IMSI event handlers
                            platformTelephony.IMSIRetrieved += HandleIMSIChanged;
                            platformTelephony.ConfigurationChanged += HandleIMSIChanged;
                    
                            // register with the platform     
                            platformTelephony.Initialize();
                        }
                    }
                } // LOCK
            }
            catch (UnauthorizedAccessException)
            {
                // not much to do here other than wait until the Telephony Data is actually needed.
            }
            catch (Exception)
            {
                // unlikely to be anything missing here - but wait until the Telephony Data is actually needed.
            }
        }

        public void HandleAppActivated(string screenName)
        {
            // catch any clients in the tombstone store
            AnalyticsTombstoneStore tombstoneStore = new AnalyticsTombstoneStore();
            IEnumerable<AnalyticsHandle> clients = tombstoneStore.Load();

            // Global consent is refreshed without broadcast; each restored client is instead
            // checked on its own in the loop below.
            ConsentState globalConsent = consentSource.RefreshGlobalConsent(ConsentSource.BroadcastOp.DisableBroadcast);

            // deal with client instances brought to life from tombstone
            foreach (AnalyticsHandle client in clients)
            {
                try
                {
                    // A failure for one restored client is logged and does not stop the others.
                    consentSource.DetectConsentChangesAfterActivation(client, globalConsent, screenName);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine(e.ToString());
                }
            }

            AnalyticsSettingsStore.SaveGlobalSettings();
                
            // just send data when the application is activated - ignore checking consent for the Metric instance - as this
            // is unchanging in nature
            BeginBroadcastDataSending();
        }

        public void HandleAppDeactivated(string screenName)
        {
            // LOCK
            List<AnalyticsHandle> analyticsApiInstancelist = null;
            lock (locker)
            {
                // The handles are copied under the lock so the loop can call out without holding
                // locker.
                analyticsApiInstancelist = new List<AnalyticsHandle>(analyticsApiInstances.Count + 1);
                analyticsApiInstancelist.AddRange(analyticsApiInstances.Values);
            } // LOCK

            AnalyticsTombstoneStore tombstoneStore = new AnalyticsTombstoneStore();
            // The store is cleared first so clients removed since the last suspend are not
            // restored.
            tombstoneStore.Clear();

            // PERSIST TO TOMBSTONE
            foreach (AnalyticsHandle analyticsHandle in analyticsApiInstancelist)
            {
                try
                {
                    analyticsHandle.HandleDeactivate(screenName);

                    bool isMetric = analyticsHandle.IsMetrics;
                    // Metric handles are deactivated but not written to the tombstone store.
                    if (!isMetric)
                    {
                        ClientData clientData = analyticsHandle.Data.ClientSpecificData;
                        tombstoneStore.CaptureClientDeactivation(clientData);
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine(e.ToString());
                }
            }
            tombstoneStore.Save();

            // save the consent state
            AnalyticsSettingsStore.SaveGlobalSettings();
        }

        /// <summary>
        /// Handles global nokia account id changes (login or logout)
        /// </summary>
        /// <param name="newNokiaAccountId">
        /// The new nokia account id.
        /// <para>Set null when logging out</para>
        /// </param>
        public void HandleNokiaAccountIdChanged(string newNokiaAccountId)
        {
            // A null id stands for logout and is passed on unchanged.
            InvokeForAll(workQueue => workQueue.QueueWorkerNokiaAccountIdPropagator(newNokiaAccountId));
        }

        public void BeginBroadcastActivate(string screenName)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerAppActivated(screenName));
        }

        public void BeginBroadcastConsentChanged(ConsentState newConsent)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerConsentPropagator(newConsent, WorkQueue.ConsentPropagationPosition.InOrder));
        }

        /// <summary>
        /// Begins the broadcast language changed.
        /// Will tell the message queue to fork the language into each of the message queues for the clients
        /// </summary>
        /// <param name="newAppLanguage">The new app language.</param>
        public void BeginBroadcastLanguageChanged(string newAppLanguage)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerAppLanguagePropagator(newAppLanguage));
        }

        public void BeginBroadcastIMEIChanged(string newIMEI)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerIMEIPropagator(newIMEI));
        }

        public void BeginBroadcastIMSIChanged(string newHomeMCC, string newHomeMNC, string newNetworkMCC, string newNetworkMNC)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerIMSIPropagator(newHomeMCC, newHomeMNC, newNetworkMCC, newNetworkMNC));
        }

        /// <summary>
        /// Begins broadcasting the platform event (i.e. App entering resume mode)
        /// This will cause the queue to tell each of the property detector infrastructure (i.e. clients) that the platform event has occurred
        /// </summary>
        public void BeginBroadcastDataSending()
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerDataSender());
        }

        /// <summary>
        /// Begins broadcasting the App Info has been updated to the propery processing queue.
        /// This will cause the queue to tell each of the property detector infrastructure (i.e. clients) that an update 
        /// to the property set has been made through the API
        /// </summary>
        public void BeginBroadcastAppPresence(ClientInfo appInfo)
        {
            InvokeForAll(workQueue => workQueue.QueueWorkerAppInfoPropagator(appInfo));
        }

        /// <summary>
        /// This will clear all the message queues and all registered clients for fresh unit testing
        /// </summary>
        [Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public void ClearForTesting()
        {
            // Copies the map before iterating so the unsubscribe below cannot disturb the
            // enumeration; the copy is made without locker.
            var instancelist = new Dictionary<ClientInfo, AnalyticsHandle>(analyticsApiInstances);

            foreach (KeyValuePair<ClientInfo, AnalyticsHandle> entry in instancelist)
            {
                var instance = entry.Value;
                instance.WorkQueue.Clear();

                // kill the event registration here
                instance.WorkQueue.QueueChanged -= HandleQueueChanged;
            }

            // LOCK
            lock (locker)
            {
                analyticsApiInstances.Clear();
            } // LOCK
        }

        [Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public void ClearPlatformTelephonyTesting()
        {
            lock (locker)
            {
                // Throws if telephony was never set up, because platformTelephony is null then.
                platformTelephony.IMEIChanged -= HandleIMEIChanged;
                platformTelephony.IMSIRetrieved -= HandleIMSIChanged;
                platformTelephony.ConfigurationChanged -= HandleIMSIChanged;        // stop listening to ConfigurationChanged for now

                platformTelephony.UnInitialize();
                platformTelephony = null;
            }
        }

        #region Test Interface

        public void UpdateConsent(bool recreateConsentSource, bool refreshGlobalConsent)
        {
        }

        #endregion Test Interface

        #region Private Methods

        private static void OnNetworkChange(object sender, EventArgs e)
        {
            Handle.BeginBroadcastDataSending();
        }

        private void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            bool doNotify = false;

            // LOCK
            lock (locker)
            {
                // Events from a queue whose client was removed are dropped.
                doNotify = analyticsApiInstances.ContainsKey(client);
            } // LOCK
            
            if (doNotify)
            {
                QueueEventHandler eh = QueueChanged;
                if (eh != null)
                {
                    eh(client, queueEvent, metaData);
                }
            }
        }

        private void HandleIMEIChanged(object sender, object e)
        {
            string imei = string.Empty;
            
            // try catch - as occasionally we get an ObjectDisposedException
            // - this occurs after the destruction of the PlatformTelephony instance
            try
            {
                // LOCK
                lock (locker)
                {
                    // The lock keeps platformTelephony from being swapped during the read; a
                    // dispose after teardown is caught below and leaves imei empty.
                    imei = platformTelephony.IMEI;
                } // LOCK
            }
            catch ( Exception )
            {
            }

            // don't do anything if the IMEI is not valid
            if (!string.IsNullOrEmpty(imei))
            {
                GlobalData globalData = DataManager.ProcessGlobalData;
                bool imeiChange = false;

                // LOCK
                lock (globalData.Lock)
                {
                    // LOCK 
                    imeiChange = ( string.Compare(globalData.Telephony.IMEI, imei, StringComparison.Ordinal) != 0 );
                    // END LOCK
                    
                    if ( imeiChange )
                    {
                        globalData.Telephony.IMEI = imei;
                    }
                }
                // LOCK

                // only broad cast the change if there really has been an update
                if ( imeiChange ) 
                { 
                    BeginBroadcastIMEIChanged(imei);             
                }
            }
        }

        private void HandleIMSIChanged(object sender, object e)
        {
            string homeMCC = string.Empty;
            string homeMNC = string.Empty;
            string networkMCC = string.Empty;
            string networkMNC = string.Empty;

            // catch so that empty values are set in the case of an exception
            try
            {
                // An MCC of 0 or less counts as absent, and its MNC is then dropped too, so a pair
                // is never half set.
                homeMCC = platformTelephony.MCC > 0 ? platformTelephony.MCC.ToString() : string.Empty;
                homeMNC = platformTelephony.MCC > 0 && platformTelephony.MNC >= 0 ? platformTelephony.MNC.ToString() : string.Empty;
                networkMCC = platformTelephony.NetworkMCC > 0 ? platformTelephony.NetworkMCC.ToString() : string.Empty;
                networkMNC = platformTelephony.NetworkMCC > 0 && platformTelephony.NetworkMNC >= 0 ? platformTelephony.NetworkMNC.ToString() : string.Empty;

                // A one-digit MNC gets a leading zero, e.g. 5 becomes "05"; a longer MNC is left
                // unchanged.
                homeMNC = addPaddingToMNC(homeMNC);
                networkMNC = addPaddingToMNC(networkMNC);
            }
            catch ( Exception )
            {
            }
            
            GlobalData globalData = DataManager.ProcessGlobalData;
            bool imsiChange = false;
            bool broadcastNetworkIMSI = false;

            // LOCK
            lock (globalData.Lock)
            {
                // LOCK 
                imsiChange = (string.Compare(globalData.Telephony.HomeMCC, homeMCC, StringComparison.Ordinal) != 0) ||
                                (string.Compare(globalData.Telephony.HomeMNC, homeMNC, StringComparison.Ordinal) != 0) ||
                                (string.Compare(globalData.Telephony.NetworkMCC, networkMCC, StringComparison.Ordinal) != 0) ||
                                (string.Compare(globalData.Telephony.NetworkMNC, networkMNC, StringComparison.Ordinal) != 0);

                // try not to broadcast a change in network IMSI if the user happens to go in and out of network
                // by removing the last attempt to send a network IMSI i.e. remove the "XXXX - 0000" on flights
                string mccMnc = networkMCC + networkMNC;
                // A network code of 5 or 6 digits that differs from the home code is broadcast;
                // otherwise empty network values are sent, so roaming in and out does not send
                // bogus codes.
                broadcastNetworkIMSI = (mccMnc.Length >= ApiLimitationConstants.MINIMUM_MCCMNC_LENGTH && mccMnc.Length <= ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH) && 
                                        (string.Compare(networkMCC, homeMCC, StringComparison.Ordinal) != 0 || string.Compare(networkMNC, homeMNC, StringComparison.Ordinal) != 0);
                // END LOCK
            }
            // LOCK

            // if the network IMSI is valid (determined above) - then broadcast
            string combined = homeMCC + homeMNC;
            // A home code whose MCC plus MNC is not 5 or 6 characters long is sent as empty, e.g.
            // "310"+"260" passes with length 6.
            homeMCC = combined.Length >= ApiLimitationConstants.MINIMUM_MCCMNC_LENGTH && combined.Length <= ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH ? homeMCC : string.Empty;
            homeMNC = combined.Length >= ApiLimitationConstants.MINIMUM_MCCMNC_LENGTH && combined.Length <= ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH ? homeMNC : string.Empty;

            // The change test uses the values before this length filter, so a change can broadcast
            // empty home values.
            if (imsiChange)
            {
                if (broadcastNetworkIMSI)
                {
                    BeginBroadcastIMSIChanged(homeMCC, homeMNC, networkMCC, networkMNC);
                }
                else
                {
                    BeginBroadcastIMSIChanged(homeMCC, homeMNC, string.Empty, string.Empty);     
                }
            }
        }
        private string addPaddingToMNC(string mnc)
        {
            string newMnc = mnc;
            
            if ( newMnc == string.Empty ) 
            {
                return newMnc;	
            }
            
            if ( newMnc.Length == 1 )
            {
                newMnc = "0" + newMnc;
                return newMnc;
            }
            
            return newMnc;
        }

        private AnalyticsHandle RegisterNewClient(ClientInfo clientInfo)
        {
            AnalyticsHandle analyticsApi = new AnalyticsHandle(clientInfo);

            // LOCK
            lock (locker)
            {
                // At most 10 clients may be registered at once; the 11th throws before it is
                // added.
                if (analyticsApiInstances.Count == ApiLimitationConstants.MAXIMUM_SIMULTANEOUS_CLIENTS)
                {
                    throw new AnalyticsException("Maximum number of simultaneous clients reached");
                }

                // The key is checked again under the lock; if another thread added it first, the
                // new handle is returned but is never stored or subscribed.
                if (!analyticsApiInstances.ContainsKey(clientInfo))
                {
                    analyticsApiInstances.Add(clientInfo, analyticsApi);

                    // add event processing
                    analyticsApi.WorkQueue.QueueChanged += HandleQueueChanged;
                }
            } // LOCK
            
            return analyticsApi;
        }

        private void RemoveInstance(ClientInfo clientInfo)
        {
            AnalyticsHandle handle = null;

            // LOCK
            lock (locker)
            {
                if (analyticsApiInstances.TryGetValue(clientInfo, out handle))
                {
                    // deactivate event processing
                    handle.WorkQueue.QueueChanged -= HandleQueueChanged;
                    analyticsApiInstances.Remove(clientInfo);
                }
            } // LOCK 
        }

        private void CheckForMultipleAppInstances(ClientInfo clientInfo)
        {
            // this imples the "middleware" / 'application' dichotomy of clients
            if (clientInfo.Type == ClientType.Application)
            {
                ClientInfo globalAppClientInfo = DataManager.ProcessGlobalData.AppInfo.FixedProperties.Clone();

                // An application whose key differs from an already valid global application is
                // rejected, so only one application client may exist per process.
                if (globalAppClientInfo.IsValid && globalAppClientInfo != null && globalAppClientInfo.Key != clientInfo.Key)
                {
                    throw new AnalyticsException(
                        string.Format("An analytics application instance ({0}) is already initialized & registered with the analytics framework", clientInfo));                        
                }
            }
        }

        private static void SubscribeToNetworkChanges()
        {
            PlatformUI.RegisterNetworkChangedEventHandler(OnNetworkChange);
        }

        private void InvokeForAll(Action<WorkQueue> workQueueAction)
        {
            List<AnalyticsHandle> analyticsApiInstancelist = null;

            // atomic set up the iteration queue
            // LOCK
            lock (locker)
            {
                // A snapshot is taken so queue actions run outside locker and may register or
                // remove clients without deadlock.
                analyticsApiInstancelist = new List<AnalyticsHandle>(analyticsApiInstances.Count + 1);
                analyticsApiInstancelist.AddRange(analyticsApiInstances.Values);
            } // LOCK 

            foreach (AnalyticsHandle analyticsHandle in analyticsApiInstancelist)
            {
                try
                {
                    WorkQueue workQueue = analyticsHandle.WorkQueue;
                    workQueueAction.Invoke(workQueue);
                }
                catch (Exception e)
                {
                    // One failing queue is logged and skipped so the others still get the work
                    // item.
                    System.Diagnostics.Debug.WriteLine(e.ToString());
                }
            }
        }
        #endregion Private Methods
    }
}
