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
        Song
    }
}
