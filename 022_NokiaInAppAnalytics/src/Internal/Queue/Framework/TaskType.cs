using System.Collections.Generic;

namespace Nokia.InAppAnalytics.Internal.Queue.Framework
{
    /// <summary>
    /// Identifies the type of the Task command 
    /// </summary>
    internal enum TaskType
    {
        /// <summary>
        /// Empty task 
        /// </summary>
        None = 0,

        /// <summary>
        /// Initialize 
        /// </summary>
        Initialize,

        /// <summary>
        /// Start session 
        /// </summary>
        SessionStart,

        /// <summary>
        /// Log an event to the cached session 
        /// </summary>
        LogEvent,

        /// <summary>
        /// Write to the filesystem 
        /// </summary>
        CacheWrite,

        /// <summary>
        /// Check for new events and send them if any are available 
        /// </summary>
        DataUploader,

        /// <summary>
        /// This is a special task that makes sure consent status is up to date 
        /// N.B. This is a special worker that has "one" big task; make certain you are using an array index UNRELATED to regular events! 
        /// </summary>
        ConsentPropagator,

        /// <summary>
        /// This is a special task that makes sure that app language got propagated after delay to other clients
        /// </summary>
        AppLanguagePropagator,

        /// <summary>
        /// This is a special task that makes sure that app language and version got propagated correctly to other clients.
        /// </summary>
        AppInfoPropagator,

        /// <summary>
        /// Task for reporting that the library has sent all data over network.
        /// </summary>
        ReportSendingComplete,

        /// <summary>
        /// This is a special flag that applies anonymous flag to the domain and other clients
        /// </summary>
        AnonymousPropagator
    }
}
