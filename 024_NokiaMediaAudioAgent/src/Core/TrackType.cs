namespace Nokia.Media.AudioAgent.Core
{
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Specifies the type of track for validation purposes
    /// </summary>
    public enum TrackType
    {
        /// <summary>
        /// Normal track
        /// </summary>
        /// <remarks>It will be validated to ensure it can play e.g. is it downloaded, is the url still valid etc</remarks>
        Normal,

        /// <summary>
        /// First track fetched by the radio context
        /// </summary>
        /// <remarks>It will be validated as a normal track, but only sent to the player so it can be made available to the foreground user instantly</remarks>
        InitialFromService,

        /// <summary>
        /// First track fetched as part of restoring an existing mix instance
        /// </summary>
        /// <remarks>It will be validated as a normal track, but only sent to the player to avoid a requirement to fetch it from the service</remarks>
        InitialInDatabase,

        /// <summary>
        /// Track will not be validated and will have been restored by the player using it's own restoration process
        /// </summary>
        /// <remarks>It is the track currently playing in the player and should be resent as there are no meaningful updates from the IPlaylistProvider</remarks>
        Restored,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Beginning = InitialFromService,
        Regular = Normal
    }
}
