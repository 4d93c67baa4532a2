using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Nokia.InAppAnalytics.Internal.API;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue;
using Nokia.InAppAnalytics.Internal.Settings.Migration;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Validation;
using System.Windows;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// This is the sole class for use by 3rd party developers. It allows you to store events which are transmitted to the Nokia In-App Analytics backend
    /// for receipt, processing and insights.
    /// </summary>
    [DataContract]
    public sealed class Analytics
    {
        private EventHandler<AnalyticsSendStatusArgs> sendStatus;

        private readonly MetricClientProxy metricsProxy;
        private readonly ClientInfo clientInfo;
        private readonly DataManager dataManager;
        private readonly WorkQueue workQueue;
        private readonly AnalyticsIdentifiers identifierInfo;
        private readonly AnalyticsPrivacy privacyInfo;

        /// <summary>
        /// This event is raised when an attempt to send usage data to the server completes. The event payload specifies but the overall result of the attempt.
        /// This is no guarantee that the server actually received the uploaded data and you should not make any assumption about the accuracy of the Nokia In-App
        /// Analytics processing based on the status event. It is strictly an indication that the data upload request completed. This event, for instance, is raised
        /// for every bundle upload (how often is configurable).
        /// 
        /// You do not need to hook up this event handler to use the framework.
        /// </summary>
        public event EventHandler<AnalyticsSendStatusArgs> SendingComplete
        {
            add
            {
                // Lock-free subscribe. The combined delegate is published only if sendStatus is
                // still the value it was built from. Otherwise the loop rebuilds from the newer
                // value, so concurrent subscribers are never lost.
                EventHandler<AnalyticsSendStatusArgs> original;
                EventHandler<AnalyticsSendStatusArgs> attempt = sendStatus;

                do
                {
                    original = attempt;
                    EventHandler<AnalyticsSendStatusArgs> desired = (EventHandler<AnalyticsSendStatusArgs>)Delegate.Combine(original, value);
#pragma warning disable 420
                    attempt = Interlocked.CompareExchange(ref sendStatus, desired, original);
#pragma warning restore 420
                }
                while (attempt != original);
            }
            remove
            {
                // Same compare-and-swap loop as add. Delegate.Remove returns a new delegate, and
                // the swap retries if another thread changed the list in between.
                EventHandler<AnalyticsSendStatusArgs> original;
                EventHandler<AnalyticsSendStatusArgs> attempt = sendStatus;

                do
                {
                    original = attempt;
                    EventHandler<AnalyticsSendStatusArgs> desired = (EventHandler<AnalyticsSendStatusArgs>)Delegate.Remove(original, value);
#pragma warning disable 420
                    attempt = Interlocked.CompareExchange(ref sendStatus, desired, original);
#pragma warning restore 420
                }
                while (attempt != original);
            }
        }

        /// <summary>
        /// The stored ClientInfo is a clone. dataManager must be built before metricsProxy and
        /// identifierInfo, which read its ClientSpecificData. privacyInfo is created last because
        /// it receives this instance.
        /// </summary>
        internal Analytics(ClientInfo clientInfo)
        {
            this.clientInfo = clientInfo.Clone();
            this.dataManager = new DataManager(clientInfo);
            this.workQueue = new WorkQueue(clientInfo, this);
            this.metricsProxy = new MetricClientProxy(dataManager.ClientSpecificData);
            this.identifierInfo = new AnalyticsIdentifiers(dataManager.ClientSpecificData);
            this.privacyInfo = new AnalyticsPrivacy(this);
        }

        /// <summary>
        /// Runs once, before the first instance is obtained or any static member is used. Global
        /// settings are loaded first, then stored data is migrated.
        /// </summary>
        static Analytics()
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            AnalyticsSettingsStore.LoadGlobalSettings();

            MigrationManager migrationManager = new MigrationManager();
            migrationManager.MigrateDataIfNeeded();
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        ///     This is the mechanism used to obtain a client instance that you can use.
        ///     Please ensure you have read the following documents:
        ///     
        ///     - InApp_Analytics_Application_User_Guide_V2_3_0.doc
        ///     - InApp_Analytics_Integration_Guide_v2.3.0.doc
        /// 
        /// Analytics.Initialize(..) must be called after in the client you use this call to obtain.
        /// </summary>
        /// <param name="clientKey">The developers client key</param>
        /// <param name="clientName">A client name that will be constant between versions</param>
        /// <param name="clientVersion">The version of software this client key is being used in</param>
        /// <param name="clientType">Whether this is an application or middleware, defaults to application</param>
        /// <returns>
        /// An Analytics instance SPECIFIC to this client key + (name + version + client type). A
        /// client key can be used a more than once in a given application or middleware provided
        /// the name + version + client type combinations are unique between uses.
        /// 
        /// This is done to ensure a client can be an application and middleware at the same time
        /// without fear of breaking behind the scenes state.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when the passed in clientKey is null</exception>
        /// <exception cref="ArgumentException">Thrown if the passed in properties are not in a valid format.</exception>
        public static Analytics Instance(string clientKey, string clientName, string clientVersion,
            ClientType clientType = ClientType.Application)
        {
            LoggingManager.InfoEntry(LogCategory.API, "key: {0}, name: {1}, version: {2}, type: {3}", clientKey, clientName, clientVersion, clientType);

            AnalyticsInstantiationData instantiationData = new AnalyticsInstantiationData(clientKey, clientName, clientVersion, clientType);
            Analytics instance = Instance(instantiationData);

            LoggingManager.InfoExit(LogCategory.API, "key: {0}, name: {1}, version: {2}, type: {3}", clientKey, clientName, clientVersion, clientType);
            return instance;
        }

        /// <summary>
        ///     This is an advanced mechanism used to obtain a client instance that you can use. 
        ///     Please ensure you have read the following documents:
        ///     
        ///     - InApp_Analytics_Application_User_Guide_V2_3_0.doc
        ///     - InApp_Analytics_Integration_Guide_v2.3.0.doc
        /// 
        /// Analytics.Initialize(..) must be called after in the client you use this call to obtain.
        /// </summary>
        /// <param name="instantiationData">All the parameters required to obtain an instance of Analytics</param>
        /// <returns>
        /// An Analytics instance SPECIFIC to this client key + (name + version + client type). A
        /// client key can be used a more than once in a given application or middleware provided
        /// the name + version + client type combinations are unique between uses.
        /// 
        /// This is done to ensure a client can be an application and middleware at the same time
        /// without fear of breaking behind the scenes state.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when the passed in clientKey is null</exception>
        /// <exception cref="ArgumentException">Thrown if the passed in properties are not in a valid format.</exception>
        public static Analytics Instance(AnalyticsInstantiationData instantiationData)
        {
            // The null check comes before the entry log, which dereferences instantiationData.
            // Invalid client information is rejected before anything is registered.
            if (instantiationData == null)
            {
                throw new ArgumentNullException("instantiationData");
            }
            LoggingManager.InfoEntry(LogCategory.API, "key: {0}, name: {1}, version: {2}, type: {3}", instantiationData.ClientKey, instantiationData.ClientName, instantiationData.ClientVersion, instantiationData.ClientType);
            if (!instantiationData.Info.IsValid)
            {
                throw new ArgumentException("Client information is invalid", "instantiationData");
            }

            // The instance is owned by the instance manager and tied to the key, name, version and
            // type in the client information.
            Analytics result = ApiInstanceManager.Handle.RegisterInstance(instantiationData.Info);

            LoggingManager.InfoExit(LogCategory.API, "key: {0}, name: {1}, version: {2}, type: {3}", instantiationData.ClientKey, instantiationData.ClientName, instantiationData.ClientVersion, instantiationData.ClientType);

            return result;
        }

        /// <summary>
        /// Act as a setter for all the initialization data fields available.
        /// </summary>
        public void Initialize(Dictionary<string, string> customParameters = null, string homeMCC = null,
            string homeMNC = null, string cellMCC = null, string cellMNC = null)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            AnalyticsInitializationData initializationData =
                new AnalyticsInitializationData(null, homeMCC, homeMNC, cellMCC, cellMNC);

            initializationData.Parameters.AppendData(customParameters, CustomParameterType.Client);

            Initialize(initializationData);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Call in the application start event to perform work, but delayed until the user is not expecting activity
        /// from the application
        /// </summary>
        public void Initialize(AnalyticsInitializationData initializationData)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            if (initializationData == null)
            {
                throw new ArgumentNullException("initializationData");
            }
            ClientData clientData = Data.ClientSpecificData;
            // Client state is initialized and the initialize work is queued under the same lock,
            // so no other API call sees one without the other.
            lock (clientData.Lock)
            {
                clientData.Initialize(initializationData);
                WorkQueue.QueueWorkerInitialize();
            }
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        ///     Start a session
        /// </summary>
        /// <param name="screenName">The current screen name. Can be arbitrary, but cannot be null</param>
        /// <param name="customSessionParameters">Custom parameters for this session</param>
        public void Start(string screenName, Dictionary<string, string> customSessionParameters = null)
        {
            AnalyticsStartData startData = new AnalyticsStartData(screenName, null);

            startData.Parameters.AppendData(customSessionParameters, CustomParameterType.Client);
            Start(startData);
        }

        /// <summary>
        ///     Start a session
        /// </summary>
        /// <param name="startData">All the parameters required to start a session</param>
        public void Start(AnalyticsStartData startData)
        {
            ClientData clientData = Data.ClientSpecificData;
            LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}, anonymousMode: {1}", LoggingEnabled, clientData.AnonymousSettings.IsAnonymous);
            if (startData == null)
            {
                throw new ArgumentNullException("startData");
            }
            // Assigning the property to itself passes the current value through the ScreenName
            // setter.
            startData.ScreenName = startData.ScreenName;

            lock (clientData.Lock)
            {
                // Starting before Initialize only warns and does not throw. A started session is
                // queued for the worker, not opened synchronously.
                if (!clientData.IsInitialized)
                {
                    LoggingManager.Warn("Object is not initalized. Call Initalize(...) method first.");
                }
                else
                {
                    WorkQueue.QueueWorkerSessionStart(new AnalyticsAsyncStartData("sessionStart", startData));
                }
            }
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        ///     Log an event
        /// </summary>
        /// <param name="type">The type of event to log</param>
        /// <param name="screenName">The current screen name. Can be arbitrary and but cannot be null</param>
        /// <param name="eventName">An arbitrary name for the event, but cannot be null</param>
        /// <param name="customParameters">Custom parameters for this event</param>
        public void LogEvent(EventTypes type, string screenName, string eventName, Dictionary<string, string> customParameters = null)
        {
            // A cast integer can carry any value into an enum parameter. Only the declared members
            // are accepted.
            if (!Enum.IsDefined(typeof(EventTypes), type))
            {
                throw new ArgumentException("Log event type value not allowed.", "type");
            }

            AnalyticsEventData eventData = new AnalyticsEventData(type, screenName, eventName, null);

            eventData.Parameters.AppendData(customParameters, CustomParameterType.Client);
            LogEvent(eventData);
        }

        /// <summary>
        ///     Log an event
        /// </summary>
        /// <param name="eventData">All the parameters required to store an event</param>
        public void LogEvent(AnalyticsEventData eventData)
        {
            LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}, anonymousMode: {1}", LoggingEnabled, Data.ClientSpecificData.AnonymousSettings.IsAnonymous);
            if (eventData == null)
            {
                throw new ArgumentNullException("eventData");
            }

            // As in Start, the self-assignments pass both values through their property setters.
            eventData.ScreenName = eventData.ScreenName;
            eventData.EventName = eventData.EventName;

            // The switch rejects undefined values as well. This matters because this overload can
            // be reached directly with an arbitrary cast integer, not only through the checked
            // overload above.
            switch (eventData.EventType)
            {
                case EventTypes.ErrorEvent:
                case EventTypes.ActivityEvent:
                case EventTypes.PrimaryDataEvent:
                    // This cast relies on the numeric values of EventTypes (2, 3, 11) equal to the
                    // matching InternalEventType members. Renumbering either enum silently changes
                    // the internal type.
                    eventData.InternalEventType = (InternalEventType)eventData.EventType;
                    LogEventWithoutApiLock(eventData);
                    break;
                default:
                    throw new ArgumentException("Log event type value not allowed.", "eventData");
            }
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        ///     Stop a session
        /// </summary>
        /// <param name="screenName">The current screen name. Can be arbitrary and but cannot be null</param>
        public void Stop(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}, anonymousMode: {1}", LoggingEnabled, Data.ClientSpecificData.AnonymousSettings.IsAnonymous);

            ApiStringValidation.Validate(ref screenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);

            // The public Stop always uses "appClose" as the close reason.
            Stop(screenName, "appClose");
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Log that an application has been activated. This should be in tandem with a corresponding
        /// call to Deactivate(..)
        /// </summary>
        /// <param name="screenName">The screen that is being activated</param>
        public static void Activate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            ApiStringValidation.Validate(ref screenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);
            // Activation applies to every registered instance, not just one client.
            ApiInstanceManager.Handle.BroadcastActivate(screenName);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Log that a session has deactivated. This should be in tandem with a corresponding
        /// call to Activate(..)
        /// </summary>
        /// <param name="screenName">The screen that is being deactivated</param>
        public static void Deactivate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            ApiStringValidation.Validate(ref screenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);
            // Deactivation likewise applies to every registered instance.
            ApiInstanceManager.Handle.BroadcastDeactivate(screenName);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Send all the cached data to the server, despite what the settings state.
        /// </summary>
        public void BeginSending()
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            MetricEvent metric = null;
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // The container is persisted and cleared under the lock. The metric and the send
                // request are issued after the lock is released, as everywhere in this class.
                metric = clientData.EventContainer.SaveToPersistentStorageAndClear();
            }

            // The metric may still be null here; every caller in this class passes it
            // unconditionally.
            metricsProxy.Log(metric);
            // An explicit send uploads only this client's data, whereas a bundle reaching its
            // minimum size broadcasts a send to all clients.
            QueueDataSend(SendType.JustThisClient);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Indicates how many events can be in the cache before a send is simulated.
        /// </summary>
        [IgnoreDataMember]
        public int MaximumBundlesInCache
        {
            get
            {
                ClientData clientData = Data.ClientSpecificData;
                lock (clientData.Lock)
                {
                    return clientData.Caching.MaximumBundlesInCache;
                }
            }
            set
            {
                ClientData clientData = Data.ClientSpecificData;
                lock (clientData.Lock)
                {
                    // The setter writes the client-requested value while the getter reads the
                    // effective one, so a value just set may not be the value read back.
                    clientData.Caching.ClientMaximumBundlesInCache = value;
                }
            }
        }

        /// <summary>
        ///     Indicates the minimum amount of cache before a send is simulated (but assuming the maximum cache size has not been reached).
        /// </summary>
        /// <remarks>
        ///     The fraction indicated by the value should be less than or equal to the number of cached events divided by the maximum bundle size.
        /// </remarks>
        [IgnoreDataMember]
        public int MinimumBundleSize
        {
            get
            {
                ClientData clientData = Data.ClientSpecificData;
                lock (clientData.Lock)
                {
                    return clientData.Caching.MinimumBundleSize;
                }
            }
            set
            {
                ClientData clientData = Data.ClientSpecificData;
                lock (clientData.Lock)
                {
                    // As with MaximumBundlesInCache, the stored client value and the value read
                    // back can differ.
                    clientData.Caching.ClientMinimumBundleSize = value;
                }
            }
        }

        /// <summary>
        ///     Indicates if logging is enabled or not.
        /// </summary>
        /// <remarks>
        ///     When this is false, it indicates that the user has opted-out of logging. Hence, no new Analytics events will be stored.
        /// </remarks>
        [Obsolete("See Analytics.PrivacyInfo.ApplicationSpecificConsent")]
        [IgnoreDataMember]
        public bool LoggingEnabled
        {
            get
            {
                AnalyticsConsentStatus status = PrivacyInfo.ApplicationSpecificConsent;
                // Any consent status other than OptedIn reads as false.
                bool userOptedIn = status == AnalyticsConsentStatus.OptedIn;

                return userOptedIn;
            }
            set
            {
                LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}", value);
                // Setting false records OptedOut, not an undecided status.
                AnalyticsConsentStatus status = (value) ? AnalyticsConsentStatus.OptedIn : AnalyticsConsentStatus.OptedOut;

                PrivacyInfo.ApplicationSpecificConsent = status;

                LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}, requestedStatus: {1}", value, status);
            }
        }

        /// <summary>
        /// Act as a getter for the privacy information.
        /// </summary>
        [Obsolete("See Analytics.PrivacyInfo.IsAnonymous")]
        [IgnoreDataMember]
        public bool AnonymousMode
        {
            get { return PrivacyInfo.IsAnonymous; }
            set { PrivacyInfo.IsAnonymous = value; }
        }

        /// <summary>
        /// Act as a getter for the privacy information.
        /// </summary>
        [IgnoreDataMember]
        public AnalyticsPrivacy PrivacyInfo
        {
            get
            {
                return this.privacyInfo;
            }
        }

        /// <summary>
        /// Act as a getter for the identification information.
        /// </summary>
        [IgnoreDataMember]
        public AnalyticsIdentifiers IdentifierInfo
        {
            get
            {
                return identifierInfo;
            }
        }

        /// <summary>
        /// The language of the application. Must conform to ISO 639-1.
        /// </summary>
        [IgnoreDataMember]
        public static string ApplicationLanguage
        {
            get
            {
                lock (DataManager.ProcessGlobalData.Lock)
                {
                    return DataManager.ProcessGlobalData.Persistent.ApplicationLanguage;
                }
            }
            set
            {
                lock (DataManager.ProcessGlobalData.Lock)
                {
                    // The language is stored and saved only when it changes and is shorter than
                    // 100 characters.
                    if ((value != DataManager.ProcessGlobalData.Persistent.ApplicationLanguage) &&
                        (value.Length < ApiLimitationConstants.MAXIMUM_APP_LANGUAGE_LENGTH))
                    {
                        DataManager.ProcessGlobalData.Persistent.ApplicationLanguage = value;

                        AnalyticsSettingsStore.SaveGlobalSettings();
                    }
                }

                // The broadcast happens outside the global lock and whatever the comparison above
                // decided. For example, a 120-character value is not stored but is still broadcast
                // to every instance.
                ApiInstanceManager.Handle.BeginBroadcastLanguageChanged(value);
            }
        }

        /// <summary>
        /// Address of the configuration service that tells the library where to upload (scheme, host
        /// and port are used). Null means the built-in address for the server release type. The
        /// host sets it, for example to a local collector.
        /// </summary>
        public static Uri ConfigurationServiceUri { get; set; }

        /// <summary>
        /// Presents the client information unique to this instance
        /// </summary>
        [IgnoreDataMember]
        internal ClientInfo ClientInfo { get { return clientInfo; } }

        /// <summary>
        /// Indicates whether this client is the Metrics client.
        /// </summary>
        [IgnoreDataMember]
        internal bool IsMetrics
        {
            get
            {
                // Whether this is the metrics client is decided from the client key alone.
                string key = ClientInfo.Key;
                bool metrics = MetricUtils.IsMetrics(key);

                return metrics;
            }
        }

        [IgnoreDataMember]
        internal DataManager Data { get { return dataManager; } }

        [IgnoreDataMember]
        internal WorkQueue WorkQueue { get { return workQueue; } }

        [IgnoreDataMember]
        internal MetricClientProxy MetricsProxy { get { return metricsProxy; } }

        internal void QueueDataSend(SendType sendType = SendType.BroadcastSendToAllClients)
        {
            LoggingManager.InfoEntry(LogCategory.API, "Client: {0}, sendType: {1}", clientInfo, sendType);
            // Any value other than JustThisClient broadcasts a send to all clients.
            switch (sendType)
            {
                case SendType.JustThisClient:
                    WorkQueue.QueueWorkerDataUploader();
                    break;
                default:
                    ApiInstanceManager.Handle.BeginBroadcastDataSending();
                    break;
            }
            LoggingManager.InfoExit(LogCategory.API, "Client: {0}, sendType: {1}", clientInfo, sendType);
        }

        internal void QueueReportSendingComplete(AnalyticsSendStatusArgs args)
        {
            LoggingManager.InfoEntry(LogCategory.API, "status: {0}, client: {1}", args.OverallStatus, clientInfo);
            // Reporting is queued through the work queue; handlers are invoked later by
            // ReportSendingComplete.
            WorkQueue.QueueReportSendingComplete(args);

            LoggingManager.InfoExit(LogCategory.API, "status: {0}, client: {1}", args.OverallStatus, clientInfo);
        }

        internal void QueueAnonymousModeChangedByOTAConfig()
        {
            LoggingManager.InfoEntry(LogCategory.API, "client: {0}", clientInfo);

            WorkQueue.QueueWorkerAnonymousPropagatorAfterOTAConfigChange();

            LoggingManager.InfoExit(LogCategory.API, "client: {0}", clientInfo);
        }

        internal void QueueAnonymousModeChanged(bool anonymousMode)
        {
            LoggingManager.InfoEntry(LogCategory.API, "anonymousMode: {0}, client: {1}", anonymousMode, clientInfo);

            // The new anonymous mode is applied by the work queue, not on the calling thread.
            WorkQueue.QueueWorkerAnonymousPropagator(anonymousMode);

            LoggingManager.InfoExit(LogCategory.API, "anonymousMode: {0}, client: {1}", anonymousMode, clientInfo);
        }

        /// <summary>
        /// Synchronous version of LogEvent()
        /// </summary>
        /// <param name="eventData">All the parameters required to log an event</param>
        internal void LogEventSync(AnalyticsEventData eventData)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            bool scheduleDataSend = false;

            MetricEvent metric = null;

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                bool loggingEnabled = LoggingEnabled;
                bool hasOptedInDuringLastSession = clientData.Session.HasOptedInDuringActiveSession;

                // Events are dropped until a session has an id.
                if (clientData.Session.Id == null)
                {
                    LoggingManager.Info(LogCategory.API, "Failed to log event. Session is not started. Returning.");
                }
                else if ((!loggingEnabled || hasOptedInDuringLastSession) &&
                         eventData.InternalEventType != InternalEventType.PrimaryDataEvent &&
                         eventData.InternalEventType != InternalEventType.SessionStartEvent &&
                         eventData.InternalEventType != InternalEventType.SessionStopEvent)
                {
                    LoggingManager.Info(LogCategory.API, "Logging is disabled and this is not a primary event. Returning.");
                }
                else
                {
                    AugmentEventWithExtendedMetaData(eventData);

                    JSONAnalyticsEvent loggedEvent = new JSONAnalyticsEvent(clientData.Session.Id, eventData);

                    // This is true only while a deferred START event for this same session is
                    // still held (session ids compared case-insensitively), meaning nothing
                    // besides that START has been written for the session yet.
                    bool onlySessionStartAndStop = (clientData.Session.StartSessionEvent != null) &&
                                                   (String.Compare(Data.ClientSpecificData.Session.StartSessionEvent.SessionId,
                                                                    loggedEvent.SessionId, StringComparison.InvariantCultureIgnoreCase) == 0);

                    // In a capped session, activation and deactivation events are not logged.
                    if (clientData.Session.IsCapped && (eventData.IsDeactivate || eventData.IsActivate))
                    {
                        LoggingManager.Info(LogCategory.API, "Capped session, no events will be logged other than session start, stop and primary data, returning.");
                    }
                    else if ((!loggingEnabled || hasOptedInDuringLastSession) &&
                             eventData.InternalEventType == InternalEventType.SessionStartEvent)
                    {
                        clientData.Session.CaptureStartSessionEvent(loggedEvent);
                        LoggingManager.Info(LogCategory.API, "START event queued for adding when the first primary data event is logged. Returning.");
                    }
                    else if ((!loggingEnabled || hasOptedInDuringLastSession) &&
                             eventData.InternalEventType == InternalEventType.SessionStopEvent && onlySessionStartAndStop)
                    {
                        clientData.Session.RemoveStartSessionEvent();
                        LoggingManager.Info(LogCategory.API, "START and STOP are the only event in this session, don't log them. Returning.");
                    }
                    else
                    {
                        if (!loggingEnabled || hasOptedInDuringLastSession)
                        {
                            if (eventData.InternalEventType != InternalEventType.SessionStartEvent &&
                                eventData.InternalEventType != InternalEventType.SessionStopEvent)
                            {
                                // The first primary data event of a session without consent first
                                // writes the held START and persists it. This keeps START ahead of
                                // the event in storage. The metric from that save is the one
                                // logged after the lock is released.
                                if (onlySessionStartAndStop)
                                {
                                    LoggingManager.Info(LogCategory.API, "Capturing start session (during primary data session)...");
                                    JSONAnalyticsEvent startEvent = clientData.Session.ExtractStartSessionEventAndBeginIncompleteSessionTracking();
                                    AddEventToEnvelope(startEvent);
                                    metric = clientData.EventContainer.SaveToPersistentStorageAndClear();
                                }
                            }
                        }

                        LoggingManager.Info(LogCategory.API, "Adding event to envelope...");
                        AddEventToEnvelope(loggedEvent);

                        // Only activity, primary data and error events can trigger a bundle, and
                        // appDeactivated never does; START and STOP never trigger a send. The
                        // check is ">=", so with a minimum of 5 the fifth cached event queues a
                        // cache write, clears the container and schedules a send. With a minimum
                        // of 0 or 1, every qualifying event does.
                        if (eventData.EventName != "appDeactivated" &&
                            (eventData.InternalEventType == InternalEventType.ActivityEvent ||
                             eventData.InternalEventType == InternalEventType.PrimaryDataEvent ||
                             eventData.InternalEventType == InternalEventType.ErrorEvent))
                        {
                            LoggingManager.Info(LogCategory.API, "current event count: {0}, min bundle size: {1}", clientData.EventContainer.NumberOfEventsInCache, clientData.Caching.MinimumBundleSize);
                            if (clientData.EventContainer.NumberOfEventsInCache >= clientData.Caching.MinimumBundleSize)
                            {
                                LoggingManager.Info(LogCategory.API, "Bundle size reached, archiving and initiating send attempt...");
                                // The cache write is queued before the container is cleared. The
                                // send is scheduled only after the client lock is released.
                                WorkQueue.QueueWorkerCacheWrite(new JSONAnalytics(clientData.EventContainer.Json));
                                clientData.EventContainer.ClearAllEvents();
                                scheduleDataSend = true;
                            }
                        }
                        else
                        {
                            LoggingManager.Info(LogCategory.API, "Session ending or app deactivating...");
                        }
                    }
                }
            }

            metricsProxy.Log(metric);
            if (scheduleDataSend)
            {
                LoggingManager.Info(LogCategory.API, "Attempting data send...");
                QueueDataSend(SendType.BroadcastSendToAllClients);
            }
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Queue up a report of the data send result + broadcast
        /// </summary>
        /// <param name="args">The status arguments that specify the result</param>
        internal void ReportSendingComplete(AnalyticsSendStatusArgs args)
        {
            LoggingManager.InfoEntry(LogCategory.API, "status: {0}, client: {1}", args.OverallStatus, clientInfo);

            // The handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call.
            EventHandler<AnalyticsSendStatusArgs> handler = sendStatus;
            if (handler != null)
            {
                // Handlers run later on the UI dispatcher, not on the reporting thread. The sender
                // is this instance's ClientInfo, not the Analytics object.
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(clientInfo, args));
            }

            LoggingManager.InfoExit(LogCategory.API, "status: {0}, client: {1}, handler: {2}", args.OverallStatus, clientInfo, handler);
        }

        /// <summary>
        /// The session is marked ending, then STOP is logged, then the session is marked ended, and
        /// finally the container and client settings are persisted.
        /// </summary>
        private void Stop(string screenName, string closeReason)
        {
            LoggingManager.InfoEntry(LogCategory.API, "key: {0}, screenName: {1}, closeReason: {2}", Data.ClientSpecificData.Info.ClientKey, screenName, closeReason);
            ApiStringValidation.Validate(ref screenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);
            ApiStringValidation.Validate(ref closeReason, true, 1000);

            MetricEvent metric = null;
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                ClientDataSession session = clientData.Session;
                if (session.State == ClientDataSession.SessionState.Inactive)
                {
                    LoggingManager.Warn("Failed to stop the session. Session is not started");
                }
                else
                {
                    AnalyticsEventData eventData = new AnalyticsEventData(InternalEventType.SessionStopEvent, screenName, closeReason);

                    LoggingManager.Info(LogCategory.API, "Ending current session...");
                    clientData.Session.HandleSessionEnding(eventData);

                    LoggingManager.Info(LogCategory.API, "Logging stop event: {0}, screen: {1}", eventData.EventName, eventData.ScreenName);
                    // LogEventSync takes clientData.Lock again. Monitor locks are re-entrant for
                    // the same thread, so this nested call does not block. The session is marked
                    // as ending before STOP is logged and as ended only afterwards.
                    LogEventSync(eventData);

                    clientData.Session.HandleSessionEnded();
                    metric = clientData.EventContainer.SaveToPersistentStorageAndClear();

                    LoggingManager.Info(LogCategory.API, "Aborting all HTTP requests...");

                    LoggingManager.Info(LogCategory.API, "Saving settings...");
                    clientData.Save();
                }

                // The work queue is cleared whether or not a session was active.
                metric = ClearWorkQueueAndPrepareMetrics();
            }

            metricsProxy.Log(metric);
            metricsProxy.Save();
            LoggingManager.InfoExit(LogCategory.API, "key: {0}, screenName: {1}, closeReason: {2}", Data.ClientSpecificData.Info.ClientKey, screenName, closeReason);
        }

        private void Restart(string stopScreenName, string stopReason, string startScreenName, string startReason)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            bool scheduleDataSend = false;

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                if (clientData.Session.State == ClientDataSession.SessionState.Inactive)
                {
                    LoggingManager.Info(LogCategory.API, "Failed to restart the session. Session is not started. Returning.");
                }
                else
                {
                    // Strings are validated only when a session is active, because the inactive
                    // branch does not use them.
                    ApiStringValidation.Validate(ref stopScreenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);
                    ApiStringValidation.Validate(ref stopReason, true, 1000);
                    ApiStringValidation.Validate(ref startScreenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH);
                    ApiStringValidation.Validate(ref startReason, true, 1000);

                    AnalyticsEventData stopData = new AnalyticsEventData(InternalEventType.SessionStopEvent, stopScreenName, stopReason);

                    // The same ending, log and ended order as Stop. The container is queued for
                    // writing and cleared before the new session start is queued, so the next
                    // session begins with an empty container.
                    clientData.Session.HandleSessionEnding(stopData);

                    LogEventSync(stopData);

                    clientData.Session.HandleSessionEnded();

                    WorkQueue.QueueWorkerCacheWrite(new JSONAnalytics(clientData.EventContainer.Json));
                    clientData.EventContainer.ClearAllEvents();
                    scheduleDataSend = true;

                    WorkQueue.QueueWorkerSessionStart(new AnalyticsAsyncStartData(startScreenName, startReason));
                }
            }

            if (scheduleDataSend)
            {
                LoggingManager.Info(LogCategory.API, "Attempting data send...");
                QueueDataSend(SendType.BroadcastSendToAllClients);
            }

            LoggingManager.InfoExit(LogCategory.API, "");
        }

        private void LogEventWithoutApiLock(AnalyticsEventData eventData)
        {
            LoggingManager.InfoEntry(LogCategory.API, "loggingEnabled: {0}, anonymousMode: {1}", LoggingEnabled, Data.ClientSpecificData.AnonymousSettings.IsAnonymous);
            MetricEvent metric = null;

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // Capped sessions drop activity events only, recording a cache-overflow metric.
                // Error, primary data, start and stop events still go through.
                if (clientData.Session.IsCapped && (eventData.InternalEventType == InternalEventType.ActivityEvent))
                {
                    metric = MetricUtils.PrepareCacheWriteOrOverflowMetric(eventData, MetricType.CacheOverflow);
                    LoggingManager.Info(LogCategory.API, "Capped session, no events will be logged other than session start, stop and primary data, returning.");
                }
                else if ((LoggingEnabled && !clientData.Session.HasOptedInDuringActiveSession) ||
                        (eventData.InternalEventType == InternalEventType.PrimaryDataEvent) ||
                        (eventData.InternalEventType == InternalEventType.SessionStartEvent) ||
                        (eventData.InternalEventType == InternalEventType.SessionStopEvent))
                {
                    // Counters are keyed by screen name, event name and internal type. Once that
                    // combination is full, the event is dropped and only an overflow metric is
                    // recorded.
                    if (clientData.Counters.IsFull(eventData.ScreenName, eventData.EventName, (int)eventData.InternalEventType))
                    {
                        metric = MetricUtils.PrepareCacheWriteOrOverflowMetric(eventData, MetricType.CacheOverflow);
                    }
                    else
                    {
                        // The worker receives a clone, so changes the caller makes to eventData
                        // afterwards do not reach the queued event.
                        AnalyticsEventData clone = AnalyticsEventData.Clone(eventData);

                        WorkQueue.QueueWorkerLogEvent(clone);
                    }
                }
            }
            metricsProxy.Log(metric);
            LoggingManager.InfoExit(LogCategory.API, "");
        }
        
        private void AugmentEventWithExtendedMetaData(AnalyticsEventData eventData)
        {
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                ClientType mode = clientData.Info.ClientType;

                // Only middleware clients have the application's session properties, taken from
                // process-wide data, added to their events.
                if (mode == ClientType.Middleware)
                {
                    DataManager.ProcessGlobalData.AppInfo.AugmentWithAppSessionProperties(eventData);
                }
            }
        }

        private void AddEventToEnvelope(JSONAnalyticsEvent loggedEvent)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                LoggingManager.Info(LogCategory.API, "Current envelope count (before adding): {0}", clientData.EventContainer.NumberOfEventsInCache);

                // Counting and event capture are independent. A counter is incremented even when
                // over-the-air config turns event logging off, and the event is captured even when
                // counters are not being collected.
                bool appropriateToCollect = clientData.Counters.IsAppropriateToCollect;
                if (appropriateToCollect)
                {
                    JSONAnalyticsCounter counter = new JSONAnalyticsCounter(loggedEvent.EventType, loggedEvent.ScreenName, loggedEvent.EventName);

                    LoggingManager.Info(LogCategory.API, "capturing counter: {0}", counter);
                    clientData.Counters.Increment(loggedEvent.ScreenName, loggedEvent.EventName, loggedEvent.EventType);
                }

                bool enabled = clientData.OverTheAirConfig.IsEventLoggingSupportEnabled;
                if (enabled)
                {
                    LoggingManager.Info(LogCategory.API, "capturing event...");
                    clientData.EventContainer.Json.Envelope.Events.Add(loggedEvent);
                }
            }
            LoggingManager.InfoExit(LogCategory.API, "envelope event count: {0}", clientData.EventContainer.NumberOfEventsInCache);
        }

        private MetricEvent ClearWorkQueueAndPrepareMetrics()
        {
            LoggingManager.InfoEntry(LogCategory.API, "Queue count is: {0}", WorkQueue.Count);

            MetricEvent metric = null;
            // A purge metric is produced only when items were actually removed. Otherwise the
            // result is null.
            int itemsCleared = WorkQueue.Clear();

            if (itemsCleared > 0)
            {
                metric = MetricUtils.PrepareQueuePurgeMetric(itemsCleared);
            }

            LoggingManager.InfoExit(LogCategory.API, "cleared: {0} items from queue", itemsCleared);
            return metric;
        }

        internal void HandleActivate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            MetricEvent metric = null;

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                ClientDataSession.SessionState state = clientData.Session.State;
                switch (state)
                {
                    case ClientDataSession.SessionState.Inactive:
                        LoggingManager.Info(LogCategory.API, "Failed to activate client. {0}. Session is not started.", ClientInfo);
                        break;
                    case ClientDataSession.SessionState.Active:
                    // An opt-in that the session has not yet applied is handled like a normal
                    // active session.
                    case ClientDataSession.SessionState.ActiveWithUnappliedOptIn:
                        {
                            AnalyticsEventData eventData = new AnalyticsEventData(EventTypes.ActivityEvent, screenName, "appActivated");

                            clientData.Session.HandleAppActivated(eventData);

                            LogEventSync(eventData);

                            // After appActivated is logged, the container is persisted at once,
                            // not left to fill to the bundle size.
                            metric = clientData.EventContainer.SaveToPersistentStorageAndClear();
                            break;
                        }
                    default:
                        LoggingManager.Info(LogCategory.API, "Invalid client state {0}, {1}", state, ClientInfo);
                        break;
                }
            }

            metricsProxy.Log(metric);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        internal void HandleDeactivate(string screenName)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            MetricEvent metric = null;
            MetricEvent metricStoreClear = null;

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                ClientDataSession.SessionState state = clientData.Session.State;
                switch (state)
                {
                    case ClientDataSession.SessionState.Inactive:
                        LoggingManager.Info(LogCategory.API, "Failed to deactivate the client: {0}. Session is not started.",ClientInfo);
                        break;
                    case ClientDataSession.SessionState.Active:
                    case ClientDataSession.SessionState.ActiveWithUnappliedOptIn:

                        AnalyticsEventData eventData = new AnalyticsEventData(EventTypes.ActivityEvent, screenName, "appDeactivated");

                        // Queued work is purged before the appDeactivated event is logged, so it
                        // is written synchronously into the container and then persisted.
                        metricStoreClear = ClearWorkQueueAndPrepareMetrics();

                        clientData.Session.HandleAppDeactivated(eventData);

                        LogEventSync(eventData);

                        metric = clientData.EventContainer.SaveToPersistentStorageAndClear();
                        break;
                    default:
                        LoggingManager.Info(LogCategory.API, "Invalid client state {0}, {1}", state, ClientInfo);
                        break;
                }

                // The over-the-air config update and the save run for every session state,
                // including Inactive.
                clientData.OverTheAirConfig.HandleAppDeactivated();

                clientData.Save();
            }

            metricsProxy.Log(metric);
            metricsProxy.Log(metricStoreClear);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        internal void HandleLoggingStateChanged(AnalyticsConsentStatus consentStatus)
        {
            LoggingManager.InfoEntry(LogCategory.API, "consent status: {0}", consentStatus);

            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                LoggingManager.Info(LogCategory.API, "session id: {0}, initialized: {1}, state: {2}, key: {3}",
                    clientData.Session.Id, clientData.IsInitialized, clientData.Session.State, clientData.Info.ClientKey);

                clientData.HandleConsentStateChanged(consentStatus);

                switch(consentStatus)
                {
                    case AnalyticsConsentStatus.OptedIn:
                        // Opting in starts a new session only for an initialized client with no
                        // open session. An uninitialized client only logs here.
                        if(clientData.IsInitialized && (clientData.Session.State == ClientDataSession.SessionState.Inactive))
                        {
                            LoggingManager.Info(LogCategory.API, "Opt in when session is closed/inactive. Session state is: {0}", clientData.Session.State);
                            AnalyticsAsyncStartData startData = new AnalyticsAsyncStartData("optIn", "optIn");

                            WorkQueue.QueueWorkerSessionStart(startData);
                        }
                        else if(!clientData.IsInitialized)
                        {
                            LoggingManager.Info(LogCategory.API, "Client not yet initialized: {0}", clientData.Info.ClientKey);
                        }
                        else
                        {
                            LoggingManager.Info(LogCategory.API, "Client state prohibits logging event: {0}", clientData.Session.State);    
                        }
                        break;
                    case AnalyticsConsentStatus.OptedOut:
                        if(clientData.Session.State != ClientDataSession.SessionState.Inactive)
                        {
                            LoggingManager.Info(LogCategory.API, "Opt out when session is open. Closing session & restarting primary data session", clientData.Session.State);
                            // Opting out closes the open session and queues a new one. Restart
                            // re-enters clientData.Lock on the same thread, which Monitor allows.
                            Restart("optOut", "optOut", "primaryUsage", "primaryUsage");
                        }
                        else
                        {
                            LoggingManager.Info(LogCategory.API, "Opt out when inactive -> Not doing anything!");    
                        }
                        break;
                }
            }

            LoggingManager.InfoExit(LogCategory.API, "");
        }

        internal void HandleAnonymousModeStateChange()
        {
            LoggingManager.InfoEntry(LogCategory.API, "");

            MetricEvent metric = null;
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // Events gathered under the previous anonymity setting are persisted before the
                // identifiers are reapplied to the container.
                metric = clientData.EventContainer.SaveToPersistentStorageAndClear();

                clientData.EventContainer.ApplyIdentifiers();
            }
            
            metricsProxy.Log(metric);
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        internal void HandleLanguageChanged(string applicationLanguage)
        {
            LoggingManager.InfoEntry(LogCategory.API, "");
            ClientData clientData = Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // Only the pending envelope's common fields change. Events already persisted keep
                // the language they were stored with.
                clientData.EventContainer.Json.Envelope.CommonFields.ApplicationLanguage = applicationLanguage;
            }
            LoggingManager.InfoExit(LogCategory.API, "");
        }

        /// <summary>
        /// Present a debug string for this instance
        /// </summary>
        /// <returns>A debug string</returns>
        public override string ToString()
        {
            return String.Format("Client {0}", clientInfo);
        }

        /// <summary> The event types supported. Activity and error events cannot have zero length event names. </summary>
        public enum EventTypes
        {
            /// <summary> An event that indicate an error has within the application. It must pertain to an applicatio error, as opposed to an exception. </summary>
            ErrorEvent = 2,

            /// <summary> Specify user interface logging, e.g. perhaps pressed a picture to cause the display of a full screen. </summary>
            ActivityEvent = 3,

            /// <summary> Encompasses all data logged by the user whether inadvertently or otherwise. </summary>
            PrimaryDataEvent = 11
        }

        internal enum SendType
        {
            /// <summary>
            /// BroadcastSendToAllClients is the default for QueueDataSend. JustThisClient queues an
            /// upload for this instance only.
            /// </summary>
            BroadcastSendToAllClients = 0,
            JustThisClient = 1
        }
    }
}
