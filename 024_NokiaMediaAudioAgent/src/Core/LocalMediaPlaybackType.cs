namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Specifies the local media playback type
    /// </summary>
    public enum LocalMediaPlaybackType
    {
        /// <summary>
        /// Order of members sets their numeric values, so append new members rather than insert
        /// them if the values are stored.
        /// </summary>
        Artist,
        Genre,
        Album,
        Playlist,
        All,
        Song,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        AllSongs = All,
        StandaloneSong = Song
    }
}
