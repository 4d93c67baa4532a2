namespace Nokia.Media.AudioAgent.Core.Models.Logging
{
    /// <summary>
    /// Log categories used to group the client logs.
    /// </summary>
    public enum ClientLogCategory
    {
        /// <summary>
        /// Application code exception
        /// </summary>
        UnhandledException,

        /// <summary>
        /// Navigation Failure
        /// </summary>
        NavigationFailure,

        /// <summary>
        /// Whole class of background exceptions
        /// </summary>
        BackgroundException,

        /// <summary>
        /// Basic information logging
        /// </summary>
        Information,

        /// <summary>
        /// Unobserved Task exception
        /// </summary>
        UnobservedTaskException,

        /// <summary>
        /// Synchronisation context Exception
        /// </summary>
        SyncContextException,

        /// <summary>
        /// Known type of Exception e.g. normal WebExceptions during api calls
        /// </summary>
        KnownException,
         
        /// <summary>
        /// API Exception, most likely one from CommonAPI signifying an issue with the network or service
        /// </summary>
        CommonApiException,

        /// <summary>
        /// Content logging e.g. dumping an exception response
        /// </summary>
        LogContent,

        /// <summary>
        ///  Track duplication detection
        /// </summary>
        DuplicateTrack,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Download,
        Downloads,
        Error,
        ErrorDetected,
        Exception,
        InboxError,
        Internal,
        Landmark,
        MarketPlace,
        Model,
        Music,
        MusicClient,
        MusicClientDownload,
        MusicWindowsPhone,
        OSCommand,
        Serialisation,
        Service,
        Ssince,
        TechnicalException,
        Tombstoning,
        Unhandled,
        Warning
    }
}
