using GarvaTo.Features.Library.Types;
using System.Threading.Tasks;

namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// Wraps the online playlist. Each call returns a CloudResult instead of throwing, so callers
    /// must check the status.
    /// </summary>
    public interface IPlaylister
    {
        /// <summary>
        /// Guarantees that the internal state of the playlist is fresh from an HTTP GET request
        /// </summary>
        /// <returns>Result of both internal requests, which should be the same</returns>
        Task<CloudResult> EnsurePlaylistFetched();

        /// <summary>
        /// A song cannot be added if the job is disabled, the limit has been
        /// met, or the song doesn't have the "Cloud" download type.
        /// </summary>
        /// <param name="song">The song to add to the playlist</param>
        Task<CloudResult> AddSong(ISong song);

        /// <summary>
        /// Issues a remove request
        /// </summary>
        /// <param name="song">Song to be removed</param>
        Task<CloudResult> RemoveSong(ISong song);

        /// <summary>
        /// Queues a request to clear the playlist.
        /// </summary>
        Task<CloudResult> Clear();

        /// <summary>
        /// Asks for another download attempt of a song already in the playlist.
        /// </summary>
        Task RetryDownload(ISong song);
        /// <summary>
        /// Resets the playlister's internal playlist state.
        /// </summary>
        void Reset();
    }
}
