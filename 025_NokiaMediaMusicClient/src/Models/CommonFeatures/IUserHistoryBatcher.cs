using System.Collections.Generic;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// Collects the user's history events (plays, skips, thumbs...) and sends them to the music
    /// service in batches.
    /// </summary>
    public interface IUserHistoryBatcher
    {
        /// <summary>
        /// Queues one event of the user; with <paramref name="send"/> the queue is sent at once.
        /// </summary>
        void AddUserHistory(string userId, UserEvent userEvent, bool send);

        /// <summary>
        /// Queues events of the user; with <paramref name="send"/> the queue is sent at once.
        /// </summary>
        void AddUserHistories(string userId, IEnumerable<UserEvent> userEvents, bool send);

        /// <summary>
        /// Sends what is queued.
        /// </summary>
        void SendUserHistories(string userId);
    }
}
