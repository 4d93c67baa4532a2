namespace Nokia.Music.Features.Utilities.Collections
{
    #region Using Directives

    using System.Collections.Generic;
    using Nokia.Music.Features.Playlists;

    #endregion

    /// <summary>
    /// Represents a read only collection that represents a section of a streaming playlist.
    /// </summary>
    public interface IPlaylistBuffer: IList<IPlaylistItem>
    {
        /// <summary>
        /// Gets the index of where the current track is in the buffer.
        /// </summary>
        int InitialCount { get; }
    }
}
