namespace Nokia.Music.Features.Errors
{
    /// <summary>
    /// None must remain zero, because it is the default value of the enum.
    /// </summary>
    public enum GarvaToErrorState
    {
        None = 0,
        Unexpected, // General, no network
        NotConnected, // Network unavailable
        ServiceIssue, // Service issue - not network specific
        LimitedConnectivity, // Flightmode etc
        SslError, // ssl issue
        /// <summary>
        /// Storage has no space left, for example when saving fails.
        /// </summary>
        DiskFullError,

        // The tablet app's name for no error (appended).
        NoError = None
    }
}
