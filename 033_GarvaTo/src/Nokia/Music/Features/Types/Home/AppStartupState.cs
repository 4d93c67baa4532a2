namespace Nokia.Music.Features.Types.Home
{
    /// <summary>
    /// AppStartupState indicates the current startup state of the application.
    /// This is now decoupled from the UI.
    /// </summary>
    public enum AppStartupState
    {
        /// <summary>
        /// Standard startup state.
        /// </summary>
        Default = 0, 

        /// <summary>
        /// The application is loading.
        /// </summary>
        Loading,

        /// <summary>
        /// The current device is not supported.
        /// </summary>
        UnsupportedDevice,

        /// <summary>
        /// The current territory is not supported.
        /// </summary>
        UnsupportedTerritory,
        
        /// <summary>
        /// There was a connection error while starting the application.
        /// </summary>
        ConnectionError,

        /// <summary>
        /// There was a service error while starting the application.
        /// </summary>
        ServiceError,

        /// <summary>
        /// Limited connectivity to the service is present while starting the application.
        /// </summary>
        LimitedConnectivity,

        /// <summary>
        /// There was an SSL error while starting the application.
        /// </summary>
        SslError,

        /// <summary>
        /// An unexpected error state was generated while starting the application.
        /// </summary>
        UnexpectedError,
        // Members the callers name that this enum lacked, added after the existing ones.
        Initial = Default,
    }
}
