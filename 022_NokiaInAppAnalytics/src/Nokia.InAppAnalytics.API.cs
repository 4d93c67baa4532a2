using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Utilities;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Serialization.Json;
using Nokia.InAppAnalytics.Internal.Communication;
using Nokia.InAppAnalytics.Internal.Validation;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// Defines the analytics consent state.
    /// </summary>
    public enum AnalyticsConsentStatus
    {
        /// <summary>
        /// The user has opted out of automatic collection and transmission of analytics events
        /// </summary>
        OptedOut,

        /// <summary>
        /// The user has opted in to allow automatic collection and transmission of analytics events.
        /// </summary>
        OptedIn
    }

    /// <summary>Defines the client type possibilities.</summary>
    public enum ClientType
    {
        /// <summary>
        /// Application client.  This is the equivalent of 1DS application.
        /// </summary>
        Application,

        /// <summary>
        /// Middleware client.  This is the equivalent of 1DS extension.
        /// </summary>
        Middleware,
    }
}
