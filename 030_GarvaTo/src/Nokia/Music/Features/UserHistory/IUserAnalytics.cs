using System.Threading.Tasks;
using Nokia.Music.Features.Player;

namespace Nokia.Music.Features.UserHistory
{
    /// <summary>
    /// This is the sink for user history analytics. Event generators register with it, and
    /// FlushAsync writes what has been recorded so far.
    /// </summary>
    public interface IUserAnalytics
    {

        /// <summary>
        /// Register an event generator so that its events can be logged.
        /// This is really for future proofing Analytics, indicating that other generators besides the player can get to use this same entry point.
        /// </summary>
        /// <param name="playerAnalytics">The analytics object to start listening to</param>
        void RegisterEventGenerator(IPlayerAnalytics playerAnalytics);

        /// <summary>
        /// Flushes the user history to disk as soon as possible, asynchronously.
        /// </summary>
        /// <returns>A Task related to this operation - listen in on this to know when the operation is complete.</returns>
        Task FlushAsync();

    }
}
