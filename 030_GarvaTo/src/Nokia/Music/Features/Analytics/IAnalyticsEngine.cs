using Nokia.Music.Types;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Analytics
{
    public interface IAnalyticsEngine : Utilities.IInitialisable
    {
        /// <summary>
        /// The client type mask for events recorded for this client
        /// </summary>
        UserEventClientType ClientType { get; }

        /// <summary>
        /// Process (queue) a new user analytics record.
        /// </summary>
        /// <param name="analyticsRecord">The record to queue.</param>
        void Process(UserEvent analyticsRecord);

        /// <summary>
        /// Process (queue) new user analytics records.
        /// </summary>
        /// <param name="analyticsRecords">The records to queue.</param>
        void Process(IEnumerable<UserEvent> analyticsRecords);

        /// <summary>
        /// Initiate a flush of submission queue.
        /// </summary>
        Task FlushAsync();
    }
}
