namespace Nokia.Media.AudioAgent.Core.Debugging
{
    /// <summary>
    /// Tracks how far a play has reached in order to identify any point requiring further debugging
    /// </summary>
    public enum DebugPlayState
    {
        /// <summary>
        /// Playback just initiated
        /// </summary>
        PlaybackInitiated = 1,

        /// <summary>
        /// Player view rendered
        /// </summary>
        PlayerViewRendered,

        /// <summary>
        /// RadioContext created
        /// </summary>
        RadioContextCreated,

        /// <summary>
        /// Data provider created - PlayState.DataProviderCreated
        /// </summary>
        DataProviderCreated,

        /// <summary>
        /// Data provider request started
        /// </summary>
        DataProviderMetaDataRequest,

        /// <summary>
        /// Data provider request ended
        /// </summary>
        DataProviderMetaDataRequestCompleted,

        /// <summary>
        /// Playstate initialised
        /// </summary>
        PlayStateInitialised,

        /// <summary>
        /// Rendering silence and playback starting
        /// </summary>
        PlaybackStarting,

        /// <summary>
        /// Client notified that the background has started playback of the data provider's content
        /// </summary>
        /// <remarks>This can only be tracked if a failure occurs)</remarks>
        BackgroundAgentPlayStarting,

        /// <summary>
        /// Background agent starting (and starting receiving data from here on in)
        /// </summary>
        BackgroundAgentPlaying,

        /// <summary>
        /// Background subsequently notifesd client that play has started - PlayState.Playing
        /// </summary>
        /// <remarks>After this paused and all other play state changes are reported)</remarks>
        ClientNotified,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Action,
        Activate,
        ContextCreated,
        Exit,
        Play,
        PlayerStatePlaying,
        PlayerStates,
        RadioStationInitialised,
        SearchNavigation,
        Standard,
        VmSelected
    }
}
