using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using System.Threading.Tasks;

namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// Outcome of a cloud playlist operation. Everything other than Ok is a reason the request did
    /// not succeed.
    /// </summary>
    public enum CloudStatus
    {
        Ok,
        LimitReached,
        NoNetwork,
        LimitedNetwork,
        SslError,
        ServiceError,
        // Members the callers name that this enum lacked, added after the existing ones.
        Full = LimitReached
    }

    public interface ICloudManager : IInitialisable
    {
        /// <summary>
        /// Add, remove and clear report their outcome as a CloudResult rather than throwing.
        /// </summary>
        Task<CloudResult> AddSong(ISong song);
        Task<CloudResult> RemoveSong(ISong song);
        Task<CloudResult> Clear();

        bool IsBusy { get; }
        bool IsEnabled { get; }

        /// <summary>
        /// Asks for another download attempt of a song that is already in the cloud playlist.
        /// </summary>
        Task RetryDownload(ISong song);
    }
}
