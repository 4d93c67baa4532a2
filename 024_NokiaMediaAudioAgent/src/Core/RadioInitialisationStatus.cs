namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Specifies the initialisation status of a radio station
    /// </summary>
    public enum RadioInitialisationStatus
    {
        /// <summary>
        /// None is also what FetchInitialisationStatus returns when the station is not found, so it
        /// cannot be told apart from an unset status.
        /// </summary>
        None,

        /// <summary>
        /// Refresh of the station is pending
        /// </summary>
        RefreshPending,

        /// <summary>
        /// Downloading media associated with the initial tracks for the station
        /// </summary>
        DownloadingMedia,

        /// <summary>
        /// Radio station is initialised
        /// </summary>
        Initialised,

        /// <summary>
        /// Radio station is in the process of being deleted
        /// </summary>
        Deleting,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        StationFetched,
        NotInitialised = None,
        Uninitialised = None,
        Unintialised = None
    }
}
