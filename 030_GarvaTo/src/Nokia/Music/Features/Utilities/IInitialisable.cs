using System.Threading.Tasks;

namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// Contract for services that need asynchronous start-up. InitialiseAsync is idempotent, so
    /// repeated or concurrent callers share a single initialisation. IsInitialised reports whether
    /// that has finished.
    /// </summary>
    public interface IInitialisable
    {
        /// <returns>Whether or not this object has completede initialising</returns>
        bool IsInitialised { get; }

        /// <summary>
        /// This functiona can be called multiple times but will only initialise once.
        /// Calling this function is akin to "awaking" for this service to run.
        /// </summary>
        Task<bool> InitialiseAsync();
    }
}
