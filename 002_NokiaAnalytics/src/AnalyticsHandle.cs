using System;
using System.Collections.Generic;
using System.Threading;

namespace Nokia.Analytics
{
public sealed class AnalyticsHandle
{
private event EventHandler<AnalyticsSendStatusArgs> sendingCompleteHandlers = null;
private readonly Nokia.Analytics.Internal.Metrics.MetricClientProxy metricsProxy = null;
private readonly Nokia.Analytics.Internal.Data.Framework.ClientInfo clientInfo = null;
private readonly Nokia.Analytics.Internal.Data.DataManager dataManager = null;
private readonly Nokia.Analytics.Internal.Queue.WorkQueue workQueue = null;
private readonly AnalyticsIdentifiers identifierInfo = null;
private readonly AnalyticsPrivacy privacyInfo = null;
private readonly AnalyticsLogging logging = null;
private readonly AnalyticsSession session = null;
private readonly AnalyticsConfigurability configurability = null;

private static object TheGlobalDataLoadLock;
private static bool TheFlagForGlobalDataLoad;

internal AnalyticsHandle(Nokia.Analytics.Internal.Data.Framework.ClientInfo clientInfo)
{
    // Only this handle's ClientInfo is a clone. The data manager and work queue receive the
    // caller's original object.
    this.clientInfo = clientInfo.Clone();
    dataManager = new Nokia.Analytics.Internal.Data.DataManager(clientInfo);
    workQueue = new Nokia.Analytics.Internal.Queue.WorkQueue(clientInfo, this);
    metricsProxy = new Nokia.Analytics.Internal.Metrics.MetricClientProxy(dataManager.ClientSpecificData);
    identifierInfo = new AnalyticsIdentifiers(dataManager.ClientSpecificData);
    // The facades take this handle, so they are created after the data manager and work queue they
    // reach through it.
    logging = new AnalyticsLogging(this);
    session = new AnalyticsSession(this);
    privacyInfo = new AnalyticsPrivacy(this);
    configurability = new AnalyticsConfigurability(this);
}

static AnalyticsHandle()
{
    TheFlagForGlobalDataLoad = false;
    TheGlobalDataLoadLock = new object();
}

public event EventHandler<AnalyticsSendStatusArgs> SendingComplete
{
    add
    {
        sendingCompleteHandlers += value;
    }
    remove
    {
        sendingCompleteHandlers -= value;
    }
}

public static AnalyticsHandle Instance(string appKey, string appName)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(appKey, appName, customParameters);
}

public static AnalyticsHandle Instance(string appKey, string appName, AnalyticsCustomParameters customParameters)
{
    string appVersion = Nokia.Analytics.Internal.Platform.PlatformAssembly.GetAppVersionString();
    return Instance(appKey, appName, appVersion, customParameters);
}

public static AnalyticsHandle Instance(string appKey, string appName, string appVersion)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(appKey, appName, appVersion, customParameters);
}

public static AnalyticsHandle Instance(string appKey, string appName, string appVersion, AnalyticsCustomParameters customParameters)
{
    var instantiationData = new AnalyticsInstantiationData(
        appKey, appName, appVersion, ClientType.Application);

    var initializationData = new AnalyticsInitializationData(
        customParameters, null, null, null, null);

    return DoInstance(instantiationData, initializationData);
}

public static AnalyticsHandle Instance(string appKey, string appName, AnalyticsTelephonyProperties telephonyProperties)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(appKey, appName, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string appKey, string appName, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties)
{
    string appVersion = Nokia.Analytics.Internal.Platform.PlatformAssembly.GetAppVersionString();
    return Instance(appKey, appName, appVersion, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string appKey, string appName, string appVersion, AnalyticsTelephonyProperties telephonyProperties)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(appKey, appName, appVersion, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string appKey, string appName, string appVersion, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties)
{
    return Instance(appKey, appName, appVersion, ClientType.Application, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string clientKey, string clientName, string clientVersion, ClientType clientType)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(clientKey, clientName, clientVersion, clientType, customParameters);
}

public static AnalyticsHandle Instance(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsCustomParameters customParameters)
{
    AnalyticsTelephonyProperties telephonyProperties = new AnalyticsTelephonyProperties(null, null, null, null);
    return Instance(clientKey, clientName, clientVersion, clientType, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsTelephonyProperties telephonyProperties)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    return Instance(clientKey, clientName, clientVersion, clientType, customParameters, telephonyProperties);
}

public static AnalyticsHandle Instance(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties)
{
    var instantiationData = new AnalyticsInstantiationData(
        clientKey, clientName, clientVersion, clientType);

    var initializationData = new AnalyticsInitializationData(
        customParameters, telephonyProperties);

    return DoInstance(instantiationData, initializationData);
}

[Obsolete("See an alternative overload, this method will be removed in a future release.")]
public static AnalyticsHandle Instance(AnalyticsInstantiationData instantiationData)
{
    // For backwards compatibility. Do as before but also initialize.
    AnalyticsInitializationData initializationData = new AnalyticsInitializationData(
        null, null, null, null, null);

    return DoInstance(instantiationData, initializationData);
}

/// <summary>
/// The Activate API should not normally be used in most applications.
/// </summary>
public static void Activate(
    string screenName)
{
    // Validate arguments
    Nokia.Analytics.Internal.Validation.ApiStringValidation.Validate(ref screenName, true, Nokia.Analytics.Internal.Constants.ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);

    // Load global settings if required
    LoadGlobalSettings();

    // If really not initialized, then allow activation through default process handle.
    // This will allow activation to occur through the running framework and registered clients.
    Nokia.Analytics.Internal.Core.HandleManager.Handle.HandleAppActivated(screenName);
}

/// <summary>
/// The Deactivate API should normally be used in most applications to
/// trigger convenient time of cached data sending.
/// </summary>
public static void Deactivate(
    string screenName)
{
    // Validate arguments
    Nokia.Analytics.Internal.Validation.ApiStringValidation.Validate(ref screenName, true, Nokia.Analytics.Internal.Constants.ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);

    // Load global settings if required
    LoadGlobalSettings();

    // If really not initialized, then allow deactivation through default process handle.
    // This will allow deactivation to occur through the running framework and registered clients.
    Nokia.Analytics.Internal.Core.HandleManager.Handle.HandleAppDeactivated(screenName);
}

/// <summary>
/// Forces an early sending of cached data rather than waiting for the defined trigger conditions.
/// Normally forcing the sending of data is generally not recommended.
/// </summary>
[System.Diagnostics.Conditional("FEATURE_DATASENDING")]
public void BeginSending()
{
    // Start with cache write of any events that have accumulated in RAM
    WorkQueue.QueueWorkerCacheWrite(null);

    // Send just this handle's data
    QueueDataSend(SendType.JustThisClient);
}

/// <summary>
/// Provides access to the logging APIs used to record events and other application telemetry.
/// </summary>
public AnalyticsLogging Logging
{
    get
    {
        return logging;
    }
}

/// <summary>
/// Provides access to the session related APIs used to start and stop
/// sessions. Also used for updating session specific parameters.
/// </summary>
public AnalyticsSession Session
{
    get
    {
        return session;
    }
}

/// <summary>
/// Provides access to the privacy related APIs used to obtain information
/// about a device's privacy preferences.
/// </summary>
public AnalyticsPrivacy PrivacyInfo
{
    get
    {
        return privacyInfo;
    }
}

/// <summary>
/// Provides access to the configuration related APIs used to define how and
/// when data is sent.
/// </summary>
public AnalyticsConfigurability Configuration
{
    get
    {
        return configurability;
    }
}

/// <summary>
/// Provides access to the client specific identifiers
/// </summary>
public AnalyticsIdentifiers IdentifierInfo
{
    get
    {
        return identifierInfo;
    }
}

/// <summary>
/// This method provides the ability to instantiate the AnalyticsHandle class without consuming time in the calling external code.
/// AnalyticsHandle class is based on an async paradigm. The equivalent existing static Instance method can switch from using its
/// own thread to complete the work or can work on the code thread where the method is being invoked from, this method ALWAYS
/// uses its own thread.
/// </summary>
public static void BeginGetInstanceAsync(string appKey, string appName, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(appKey, appName, customParameters, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, AnalyticsCustomParameters customParameters, AnalyticsHandleAsyncProxy asyncProxy)
{
    string appVersion = Nokia.Analytics.Internal.Platform.PlatformAssembly.GetAppVersionString();
    BeginGetInstanceAsync(appKey, appName, appVersion, customParameters, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, string appVersion, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(appKey, appName, appVersion, customParameters, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, string appVersion, AnalyticsCustomParameters customParameters, AnalyticsHandleAsyncProxy asyncProxy)
{
    if (asyncProxy == null)
    {
        throw new ArgumentNullException("asyncProxy");
    }

    if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appName) || string.IsNullOrEmpty(appVersion))
    {
        AnalyticsHandleAsyncInstanceArgs args = new AnalyticsHandleAsyncInstanceArgs(null, AnalyticsHandleAsyncInstanceArgs.Result.ClientArgumentsInvalid);
        asyncProxy.HandleConstructed(null, args);
        return;
    }

    // Clean the client object.
    // When switching clients on the AnalyticsHandleAsyncProxy object we need to clean and set it
    // to the correct state for the new client.
    asyncProxy.Clear();
    asyncProxy.Client = appKey;

    // Complete registration in separate task to let pass the main code thread, eg. GUI.
    AsyncHandleRegistrationInfo registrationInfo = new AsyncHandleRegistrationInfo();
    registrationInfo.InstantiationData = new AnalyticsInstantiationData(appKey, appName, appVersion, ClientType.Application);
    registrationInfo.InitializationData = new AnalyticsInitializationData(customParameters, null, null, null, null);
    registrationInfo.AsyncProxy = asyncProxy;
    // The registration info is passed both as the task argument and as the proxy holder, so the
    // worker gets everything it needs through one object.
    registrationInfo.RegistrationTask = new Nokia.Analytics.Internal.Platform.PlatformTask(true, false, registrationInfo);
    registrationInfo.RegistrationTask.StartWorkWithArgument += new Nokia.Analytics.Internal.Platform.PlatformTask.StartWorkWithArgumentHandler(DelayedIntializationPlatformTaskWork);
    registrationInfo.RegistrationTask.Begin();
}

public static void BeginGetInstanceAsync(string appKey, string appName, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(appKey, appName, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    string appVersion = Nokia.Analytics.Internal.Platform.PlatformAssembly.GetAppVersionString();
    BeginGetInstanceAsync(appKey, appName, appVersion, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, string appVersion, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(appKey, appName, appVersion, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string appKey, string appName, string appVersion, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    BeginGetInstanceAsync(appKey, appName, appVersion, ClientType.Application, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(clientKey, clientName, clientVersion, clientType, customParameters, asyncProxy);
}

public static void BeginGetInstanceAsync(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsCustomParameters customParameters, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsTelephonyProperties telephonyProperties = new AnalyticsTelephonyProperties(null, null, null, null);
    BeginGetInstanceAsync(clientKey, clientName, clientVersion, clientType, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    AnalyticsCustomParameters customParameters = new AnalyticsCustomParameters();
    BeginGetInstanceAsync(clientKey, clientName, clientVersion, clientType, customParameters, telephonyProperties, asyncProxy);
}

public static void BeginGetInstanceAsync(string clientKey, string clientName, string clientVersion, ClientType clientType, AnalyticsCustomParameters customParameters, AnalyticsTelephonyProperties telephonyProperties, AnalyticsHandleAsyncProxy asyncProxy)
{
    if (asyncProxy == null)
    {
        throw new ArgumentNullException("asyncProxy");
    }

    if (string.IsNullOrEmpty(clientKey) || string.IsNullOrEmpty(clientName) || string.IsNullOrEmpty(clientVersion))
    {
        AnalyticsHandleAsyncInstanceArgs args = new AnalyticsHandleAsyncInstanceArgs(null, AnalyticsHandleAsyncInstanceArgs.Result.ClientArgumentsInvalid);
        asyncProxy.HandleConstructed(null, args);
        return;
    }

    // Clean the client object.
    // When switching clients on the AnalyticsHandleAsyncProxy object we need to clean and set it
    // to the correct state for the new client.
    asyncProxy.Clear();
    asyncProxy.Client = clientKey;

    // Complete registration in separate task to let pass the main code thread, eg. GUI.
    AsyncHandleRegistrationInfo registrationInfo = new AsyncHandleRegistrationInfo();
    registrationInfo.InstantiationData = new AnalyticsInstantiationData(clientKey, clientName, clientVersion, clientType);
    registrationInfo.InitializationData = new AnalyticsInitializationData(customParameters, telephonyProperties);
    registrationInfo.AsyncProxy = asyncProxy;
    registrationInfo.RegistrationTask = new Nokia.Analytics.Internal.Platform.PlatformTask(true, false, registrationInfo);
    registrationInfo.RegistrationTask.StartWorkWithArgument += new Nokia.Analytics.Internal.Platform.PlatformTask.StartWorkWithArgumentHandler(DelayedIntializationPlatformTaskWork);
    registrationInfo.RegistrationTask.Begin();
}

/// <summary>
/// Runs on the registration task: instantiates the handle and reports the
/// outcome to the asynchronous proxy.
/// This method is related to the asynchronous instantiation API.
/// </summary>
private static void DelayedIntializationPlatformTaskWork(object asyncRegistrationInfo)
{
    AsyncHandleRegistrationInfo registrationInfo = asyncRegistrationInfo as AsyncHandleRegistrationInfo;
    if (registrationInfo == null)
    {
        throw new ArgumentNullException("asyncRegistrationInfo");
    }

    AnalyticsHandle handle = null;
    AnalyticsHandleAsyncInstanceArgs.Result asyncInstantiationResult = AnalyticsHandleAsyncInstanceArgs.Result.Ready;

    // Any exception from instantiation is caught and reported through the proxy as
    // ConstructionException with a null handle. The proxy is always notified, and the exception is
    // not rethrown.
    try
    {
        handle = DoInstance(
            registrationInfo.InstantiationData, registrationInfo.InitializationData);
    }
    catch (Exception)
    {
        // Error during instantiation
        asyncInstantiationResult = AnalyticsHandleAsyncInstanceArgs.Result.ConstructionException;
        handle = null;
    }

    // Produce the pass back results object
    AnalyticsHandleAsyncInstanceArgs args = new AnalyticsHandleAsyncInstanceArgs(handle, asyncInstantiationResult);
    // HandleConstructed runs on the registration task thread, not the thread that called
    // BeginGetInstanceAsync.
    registrationInfo.AsyncProxy.HandleConstructed(null, args);
}

/// <summary>
/// Not normally used by application clients but in extraordinary situations the method may
/// be used to force the immediate loading of data that is normally loaded at first instantiation.
/// The encapsulating loading function loads data based on a atomic Boolean flag so calling the function
/// repeatedly will have no effect until the library or application re-initializes.
/// </summary>
private static void LoadGlobalSettings()
{
    // Monitor.Enter with the ref flag records whether the lock was really taken, so the finally
    // block exits only a lock this thread holds, even if an exception interrupts the enter.
    bool lockTaken = false;
    object flagLock = null;
    try
    {
        // The load runs at most once per process. The flag is set only after the load returns, so
        // if the load throws, the flag stays false and the next caller retries.
        Monitor.Enter(flagLock = TheGlobalDataLoadLock, ref lockTaken);
        if (TheFlagForGlobalDataLoad == false)
        {
            // Load persistent global data
            Nokia.Analytics.Internal.Storage.AnalyticsSettingsStore.LoadGlobalSettings();

            // Update flag - to remove need to use locking in the future
            TheFlagForGlobalDataLoad = true;
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(flagLock);
        }
    }
}

[Obsolete("AnalyticsHandle.Instance() now performs the initialization internally. This method will be removed in a future release.")]
public void Initialize()
{
    AnalyticsInitializationData initializationData = new AnalyticsInitializationData(
        null, null, null, null, null);

    Initialize(initializationData);
}

[Obsolete("Should not be used anymore. See  AnalyticsHandle.Instance() which performs the initialization internally. This method will be removed in a future release.")]
public void Initialize(Dictionary<string, string> customParameters = null, string homeMCC = null,
    string homeMNC = null, string cellMCC = null, string cellMNC = null)
{
    AnalyticsInitializationData initializationData = new AnalyticsInitializationData(
        null, homeMCC, homeMNC,
        cellMCC, cellMNC);

    initializationData.Parameters.AppendData(
        customParameters, Nokia.Analytics.Internal.Enums.CustomParameterType.Client);

    Initialize(initializationData);
}

[Obsolete("See AnalyticsHandle.Instance() which performs the initialization internally. This method will be removed in a future release.")]
public void Initialize(AnalyticsInitializationData initializationData)
{
    DoInitialize(initializationData);
}

[Obsolete("See AnalyticsHandle.Session APIs. This method will be removed in a future release.")]
public void Start(string screenName, Dictionary<string, string> customSessionParameters = null)
{
    var startData = new AnalyticsStartData(screenName, null);
    startData.Parameters.AppendData(customSessionParameters, Nokia.Analytics.Internal.Enums.CustomParameterType.Client);
    DoStart(startData);
}

[Obsolete("See AnalyticsHandle.Session APIs. This method will be removed in a future release.")]
public void Start(AnalyticsStartData startData)
{
    DoStart(startData);
}

[Obsolete("See AnalyticsHandle.Session APIs. This method will be removed in a future release.")]
public void Stop(string screenName)
{
    Session.Stop(screenName);
}

/// <summary>
/// Clients of Nokia Analytics are not to use this enumeration directly but instead should
/// use one of the AnalyticsHandle event logging methods.
/// </summary>
[Obsolete("Clients of Nokia Analytics are not to use this enumeration directly but instead should use one of the AnalyticsHandle event logging methods. This enum will be removed in a future release")]
public enum EventTypes
{
    ErrorEvent = 2,
    ActivityEvent = 3,
    DomainActivityEvent = 4,
    PrimaryDataEvent = 11
}

internal enum SendType
{
    BroadcastSendToAllClients,
    JustThisClient
}

[Obsolete("See AnalyticsHandle.Logging APIs. This method will be removed in a future release.")]
public void LogEvent(EventTypes type, string screenName, string eventName, Dictionary<string, string> customParameters = null)
{
    // Validate parameters
    Nokia.Analytics.Internal.Validation.ApiParameterValidation.ThrowExceptionIfInvalidEventType(type);

    AnalyticsEventData eventData = new AnalyticsEventData(type, screenName, eventName);

    eventData.Parameters.AppendData(
        customParameters, Nokia.Analytics.Internal.Enums.CustomParameterType.Client);

    LogEvent(eventData);
}

[Obsolete("See AnalyticsHandle.Logging APIs. This method will be removed in a future release.")]
public void LogEvent(AnalyticsEventData eventData)
{
    DoLogEvent(eventData);
}

[Obsolete("See AnalyticsHandle.Configuration.MaximumBundlesInCache")]
public int MaximumBundlesInCache
{
    get
    {
        return configurability.MaximumBundlesInCache;
    }
    set
    {
        configurability.MaximumBundlesInCache = value;
    }
}

[Obsolete("See AnalyticsHandle.Configuration.MinimumBundleSize")]
public int MinimumBundleSize
{
    get
    {
        return configurability.MinimumBundleSize;
    }
    set
    {
        configurability.MinimumBundleSize = value;
    }
}

[Obsolete("See AnalyticsHandle.PrivacyInfo.ApplicationSpecificConsent")]
public bool LoggingEnabled
{
    get
    {
        AnalyticsConsentStatus privacy = PrivacyInfo.ApplicationSpecificConsent;
        // Only OptedIn counts as enabled; any other consent status reads as false.
        bool loggingEnabled = (privacy == AnalyticsConsentStatus.OptedIn);

        return loggingEnabled;
    }
    set
    {
        AnalyticsConsentStatus consentStatus = (value == true) ? AnalyticsConsentStatus.OptedIn : AnalyticsConsentStatus.OptedOut;
        PrivacyInfo.ApplicationSpecificConsent = consentStatus;
    }
}

[Obsolete("See AnalyticsHandle.PrivacyInfo.IsAnonymous")]
public bool AnonymousMode
{
    get
    {
        return PrivacyInfo.IsAnonymous;
    }
    set
    {
        PrivacyInfo.IsAnonymous = value;
    }
}

/// <summary>
/// Address of the configuration service that tells the library where to upload (scheme, host and
/// port are used). Null means the built-in address for the server release type. The host sets
/// it, for example to a local collector.
/// </summary>
public static Uri ConfigurationServiceUri { get; set; }

[Obsolete("See AnalyticsHandle.Configuration.ApplicationLanguage")]
public static string ApplicationLanguage
{
    get
    {
        // The global settings must be loaded before the persistent language is read; otherwise the
        // getter could return the default value instead of the saved one.
        LoadGlobalSettings();

        bool lockTaken = false;
        object dataLock = null;
        try
        {
            Monitor.Enter(dataLock = Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Lock, ref lockTaken);
            return Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Persistent.ApplicationLanguage;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(dataLock);
            }
        }
    }
    set
    {
        bool somethingChanged = false;
        LoadGlobalSettings();

        bool lockTaken = false;
        object dataLock = null;
        try
        {
            Monitor.Enter(dataLock = Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Lock, ref lockTaken);
            // Only a language string of 5 or 6 characters that differs from the stored value is
            // accepted. For example, "en-US" (5) and "fil-PH" (6) pass, while "en" (2) is ignored
            // without any error. The stored value is then saved straight to persistent settings.
            if ((value != Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Persistent.ApplicationLanguage) &&
                (value.Length <= Nokia.Analytics.Internal.Constants.ApiLimitationConstants.MAXIMUM_APP_LANGUAGE_LENGTH) &&
                (value.Length >= Nokia.Analytics.Internal.Constants.ApiLimitationConstants.MINIMUM_APP_LANGUAGE_LENGTH))
            {
                somethingChanged = true;

                Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Persistent.ApplicationLanguage = value;
                Nokia.Analytics.Internal.Storage.AnalyticsSettingsStore.SaveGlobalSettings();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(dataLock);
            }
        }

        // The broadcast to all registered handles happens after the process-global lock is
        // released, so handles that update their own data under their client lock never wait on
        // the global lock while it is held here.
        if (somethingChanged)
        {
            Nokia.Analytics.Internal.Core.HandleManager.Handle.BeginBroadcastLanguageChanged(value);
        }
    }
}

internal bool IsMetrics
{
    get
    {
        string appKey = this.ClientInfo.Key;
        return Nokia.Analytics.Internal.Metrics.MetricUtils.IsMetrics(appKey);
    }
}

internal Nokia.Analytics.Internal.Data.DataManager Data
{
    get
    {
        return dataManager;
    }
}

internal Nokia.Analytics.Internal.Queue.WorkQueue WorkQueue
{
    get
    {
        return workQueue;
    }
}

/// <summary>
/// Not normally used by application clients but in extraordinary situations client DI form may
/// be useful. 
/// </summary>
internal Nokia.Analytics.Internal.Data.Framework.ClientInfo ClientInfo
{
    get
    {
        return clientInfo;
    }
}

/// <summary>
/// Not normally used by application clients but in extraordinary situations client DI form may
/// be useful. 
/// </summary>
internal Nokia.Analytics.Internal.Metrics.MetricClientProxy MetricsProxy
{
    get
    {
        return metricsProxy;
    }
}

/// <summary>
/// Not normally used by application clients but in extraordinary situations client DI form may
/// be useful. 
/// </summary>
internal void QueueDataSend(SendType sendType = SendType.BroadcastSendToAllClients)
{
    switch (sendType)
    {
        // A broadcast asks every registered handle to send; JustThisClient queues a send for this
        // handle alone.
        case SendType.BroadcastSendToAllClients:
            Nokia.Analytics.Internal.Core.HandleManager.Handle.BeginBroadcastDataSending();
            break;
        case SendType.JustThisClient:
            this.WorkQueue.QueueWorkerDataSender();
            break;
    }
}

internal void QueueReportSendingComplete(AnalyticsSendStatusArgs args)
{
    this.WorkQueue.QueueWorkerReportSendingComplete(args);
}

internal void QueueAnonymousModeChangedByOTAConfig()
{
    this.WorkQueue.QueueWorkerAnonymousPropagatorAfterOTAConfigChange();
}

internal void QueueAnonymousModeChanged(bool anonymousMode)
{
    this.WorkQueue.QueueWorkerAnonymousPropagator(anonymousMode);
}

internal void QueueSessionStart(AnalyticsStartData startData)
{
    var asyncStartData = new AnalyticsAsyncStartData(
        "sessionStart", startData);
    this.QueueSessionStart(asyncStartData);
}

internal void QueueSessionStart(AnalyticsAsyncStartData startData)
{
    this.WorkQueue.QueueWorkerSessionStart(startData);
}

internal void QueueSessionStop(string screenName, string stopReason)
{
    this.WorkQueue.QueueWorkerSessionStop(screenName, stopReason);
}

/// <summary>
/// This is technically a copy constructor of the passed event using solely public API.
/// It does introduce a slight delay which is considered worth the effort.
/// </summary>
/// <param name="eventData">Event to be queued for logging.</param>
///
internal void QueueLogEvent(AnalyticsEventData eventData)
{
    var data = this.Data.ClientSpecificData;
    AnalyticsEventData queuedEvent = null;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        // The event is cloned while the client lock is held, and the queue receives the clone.
        // After this returns, the caller's instance can change without affecting what gets logged.
        queuedEvent = AnalyticsEventData.Clone(eventData);

        this.WorkQueue.QueueWorkerLogEvent(queuedEvent);
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void InternalCacheWrite(JSONAnalytics jsonData)
{
    // Try to save sessions into cache
    Nokia.Analytics.Internal.Metrics.MetricType metricType = Nokia.Analytics.Internal.Metrics.MetricType.CacheWrite;
    var data = this.Data.ClientSpecificData;
    Nokia.Analytics.Internal.Storage.AnalyticsDataCacheStore dataCache;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        // Get full lock for possible modification by another client within
        // the same process while this Client is trying to write.
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        try
        {
            // Try to save cache data in Client context
            dataCache = data.DataCache;
            // A full cache does not throw to the caller. It only changes which metric is reported:
            // CacheOverflow instead of CacheWrite.
            dataCache.Save(jsonData);
        }
        catch (Nokia.Analytics.Internal.Storage.AnalyticsCacheFullException)
        {
            // Save the sessions into cache has failed because the cache is full --> overflow
            metricType = Nokia.Analytics.Internal.Metrics.MetricType.CacheOverflow;
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
    // The cache-write or overflow metric is built and logged after the client lock is released, in
    // keeping with the client-then-metrics lock order.
    var evt = Nokia.Analytics.Internal.Metrics.MetricUtils.PrepareCacheWriteOrOverflowMetric(jsonData, metricType);
    this.MetricsProxy.Log(evt);
}

internal void InternalApplySessionStopAndForceOpQueuePurge(DateTime timestamp, string screenName, string stopReason)
{
    this.InternalApplySessionStop(timestamp, screenName, stopReason, true);
}

internal void InternalApplySessionStop(DateTime timestamp, string screenName, string stopReason, bool forceEmptyOperationQueue = false)
{
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    var data = this.Data.ClientSpecificData;
    AnalyticsEventData stopEvent = null;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        Nokia.Analytics.Internal.Data.Client.ClientDataSession session = data.Session;
        if (session.State != Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Inactive)
        {
            stopEvent = new AnalyticsEventData(
                Nokia.Analytics.Internal.Enums.InternalEventType.SessionStopEvent,
                screenName,
                stopReason,
                timestamp);

            // Update state to ending first else subclasses may attempt to recurse and call stop again
            data.Session.HandleSessionEnding(stopEvent);
            InternalLogEvent(stopEvent);
            data.Session.HandleSessionEnded();

            // Save events to cache
            var evtFilterQueue = new JSONAnalytics(data.EventContainer.Json);
            this.WorkQueue.QueueWorkerCacheWrite(evtFilterQueue);
            data.EventContainer.ClearAllEvents();

            // Save all metrics gathered
            data.Save();
        }

        // Optionally absolutely purge all queued operation requests and collect their count as metrics.
        if (forceEmptyOperationQueue)
        {
            metricEvt = this.ClearWorkQueueAndPrepareMetrics();

            // Save all metrics gathered.
            this.metricsProxy.Log(metricEvt);
            this.metricsProxy.Save(data.Session.Diagnostics.TracingEnabled);
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void InternalApplySessionStart(DateTime timestamp, AnalyticsAsyncStartData startData)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        var loggingRules = data.LoggingRules; // Not used here so not set but see HandleAppActivated, etc.
        if (data.Session.State == Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Inactive)
        {
            // New session is starting so prepare to handle new session
            AnalyticsEventData startEvent = null;
            // Each new session may request over-the-air config once again.
            data.OverTheAirConfig.HasOTAConfigBeenRequestedInThisSession = false;

            startEvent = new AnalyticsEventData(
                    Nokia.Analytics.Internal.Enums.InternalEventType.SessionStartEvent,
                    startData.ScreenName, startData.EventName);
            startEvent.Timestamp = timestamp;

            startEvent.Parameters.AppendData(startData.Parameters.ClientCustomParameterData,
                Nokia.Analytics.Internal.Enums.CustomParameterType.Client);
            startEvent.Parameters.AppendData(startData.Parameters.InternalCustomParameterData,
                Nokia.Analytics.Internal.Enums.CustomParameterType.Internal);

            if (startData.OverrideScreenAndEventNameIfOptedOut)
            {
                Nokia.Analytics.Internal.Privacy.Rules.EventLoggingOverrides.CheckForAndApplyPrimaryDataOverride(startEvent, data);
            }

            // Update state to starting first else subclasses may attempt to recurse and call start again
            data.Session.HandleSessionBeginning(startEvent);
            data.Save();

            // Log the event to the the Session's incomplete session info structure for possible eventual
            // capture ...however event may or may not be allowed to be dataSent.
            InternalLogEvent(startEvent);

            // Process possible pending upgrade metrics to send.
            var upgradeMetric = Nokia.Analytics.Internal.Settings.Migration.MigrationManager.GetUpgradeMetric();
            if (upgradeMetric != null)
            {
                this.metricsProxy.Log(upgradeMetric);
            }

            // Check the persistent locally stored IMEI and USERID values so that they are valid
            // Only required for Client because Middleware should not be recording its device ID info.
            if (data.Info.ClientType == ClientType.Application)
            {
                CheckIfDeviceIdHasChanged(data.AnonymousSettings.IsAnonymous);
            }

            // Only starts that ask for it flush the envelope and broadcast a send to all clients.
            if (startData.SendSessionStart == true)
            {
                this.WorkQueue.QueueWorkerCacheWrite(new JSONAnalytics(data.EventContainer.Json));
                data.EventContainer.ClearAllEvents();

                // This is the best opportunity to send as it is when the app or service or middleware
                // client initializes: Send all pending data for all clients
                this.QueueDataSend();
            }
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void InternalReportSendingComplete(AnalyticsSendStatusArgs args)
{
    // The delegate is copied to a local first, so a concurrent unsubscribe between the null check
    // and the notify cannot cause a null call.
    var eventProxy = this.sendingCompleteHandlers;
    if (eventProxy != null)
    {
        Nokia.Analytics.Internal.Platform.PlatformUI.NotifySendComplete(eventProxy, this.ClientInfo, args);
    }
}

internal static AnalyticsHandle DoInstance(AnalyticsInstantiationData instantiationData)
{
    return DoInstance(instantiationData, null);
}

internal static AnalyticsHandle DoInstance(AnalyticsInstantiationData instantiationData, AnalyticsInitializationData initializationData)
{
    // Global settings are loaded before validation and registration, so even a call that then
    // throws has already triggered the one-time load.
    LoadGlobalSettings();

    if (instantiationData == null)
    {
        throw new ArgumentNullException("instantiationData");
    }

    // Invalid client information throws here, which the asynchronous path turns into
    // ConstructionException.
    if (!instantiationData.Info.IsValid)
    {
        throw new ArgumentException("Client information is invalid");
    }

    bool newInstance = false;
    AnalyticsHandle res = Nokia.Analytics.Internal.Core.HandleManager.Handle.RegisterInstance(
        instantiationData.Info, out newInstance);

    // Initialization runs only for a handle that was newly registered. A repeated Instance call
    // with the same client returns the existing handle, and the new initialization data is
    // ignored.
    if (newInstance && res != null && initializationData != null)
    {
        res.DoInitialize(initializationData);
    }

    return res;
}

internal void DoInitialize(AnalyticsInitializationData initializationData)
{
    if (initializationData == null)
    {
        throw new ArgumentNullException("initializationData");
    }

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        data.Initialize(initializationData);
        this.WorkQueue.QueueWorkerInitialize();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void DoStart(AnalyticsStartData startData)
{
    if (startData == null)
    {
        throw new ArgumentNullException("startData");
    }
    startData.ScreenName = startData.ScreenName;

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // Start requests made before the client data is initialized are dropped silently.
        if (data.IsInitialized == true)
        {
            var asyncStartData = new AnalyticsAsyncStartData(
                "sessionStart", startData);
            this.WorkQueue.QueueWorkerSessionStart(asyncStartData);
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void DoLogEvent(AnalyticsEventData eventData)
{
    if (eventData == null)
    {
        throw new ArgumentNullException("eventData");
    }
    eventData.ScreenName = eventData.ScreenName;
    eventData.EventName = eventData.EventName;

    switch (eventData.EventType)
    {
        case AnalyticsHandle.EventTypes.ErrorEvent:
        case AnalyticsHandle.EventTypes.ActivityEvent:
        case AnalyticsHandle.EventTypes.DomainActivityEvent:
        case AnalyticsHandle.EventTypes.PrimaryDataEvent:
            // The public EventTypes values are cast directly to InternalEventType, so each value
            // here (2, 3, 4, 11) must equal its counterpart in the internal enum.
            eventData.InternalEventType = (Nokia.Analytics.Internal.Enums.InternalEventType)eventData.EventType;
            this.QueueLogEvent(eventData);
            break;
        // Any other value, including ones cast from integers, is rejected with ArgumentException
        // before anything is queued.
        default:
            throw new ArgumentException(
                "Log event type value not allowed.DoLogEvent", "eventData");
    }
}

internal void DoStop(string screenName, string closeReason)
{
    Nokia.Analytics.Internal.Validation.ApiStringValidation.Validate(ref screenName, true, Nokia.Analytics.Internal.Constants.ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);
    // The close reason may be up to 1000 characters, while screen names are limited to 100.
    Nokia.Analytics.Internal.Validation.ApiStringValidation.Validate(ref closeReason, true, 1000, true, null);

    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    var data = this.Data.ClientSpecificData;
    AnalyticsEventData stopEvent = null;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        Nokia.Analytics.Internal.Data.Client.ClientDataSession session = data.Session;
        if (session.State != Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Inactive)
        {
            stopEvent = new AnalyticsEventData(
                Nokia.Analytics.Internal.Enums.InternalEventType.SessionStopEvent,
                screenName,
                closeReason);

            // Update state to ending first else subclasses may attempt to recurse and call stop again
            data.Session.HandleSessionEnding(stopEvent);
            InternalLogEvent(stopEvent);
            data.Session.HandleSessionEnded();

            // Save events to cache
            metricEvt = data.EventContainer.SaveToPersistentStorageAndClear();
            this.metricsProxy.Log(metricEvt);

            // Save all metrics gathered
            data.Save();
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    // Absolutely purge All queued operation requests
    // and collect their count as metrics.
    metricEvt = this.ClearWorkQueueAndPrepareMetrics();

    // Save all metrics gathered.
    this.metricsProxy.Log(metricEvt);
    this.metricsProxy.Save(data.Session.Diagnostics.TracingEnabled);
}

internal void ReportSendingComplete(AnalyticsSendStatusArgs args)
{
    var eventProxy = this.sendingCompleteHandlers;
    if (eventProxy != null)
    {
        Nokia.Analytics.Internal.Platform.PlatformUI.NotifySendComplete(eventProxy, this.ClientInfo, args);
    }
}

internal void InternalLogEvent(AnalyticsEventData eventData)
{
    JSONAnalyticsEvent rawJsonEvent = null;
    bool eventWasLogged = false; // Incomplete or stored into cache
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // The session counts as started only when a captured start event exists and its session id
        // matches the current session id, compared ordinally and ignoring case. A start event left
        // over from an earlier session therefore does not count.
        bool sessionHasStarted =
            (data.Session.StartSessionEvent != null) &&
            string.Compare(data.Session.StartSessionEvent.SessionId, data.Session.Id, StringComparison.OrdinalIgnoreCase) == 0;
        var loggingDecision = data.LoggingRules.IsLoggingAllowed(data, eventData);
        bool isDataProcessableByPrivacyFrameworkLogic = (loggingDecision.PrivacyDecision != Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.PrivacyLoggingDecision.DisallowedNoPrimaryConsent);
        isDataProcessableByPrivacyFrameworkLogic = isDataProcessableByPrivacyFrameworkLogic &&
            (loggingDecision.BusinessDecision != Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.DisallowedNoPrimaryConsent);

        // An event that fails either privacy or business consent with DisallowedNoPrimaryConsent
        // is dropped here without a metric, because no decision can be formed yet.
        if (isDataProcessableByPrivacyFrameworkLogic == false)
        {
            // Still waiting for enough information to form the decision.
        }
        else
        {
            // Data logging rule decision logic for session has been made
            switch (loggingDecision.BusinessDecision)
            {
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.DisallowedSessionNotStarted:
                    // Burn it off
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.DisallowedCacheFull:
                    // Burn it off after positng a metric
                    metricEvt = Nokia.Analytics.Internal.Metrics.MetricUtils.PrepareCacheWriteOrOverflowMetric(eventData, Nokia.Analytics.Internal.Metrics.MetricType.CacheOverflow);
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.DisallowedCappedSession:
                    // Burn it off after positng a metric
                    metricEvt = Nokia.Analytics.Internal.Metrics.MetricUtils.PrepareCacheWriteOrOverflowMetric(eventData, Nokia.Analytics.Internal.Metrics.MetricType.CacheOverflow);
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataSessionStart:
                    // Cache the event in session blob
                    rawJsonEvent = GetRawJsonEvent(eventData);
                    data.Session.CaptureStartSessionEvent(rawJsonEvent);
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataSessionStop:
                    // A stop that arrives while the captured start event is still pending means no
                    // primary data was ever logged. Both events are discarded instead of writing a
                    // start/stop pair with nothing in between.
                    if (sessionHasStarted)
                    {
                        // User has closed the app immediatly without cache write..burn it.
                        data.Session.RemoveStartSessionEvent();
                    }
                    else
                    {
                        rawJsonEvent = GetRawJsonEvent(eventData);
                        AddEventToEnvelope(rawJsonEvent);
                        eventWasLogged = true;
                    }
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataEvent:
                    // Store whole session event stuff
                    if (loggingDecision.PrivacyDecision == Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.PrivacyLoggingDecision.Allowed)
                    {
                        JSONAnalyticsEvent sessionStartEvent;
                        // On the first primary data event, the pending start event is placed in
                        // the envelope first and everything is then persisted, so the start event
                        // always comes before the data that follows it.
                        if (sessionHasStarted)
                        {
                            sessionStartEvent = data.Session.ExtractStartSessionEventAndBeginIncompleteSessionTracking();
                            AddEventToEnvelope(sessionStartEvent);
                            eventWasLogged = true;
                            metricEvt = data.EventContainer.SaveToPersistentStorageAndClear(); // Write all cached data
                        }
                        rawJsonEvent = GetRawJsonEvent(eventData);
                        AddEventToEnvelope(rawJsonEvent);
                        eventWasLogged = true;
                    }
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.Allowed:
                    // Log in traditional manner
                    if (loggingDecision.PrivacyDecision == Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.PrivacyLoggingDecision.Allowed)
                    {
                        rawJsonEvent = GetRawJsonEvent(eventData);
                        AddEventToEnvelope(rawJsonEvent);
                        eventWasLogged = true;
                    }
                    break;
                case Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.BusinessLoggingDecision.AllowedSessionRestartSessionStop:
                    // This branch logs the stop event only when the privacy decision is
                    // Disallowed, which is the reverse of the other Allowed branches.
                    if (loggingDecision.PrivacyDecision == Nokia.Analytics.Internal.Privacy.Framework.LoggingDecision.PrivacyLoggingDecision.Disallowed)
                    {
                        rawJsonEvent = GetRawJsonEvent(eventData);
                        AddEventToEnvelope(rawJsonEvent);
                        eventWasLogged = true;
                    }
                    break;
                default:
                    // Not recognized
                    // Do nothing: Burn it off... In the future maybe something will alert
                    // to decision maker to log an internal error.
                    break;
            }
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    // Carry out required operations outside Client.Lock because MetricsProxy has its own lock
    // and MetricsProxy lock lower down and we need to preserve lock take order.
    // Functions are thread safe.

    // Submit metric
    this.metricsProxy.Log(metricEvt);

    // Ensure the cache size has not been exceeded
    if (eventWasLogged == true)
    {
        CheckIfSendingConditionsMet(eventData);
    }
}

private JSONAnalyticsEvent GetRawJsonEvent(AnalyticsEventData eventData)
{
    // Create new JSON event for logging.
    JSONAnalyticsEvent rawEvent = new JSONAnalyticsEvent();

    // Client specific event information for logging
    AugmentEventWithExtendedMetaData(eventData);

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        rawEvent = new JSONAnalyticsEvent(data.Session.Id, eventData);
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    return rawEvent;
}

private void AugmentEventWithExtendedMetaData(AnalyticsEventData eventData)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        // Incorporate more meta-data
        ClientType clientType = data.Info.ClientType; // Do not wnat poperty within lock/unlock
        if (clientType == ClientType.Middleware)
        {
            // Add pertinent properties from static Appinfo object that points to Middleware information
            Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.AppInfo.AugmentWithAppSessionProperties(eventData);
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

private void AddEventToEnvelope(JSONAnalyticsEvent loggedEvent)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // Note that when the event counters are used to create a packet, they are not immediately reset.
        // They are copied to the pack and the originals are only reset after the packet is successfully 
        // sent with all server acknowledgements. If the packet fails to be submitted then the counter
        // data adds up to the previous data and a new packet is same results are reported.
        if (data.Counters.IsAppropriateToCollect)
        {
            // Update event counters used for general session status and an optional packet.
            new JSONAnalyticsCounter(
                loggedEvent.EventType, loggedEvent.ScreenName, loggedEvent.EventName);
            data.Counters.Increment(
                loggedEvent.ScreenName, loggedEvent.EventName, loggedEvent.EventType);
        }

        // Note that we still want to queue the upload of counters and other V2 (and future anonymous) collected data.
        // Only the upload of event type, screen names, etc. should be disabled.
        if (data.OverTheAirConfig.IsEventLoggingSupportEnabled)
        {
            data.EventContainer.Json.Envelope.Events.Add(loggedEvent);
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

private Nokia.Analytics.Internal.Metrics.MetricEvent ClearWorkQueueAndPrepareMetrics()
{
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    // Purge All queued operation requests
    // and collect their count as metrics.
    int purgeOpervations = this.WorkQueue.Clear();

    // Posibly produce metric
    if (purgeOpervations > 0)
    {
        // There were working that never had the chance to execute
        metricEvt = Nokia.Analytics.Internal.Metrics.MetricUtils.PrepareQueuePurgeMetric(purgeOpervations); ;
    }

    return metricEvt;
}

private void CheckIfSendingConditionsMet(AnalyticsEventData eventData)
{
    // Foorground Start/Stop events do not trigger data sending.
    if (!(eventData.IsDeactivate)
        && !(eventData.IsSessionStopInitiatedByClient)
        )
    {
        var data = this.Data.ClientSpecificData;

        bool lockTaken = false;
        object dataLock = null;

        try
        {
            Monitor.Enter(dataLock = data.Lock, ref lockTaken);

            // Ensure the cache size has not been exceeded
            if (data.EventContainer.NumberOfEventsInCache >= data.Caching.MinimumBundleSize)
            {
                // Cache the current data
                this.WorkQueue.QueueWorkerCacheWrite(new JSONAnalytics(data.EventContainer.Json));
                data.EventContainer.ClearAllEvents();

                // Broadcast initial data send
                this.QueueDataSend();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(dataLock);
            }
        }
    }
}

// Check the persistent locally stored IMEI and USERID values so that they are valid
private void CheckIfDeviceIdHasChanged(bool isAnonymous)
{
    // The same tag is used as both screen name and event name of the identifier-change event.
    string idTag = "aac.identifier.device.anon.changed"; 
    string oldId = string.Empty, newId = string.Empty;
    bool hasIdChanged = Nokia.Analytics.Internal.Data.DataManager.ProcessGlobalData.Identifiers.UserId.CheckForDeviceIdChange(out oldId, out newId);

    if (hasIdChanged == true)
    {   // Record that the device id, aka. User id (aka userDeviceId, ...) value has changed.
        // Identifier values go into the change event only when the client is not anonymous. The
        // global settings below are saved in both cases, so the detected change is persisted and
        // will not be reported again.
        if (isAnonymous == false)
        {   // Cannot send the whole thing if the user is anonymous
            AnalyticsCustomParameters parameters = new AnalyticsCustomParameters();
            // A missing or empty old identifier is recorded as the literal "EMPTY_VALUE", so the
            // ".old" key is always present in the change event and an empty value stays distinct
            // from a missing parameter.
            if (string.IsNullOrEmpty(oldId) == false)
            {
                parameters.AddInternal("aac.identifier.device.anon.changed.old", oldId);
            }
            else
            {
                parameters.AddInternal("aac.identifier.device.anon.changed.old", "EMPTY_VALUE");
            }
            // The new identifier follows the same rule as the old one: an empty value is sent as
            // "EMPTY_VALUE" rather than leaving the ".new" key out.
            if (string.IsNullOrEmpty(newId) == false)
            {
                parameters.AddInternal("aac.identifier.device.anon.changed.new", newId);
            }
            else
            {
                parameters.AddInternal("aac.identifier.device.anon.changed.new", "EMPTY_VALUE");
            }
            AnalyticsEventData eventData = new AnalyticsEventData(
                 Nokia.Analytics.Internal.Enums.InternalEventType.DomainActivityEvent, idTag, idTag,
                parameters);

            this.InternalLogEvent(eventData);
        }
        // Persisting happens for anonymous users too, so the stored identifier matches the current
        // one and the next session start does not see the same change again.
        Nokia.Analytics.Internal.Storage.AnalyticsSettingsStore.SaveGlobalSettings();
    }
}

/// <summary>
/// Only to be used for non-real use for unit tests.
/// </summary>
[System.Diagnostics.Conditional("FEATURE_UNIT_TEST_HOOKS")]
internal static void SimulateStaticConstructor()
{
    Nokia.Analytics.Internal.Storage.AnalyticsSettingsStore.LoadGlobalSettings();
}

internal void HandleActivate(string screenName)
{
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState sessionState = data.Session.State;
        switch (sessionState)
        {
            case Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Active:
                {
                    var eventData = new AnalyticsEventData(
                        Nokia.Analytics.Internal.Enums.InternalEventType.ActivityEvent, screenName,
                        "appActivated");
                    data.Session.HandleAppActivated(eventData);
                    InternalLogEvent(eventData);

                    // Collect no-longer-active metric to flush to analytics server
                    metricEvt = data.EventContainer.SaveToPersistentStorageAndClear();
                }
                break;
            case Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Inactive:
                break;
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    // To avoid double dead lock on client/metric locks, we should do that release operation outside the client lock, because it has its own lock.
    // Only required by client, not middleware  client as there will be no effect
    this.metricsProxy.Log(metricEvt);
}
internal void HandleDeactivate(string screenName)
{
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvtCacheWrite = null;
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvtWorkPurge = null;

    var data = this.Data.ClientSpecificData;
    AnalyticsEventData eventData = null;

    // The session state is read before the lock is taken, and the work-queue purge also happens
    // outside the client lock.
    Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState sessionState = data.Session.State;
    switch (sessionState)
    {
        case Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Active:
            eventData = new AnalyticsEventData(
                Nokia.Analytics.Internal.Enums.InternalEventType.ActivityEvent, screenName,
                "appDeactivated");

            // Absolutely purge All queued operation requests.
            // and collect their count as metrics.
            metricEvtWorkPurge = ClearWorkQueueAndPrepareMetrics();
            break;
        case Nokia.Analytics.Internal.Data.Client.ClientDataSession.SessionState.Inactive:
            break;
    }

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        if (eventData != null)
        {
            data.Session.HandleAppDeactivated(eventData);
            InternalLogEvent(eventData);
            metricEvtCacheWrite = data.EventContainer.SaveToPersistentStorageAndClear();
        }

        // Over-the-air config handling and the data save run on every deactivate, even when the
        // session is inactive.
        data.OverTheAirConfig.HandleAppDeactivated();
        data.Save();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    // Log metrics collected.
    // To avoid double dead lock on client/metric locks, we should do that release operation outside the client lock, because it has its own lock.
    this.metricsProxy.Log(metricEvtCacheWrite);
    this.metricsProxy.Log(metricEvtWorkPurge);
}

internal void HandleConsentStatusChanged(
    Nokia.Analytics.Internal.Privacy.Consent.Framework.ConsentState consentStatus,
    Nokia.Analytics.Internal.Privacy.Consent.Framework.ConsentChanges changes,
    DateTime timestamp)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // Keep track of last known previous state to calculate any required consent point change
        Nokia.Analytics.Internal.Privacy.Consent.Framework.ConsentState previousConsentState = data.Privacy.ConsentStatus.Clone();

        // Update consent status to current state so that the data logging rules that check consent membership have the correct information up to date.
        data.Privacy.ConsentStatus = consentStatus;

        // Carry out all the business logic required when there has been a change in consent state
        Nokia.Analytics.Internal.Privacy.Consent.Logic.ConsentChangeLogic consentChangeLogic = new Nokia.Analytics.Internal.Privacy.Consent.Logic.ConsentChangeLogic(this, timestamp);
        consentChangeLogic.ApplyConsentChange(consentStatus, previousConsentState, changes);
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void HandleAnonymousModeStateChange()
{
    Nokia.Analytics.Internal.Metrics.MetricEvent metricEvt = null;

    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;

    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // Save existing (prior to data collection state change) events to persistent storage.
        metricEvt = data.EventContainer.SaveToPersistentStorageAndClear();

        // Update all event fields that the system automatically inserts with the correct current [anonymous] state.
        data.EventContainer.ApplyIdentifiers();

        // Update current global session info functionality to consider the new system.
        data.Session.IncompleteInfo.UpdateIncompleteSessionCommonFields();
        data.Session.IncompleteInfo.UpdateIncompleteSessionIdentifiers();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }

    // Log metrics collected.
    // To avoid double dead lock on client/metric locks, we should do that release
    // operation outside the client lock, because it has its own lock.
    this.MetricsProxy.Log(metricEvt);
}

internal void HandleLanguageChanged(string applicationLanguage)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        // Only the live envelope and the incomplete-session fields are updated; events already
        // persisted keep their earlier language.
        data.EventContainer.Json.Envelope.CommonFields.ApplicationLanguage = applicationLanguage;
        data.Session.IncompleteInfo.UpdateIncompleteSessionCommonFields();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void HandleNokiaAccountChanged(string NokiaAccountId)
{
    var data = this.Data.ClientSpecificData;
    AnalyticsAsyncStartData asyncStartData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        if (data.AnonymousSettings.IsAnonymous)
        {
            // User is anonmymous... ensure that the NOKIAACCOUNT has been removed.
            data.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.user.noa");
        }
        else
        {
            // There has been a device id change where the previous Analytics session needs to be closed
            // and potentially send all pending data while everything associated with the old device id
            // such as counters and active sessions are all closed out first.
            this.DoStop("aac.identifier.user.noa.changed", "aac.identifier.user.noa.changed");

            // There has been a big change so its important to get the essential data off the device and to
            // the server ASAP, so to make things more sure, tell all Analytics clients to do a data send as soon as possible.
            this.QueueDataSend();

            // Now handle actual change of the anonymous state.
            if (string.IsNullOrEmpty(NokiaAccountId))
            {
                data.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.user.noa");
            }
            else
            {
                data.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.user.noa", NokiaAccountId);
            }

            // Now that session is closed, start a new session under the new device identifier.
            asyncStartData = null;
            asyncStartData = new AnalyticsAsyncStartData(
                "aac.identifier.user.noa.changed", "aac.identifier.user.noa.changed", null);

            // Just call the internal raw methopd to leave it to the service machinery
            // to have access to the [pending application setup] timestamp when appropriate.
            InternalApplySessionStart(DateTime.Now, asyncStartData);
        }
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void HandleIMEIChanged(string IMEI)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);

        if (data.AnonymousSettings.IsAnonymous)
        {
            // User is anonmymous... ensure that the IMEI has been removed.
            data.EventContainer.Json.Envelope.RemoveIdentifier("aac.identifier.device.imei");
        }
        else
        {
            // The IMEI is written only when not anonymous; in anonymous mode any existing value is
            // removed instead.
            data.EventContainer.Json.Envelope.AddIdentifier("aac.identifier.device.imei", IMEI);
        }

        // Update current incomplete session approximation to consider the new device id.
        data.Session.IncompleteInfo.UpdateIncompleteSessionIdentifiers();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}

internal void HandleIMSIChanged(string homeMCC, string homeMNC, string networkMCC, string networkMNC)
{
    var data = this.Data.ClientSpecificData;

    bool lockTaken = false;
    object dataLock = null;
    try
    {
        Monitor.Enter(dataLock = data.Lock, ref lockTaken);
        data.EventContainer.Json.Envelope.CommonFields.HomeMCC = homeMCC;
        data.EventContainer.Json.Envelope.CommonFields.HomeMNC = homeMNC;
        // The combined codes are plain string concatenation. For example, MCC "244" and MNC "05"
        // give "24405", and a null part adds nothing.
        data.EventContainer.Json.Envelope.CommonFields.HomeMCCMNC = homeMCC + homeMNC;
        data.EventContainer.Json.Envelope.CommonFields.CellMCC = networkMCC;
        data.EventContainer.Json.Envelope.CommonFields.CellMNC = networkMNC;
        data.EventContainer.Json.Envelope.CommonFields.CellMCCMNC = networkMCC + networkMNC;

        // Update current global incomplete session approximation to consider the new device id.
        data.Session.IncompleteInfo.UpdateIncompleteSessionCommonFields();
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(dataLock);
        }
    }
}
}
}
