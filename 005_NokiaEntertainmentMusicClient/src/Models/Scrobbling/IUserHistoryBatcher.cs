using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Scrobbling
{
    /// <summary>
    /// Collects the user's history events (plays, skips, thumbs) and sends them to the service in
    /// batches; events not sent yet are kept on disk.
    /// </summary>
    internal interface IUserHistoryBatcher
    {
        /// <summary>
        /// Queues the event; sendNow sends the queue straight away.
        /// </summary>
        void AddUserHistory(string userId, UserEvent userEvent, bool sendNow);

        Task FlushAsync(string userId);
    }
}
