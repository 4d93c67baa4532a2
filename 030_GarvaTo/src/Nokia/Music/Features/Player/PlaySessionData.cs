namespace Nokia.Music.Features.Player
{
    using System;
    using Nokia.Music.Types;

    /// <summary>
    /// Implementation of the <see cref="IPlaySessionData"/> interface.
    /// </summary>
    public sealed class PlaySessionData : IPlaySessionData
    {
        /// <summary>
        /// Gets a value indicating whether the playlist was streamed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the playlist was streamed; otherwise, <c>false</c>.
        /// </value>
        public bool IsStreamingPlaylist { get; internal set; }

        /// <summary>
        /// Gets the seed tracks used in a shuffle.
        /// </summary>
        public SeedCollection Seeds { get; internal set; }

        /// <summary>
        /// Gets the identifier of the media track.
        /// </summary>
        public string TrackId { get; internal set; }

        /// <summary>
        /// Gets the playback position of the media track.
        /// </summary>
        public TimeSpan PlayPosition { get; internal set; }
    }
}
