namespace GarvaTo.Features.Types.Home
{
    /// <summary>
    /// The app starts in a 'Loading' state, typically displaying a splash screen or similar.
    /// While loading, the app initialises the mix service, player and mix day content.
    /// On successful completion, the app transitions to a 'Default' state.
    /// 
    /// The app may then transition to an 'error' state, which will display the app bar so that the
    /// user can cancel the error and return to the main pivot.
    /// </summary>
    public enum AppStartupState
    {
        /// <summary>
        /// Default is value 0, so an unset field reads as Default, not Loading.
        /// </summary>
        Default,
        Loading,
        /// <summary>
        /// Every member from here on is an error state.
        /// </summary>
        UnsupportedDevice,
        UnsupportedTerritory,
        ConnectionError,
        ServiceError,
        LimitedConnectivity,
        SslError,
        UnexpectedError
    }
}
