namespace Nokia.Analytics.Internal.Queue.Framework
{
    /// <summary>
    /// The task queue comprises discrete operations. To better enforce task scheduling, we associate a task
    /// with a type, which can then be associated with differential scheduling. For example, we may want
    /// subsequent log calls to be consecutive, however, we may also want to be sure that a task to delete
    /// all client data is executed before any other task to ensure data integrity.
    /// </summary>
    internal enum TaskType
    {
        /// <summary>
        /// Default no operation 
        /// </summary>
        None,

        /// <summary>
        /// Task for initializing a client
        /// </summary>
        Initialize,

        /// <summary>
        /// Start the session timer
        /// </summary>
        SessionStart,

        /// <summary>
        /// Stot the session timer
        /// </summary>
        SessionStop,

        /// <summary>
        /// Record an event
        /// </summary>
        LogEvent,

        /// <summary>
        /// Write data
        /// </summary>
        CacheWrite,

        /// <summary>
        /// Send data
        /// </summary>
        DataSender,

        /// <summary>
        /// Propagate user consent change, if any, to sender
        /// </summary>
        ConsentPropagator,

        /// <summary>
        /// Propagate app language change, if any, to sender
        /// </summary>
        AppLanguagePropagator,

        /// <summary>
        /// Matadata 
        /// </summary>
        AppInfoPropagator,
        /// <summary>
        /// Marks that data sending has completed.
        /// </summary>
        ReportSendingComplete,

        /// <summary>
        /// Task handling propagation to all clients
        /// </summary>
        AnonymousPropagator,
        /// <summary>
        /// These task types have no description. They cover app activation, propagation of device
        /// and subscriber identities, and data migration.
        /// </summary>
        AppActivated,
        IMEIPropagator,
        IMSIPropagator,
        DataMigration,
        /// <summary>
        /// Propagate nokia account information
        /// </summary>
        NokiaAccountIdPropagator
    }
}
